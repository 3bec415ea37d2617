using UnityEngine;

/// <summary>
/// Holds the game's clips and plays music and sounds on its two AudioSources, only while
/// GameData's sound is on. The first instance is kept through scene loads; later copies are
/// destroyed.
/// </summary>
public class AudioManager : MonoBehaviour {

	public static AudioManager Instance;

	public AudioSource musicSource;
	public AudioSource soundsSource;

	public AudioClip gameplayMusic;
	public AudioClip buttonSound;
	public AudioClip wonSound;

	void Awake () {
		if (Instance == null) {
			Instance = this;
		} else {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	public void PlayGameplayMusic () {
		if (GameData.sharedInstance.GetSoundONOFF ()) {
			musicSource.clip = gameplayMusic;
			musicSource.Play ();
		}
	}

	public void StopMusic () {
		musicSource.Stop ();
	}

	public void PlayButtonSound () {
		PlaySound (buttonSound);
	}

	public void PlayWonSound () {
		PlaySound (wonSound);
	}

	void PlaySound (AudioClip clip) {
		if (GameData.sharedInstance.GetSoundONOFF ()) {
			soundsSource.clip = clip;
			soundsSource.Play ();
		}
	}
}
