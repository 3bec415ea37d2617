using UnityEngine;

/// <summary>
/// The main menu's canvas. GameData tells it when the game is launched for the first time.
/// </summary>
public class MainCanvasManager : MonoBehaviour {

	private bool isFirstLaunch;

	public void SetIsFirstLaunch (bool newIsFirstLaunch) {
		isFirstLaunch = newIsFirstLaunch;
	}
}
