// One test for each thing the game and the Wizzo library do, through the game's own code as the
// example joins it.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using WizzoSDK;
using Xunit;

/// <summary>
/// Xunit facts that each begin with Game.Start and then load a scene or level. They advance the
/// stub engine with Engine.Frame or Game.Run, poke state through public members or Game.Set, and
/// check the screen through Game.Shown, Game.Text and Game.Sprite and the log through Game.log.
/// Static state such as PlayerPrefs, GameData.sharedInstance and Time.timeScale survives
/// Engine.Reset and scene loads, which the progress and Wizzo facts rely on. Timings are chosen
/// just past an event, such as 3.1 s or 4.2 s to get beyond the three-second countdown.
/// </summary>
public class FeatureTests
{
	[Fact]
	public void Progress_FirstLaunchWritesDefaults_LaterLaunchLoadsThem ()
	{
		Game.Start ();
		// On the first launch the defaults checked below are written: 100 coins, character 0
		// selected and owned, character 1 not owned, one unlocked level, and sound on.
		Assert.True ((bool)Game.Get (Object.FindObjectOfType<MainCanvasManager> (), "isFirstLaunch"));
		Assert.Equal (100, PlayerPrefs.GetInt ("playerCoins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("selectedCharacter", -1));
		Assert.Equal (1, PlayerPrefs.GetInt ("characterAvailable0"));
		Assert.Equal (0, PlayerPrefs.GetInt ("characterAvailable1", -1));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockedLevelsCount"));
		Assert.True (GameData.sharedInstance.GetSoundONOFF ());

		// 100 coins minus 60 leaves the 40 checked after reload. UpdateSound flips sound from on
		// to off, which the final assertion reads back.
		GameData.sharedInstance.UpdateCoins (-60);
		GameData.sharedInstance.BuyNewCharacter (3);
		GameData.sharedInstance.UpdateCharcaterSelected (3);
		GameData.sharedInstance.UpdateSound ();
		// Engine.Reset empties the scene and time but leaves PlayerPrefs alone, so the reload sees
		// saved values and isFirstLaunch is false.
		Engine.Reset ();
		Game.Load ("Main");
		Assert.False ((bool)Game.Get (Object.FindObjectOfType<MainCanvasManager> (), "isFirstLaunch"));
		Assert.Equal (40, (int)GameData.sharedInstance.coinsAmount);
		Assert.Equal (3, (int)GameData.sharedInstance.selectedCharacter);
		Assert.True (GameData.sharedInstance.charactersAvailability[3]);
		Assert.False (GameData.sharedInstance.charactersAvailability[1]);
		Assert.False (GameData.sharedInstance.GetSoundONOFF ());
	}

	[Fact]
	public void Store_ShowsSelectsBuysAndOpensTheCoinShop ()
	{
		Game.Start ();
		Game.Load ("Store");
		Assert.True (Game.Shown ("Model Red"));
		Assert.False (Game.Shown ("Model Blue"));
		Assert.True (Game.Shown ("SelectedButton"));
		// Character 0 is already owned and selected, so the selected button shows and the price
		// shows the placeholder.
		Assert.Equal ("____", Game.Text ("Price"));

		Game.Click ("CharacterStore", "Select", 1);
		Assert.True (Game.Shown ("Model Blue"));
		Assert.False (Game.Shown ("Model Red"));
		Assert.Equal ("Blue icon selected", Game.Sprite ("Icon Blue"));
		Assert.Equal ("Red icon", Game.Sprite ("Icon Red"));
		Assert.True (Game.Shown ("BuyButton"));
		Assert.False (Game.Shown ("SelectedButton"));
		Assert.Equal ("100", Game.Text ("Price"));
		Assert.True (Game.Shown ("PriceImage"));

		// Buying character 1 for 100 from the starting 100 leaves 0 coins, which both the label
		// and GameData must show.
		Game.Click ("CharacterStore", "BuyCharacter");
		Assert.Equal ("0", Game.Text ("Coins"));
		Assert.Equal (0, GameData.sharedInstance.GetCoins ());
		Assert.True (Game.Shown ("SelectButton"));
		Assert.False (Game.Shown ("PriceImage"));
		Game.Click ("CharacterStore", "SelectCharacter");
		Assert.True (Game.Shown ("SelectedButton"));
		Assert.Equal (1, GameData.sharedInstance.GetSelectedCharacterIndex ());

		// With 0 coins, buying character 2 opens the coin shop panel instead, while the buy button
		// stays.
		Game.Click ("CharacterStore", "Select", 2);
		Game.Click ("CharacterStore", "BuyCharacter");
		Assert.True (Game.Shown ("GetMoreCoinsPanel"));
		Assert.True (Game.Shown ("BuyButton"));
		Game.Click ("CharacterStore", "OnClickCancelBuyExtraCoins");
		Assert.False (Game.Shown ("GetMoreCoinsPanel"));
		Game.Click ("CharacterStore", "BuyCharacter");
		Game.Click ("CharacterStore", "OnClickBuyExtraCoins");
		Assert.False (Game.Shown ("GetMoreCoinsPanel"));
		// The IAP canvas must write to the same Coins label that the store shows, not to a copy.
		Assert.Same (GameObject.Find ("Coins").GetComponent<TextMeshProUGUI> (), Game.Get (Object.FindObjectOfType<IAPCanvasManager> (), "coinText"));

		// PressBack queues Escape, and the next Frame moves it into keysDown, so GetKeyDown is
		// true during that frame's Update.
		Engine.PressBack ();
		Engine.Frame ();
		Assert.Equal ("Main", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void RaceStart_HumanRunnerSpotChancesAndCountdown ()
	{
		Game.Start ();
		// Selecting character 2 makes players[2] the human runner, which starts at z -1.
		GameData.sharedInstance.UpdateCharcaterSelected (2);
		GameManager manager = Game.Level (2);
		Player human = manager.players[2];
		Assert.Equal (-1f, human.transform.position.z);
		// The stub calls Awake and Start only inside Frame, so one frame must pass before the
		// human's PlayerAI is gone and its layer is set.
		Engine.Frame ();
		Assert.Null (human.GetComponent<PlayerAI> ());
		Assert.Equal (LayerMask.NameToLayer ("Player"), human.gameObject.layer);
		Assert.True (human.myIndicator.activeSelf);
		Assert.Same (human.transform.GetChild (0), Object.FindObjectOfType<CameraPlayer> ().player);
		float[] levelTwoChances = { 0.09f, 0.1f, 0.15f, 0.2f };
		foreach (Player ai in manager.players.Where (p => p != human))
			Assert.Contains ((float)Game.Get (ai.GetComponent<PlayerAI> (), "minChance"), levelTwoChances);
		Assert.Equal ("3", Game.Text ("Lives"));

		Assert.True (Game.Shown ("3"));
		// The countdown shows 3, 2 and 1 a second apart. The extra 0.1 s on the third step lands
		// safely past the go moment.
		Game.Run (1f);
		Assert.True (Game.Shown ("2"));
		Game.Run (1f);
		Assert.True (Game.Shown ("1"));
		float[] zBefore = manager.players.Select (p => p.transform.position.z).ToArray ();
		Assert.DoesNotContain ("Start Level2", Game.log.ToString ());
		Game.Run (1.1f);
		Assert.True (Game.Shown ("0"));
		Assert.Contains ("GameAnalytics: Start Level2", Game.log.ToString ());
		// Every runner must have moved forward more than 0.1 since the count showed 1.
		Assert.All (manager.players.Select ((p, i) => p.transform.position.z - zBefore[i]), moved => Assert.True (moved > 0.1f));
		Game.Run (1f);
		Assert.False (Game.Shown ("CountDown"));
	}

	[Fact]
	public void Racing_WaypointsLapsRankingTrackBarAndCamera ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player human = Game.Human (manager), blue = manager.players[1];
		Game.Run (4.2f);
		Assert.Equal ("Red icon", Game.Sprite ("Rank 1"));
		// Placing blue near z 29 puts it past the first waypoint. The following 0.1 s must turn it
		// to face +x and move it ahead of red in the ranking and on the track bar.
		blue.transform.position = new Vector3 (-0.5f, 0, 29f);
		Game.Run (0.1f);
		Assert.Equal (1, blue.GetCurrentWayPointIndex ());
		Assert.True (blue.transform.forward.x > 0.99f);
		Assert.Equal ("Blue icon", Game.Sprite ("Rank 1"));
		Assert.Equal ("Red icon", Game.Sprite ("Rank 2"));
		Assert.True (GameObject.Find ("Track Blue").GetComponent<RectTransform> ().anchoredPosition.x > GameObject.Find ("Track Red").GetComponent<RectTransform> ().anchoredPosition.x);
		// Assert.Equal goes through Vector3.Equals, which allows a gap of less than 1e-5, so float
		// rounding in the camera offset does not fail the test.
		Assert.Equal (human.transform.GetChild (0).position + new Vector3 (5.5f, 1.5f, 5f), Object.FindObjectOfType<CameraPlayer> ().transform.position);

		// Starting from waypoint 3, one frame at this spot must count a lap: GetCurrentLap gives 2
		// and the lap label reads 1/2.
		human.SetCurrentWayPointIndex (3);
		human.transform.position = new Vector3 (1.1f, 0, 0.5f);
		Engine.Frame ();
		Assert.Equal (2, human.GetCurrentLap ());
		Assert.Equal ("1/2", Game.Text ("Lap"));
	}

	[Fact]
	public void Finish_LossThenWin_RankingCoinsAndEndCanvas ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player human = Game.Human (manager), blue = manager.players[1];
		// By 6.5 s one coin has been collected along the way, as CollectedCoins shows.
		Game.Run (6.5f);
		Assert.Equal ("1", Game.Text ("CollectedCoins"));
		blue.SetCurrentLap (2);
		blue.SetCurrentWayPointIndex (3);
		// Blue finishes first, so the human finishing next ranks 2 and the level is logged as
		// failed with rank 2.
		manager.UpdateLaps (blue);
		human.SetCurrentLap (2);
		manager.UpdateLaps (human);
		string log = Game.log.ToString ();
		Assert.Contains ("Blue FINISHED THE RACE", log);
		Assert.Contains ("GameAnalytics: Fail Level2 2", log);
		Assert.Contains ("Tapdaq: interstitial video-interstitial", log);
		Assert.Equal (0f, Time.timeScale);
		Assert.False (Game.Shown ("Gameplay"));
		Assert.Equal ("Blue icon", Game.Sprite ("Final 1"));
		Assert.Equal ("Red icon", Game.Sprite ("Final 2"));
		Assert.NotNull (Game.Sprite ("Final 6"));
		Assert.Equal ("2", Game.Text ("MyRankText"));
		Assert.Equal ("Red final rank", Game.Sprite ("MyRank"));
		Assert.Equal ("1", Game.Text ("EndCoins"));
		Assert.True (Game.Shown ("YouLost"));
		Assert.False (Game.Shown ("YouWon"));
		// The one collected coin is added to the starting 100, giving 101.
		Assert.Equal (101, GameData.sharedInstance.GetCoins ());

		manager = Game.Level (2);
		Game.Run (4.2f);
		human = Game.Human (manager);
		human.SetCurrentLap (2);
		// Alone at the line, the human ranks 1, which completes the level and raises
		// UnlockedLevelsCount from 1 to 2.
		manager.UpdateLaps (human);
		Assert.Contains ("GameAnalytics: Complete Level2 1", Game.log.ToString ());
		Assert.True (Game.Shown ("YouWon"));
		Assert.Equal ("1", Game.Text ("MyRankText"));
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevelsCount"));
	}

	[Fact]
	public void LevelContent_ARoundSpawnsCoinsOneObstacleAndALife_PartsMove ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Vector3[] coins = GameObject.FindGameObjectsWithTag ("Coin").Select (c => c.transform.position).ToArray ();
		// Coins are compared with Vector3 equality, to within 1e-5 of each listed position.
		Assert.Equal (new[] { new Vector3 (0.5f, 0, 8), new Vector3 (5, 0, 30.5f) }, coins);
		GameObject spikes = Game.Spawned ("BoxSpikesA0");
		Assert.Same (GameObject.Find ("Floor").transform, spikes.transform.parent);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Gear"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Propeller"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("Life"));

		manager._PlatformsObj.createObjs ();
		// The stub removes destroyed objects only at the end of a frame, so the tag counts are
		// read after one Frame.
		Engine.Frame ();
		// After a second createObjs, exactly one obstacle of the three kinds and one life exist in
		// total.
		Assert.Single (new[] { "BoxSpikesA0", "Gear", "Propeller" }.SelectMany (GameObject.FindGameObjectsWithTag));
		Assert.Single (GameObject.FindGameObjectsWithTag ("Life"));

		ObstacleOrCoinRandomizer floor = Object.FindObjectOfType<ObstacleOrCoinRandomizer> ();
		GameObject[] spinning = {
			Object.Instantiate (floor.boxspikesprefap, Vector3.zero, Quaternion.identity),
			Object.Instantiate (floor.gearprefap, Vector3.zero, Quaternion.identity),
			Object.Instantiate (floor.propellerprefap, Vector3.zero, Quaternion.identity),
			GameObject.Find ("Gift") };
		Quaternion[] before = spinning.Select (s => s.transform.rotation).ToArray ();
		Vector3 saw = GameObject.Find ("Saw").transform.position;
		Game.Run (1f);
		// Each spinning part, and the gift, must have turned within one second. The saw must have
		// moved more than 2 along z.
		for (int i = 0; i < spinning.Length; i++) Assert.NotEqual (before[i], spinning[i].transform.rotation);
		Assert.True (GameObject.Find ("Saw").transform.position.z > saw.z + 2f);
	}

