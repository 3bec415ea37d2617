// Stand-in for the Android side of the Wizzo SDK: the Java classes that Wizzo.cs reaches through
// AndroidJavaClass, by their Java names. The real SDK sends to a server that can't be had here, so
// each call logs its name and values.
using System.Linq;
using UnityEngine;

namespace com.unity3d.player
{
	/// <summary>
	/// The Java side of the SDK as plain classes. Tests read the calls back from the lines that
	/// WappierCoreSDK.Log writes, with doubles formatted in the invariant culture.
	/// </summary>
	public class UnityPlayer
	{
		public static UnityPlayer currentActivity = new UnityPlayer ();
		public override string ToString () { return "UnityPlayerActivity"; }
	}
}

namespace com.wappier.sdk.log
{
	public class LogLevel
	{
		public static readonly LogLevel DEBUG = new LogLevel ("DEBUG"), NONE = new LogLevel ("NONE");
		string name;
		LogLevel (string name) { this.name = name; }
		public override string ToString () { return name; }
	}
}

namespace com.wappier.sdk.agent
{
	public class WappierCoreSDK
	{
		static WappierCoreSDK instance;

		internal static void Log (string call, params object[] values)
		{
			Debug.Log (call + "(" + string.Join (", ", values.Select (v => v is double d ? d.ToString (System.Globalization.CultureInfo.InvariantCulture) : v)) + ")");
		}

		public static void init (object context, com.wappier.sdk.log.LogLevel logLevel)
		{
			instance = new WappierCoreSDK ();
			Log ("WappierCoreSDK.init", context, logLevel);
		}

		public static WappierCoreSDK getInstance () { return instance; }

		public void trackAction (string action) { Log ("WappierCoreSDK.trackAction", action); }

		public void trackPurchase (double revenue, string currencyCode, string receiptId, string purchaseType)
		{
			Log ("WappierCoreSDK.trackPurchase", revenue, currencyCode, receiptId, purchaseType);
		}

		public void trackPurchase (double revenue, string currencyCode, string receiptId, string productId, string receiptData, string purchaseType)
		{
			Log ("WappierCoreSDK.trackPurchase", revenue, currencyCode, receiptId, productId, receiptData, purchaseType);
		}

		public void onPause () { Log ("WappierCoreSDK.onPause"); }
		public void onResume () { Log ("WappierCoreSDK.onResume"); }
	}
}

namespace com.wappier.wizzosdk
{
	public class Wizzo
	{
		static Wizzo instance = new Wizzo ();
		public static Wizzo getInstance () { return instance; }
		public void setCampaign (string campaign) { com.wappier.sdk.agent.WappierCoreSDK.Log ("Wizzo.setCampaign", campaign); }
	}
}
