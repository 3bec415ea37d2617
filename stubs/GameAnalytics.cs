// Stand-in for the GameAnalytics Unity SDK, an analytics service that can't be reached here: it logs
// each progression event with its values. The SDK's enums are the project's GameAnalytics+Enums.cs.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public class GameAnalytics
	{
		public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression01)
		{
			Debug.Log ("GameAnalytics: " + progressionStatus + " " + progression01);
		}

		public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression01, int score)
		{
			Debug.Log ("GameAnalytics: " + progressionStatus + " " + progression01 + " " + score);
		}
	}
}
