/*
 * Animates a sibling UI Text as a loading indicator, cycling one, two, three, then zero dots every
 * 0.3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NorleTro.SceneTransition
{
    public class LoadingText : MonoBehaviour
    {		
		private float lastUpdate;
		private int numElipses = 1; //start at one since we're changing text immediately when enabled

		private void Update()
		{
			// Unscaled time keeps the dots moving even when timeScale is zero.
			if (lastUpdate == 0 || Time.unscaledTime > (lastUpdate + 0.3f))
			{
				string text = string.Empty;
				for (int i = 0; i < numElipses; i++)
				{
					text += ".";
				}

                this.GetComponent<Text>().text = text;

				numElipses = numElipses == 3 ? 0 : numElipses + 1;
				lastUpdate = Time.unscaledTime;
			}
		}
	}
}