	[Fact]
	public void Pickups_ACoinCountsHidesAndComesBack_ALifeAddsOneAndGoes ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player blue = manager.players[1];
		Game.Run (3.1f);
		GameObject coin = Game.Spawned ("Coin");
		// Putting blue's CharacterController on the coin makes the stub's box overlap send
		// OnTriggerEnter on the next frame.
		blue.transform.position = coin.transform.position;
		Engine.Frame ();
		Assert.Equal ("1", Game.Text ("CollectedCoins"));
		Game.Run (0.6f);
		Assert.False (coin.GetComponent<MeshRenderer> ().enabled);
		Assert.False (coin.GetComponent<Collider> ().enabled);
		// The coin stays hidden, with renderer and collider off, and is back within the next ten
		// seconds.
		Game.Run (10f);
		Assert.True (coin.GetComponent<MeshRenderer> ().enabled);
		Assert.True (coin.GetComponent<Collider> ().enabled);

		GameObject life = Game.Spawned ("Life");
		int lives = manager.GetCurrentLifeCounter ();
		blue.transform.position = life.transform.position;
		Engine.Frame ();
		Assert.Equal ((lives + 1).ToString (), Game.Text ("Lives"));
		Game.Run (1f);
		// A destroyed object compares equal to null through the stub's == operator, so this checks
		// that the life was destroyed.
		Assert.True (life == null);
	}

	[Fact]
	public void Hazards_EachCostsALifeAndTheRunnerRespawns_AnAIJumpsAtItsTrigger ()
	{
		Game.Start ();
		GameManager manager = Game.Level (6);
		Player human = Game.Human (manager), blue = manager.players[1];
		Game.Run (3.1f);
		// With minChance at 0, blue, placed just before its jump trigger at z 11.5, must be in the
		// air 0.3 s later.
		Game.Set (blue.GetComponent<PlayerAI> (), "minChance", 0f);
		blue.transform.position = new Vector3 (-0.5f, 0, 11.5f);
		Game.Run (0.3f);
		Assert.True (blue.transform.position.y > 0.3f);

		ObstacleOrCoinRandomizer floor = Object.FindObjectOfType<ObstacleOrCoinRandomizer> ();
		Vector3[] hazards = {
			Game.Spawned ("BoxSpikesA0").transform.position,
			Object.Instantiate (floor.gearprefap, new Vector3 (0, 0, 20), Quaternion.identity).transform.position,
			Object.Instantiate (floor.propellerprefap, new Vector3 (0, 0, 24), Quaternion.identity).transform.position,
			new Vector3 (5, 0, 0) };
		// Level 6 starts the human with 7 lives, and each of the four hazards takes one.
		int lives = 7;
		foreach (Vector3 hazard in hazards) {
			human.transform.position = hazard;
			Engine.Frame ();
			Assert.Equal ((--lives).ToString (), Game.Text ("Lives"));
			Assert.True (human.dieEffect.activeSelf);
			// At 1.9 s the runner is still where it died, and by 2.1 s it has respawned near (0.5,
			// 0, 0) with the die effect off.
			Game.Run (1.9f);
			Assert.Equal (hazard.z, human.transform.position.z);
			Game.Run (0.2f);
			Assert.False (human.dieEffect.activeSelf);
			Assert.True (Vector3.Distance (human.transform.position, new Vector3 (0.5f, 0, 0)) < 0.5f);
		}
	}

	[Fact]
	public void Revive_OutOfLivesOffersAVideo_TheVideoRevives_CancelEndsTheGame ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player human = Game.Human (manager);
		Game.Run (3.1f);
		// Two lives taken first leave so few that the spike hit below brings up the revive offer
		// with the game paused.
		manager.ModifeLife (-2);
		human.transform.position = Game.Spawned ("BoxSpikesA0").transform.position;
		Engine.Frame ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Game.Shown ("RevivePanel"));
		Assert.True (Game.Shown ("ReviveVideoButton"));
		Assert.False (Game.Shown ("ReviveCoinsButton"));
		Assert.Equal ("1", Game.Text ("Lives"));

		Game.Click ("LevelCanvas", "OnClickRevive", "Video");
		Assert.Contains ("Tapdaq: rewarded video rewarded-video", Game.log.ToString ());
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Game.Shown ("GameOver"));
		// Reviving by video resumes time and leaves the human shielded.
		Assert.True (human.GetIsShielded ());

		Game.Click ("LevelCanvas", "OnClickRevive", "Cancel");
		Assert.True (Game.Shown ("GameOverPanel"));
		Assert.False (Game.Shown ("RevivePanel"));
		// Cancelling ends the game, logging the failure and showing an interstitial.
		Assert.Contains ("GameAnalytics: Fail Level2 7", Game.log.ToString ());
		Assert.Contains ("Tapdaq: interstitial video-interstitial", Game.log.ToString ());
	}

	[Fact]
	public void PauseResumeRetryNextAndQuit_TheBackButtonFollowsTheScreen ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Game.Run (4f);
		Assert.Contains (manager.players, p => p.GetComponents<AudioSource> ()[0].isPlaying);
		Engine.PressBack ();
		Engine.Frame ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Game.Shown ("Pause"));
		Assert.DoesNotContain (manager.players, p => p.GetComponents<AudioSource> ()[0].isPlaying);
		Engine.PressBack ();
		Engine.Frame ();
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Game.Shown ("Pause"));

		Game.Click ("LevelCanvas", "OnClickRetry");
		Assert.Equal ("Level 2", SceneManager.GetActiveScene ().name);
		// After the retry, the old manager is destroyed, so its implicit bool conversion is false.
		Assert.False (manager);
		Game.Click ("LevelCanvas", "OnClickNextLevel");
		Assert.Equal ("Level 3", SceneManager.GetActiveScene ().name);
		Assert.Equal (3, GameData.sharedInstance.GetCurrentLevel ());
		// A frame lets the new level's scripts run Awake and Start before GameOver is called on
		// its manager.
		Engine.Frame ();
		Object.FindObjectOfType<GameManager> ().GameOver (false);
		Engine.PressBack ();
		Engine.Frame ();
		Assert.Equal ("Main", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void Sound_TheToggleSwitchesIconsMusicAndSounds ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		AudioManager audio = AudioManager.Instance;
		Assert.True (audio.musicSource.isPlaying);
		Assert.True (Game.Shown ("SoundOn"));
		Assert.False (Game.Shown ("SoundOff"));

		Game.Click ("LevelCanvas", "OnClickSound");
		Assert.False (GameData.sharedInstance.GetSoundONOFF ());
		// Turning sound off stops the music at once. After the race starts, no runner's first
		// AudioSource may be playing.
		Assert.False (audio.musicSource.isPlaying);
		Assert.True (Game.Shown ("SoundOff"));
		Assert.False (Game.Shown ("SoundOn"));
		Game.Run (4f);
		Assert.DoesNotContain (manager.players, p => p.GetComponents<AudioSource> ()[0].isPlaying);

		Game.Click ("LevelCanvas", "OnClickSound");
		Assert.True (audio.musicSource.isPlaying);
		Assert.True (audio.soundsSource.isPlaying);
		Assert.True (Game.Shown ("SoundOn"));
	}

	[Fact]
	public void Tutorial_TheHintPausesAndTheJumpButtonClosesItAndJumps ()
	{
		Game.Start ();
		Player human = Game.Human (Game.Level (1));
		Game.Run (4f);
		Game.Click ("LevelCanvas", "OnClickJump");
		// Jumping before the hint appears leaves the runner on the ground.
		Game.Run (0.3f);
		Assert.Equal (0f, human.transform.position.y);
		Game.Run (3.5f);
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Game.Shown ("JUMP"));
		Assert.False (Game.Shown ("COIN"));
		Engine.PressBack ();
		// While the hint is open, the back button neither closes it nor resumes time.
		Engine.Frame ();
		Assert.True (Game.Shown ("JUMP"));
		Assert.Equal (0f, Time.timeScale);

		Game.Click ("LevelCanvas", "OnClickJump");
		// While timeScale is 0, the stub's frames give a deltaTime of 0 and game time does not
		// advance. The click must restore timeScale 1 for the jump to rise above 0.5.
		Game.Run (0.3f);
		Assert.False (Game.Shown ("JUMP"));
		Assert.Equal (1f, Time.timeScale);
		Assert.True (human.transform.position.y > 0.5f);
	}

	[Fact]
	public void SmallParts_LoadingDotsStoreModelsAndTheInvertedSky ()
	{
		Game.Start ();
		Game.Load ("Store");
		Assert.Equal (".", Game.Text ("Loading"));
		MeshRenderer model = GameObject.Find ("Model Red").GetComponent<MeshRenderer> ();
		Assert.False (model.enabled);
		foreach (string dots in new[] { "..", "...", "" }) {
			// Each step of 0.34 s moves the loading text one state along, from "." to "..", then
			// "...", then empty.
			Game.Run (0.34f);
			Assert.Equal (dots, Game.Text ("Loading"));
		}
		Assert.True (model.enabled);
		// A w below 0.95 means cos(angle/2) < 0.95, so the model has turned by more than about 36
		// degrees.
		Assert.True (model.transform.rotation.w < 0.95f);

		Game.Level (2);
		Mesh sky = GameObject.Find ("Sky").GetComponent<MeshFilter> ().mesh;
		// The sky's first normal must point down, and its first triangle must have its first two
		// indices swapped.
		Assert.Equal (-Vector3.up, sky.normals[0]);
		Assert.Equal (new[] { 1, 0, 2 }, sky.GetTriangles (0));
	}

	[Fact]
	public void Wizzo_OneInstance_ValuesReachTheSdkInItsOrder_PauseOnlyAfterTheSession ()
	{
		Game.Start ();
		Wizzo wizzo = Wizzo.Instance;
		// A pause before startSession must not reach the SDK: the expected log has no onPause
		// ahead of init.
		Engine.SetPaused (true);
		Game.Load ("Store");
		Assert.Same (wizzo, Wizzo.Instance);
		Assert.True (wizzo);

		wizzo.startSession (false);
		wizzo.trackAction ("HIGHSCORE");
		wizzo.trackPurchase (1.5, "EUR", "r1", PurchaseType.COSMETIC_ITEMS);
		wizzo.trackPurchaseWithVerification (2.5, "EUR", "p1", "data", "r2", PurchaseType.ITEM_BUNDLES);
		Engine.SetPaused (true);
		Engine.SetPaused (false);
		// Only lines containing "(" are compared. The second purchase lists r2 before p1 because
		// the SDK method takes receiptId before productId.
		Assert.Equal (new[] {
			"WappierCoreSDK.init(UnityPlayerActivity, NONE)",
			"Wizzo.setCampaign(wizzo)",
			"WappierCoreSDK.trackAction(HIGHSCORE)",
			"WappierCoreSDK.trackPurchase(1.5, EUR, r1, COSMETIC_ITEMS)",
			"WappierCoreSDK.trackPurchase(2.5, EUR, r2, p1, data, ITEM_BUNDLES)",
			"WappierCoreSDK.onPause()",
			"WappierCoreSDK.onResume()" }, Game.log.ToString ().Split ('\n').Select (l => l.Trim ()).Where (l => l.Contains ("(")));
	}
}
