using UnityEngine;

/// <summary>
/// Routes the Android back button to the handler that the current screen set: the function is
/// called on the current object, with the value when asked to send one. "DoNothing" names no
/// handler, so nothing happens.
/// </summary>
public class AndroidBackButtonHandler : MonoBehaviour {

	private static AndroidBackButtonHandler sInstance;

	private GameObject currentGameObject;
	private string currentFunctionName = "DoNothing";
	private bool isSendValue;
	private bool currentValue;

	public static AndroidBackButtonHandler Instance {
		get {
			if (sInstance == null) {
				GameObject go = new GameObject ("AndroidBackButtonHandler");
				sInstance = go.AddComponent<AndroidBackButtonHandler> ();
				DontDestroyOnLoad (go);
			}
			return sInstance;
		}
	}

	public void SetCurrentGameObject (GameObject newGameObject) {
		currentGameObject = newGameObject;
	}

	public void SetCurrentFunctionNameValue (string functionName, bool isSendValue, bool value) {
		currentFunctionName = functionName;
		this.isSendValue = isSendValue;
		currentValue = value;
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && currentGameObject != null) {
			if (isSendValue) {
				currentGameObject.SendMessage (currentFunctionName, currentValue);
			} else {
				currentGameObject.SendMessage (currentFunctionName);
			}
		}
	}
}
