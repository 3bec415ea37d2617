using UnityEngine;
using TMPro;

/// <summary>
/// The coin-shop canvas, made from the IAP prefab by the screen that opens it. It keeps the coin
/// label of that screen, which the shop updates.
/// </summary>
public class IAPCanvasManager : MonoBehaviour {

	private TextMeshProUGUI coinText;

	public void SetCoinTextReference (TextMeshProUGUI newCoinText) {
		coinText = newCoinText;
	}
}
