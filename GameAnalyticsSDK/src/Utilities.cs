/*
 * Loads a named scene, or reloads the active one to restart it, through a singleton created on
 * first use and kept across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Utilities : MonoBehaviour {

	private static Utilities sInstance;

	public static Utilities Instance {
		get {
			if (sInstance == null) {
				GameObject go = new GameObject ("Utilities");
				sInstance = go.AddComponent<Utilities> ();
				DontDestroyOnLoad (go);
			}
			return sInstance;
		}
	}

	public void LoadScene (string sceneName) {
		SceneManager.LoadScene (sceneName);
	}

	public void ReloadCurrentScene () {
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}
}
