// Test helpers: each test starts from empty PlayerPrefs, an empty engine and a seeded Random, loads
// the example's scenes and drives them as the example program does.
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Game
{
	public static StringWriter log;

	static Game ()
	{
		// The config folder is named with the process id so that separate test processes get
		// separate folders. Setting it here, in the static constructor, means it runs once and
		// before any other member of this class is used.
		System.Environment.SetEnvironmentVariable ("XDG_CONFIG_HOME", Path.Combine (Path.GetTempPath (), "game-tests-" + System.Environment.ProcessId));
		Scenes.Register ();
	}

	/// <summary>A fresh start: empty prefs and scene, seeded Random, then "Main" loaded.</summary>
	public static void Start (int seed = 1)
	{
		// The steps run in this order so that nothing from an earlier test survives: engine,
		// prefs, seed and ad state are all reset before "Main" loads. This also means any Random
		// draws made while the scene loads come out the same for a given seed.
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (seed);
		// Set back to true on every start because a test may set it to false.
		TapdaqAdManager.sharedInstance.rewardedVideoReady = true;
		log = new StringWriter ();
		// Console output goes into a new log on each start, so `log` holds only the current test's
		// output.
		System.Console.SetOut (log);
		Load ("Main");
	}

	public static void Load (string scene)
	{
		SceneManager.LoadScene (scene);
		// One frame is advanced so that the scene just requested is in place before callers look
		// up its objects.
		Engine.Frame ();
	}

	public static GameManager Level (int level)
	{
		// The level is stored before its scene loads, so the scene can read it. For example, 2
		// loads "Level 2".
		GameData.sharedInstance.SetCurrentLevel (level);
		Load ("Level " + level);
		return Object.FindObjectOfType<GameManager> ();
	}

	/// <summary>
	/// The human's runner is the player whose index matches the selected character.
	/// </summary>
	public static Player Human (GameManager manager) { return manager.players[GameData.sharedInstance.GetSelectedCharacterIndex ()]; }

	public static void Click (string target, string method, object value = null)
	{
		// A null value means the method is called with no argument, so null itself cannot be
		// passed on.
		if (value == null) GameObject.Find (target).SendMessage (method);
		else GameObject.Find (target).SendMessage (method, value);
	}

	public static void Run (float seconds) { Engine.Run (seconds); }

	public static bool Shown (string name) { return GameObject.Find (name) != null; }

	public static string Text (string name)
	{
		GameObject go = GameObject.Find (name);
		// TextMeshPro text is tried first, then legacy `Text`. A name that `Find` cannot match
		// gives a null object here and throws.
		return go.GetComponent<TextMeshProUGUI> ()?.text ?? go.GetComponent<Text> ().text;
	}

	public static string Sprite (string name) { return GameObject.Find (name).GetComponent<Image> ().sprite?.name; }

	public static object Get (object target, string field) { return FieldOf (target, field).GetValue (target); }
	public static void Set (object target, string field, object value) { FieldOf (target, field).SetValue (target, value); }

	static FieldInfo FieldOf (object target, string field)
	{
		// Only instance fields of the runtime type are searched, public or not. An unknown name
		// returns null, and `Get` or `Set` then throw.
		return target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	/// <summary>
	/// The first object with the tag is returned. An empty result throws instead of returning null.
	/// </summary>
	public static GameObject Spawned (string tag) { return GameObject.FindGameObjectsWithTag (tag)[0]; }
}
