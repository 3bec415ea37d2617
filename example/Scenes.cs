// The example's scene builders. They stand in for the game's scene files: each makes a scene's
// objects in code, in an order that wakes them as the game expects. Art is blank: sprites and
// clips are named after what they show.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using NorleTro.SceneTransition;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders are registered by scene name and run by Engine when that scene is loaded.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Indexes into this list line up everywhere: the same index picks a runner's model, price,
	/// icons, ranking sprites and start spot, and index 0 is the only runner available at first.
	/// </summary>
	public static readonly string[] runnerNames = { "Red", "Blue", "Green", "Yellow", "Purple", "Orange" };

	/// <summary>The track: a rectangle, its long sides along z, its short sides along x.</summary>
	public const float trackLength = 30f, trackWidth = 10f;

	/// <summary>
	/// Registers "Main", "Store" and "Level 1" to "Level 6".
	/// </summary>
	public static void Register ()
	{
		Engine.RegisterScene ("Main", BuildMain);
		Engine.RegisterScene ("Store", BuildStore);
		for (int level = 1; level <= 6; level++) {
			// The copy gives each lambda its own number; capturing level itself would share the
			// one loop variable, and every level scene would be built with 7, its value once the
			// loop ends.
			int number = level;
			Engine.RegisterScene ("Level " + number, () => BuildLevel (number));
		}
	}

	static void BuildMain ()
	{
		GameData data = Obj ("GameData").AddComponent<GameData> ();
		// One flag per runner, true only for index 0: Red is available, the other five are not.
		data.charactersAvailability = runnerNames.Select (r => (ObscuredBool)(r == runnerNames[0])).ToList ();
		// Both AudioSources sit on one object; music and sounds use separate sources, so a button
		// click does not cut off the music.
		GameObject audio = Obj ("AudioManager");
		AudioManager audioManager = audio.AddComponent<AudioManager> ();
		audioManager.musicSource = audio.AddComponent<AudioSource> ();
		audioManager.soundsSource = audio.AddComponent<AudioSource> ();
		audioManager.gameplayMusic = new AudioClip ("gameplay music");
		audioManager.buttonSound = new AudioClip ("button click");
		audioManager.wonSound = new AudioClip ("won jingle");
		UI ("MainCanvas", null).AddComponent<MainCanvasManager> ();
	}

	static void BuildStore ()
	{
		// The models are children of Models in runnerNames order, each with its own PlayerStore
		// and MeshRenderer.
		UICharacterChoosing models = Obj ("Models").AddComponent<UICharacterChoosing> ();
		models.characters = runnerNames.Select (r => Obj ("Model " + r, models.transform)).ToArray ();
		foreach (GameObject model in models.characters) {
			model.AddComponent<PlayerStore> ();
			model.AddComponent<MeshRenderer> ();
		}
		Transform canvas = UI ("StoreCanvas", null).transform;
		Image[] icons = runnerNames.Select (r => Picture ("Icon " + r, canvas, r + " icon")).ToArray ();
		CharacterStore store = UI ("CharacterStore", canvas).AddComponent<CharacterStore> ();
		// Set reaches the store's private serialized fields; its public ones are assigned directly
		// further down.
		Set (store, "charactersModels", models);
		// Prices by index: Red 0, Blue 100, Green 150, Yellow 200, Purple 300, Orange 500.
		Set (store, "charactersPrices", new ObscuredInt[] { 0, 100, 150, 200, 300, 500 });
		Set (store, "getMoreCoinsPanel", Picture ("GetMoreCoinsPanel", canvas, "get more coins", false).gameObject);
		Set (store, "coinsText", Label ("Coins", canvas));
		Set (store, "priceText", Label ("Price", canvas));
		Set (store, "charactersIcons", icons);
		Set (store, "charactersIconsSelected", runnerNames.Select (r => new Sprite (r + " icon selected")).ToArray ());
		// The unselected sprites are the icons' own starting sprites, so every icon starts out
		// unselected; the selected ones are new sprites.
		Set (store, "charactersIconsUnSelected", icons.Select (i => i.sprite).ToArray ());
		// Three buttons in this order; "Buy", for one, gives the object "BuyButton" with the
		// sprite "buy button".
		Set (store, "actionButtons", new[] { "Buy", "Select", "Selected" }.Select (b => Picture (b + "Button", canvas, b.ToLower () + " button").gameObject).ToArray ());
		store.IAPPrefab = CoinShopPrefab ();
		store.priceImage = Picture ("PriceImage", canvas, "price coin").gameObject;
		store.buyTitle = Picture ("BuyTitle", canvas, "buy title").gameObject;
		// The loading label is a plain Text, with LoadingText on the same object.
		GameObject loading = UI ("Loading", canvas);
		loading.AddComponent<Text> ();
		loading.AddComponent<LoadingText> ();
	}

	static void BuildLevel (int level)
	{
		// With these, the four corners sit at (0,0,0), (0,0,30), (10,0,30) and (10,0,0).
		const float L = trackLength, W = trackWidth;
		// Waypoint i stands at a corner and turns runners into direction i; waypoint 0 is at the
		// start line, with the lap line.
		Vector3[] corners = { new Vector3 (0, 0, 0), new Vector3 (0, 0, L), new Vector3 (W, 0, L), new Vector3 (W, 0, 0) };
		Transform[] wayPoints = new Transform[corners.Length];
		for (int i = 0; i < corners.Length; i++) {
			GameObject waypoint = Obj ("Waypoint " + i, null, corners[i]);
			// The yaw 90 times i faces along the side that starts at that corner: 0 faces +z up
			// the first side, 90 faces +x, 180 faces -z and 270 faces -x back toward the start.
			waypoint.transform.rotation = Quaternion.Euler (0, 90 * i, 0);
			WaypointTrigger trigger = waypoint.AddComponent<WaypointTrigger> ();
			trigger.direction = i;
			trigger.indexInRace = i;
			// A 2 by 8 by 2 box around each corner.
			Box (waypoint, 2, 8, 2);
			wayPoints[i] = waypoint.transform;
		}
		// Obj's default position leaves the lap line at the origin, on top of waypoint 0.
		GameObject lapLine = Obj ("LapLine");
		lapLine.AddComponent<LapLineManager> ();
		Box (lapLine, 2, 8, 2);

		GameObject coin = Obj ("Coin");
		coin.tag = "Coin";
		// Coins gets its clip, its renderer and a Shine child through its fields.
		Coins coins = coin.AddComponent<Coins> ();
		coin.AddComponent<AudioSource> ();
		coins.coinsound = new AudioClip ("coin");
		coins.myMesh = coin.AddComponent<MeshRenderer> ();
		coins.shineEffect = Obj ("Shine", coin.transform);
		Box (coin, 0.5f, 3, 0.5f);
		// The coin is kept as a prefab and handed to the floor and to the capsule platform as
		// their coin prefab.
		Engine.KeepAsPrefab (coin);

		// First side: a coin in the human lane, then one obstacle, with the AI's jump trigger ahead.
		GameObject floor = Obj ("Floor", null, new Vector3 (0, 0, 14));
		// coinPosition is local to the floor at z = 14, so the coin stands at (0.5, 0, 8), half a
		// unit to the side of the start line's x.
		floor.tag = "Floor";
		ObstacleOrCoinRandomizer randomizer = floor.AddComponent<ObstacleOrCoinRandomizer> ();
		randomizer.coinPosition = Obj ("CoinPosition", floor.transform, new Vector3 (0.5f, 0, -6)).transform;
		// The three obstacle kinds share one spot at the floor's origin, (0, 0, 14).
		randomizer.spikesPosition = randomizer.gearPosition = randomizer.propellerPosition = Obj ("ObstaclePosition", floor.transform).transform;
		randomizer.coinprefap = coin;
		// Each hazard is a prefab with its own tag, script and a 2 by 1 by 0.5 box.
		randomizer.boxspikesprefap = Hazard<RotateBoxspikes> ("Spikes", "BoxSpikesA0");
		randomizer.gearprefap = Hazard<RotateGear> ("Gear", "Gear");
		randomizer.propellerprefap = Hazard<RotatePropeller> ("Propeller", "Propeller");
		// At z = 12 the AI's trigger lies 2 units before the obstacle spot.
		Box (Obj ("ObstacleAITrigger", null, new Vector3 (0, 0, 12)), 2, 8, 0.5f).gameObject.AddComponent<ObstacleAITrigger> ();
		if (level == 1) {
			// The hint name matches one of the children of the Hint prefab made in
			// BuildLevelCanvas.
			Box (Obj ("TutorialJump", null, new Vector3 (0, 0, 12)), 2, 8, 0.5f).gameObject.AddComponent<PlayerTutorialTrigger> ().hintName = "JUMP";
		}
		GameObject mover = Obj ("MoveObstacle");
		MoveObstacle moveObstacle = mover.AddComponent<MoveObstacle> ();
		// The saw starts at Point A; both points are children of a mover at the origin, so their
		// local positions are world ones, 20 units apart along z at x = -4.
		moveObstacle.objectToMove = Obj ("Saw", null, new Vector3 (-4, 0, 5)).transform;
		moveObstacle.points = new[] { Obj ("Point A", mover.transform, new Vector3 (-4, 0, 5)).transform, Obj ("Point B", mover.transform, new Vector3 (-4, 0, 25)).transform };

		// Second side: a capsule platform's coin. Third side: a life. Fourth side: a pit.
		GameObject capsule = Obj ("FloorCapsule", null, new Vector3 (W / 2, 0, L));
		// In the middle of the second side, at (5, 0, 30); its coin point lies half a unit further
		// along z.
		capsule.tag = "Floor";
		FloorcapsuleObj capsuleObj = capsule.AddComponent<FloorcapsuleObj> ();
		capsuleObj.coinPosition = Obj ("CoinPosition", capsule.transform, new Vector3 (0, 0, 0.5f)).transform;
		capsuleObj.coinPrefab = coin;
		// Half a unit outside the third side (x = 10), halfway along it at z = 15.
		GameObject lifePlatform = Obj ("LifePlatform", null, new Vector3 (W + 0.5f, 0, L / 2));
		lifePlatform.tag = "LifePlatform";
		GameObject life = Obj ("Life");
		life.tag = "Life";
		life.AddComponent<Lifes> ().lifesound = new AudioClip ("life");
		life.AddComponent<AudioSource> ();
		Box (life, 0.5f, 3, 0.5f);
		// Like the coin, the life is kept as a prefab and given to the platform as lifePrefab.
		lifePlatform.AddComponent<LifePlatform> ().lifePrefab = Engine.KeepAsPrefab (life);
		// The impact plane sits 0.4 below the ground in the middle of the fourth side, at (5,
		// -0.4, 0).
		Box (Obj ("ImpactPlane", null, new Vector3 (W / 2, -0.4f, 0)), 1, 1, 2).gameObject.AddComponent<ImpactplaneTrigger> ();
		// At x = 7, 2 units before the impact plane for runners moving toward -x along the fourth
		// side.
		Box (Obj ("PitAITrigger", null, new Vector3 (W / 2 + 2, 0, 0)), 0.5f, 8, 2).gameObject.AddComponent<ObstacleAITrigger> ();

		GameObject sky = Obj ("Sky");
		// One triangle with three upward normals, enough of a mesh for InvertNormals to work on.
		Mesh mesh = new Mesh { normals = new[] { Vector3.up, Vector3.up, Vector3.up } };
		mesh.SetTriangles (new[] { 0, 1, 2 }, 0);
		sky.AddComponent<MeshFilter> ().mesh = mesh;
		sky.AddComponent<MeshRenderer> ();
		sky.AddComponent<InvertNormals> ();
		// The gift stands at the middle of the track, (5, 0, 15).
		Obj ("Gift", null, new Vector3 (W / 2, 0, L / 2)).AddComponent<RotateGift> ();

		// Start spots behind the start line: the first spot, then a row of five.
		Vector3[] spots = { new Vector3 (0, 0, -1), new Vector3 (-1, 0, -3.5f), new Vector3 (-0.5f, 0, -3.5f), new Vector3 (0, 0, -3.5f), new Vector3 (0.5f, 0, -3.5f), new Vector3 (1, 0, -3.5f) };
		// Runner i stands on spot i, under "Start 1" to "Start 6"; Red gets the first spot at (0,
		// 0, -1), the others the row at z = -3.5.
		Player[] players = runnerNames.Select ((r, i) => Runner (r, Obj ("Start " + (i + 1), null, spots[i]).transform)).ToArray ();
		CameraPlayer cameraPlayer = Obj ("Camera").AddComponent<CameraPlayer> ();
		LevelCanvasManager canvas = BuildLevelCanvas ();

		// PlatformsObj wakes before GameManager, whose Start asks it for the first round.
		GameObject managerObject = Obj ("GameManager");
		PlatformsObj platforms = managerObject.AddComponent<PlatformsObj> ();
		// IaGame is added between PlatformsObj and GameManager, with timesrunner set to 2.
		managerObject.AddComponent<IaGame> ().timesrunner = 2f;
		GameManager manager = managerObject.AddComponent<GameManager> ();
		manager.wayPoints = wayPoints;
		manager.players = players;
		// Two laps to finish a race.
		manager.numberOfLaps = 2;
		manager._LevelCanvasManager = canvas;
		manager._PlatformsObj = platforms;
		// The first start point is Red's, since Red is players[0].
		manager.firstStartPoint = players[0].startPoint;
		manager._CameraFollow = cameraPlayer;
	}

	/// <summary>
	/// Builds one runner at its start point; every runner gets both Player and PlayerAI.
	/// </summary>
	static Player Runner (string name, Transform startPoint)
	{
		GameObject go = Obj (name, null, startPoint.position);
		go.tag = "Player";
		// "AI" is layer 9 in the LayerMask table.
		go.layer = LayerMask.NameToLayer ("AI");
		Player player = go.AddComponent<Player> ();
		go.AddComponent<PlayerAI> ();
		go.AddComponent<CharacterController> ().size = new Vector3 (0.5f, 1, 0.5f);
		go.AddComponent<AudioSource> ();
		// Each runner gets two AudioSources.
		go.AddComponent<AudioSource> ();
		player.anim = go.AddComponent<Animator> ();
		Obj ("CameraTarget", go.transform, new Vector3 (0, 1, 0));
		// The indicator, 2 units above the runner, and the die effect, at its feet, both start
		// inactive.
		player.myIndicator = Obj ("Indicator", go.transform, new Vector3 (0, 2, 0), false);
		player.dieEffect = Obj ("DieEffect", go.transform, Vector3.zero, false);
		player.runnersound = new AudioClip ("footsteps");
		player.screamsound = new AudioClip ("scream");
		player.deathscreamsound = new AudioClip ("death scream");
		player.startPoint = startPoint;
		return player;
	}

	/// <summary>
	/// Builds the level HUD under one LevelCanvas root: gameplay, game-over, game-end and pause
	/// panels, plus the hint and coin-shop prefabs.
	/// </summary>
	static LevelCanvasManager BuildLevelCanvas ()
	{
		GameObject root = UI ("LevelCanvas", null);
		LevelCanvasManager m = root.AddComponent<LevelCanvasManager> ();
		m.playerImagesPng = runnerNames.Select (r => new Sprite (r + " icon")).ToArray ();
		m.playerFinalRankImages = runnerNames.Select (r => new Sprite (r + " final rank")).ToArray ();

		// The assignment inside the expression stores the panel in the manager and keeps its
		// transform as the parent for the labels that follow.
		Transform gameplay = (m._CanvasGameplay = UI ("Gameplay", root.transform)).transform;
		m.currentLapText = Label ("Lap", gameplay);
		m.lifeText = Label ("Lives", gameplay);
		m.collectedCoinsText = Label ("CollectedCoins", gameplay);
		m.coinsStoredText = Label ("StoredCoins", gameplay);
		// Rank images start with no sprite.
		m.rankingImages = runnerNames.Select ((r, i) => Picture ("Rank " + (i + 1), gameplay, null)).ToArray ();
		foreach (Image image in m.rankingImages) image.gameObject.AddComponent<Animator> ();
		RectTransform bar = (RectTransform)UI ("TrackBar", gameplay).transform;
		// The bar is 600 by 40 units; the track icons are its children.
		bar.sizeDelta = new Vector2 (600, 40);
		m.trackBar = bar;
		m.trackIconsTransforms = runnerNames.Select (r => (RectTransform)Picture ("Track " + r, bar, r + " icon").transform).ToArray ();
		m.countDownObject = UI ("CountDown", gameplay);
		// Countdown children named "0" to "3", each inactive, each with an Animator.
		for (int i = 0; i < 4; i++) Picture (i.ToString (), m.countDownObject.transform, "countdown " + i, false).gameObject.AddComponent<Animator> ();
		m.soundOnObj = Picture ("SoundOn", gameplay, "sound on").gameObject;
		m.soundOffObj = Picture ("SoundOff", gameplay, "sound off").gameObject;

		// Only the gameplay panel starts active; game over and game end start hidden.
		Transform gameOver = (m._CanvasGameOver = UI ("GameOver", root.transform, false)).transform;
		Transform revive = (m._RevivePanel = Picture ("RevivePanel", gameOver, "revive panel").gameObject).transform;
		m._ReviveVideoButton = Picture ("ReviveVideoButton", revive, "revive with video").gameObject;
		m._ReviveCoinsButton = Picture ("ReviveCoinsButton", revive, "revive with coins").gameObject;
		m.coinsRevivePriceText = Label ("RevivePrice", m._ReviveCoinsButton.transform);
		// Range(1, 4) yields 1 to 4, so there are four revive character images.
		m.reviveCharactersImages = Enumerable.Range (1, 4).Select (i => Picture ("ReviveCharacter " + i, revive, "revive character " + i).gameObject).ToArray ();
		m._GameOverPanel = Picture ("GameOverPanel", gameOver, "game over").gameObject;

		Transform end = (m._CanvasGameEnd = UI ("GameEnd", root.transform, false)).transform;
		m.youWonImage = Picture ("YouWon", end, "you won").gameObject;
		m.youWonImage.AddComponent<Animator> ();
		m.YouLostImage = Picture ("YouLost", end, "you lost").gameObject;
		m.finalRankingImages = runnerNames.Select ((r, i) => Picture ("Final " + (i + 1), end, null)).ToArray ();
		m.myPlayerFinalRankingImage = Picture ("MyRank", end, null);
		m.myPlayerFinalRankingText = Label ("MyRankText", end);
		m.gameEndCoinsText = Label ("EndCoins", end);
		m.lostcounterText = UI ("LostCounter", end).AddComponent<Text> ();
		m.unlockNewLevelObj = Picture ("UnlockNewLevel", end, "new level unlocked").gameObject;
		m.unlockNewLevelObj.AddComponent<Animator> ();

		m._CanvasPause = Picture ("Pause", root.transform, "pause menu", false).gameObject;
		m.getMoreCoinsPanel = Picture ("GetMoreCoinsPanel", root.transform, "get more coins", false).gameObject;
		// Hint has no parent, and its three pictures start inactive; each name matches a hintName
		// such as "JUMP".
		GameObject hint = UI ("Hint", null);
		foreach (string hintName in new[] { "JUMP", "COIN", "CHECKPOINT" }) Picture (hintName, hint.transform, hintName.ToLower () + " hint", false);
		m.hintPrefab = Engine.KeepAsPrefab (hint);
		m.IAPPrefab = CoinShopPrefab ();
		return m;
	}

	/// <summary>
	/// Each call makes a new prefab, so the store and each level get their own coin shop.
	/// </summary>
	static GameObject CoinShopPrefab ()
	{
		Image shop = Picture ("CoinShop", null, "coin shop");
		shop.gameObject.AddComponent<IAPCanvasManager> ();
		return Engine.KeepAsPrefab (shop.gameObject);
	}

	/// <summary>
	/// T is the hazard's script; the prefab is returned, not left in place.
	/// </summary>
	static GameObject Hazard<T> (string name, string tag) where T : Component
	{
		GameObject go = Obj (name);
		go.tag = tag;
		go.AddComponent<T> ();
		Box (go, 2, 1, 0.5f);
		return Engine.KeepAsPrefab (go);
	}

	/// <summary>
	/// The parent is set before the position, so localPosition is relative to it; with no parent it
	/// is the world position.
	/// </summary>
	static GameObject Obj (string name, Transform parent = null, Vector3 localPosition = default, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Created with a RectTransform, as UI objects have; no position is set.
	/// </summary>
	static GameObject UI (string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject (name, typeof (RectTransform));
		go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// A null sprite name leaves the image without a sprite.
	/// </summary>
	static Image Picture (string name, Transform parent, string sprite, bool active = true)
	{
		Image image = UI (name, parent, active).AddComponent<Image> ();
		image.sprite = sprite == null ? null : new Sprite (sprite);
		return image;
	}

	static TextMeshProUGUI Label (string name, Transform parent)
	{
		return UI (name, parent).AddComponent<TextMeshProUGUI> ();
	}

	/// <summary>
	/// A box around the object, sized x by y by z.
	/// </summary>
	static Collider Box (GameObject go, float x, float y, float z)
	{
		Collider collider = go.AddComponent<Collider> ();
		collider.size = new Vector3 (x, y, z);
		return collider;
	}

	/// <summary>Fills a serialized field, private ones too, as loading a scene file does.</summary>
	static void Set (object target, string field, object value)
	{
		// A misspelled field name makes GetField return null and the call throw
		// NullReferenceException.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}
}
