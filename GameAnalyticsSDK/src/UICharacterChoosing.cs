/*
 * Shows only the character object whose index matches GameData's selected character and hides the
 * rest, on Start or when called again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UICharacterChoosing : MonoBehaviour {

	public GameObject[] characters;

	void Start (){
		ActiveSelectedCharacter ();
	}

	public void ActiveSelectedCharacter () {
		for(int i = 0; i < characters.Length; i++) {
			if(i == GameData.sharedInstance.selectedCharacter) {
				characters [i].SetActive (true);
				continue;
			} else {
				characters [i].SetActive (false);
			}
		}
	}

}
