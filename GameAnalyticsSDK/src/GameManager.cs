/*
 * Runs one race level: it sets up the human and AI racers, tracks each racer's remaining distance
 * along a closed loop of waypoints, and keeps live and final rankings on the level canvas. Awake
 * picks the human racer, shuffles start spots and chooses the AI difficulty table; Start must then
 * run to apply level settings, measure the track and launch the countdown. Update recomputes
 * distances and rankings every frame, while LapLineManager calls UpdateLaps to count laps and
 * finish racers. The game-over, revive, hint and end screens pause and resume play through
 * Time.timeScale.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameManager : MonoBehaviour {

	public Transform[] wayPoints;
	/// <summary>
	/// Entry i holds the length from waypoint i to waypoint i+1, and the last entry holds the
	/// length from the last waypoint back to waypoint 0, so it has one entry per waypoint.
	/// </summary>
	float[] distanceBetweenWaypoints;

	public Player[] players;
	Transform[] playersTransforms;

	/// <summary>
	/// Keyed by GameObject name, so every racer needs a distinct name or the Add in Start throws.
	/// </summary>
	Dictionary <string, Player> playersByNames = new Dictionary<string, Player> ();

	public int numberOfLaps;
	float trackLength; 
	float lapLength;

	public LevelCanvasManager _LevelCanvasManager;
	public PlatformsObj _PlatformsObj;

	int chosenPlayerIndex;

	public Transform firstStartPoint;

	int collectedCoins;
	int lifeCounter= 3;

	public CameraPlayer _CameraFollow;

	float countDownCounter =3f;

	/// <summary>
	/// The AI skill values left to hand out; Start removes each value once it is given, so it needs
	/// at least one entry per AI racer.
	/// </summary>
	List<float> aiMinChance = new List<float>
	{  
		0.05f, 0.05f, 0.15f, 0.15f ,  0.2f , 0.2f  
	};
	/// <summary>
	/// Sideways offset on waypoint 0: the human gets +0.5 on x and AI racers get -0.5.
	/// </summary>
	float separationFactor = 0.5f;

	int revivePrice=10;
	/// <summary>
	/// Indexed by current level minus one, so only levels 1 to 6 are valid here and in
	/// startLifesInLevels.
	/// </summary>
	int[] revivePricesInLevels = new int[6] {0, 100, 250, 500, 750, 1000};//Level 1-6

	int[] startLifesInLevels = new int[6] {3, 3, 3, 3, 3, 7}; //Level 1-6

	int rankCounter=0;

	int videosUsedCounter = 0;
	/// <summary>
	/// Multiplies revivePrice, so each coin revive costs more than the last: at level 3 the first
	/// costs 250, the second 500.
	/// </summary>
	int reviveByCoinsCounter=1;

	void Awake () 
	{
		// chosenPlayerIndex is read by SetChosenPlayer and RandomizeStartingPoints, so it must be
		// set before them; SetAIDifficulty must run before Start uses aiMinChance.
		ResumeOrPause (true);
		chosenPlayerIndex = GetMyPlayer ();
		SetChosenPlayer ();
		RandomizeStartingPoints ();
		SetAIDifficulty ();
	}

	void SetAIDifficulty()
	{
		// A level outside 1 to 6 keeps the field's default list.
		switch (GameData.sharedInstance.GetCurrentLevel ()) 
		{ 
		case 1: aiMinChance = new List<float >{ 0.15f, 0.2f, 0.2f, 0.2f , 0.2f , 0.2f  };
			
			break; 

		case 2: aiMinChance = new List<float> { 0.09f, 0.1f, 0.15f, 0.15f ,  0.2f , 0.2f  };
			
			break; 

		case 3: aiMinChance = new List<float> { 0.05f, 0.05f, 0.15f, 0.15f ,  0.2f , 0.2f  };
			
			break;

		case 4: aiMinChance = new List<float> { 0.05f, 0.05f, 0.15f, 0.15f ,  0.2f , 0.2f  };
			
			break;

		case 5:  aiMinChance = new List<float> { 0.05f, 0.05f, 0.15f, 0.15f ,  0.2f , 0.2f  };
			
			break;

		case 6:  aiMinChance = new List<float> { 0.05f, 0.05f, 0.15f, 0.15f ,  0.2f , 0.2f  };
			
			break;
		}


	}

	// Use this for initialization
	void Start () 
	{
		// A level outside 1 to 6 makes these lookups throw.
		revivePrice = revivePricesInLevels [GameData.sharedInstance.GetCurrentLevel () - 1];
		lifeCounter = startLifesInLevels [GameData.sharedInstance.GetCurrentLevel () - 1];
		_LevelCanvasManager.SetCurrentLapText (1, numberOfLaps);
		_LevelCanvasManager.SetLifeText(lifeCounter.ToString());


		playersTransforms = new Transform[players.Length];
		distanceBetweenWaypoints = new float[wayPoints.Length];

		for (int i = 0; i < players.Length; i++) 
		{
			players[i].SetCurrentLap(1);
			// A large placeholder until the first Update computes real distances.
			players[i].SetRemainingDistance(100000f);
			players [i].SetCurrentWayPointIndex (0);
			playersTransforms[i] = players [i].transform;

			// The human racer is told apart only by layer, which SetChosenPlayer has already set
			// to "Player" during Awake.
			if (players [i].gameObject.layer != LayerMask.NameToLayer ("AI")) 
			{
				//My player
				players [i].SetIsAI (false);
			} 
			else 
			{

				//Other AI
				int rand = UnityEngine.Random.Range (0, aiMinChance.Count);
				players [i].GetComponent<PlayerAI>().SetMinChance(aiMinChance.ElementAt(rand));
				// Removing the value means no two AI racers get the same entry.
				aiMinChance.RemoveAt (rand);
				players [i].GetComponent<PlayerAI>().SetTimeToReact(0.1f);
				players [i].SetIsAI (true);
			}
			//Assign ranking
			players [i].SetCurrentRank (10);
			// Rank 10 is a placeholder that CalculateRankings replaces on the first frame.
			playersByNames.Add (players [i].name, players [i]);
		}
		CalculateTrackLengthData ();

		_LevelCanvasManager.InitTrackBar(trackLength, chosenPlayerIndex);
		StartCoroutine ("StartCountdown");

		_PlatformsObj.createObjs ();
	

	}

	void RandomizeStartingPoints()
	{
		// The first start spot is copied before shuffling, so the swap below still knows where it
		// was.
		Vector3 firstPos = new Vector3 (firstStartPoint.position.x, firstStartPoint.position.y, firstStartPoint.position.z);
			
		Vector3[] v3Array = new Vector3[players.Length] ;
		for (int i = 0; i < players.Length; i++) 
		{
			v3Array [i] = new Vector3(players[i].startPoint.position.x, players[i].startPoint.position.y, players[i].startPoint.position.z);
		}

		//Shuffle list
		for (int z = v3Array.Length - 1; z > 0; --z) 
		{
			// The upper bound is exclusive, so k lies between 0 and z-1.
			int k = UnityEngine.Random.Range(0,z);
			Vector3 temp = v3Array[z];
			v3Array[z] = v3Array[k];
			v3Array[k] = temp;
		}
		//Assign random starting points to players
		for (int i = 0; i < players.Length; i++) 
		{
			players [i].startPoint.position = v3Array [i]; 
		}


		// After the shuffle, whichever other racer landed on the first start spot trades places
		// with the human, so the human always starts there.
		for (int i = 0; i < players.Length; i++) 
		{
			if (i != chosenPlayerIndex) 
			{
				if (players [i].startPoint.position == firstPos) 
				{
					Vector3 pos = new Vector3 (players [chosenPlayerIndex].startPoint.position.x, players [chosenPlayerIndex].startPoint.position.y, players [chosenPlayerIndex].startPoint.position.z);

					players [i].startPoint.position = pos;
					players [chosenPlayerIndex].startPoint.position = firstPos;
					break;
				}
			}
		}
	}

	//Rank:0 first,1 Secnod,2 Third,3 Forth,4 Fifth,5 Sixth
	void CalculateRankings()
	{
		var playersRanks = new List<KeyValuePair<string,float>>();
		for (int i = 0; i < players.Length; i++) 
		{
			playersRanks.Add (new KeyValuePair<string, float>(players[i].name, players[i].GetRemainingDistance())); 
		}

		// Sorted by ascending remaining distance, so the leader comes first; finished racers hold
		// -10 and sort before everyone else.
		playersRanks.Sort((pair1,pair2) => pair1.Value.CompareTo(pair2.Value));

		// Starting at rankCounter skips the slots already taken by finishers, so the remaining
		// racers fill places rankCounter onward.
		for (int i = rankCounter; i < players.Length; i++) 
		{
			if(!playersByNames[playersRanks [i].Key].GetIsFinishedRace())
			{
				//Player didn't finish the race yet
				playersByNames[playersRanks [i].Key].SetCurrentRank (i);
				if (!playersByNames[playersRanks [i].Key].GetIsAI()) 
				{
					_LevelCanvasManager.UpdateRankingImages (i, playersRanks [i].Key, true);
				} 
				else 
				{
					_LevelCanvasManager.UpdateRankingImages (i, playersRanks [i].Key, false);
				}
			}
		}

	}


	void CalculateTrackLengthData()
	{
		for (int i = 0; i < wayPoints.Length - 1; i++) 
		{
			// Example: four waypoints on a square with 10-unit sides give 10, 10, 10 and 10 for
			// the closing segment.
			distanceBetweenWaypoints [i] = Vector3.Distance (wayPoints [i].position, wayPoints [i+1].position);
		}
		//Calculate distance from the last way point back to point 0
		distanceBetweenWaypoints[distanceBetweenWaypoints.Length - 1] = Vector3.Distance (wayPoints [(wayPoints.Length - 1)].position, wayPoints [0].position);

		// lapLength is accumulated with +=, so this must run only once per race; in the square
		// example it is 40, and 3 laps give trackLength 120.
		for (int i = 0; i < wayPoints.Length; i++) 
		{
			lapLength += distanceBetweenWaypoints [i];
		}
		trackLength = lapLength * numberOfLaps;

		Debug.Log ("TRACK LENGTH:" + trackLength);
		Debug.Log ("NUMBER OF LAPS:" + numberOfLaps);
	}

	public void UpdateLaps(Player thePlayer)
	{
		// Whether a crossing counts is left to the Player, which keeps one trigger contact from
		// adding several laps.
		if (thePlayer.GetCanUpdateLap ()) 
		{
			thePlayer.SetCurrentLap(thePlayer.GetCurrentLap() + 1);

			if (!thePlayer.GetIsAI ()) 
			{
				_LevelCanvasManager.SetCurrentLapText (thePlayer.GetCurrentLap(), numberOfLaps);

			}
			FirstIndexManualReset (thePlayer);

			// Laps start at 1, so with 3 laps the third completed crossing moves the lap to 4 and
			// finishes the race.
			if (thePlayer.GetCurrentLap() > numberOfLaps) 
			{
				//Player finished the race
				Debug.Log(thePlayer.name + " FINISHED THE RACE");
				// -10 puts the finisher ahead of all racers still running when rankings are
				// sorted, and rank -1 marks it as finished.
				thePlayer.SetRemainingDistance (-10);
				thePlayer.FinishedRace ();
				thePlayer.SetCurrentRank (-1);
				_LevelCanvasManager.SetFinalRankingImages (rankCounter, thePlayer.name);
				if (thePlayer.gameObject.layer != LayerMask.NameToLayer ("AI")) 
				{				
					_LevelCanvasManager.UpdateFinalPlayerRankingImage(rankCounter, thePlayer.name);
					_LevelCanvasManager.UpdateRankingImages (rankCounter, thePlayer.name, true);
				}
				else
				{
					_LevelCanvasManager.UpdateRankingImages (rankCounter, thePlayer.name, false);
				}
				rankCounter++;

				//Game Enganlytics
				if (thePlayer.gameObject.layer != LayerMask.NameToLayer ("AI")) 
				{
					// When the human finishes, everyone still racing is frozen into the final
					// table; the -1 finishers sort first, so the others land at indices starting
					// after them.
					List<KeyValuePair<string,int>> playersFinalRanks= new List<KeyValuePair<string,int>> ();

					for (int i = 0; i < players.Length; i++) 
					{
						playersFinalRanks.Add (new KeyValuePair<string, int>(players[i].name, players[i].GetCurrentRank())); 
					}
					playersFinalRanks.Sort ((pair1, pair2) => pair1.Value.CompareTo (pair2.Value));

					for (int i = 0; i < players.Length; i++) 
					{
						if (playersByNames [playersFinalRanks [i].Key].GetCurrentRank () != -1) {
							_LevelCanvasManager.SetFinalRankingImages (i, playersFinalRanks [i].Key);
						}

					}

					// rankCounter has already been incremented, so 1 means the human finished
					// first, which is the only winning case.
					if (rankCounter == 1) 
					{
						GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, "Level"+GameData.sharedInstance.GetCurrentLevel ().ToString(), rankCounter);
						GameEnd (true);
					} 
					else 
					{
						GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Fail,  "Level"+GameData.sharedInstance.GetCurrentLevel ().ToString(), rankCounter);
						GameEnd (false);
					}
				}

			}
		}
	}



	// Update is called once per frame
	void Update () 
	{
		CalculatePlayersDistances ();
		CalculateRankings ();
	}

	void CalculatePlayersDistances()
	{
		for (int i = 0; i < players.Length; i++) 
		{
			//Player didn't finish the race yet
			if (playersByNames [players [i].name].GetCurrentLap () - 1 < numberOfLaps) 
			{
				// Finished racers skip this, so they keep the -10 set by UpdateLaps.
				float distance = Vector3.Distance (wayPoints [players [i].GetCurrentWayPointIndex ()].position, playersTransforms [i].position);

				float passedDistance = (players[i].GetCurrentLap () - 1) * lapLength;

				float passedWaypointsDist = 0f;
				for (int j = 0; j < players [i].GetCurrentWayPointIndex (); j++) {
					passedWaypointsDist += distanceBetweenWaypoints [j];
				}

				// Example: trackLength 120, lapLength 40, lap 2, waypoint index 2 with segments 10
				// and 10, and 3 units to that waypoint give 120 - 40 - 20 - 3 = 57.
				float remaining = trackLength - passedDistance - passedWaypointsDist - distance;

				players [i].SetRemainingDistance (remaining);
				_LevelCanvasManager.UpdateTrackBarICons (i, remaining);
			}
		}
	}


	/// <summary>
	/// A time scale of 0 halts WaitForSeconds and physics, but Update still runs every frame.
	/// </summary>
	public void ResumeOrPause(bool isResume)
	{
		if (isResume) 
		{
			//resume
			Time.timeScale = 1f;

		} else 
		{
			//pause
			for (int i = 0; i < players.Length; i++) 
			{
				players [i].stopWalksound ();
			}

			Time.timeScale = 0f;
		}
	}

	public int GetMyPlayer()
	{	
		
		return GameData.sharedInstance.GetSelectedCharacterIndex ();
	
	}

	public IEnumerator StartCountdown ()
	{
		_LevelCanvasManager.SetCountDownVisibility (true);
		float currCountdownValue = countDownCounter;
		// With the default of 3 it shows 3, 2 and 1 one second apart; the waits use scaled time,
		// so a pause halts the countdown.
		while (currCountdownValue > 0) 
		{
			_LevelCanvasManager.SetCountDownText((int)currCountdownValue);
			yield return new WaitForSeconds (1f);
			currCountdownValue--;
		}
		_LevelCanvasManager.SetCountDownText (0);
		StartGame ();
		// Racers start at 0; the countdown stays visible for one more second.
		yield return new WaitForSeconds (1f);
		_LevelCanvasManager.SetCountDownVisibility (false);
	}

	public void StartGame()
	{
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start,  "Level"+GameData.sharedInstance.GetCurrentLevel ().ToString());

		for (int i = 0; i < players.Length; i++) 
		{
			players [i].StartRunning ();
		}
	}

	public void GameOver(bool isShowRevive)
	{
		ResumeOrPause (false);
		bool isVideoReady = TapdaqAdManager.sharedInstance.isRewardedVideoReady ("rewarded-video");
		bool isShowGetMoreCoinsButton = false;

		// A video revive is offered only while fewer than two videos have been used and an ad is
		// ready; otherwise the get-more-coins button is shown.
		if (videosUsedCounter >= 2 || !isVideoReady) 
		{
			isVideoReady = false;
			isShowGetMoreCoinsButton = true;
		}
		_LevelCanvasManager.GameOver (isShowRevive, isVideoReady, isShowGetMoreCoinsButton);
		// Level 1 has a revive price of 0, so coin revives there are free.
		_LevelCanvasManager.UpdateCoinsReivePriceText (reviveByCoinsCounter*revivePrice);

		// With no revive offered, the loss is logged with progression score 7 and an interstitial
		// is shown.
		if (!isShowRevive) 
		{
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail,  "Level"+GameData.sharedInstance.GetCurrentLevel ().ToString(), 7);
			TapdaqAdManager.sharedInstance.showVideo ("video-interstitial");
		}
	}




	public void ReviveAction(string type)
	{
		switch (type) 
		{
		case "Cancel": GameOver(false);
			break;

		case "Coins": 
			
			// The scaled price is checked and deducted before reviveByCoinsCounter grows, so the
			// next revive costs one more multiple.
			if (GameData.sharedInstance.GetCoins () >= revivePrice*reviveByCoinsCounter) 
			{
				GameData.sharedInstance.UpdateCoins (-revivePrice*reviveByCoinsCounter);
				reviveByCoinsCounter++;
				_LevelCanvasManager.UpdateStoredCoinsText ();
				players [chosenPlayerIndex].ReviveMe ();
				_LevelCanvasManager.ReviveDone ();
				ResumeOrPause (true);
			} 
			else 
			{
				//Not enough coins
				_LevelCanvasManager.ShowHideGetMoreCoinsPanel (true);
			}

			break;

		case "Video":
			// The count rises as soon as the video is requested, whether or not WatchedVideoRevive
			// is later called.
			videosUsedCounter++;
			TapdaqAdManager.sharedInstance.setRewardedVideoAction(WatchedVideoRevive);
			TapdaqAdManager.sharedInstance.showRewardedVideo("rewarded-video");

			break;

		// Any unknown action string is handled as Cancel.
		default: ReviveAction("Cancel");
			break;
		}
	}

	public void WatchedVideoRevive()
	{
		players [chosenPlayerIndex].ReviveMe ();
		_LevelCanvasManager.ReviveDone ();
		ResumeOrPause (true);
	}

	public void CollectedCoin ()
	{
		collectedCoins++;
		_LevelCanvasManager.UpdateCollectedCoinsText (collectedCoins);
	}

	/// <summary>
	/// newlife is added as a delta, so negative values take lives away; the total is not clamped.
	/// </summary>
	public void ModifeLife(int newlife)
	{
		lifeCounter += newlife;
		_LevelCanvasManager.SetLifeText (lifeCounter.ToString());
	}

	public int GetCurrentLifeCounter()
	{
		return lifeCounter;
	}

	public void GameEnd(bool isWin)
	{
		_LevelCanvasManager.SetlostCounterText (players[chosenPlayerIndex].GetLostCounter ());

		// Coins collected in the level are banked on both a win and a loss.
		GameData.sharedInstance.UpdateCoins (collectedCoins);

		bool isNewCharUnlocked = false;
		if (isWin) 
		{
			//Level Win
			isNewCharUnlocked = GameData.sharedInstance.UpdateLevelsUnlockedCount ();
		}
		_LevelCanvasManager.EndGame (isWin, collectedCoins, isNewCharUnlocked);
		ResumeOrPause (false);

		TapdaqAdManager.sharedInstance.showVideo ("video-interstitial");

	}

	void SetChosenPlayer()
	{
		// The camera follows the racer's first child; removing PlayerAI hands the racer to player
		// input, and the layer change is what Start uses to mark it as human.
		_CameraFollow.SetCameraTarget(players [chosenPlayerIndex].transform.GetChild(0).gameObject);
		Destroy (players [chosenPlayerIndex].GetComponent<PlayerAI>());
		players [chosenPlayerIndex].gameObject.layer = LayerMask.NameToLayer ("Player");
		players [chosenPlayerIndex].ShowHideIndicator (true);
		players [chosenPlayerIndex].SetStuckInPlaceTimer (20);
	}

	public void OnClickJump ()
	{
		players [chosenPlayerIndex].Jump ();
	}

	public void ShowHint (string hintName)
	{
		ResumeOrPause (false);
		_LevelCanvasManager.ShowHint (hintName);
	}
	public void HintDone ()
	{
		ResumeOrPause (true);
	}

	public void FirstIndexManualReset(Player thePlayer)
	{
		float separation;
		if (thePlayer.GetIsAI ()) 
		{
			separation = -separationFactor;
		} 
		else 
		{
			separation = separationFactor;
		}
		// Rebuilds waypoint 0 as the next target at the start of each lap, offset sideways so the
		// human and AI racers take opposite sides of it.
		Vector3 pos = new Vector3 (wayPoints [0].position.x+ separation, wayPoints [0].position.y, wayPoints [0].position.z);
		thePlayer.InitFirstWayPoint (wayPoints [0].rotation, pos);
	}
}
