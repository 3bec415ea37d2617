/*
 * Bridges Unity game code to an Android Java SDK through JNI wrappers, exposed as a lazily created
 * singleton component that survives scene loads. The constructor resolves the Java classes and the
 * current Unity activity. startSession initialises the core SDK with a log level, fetches the Java
 * singletons and sets a fixed campaign name. Tracking calls and Unity pause or resume events are
 * forwarded to the core instance, which exists only after startSession has run.
 */
using UnityEngine;
using System;

namespace WizzoSDK
{
	public enum Action
	{
		LEVELCOMPLETE, HIGHSCORE, ACHIEVEMENT, LEADERBOARD
	}

	public enum PurchaseType
	{
		CURRENCY, PREMIUM_CURRENCY, EXTRA_CONTENT, COSMETIC_ITEMS, UPGRADE_ITEMS, REMOVE_ADS, ITEM_BUNDLES
	}

	public class Wizzo : MonoBehaviour
	{
		private static Wizzo sInstance;
		private const string sCampaignName = "wizzo";
		
		private AndroidJavaClass jcWappier, jcWizzo;
		private AndroidJavaObject joWappierInstance, joWizzoInstance, joCurrentActivity;
		private AndroidJavaObject jcUnityPlayer;
		
		public static Wizzo Instance {
			get { 
				// The first access creates a GameObject holding the component; later accesses
				// return that same component.
				if (sInstance == null) {
					GameObject go = new GameObject("Wizzo");
					WizzoSDK.Wizzo wrapper = go.AddComponent<WizzoSDK.Wizzo>();
					sInstance = wrapper;
					// Keeps the component alive across scene loads so pause and resume events keep
					// reaching the SDK.
					DontDestroyOnLoad(sInstance);
				}
				return sInstance;
			}
		}

		private bool sessionStarted = false;

		public void startSession(bool debugMode) 
		{
			sessionStarted = true;
			_startSession(debugMode);
		}
			
		public void trackAction(string action) {
			_trackAction(action);
		}

		public void trackPurchase(double revenue, string currencyCode, string receiptId, PurchaseType purchaseType) {
			_trackPurchase(revenue, currencyCode, receiptId, purchaseType);
		}
		
		public void trackPurchaseWithVerification(double revenue, string currencyCode, string productId, string receiptData, string receiptId, PurchaseType purchaseType) {
			_trackPurchaseWithVerification(revenue, currencyCode, productId, receiptData, receiptId, purchaseType);
		}
		
		void OnApplicationFocus(bool focus) {}
		
		void OnApplicationPause(bool pause) 
		{
			// Before startSession the core instance is unset, so lifecycle events are ignored
			// until then.
			if (sessionStarted) 
			{
				if (pause) {
					_onPause();
				}
				else {
					_onResume();
				}
			}
		}

		void OnApplicationQuit() {}
		
		private Wizzo() 
		{
			jcWappier = new AndroidJavaClass ("com.wappier.sdk.agent.WappierCoreSDK");
			jcWizzo = new AndroidJavaClass ("com.wappier.wizzosdk.Wizzo");
			
			jcUnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			joCurrentActivity = jcUnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		
		private void _startSession(bool debugMode) 
		{
			AndroidJavaClass logLevelJavaObject = new AndroidJavaClass("com.wappier.sdk.log.LogLevel");
			// A true debugMode selects the Java DEBUG log level; false selects NONE.
			AndroidJavaObject debugLevel = debugMode ? logLevelJavaObject.GetStatic<AndroidJavaObject>("DEBUG") : logLevelJavaObject.GetStatic<AndroidJavaObject>("NONE");
			jcWappier.CallStatic<AndroidJavaObject> ("init", joCurrentActivity, debugLevel);
			joWappierInstance = jcWappier.CallStatic<AndroidJavaObject> ("getInstance");

			joWizzoInstance = jcWizzo.CallStatic<AndroidJavaObject> ("getInstance");
			joWizzoInstance.Call ("setCampaign", new object[] {sCampaignName});
		}

		private void _trackAction (string action)
		{
			// Requires startSession to have run, because joWappierInstance is only assigned there.
			joWappierInstance.Call ("trackAction", new object[] { action });
		}

		private void _trackPurchase (double revenue, string currencyCode, string receiptId, PurchaseType purchaseType)
		{
			// The enum is sent by name, so PurchaseType.REMOVE_ADS arrives on the Java side as
			// "REMOVE_ADS".
			joWappierInstance.Call ("trackPurchase", new object[] { revenue, currencyCode, receiptId, purchaseType.ToString() });
		}

		private void _trackPurchaseWithVerification (double revenue, string currencyCode, string productId, string receiptData, string receiptId, PurchaseType purchaseType)
		{
			// Arguments go to the Java side in a different order from this method's parameters,
			// with receiptId placed before productId and receiptData.
			joWappierInstance.Call ("trackPurchase", new object[] { revenue, currencyCode, receiptId, productId, receiptData, purchaseType.ToString() });
		}
			
		private void _onResume() 
		{
			joWappierInstance.Call("onResume");
		}
		
		private void _onPause() 
		{
			joWappierInstance.Call("onPause");
		}
	}
}
