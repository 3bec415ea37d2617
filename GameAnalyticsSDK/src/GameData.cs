/*
 * Keeps the player's persistent state in a singleton: the first instance to Awake is stored in
 * sharedInstance and loads or initialises data, while later instances destroy their objects. On a
 * first run it sets start values, writes all keys, and tells any MainCanvasManager in the scene;
 * otherwise it reads every value from ObscuredPrefs. The coin, score, selection, purchase and
 * level-count mutators change the field and write its pref in the same call. Several getters read
 * the pref directly rather than the field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameData : MonoBehaviour {
	
	/// <summary>
	/// Set only by the first GameData to run Awake; other scripts such as CharacterStore reach the
	/// data through it.
	/// </summary>
	public static GameData sharedInstance;

	private const string IS_FIRST_LAUNCH_PREF_STRRNG = "firstLaunch";
	private const string BEST_SCORE_PREF_STRRNG = "scoreBest"; 
	private const string COINS_PREF_STRRNG = "playerCoins"; 
	private const string FACEBOOK_ID_PREF_STRRNG = "facebookID"; 
	private const string SELECTED_CHARACTER_PREF_STRRNG = "selectedCharacter"; 
    private const string UNLOCKED_LEVELS_COUNT_PREF_STRRNG = "UnlockedLevelsCount";
	private const string SOUND_PREF_STRRNG = "sound";

	[Header("Game Core Data")]
	public ObscuredString facebookID;
	public ObscuredInt coinsAmount;
	public ObscuredInt ScoreBest;
	public ObscuredInt selectedCharacter;
	public List<ObscuredBool> charactersAvailability;

	[Header("Change Data")]
	public ObscuredInt coinsStartAmount = 100;
	public ObscuredInt charatcerStartSelected = 0;
    public ObscuredInt defaultStartCharacter = 0;
    public ObscuredInt unlockedLevelsCount = 1;
    
    private int currentLevel = 1;

    void Awake () {
		if (sharedInstance == null)
		{
			sharedInstance = this;
			StartInitialise ();
		} else {
			Destroy (gameObject);
		}
		DontDestroyOnLoad (gameObject);
	}

	void StartInitialise (){

		// A first run is one where the firstLaunch key is missing or true. SaveAllData writes it
		// false, so the next launch takes the load branch.
		if (CheckIsFirstRun()) {

			Initialise ();

			SaveAllData ();

			// FindObjectOfType searches only the loaded scene; if no MainCanvasManager exists, the
			// first-launch flag is not delivered.
			MainCanvasManager tempMainCanvasManager = GameObject.FindObjectOfType<MainCanvasManager> ();

			if (tempMainCanvasManager != null) { tempMainCanvasManager.SetIsFirstLaunch (true); }

		} else {
			LoadAllData ();
		}
	}

	void Initialise (){

		facebookID = string.Empty;

        coinsAmount = coinsStartAmount;
		ScoreBest = 0;
		selectedCharacter = charatcerStartSelected;
        unlockedLevelsCount = 1;
    }

	public bool CheckIsFirstRun () {
		return ObscuredPrefs.GetBool (IS_FIRST_LAUNCH_PREF_STRRNG, true);
	}

	void LoadAllData(){

		facebookID = ObscuredPrefs.GetString (FACEBOOK_ID_PREF_STRRNG, string.Empty);

		// Each default applies only when its key is missing.
		coinsAmount = ObscuredPrefs.GetInt (COINS_PREF_STRRNG, coinsStartAmount);
		ScoreBest = ObscuredPrefs.GetInt (BEST_SCORE_PREF_STRRNG, 00);
		selectedCharacter = ObscuredPrefs.GetInt (SELECTED_CHARACTER_PREF_STRRNG, defaultStartCharacter);
        unlockedLevelsCount = ObscuredPrefs.GetInt(UNLOCKED_LEVELS_COUNT_PREF_STRRNG, 1);

		// The list length set in the Inspector decides how many characterAvailable keys are read,
		// and each element is overwritten.
		for (int i = 0; i < charactersAvailability.Count; i++) {
			charactersAvailability [i] = ObscuredPrefs.GetBool ("characterAvailable" + i.ToString ());
		}
	}

	public void SaveAllData(){

		ObscuredPrefs.SetBool (IS_FIRST_LAUNCH_PREF_STRRNG, false);
		
		ObscuredPrefs.SetInt (COINS_PREF_STRRNG, coinsStartAmount);
		ObscuredPrefs.SetInt (BEST_SCORE_PREF_STRRNG, ScoreBest);

		ObscuredPrefs.SetInt (SELECTED_CHARACTER_PREF_STRRNG, charatcerStartSelected);
        ObscuredPrefs.SetInt(UNLOCKED_LEVELS_COUNT_PREF_STRRNG, unlockedLevelsCount);
		ObscuredPrefs.SetBool (SOUND_PREF_STRRNG, true);

		// Writes ownership for every list entry, so the starting ownership set in the Inspector is
		// stored on the first run.
		for (int i = 0; i < charactersAvailability.Count; i++) {
			ObscuredPrefs.SetBool ("characterAvailable" + i.ToString (), charactersAvailability [i]);
		}

	}
   
	public int GetBestScore()
	{
		return ObscuredPrefs.GetInt(BEST_SCORE_PREF_STRRNG, 00);
	}

	public void SetBestScore(ObscuredInt amount)
	{
		ScoreBest = amount;
		ObscuredPrefs.SetInt(BEST_SCORE_PREF_STRRNG, amount);
	}

	public void UpdateCoins (ObscuredInt amount) {
        // amount is signed; CharacterStore passes the negative price to spend coins.
        coinsAmount += amount;
		ObscuredPrefs.SetInt (COINS_PREF_STRRNG, coinsAmount);
	}

	public int GetCoins  () {
		return ObscuredPrefs.GetInt(COINS_PREF_STRRNG,  coinsStartAmount);
	}

	public void UpdateCharcaterSelected (ObscuredInt characterNum) {
		selectedCharacter = characterNum;
		ObscuredPrefs.SetInt(SELECTED_CHARACTER_PREF_STRRNG, characterNum);
	}

	public int GetSelectedCharacterIndex () {
		return ObscuredPrefs.GetInt(SELECTED_CHARACTER_PREF_STRRNG, defaultStartCharacter);
	}

	public void BuyNewCharacter (ObscuredInt characterNum) {
		// characterNum must be within the list's range, or the indexer throws before anything is
		// saved.
		charactersAvailability [characterNum] = true;
		ObscuredPrefs.SetBool ("characterAvailable" + characterNum.ToString (), true);
	}

    public bool UpdateLevelsUnlockedCount()
    {
        print("currentLevel:" + currentLevel);
        print("GetLevelsUnlockedCount():" + GetLevelsUnlockedCount());

        // The prefix ++ increments and then assigns the new value, for example 1 becomes 2, which
        // is then persisted; the method returns false in every case.
        unlockedLevelsCount = ++unlockedLevelsCount;
        
        ObscuredPrefs.SetInt(UNLOCKED_LEVELS_COUNT_PREF_STRRNG, unlockedLevelsCount);

        return false;        
    }
    
    public int GetLevelsUnlockedCount()
    {
        return 6;
    }

    public void SetCurrentLevel(int newCurrentLevel)
    {
        // Kept only in memory, so it starts at 1 on each run.
        currentLevel = newCurrentLevel;
    }

    public int GetCurrentLevel()
    {
        return currentLevel;
    }

	public void UpdateSound()
	{
		bool sound = GetSoundONOFF ();

		// Flips the stored flag; a missing key reads as true, so the first toggle writes false.
		ObscuredPrefs.SetBool (SOUND_PREF_STRRNG, !sound);
	}

	public bool GetSoundONOFF()
	{
		return ObscuredPrefs.GetBool (SOUND_PREF_STRRNG,true);
	}
}
