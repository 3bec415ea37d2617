// Stand-in for the Tapdaq ad service, which is not rebuilt: a rewarded video is ready; showing one
// logs it and then calls the reward action, as a fully watched ad does; an interstitial is logged.
using UnityEngine;

public class TapdaqAdManager
{
	public static TapdaqAdManager sharedInstance = new TapdaqAdManager ();

	public bool rewardedVideoReady = true;
	System.Action rewardedVideoAction;

	public bool isRewardedVideoReady (string tag) { return rewardedVideoReady; }

	public void showVideo (string tag) { Debug.Log ("Tapdaq: interstitial " + tag); }

	public void setRewardedVideoAction (System.Action action) { rewardedVideoAction = action; }

	public void showRewardedVideo (string tag)
	{
		Debug.Log ("Tapdaq: rewarded video " + tag);
		rewardedVideoAction?.Invoke ();
	}
}
