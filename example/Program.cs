// The example program: it plays the Unity engine's part for the game. It loads "Main", then reads
// commands from standard input, one a line, and ends at the end of its input (see README).
// With the argument "wizzo" it runs the Wizzo library's example instead.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using WizzoSDK;

public static class Program
{
	public static void Main (string[] args)
	{
		if (args.Length > 0 && args[0] == "wizzo") {
			RunWizzo ();
			return;
		}
		// A fixed seed makes the random draws repeat from run to run, so the same input gives the
		// same game.
		UnityEngine.Random.InitState (1);
		Scenes.Register ();
		// Main is loaded before any input is read, so scripted commands start from the main menu
		// with its objects in place.
		Run ("load Main");
		string line;
		while ((line = Console.ReadLine ()) != null) Run (line.Trim ());
	}

	public static void Run (string line)
	{
		// Splits into at most four words, and the fourth keeps the rest of the line: "click Shop
		// SetName Big Red" sends the value "Big Red".
		string[] words = line.Split (' ', 4, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped without being echoed.
		if (words.Length == 0 || line.StartsWith ("#")) return;
		Console.WriteLine ("> " + line);
		switch (words[0]) {
		case "load":
			// The scene name comes from the raw line, not from words, so a name with a space such
			// as "Level 3" loads whole.
			SceneManager.LoadScene (line.Substring (4).Trim ());
			Engine.Frame ();
			break;
		case "wait":
			// The seconds are parsed with the invariant culture, so "0.5" reads the same under any
			// locale.
			Engine.Run (float.Parse (words[1], CultureInfo.InvariantCulture));
			break;
		case "click":
			GameObject target = GameObject.Find (words[1]);
			if (target == null) Console.WriteLine ("no active object named " + words[1]);
			else if (words.Length < 4) target.SendMessage (words[2]);
			else target.SendMessage (words[2], Value (words[3]));
			break;
		case "back":
			Engine.PressBack ();
			Engine.Frame ();
			break;
		case "pause":
		case "resume":
			Engine.SetPaused (words[0] == "pause");
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("unknown command: " + words[0]);
			break;
		}
	}

	/// <summary>
	/// Picks the argument's type by trying int first, then bool: "3" gives the int 3, "true" gives
	/// a bool, and "Red" stays a string.
	/// </summary>
	static object Value (string text)
	{
		if (int.TryParse (text, out int number)) return number;
		if (bool.TryParse (text, out bool flag)) return flag;
		return text;
	}

	static void Show ()
	{
		// Before any GameData exists, the stored coins print as "-".
		string coins = GameData.sharedInstance != null ? GameData.sharedInstance.GetCoins ().ToString () : "-";
		Console.WriteLine ("scene: " + SceneManager.GetActiveScene ().name + ", time scale: " + Time.timeScale + ", stored coins: " + coins);
		// Only text labels and enabled images are printed, each after its object's name; an image
		// with no sprite prints as [].
		foreach (Behaviour b in UnityEngine.Object.FindObjectsOfType<Behaviour> ()) {
			if (b is Text text) Console.WriteLine ("  " + b.name + ": " + text.text);
			else if (b is TextMeshProUGUI label) Console.WriteLine ("  " + b.name + ": " + label.text);
			else if (b is Image image && image.enabled) Console.WriteLine ("  " + b.name + ": [" + (image.sprite != null ? image.sprite.name : "") + "]");
		}
	}

	/// <summary>
	/// Drives the Wizzo library without the game: a session, an action, two purchases, one frame,
	/// then a pause and a resume.
	/// </summary>
	static void RunWizzo ()
	{
		Wizzo wizzo = Wizzo.Instance;
		wizzo.startSession (true);
		wizzo.trackAction (WizzoSDK.Action.LEVELCOMPLETE.ToString ());
		wizzo.trackPurchase (0.99, "USD", "receipt-1", PurchaseType.REMOVE_ADS);
		wizzo.trackPurchaseWithVerification (4.99, "USD", "coins_500", "receipt-data", "receipt-2", PurchaseType.PREMIUM_CURRENCY);
		Engine.Frame ();
		Engine.SetPaused (true);
		Engine.SetPaused (false);
	}
}
