// The rules and branches that those features rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	[Fact]
	public void GameManager_TheChosenRunnerStartsFirst_LivesAndRevivePriceFollowTheLevel ()
	{
		// Each seed also selects a different character, and the selected runner must start at the
		// same point whichever it is.
		for (int seed = 1; seed <= 4; seed++) {
			Game.Start (seed);
			GameData.sharedInstance.UpdateCharcaterSelected (seed);
			Assert.Equal (new Vector3 (0, 0, -1), Game.Human (Game.Level (2)).startPoint.position);
		}
		Game.Level (6);
		Assert.Equal ("7", Game.Text ("Lives"));
		GameManager manager = Game.Level (1);
		// The first game over on level 1 prices a coin revive at 0.
		manager.GameOver (true);
		Assert.Equal ("0", manager._LevelCanvasManager.coinsRevivePriceText.text);
	}

	[Fact]
	public void GameManager_TheLapLineWaitsTheDetectTimeAtWaypointZero_FinishersKeepTheirPlaces ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player human = Game.Human (manager), blue = manager.players[1];
		// The first crossing at waypoint zero sets lap 1 but shows "0/2". A second crossing counts
		// only after the detect time has passed, which 4.1 seconds covers.
		manager.UpdateLaps (human);
		Assert.Equal (1, human.GetCurrentLap ());
		Assert.Equal ("0/2", Game.Text ("Lap"));
		Game.Run (4.1f);
		manager.UpdateLaps (human);
		Assert.Equal (2, human.GetCurrentLap ());
		Assert.Equal ("1/2", Game.Text ("Lap"));

		// Blue is placed on its last lap at waypoint 2, so this crossing finishes its race. Once
		// finished, its remaining distance reads -10 and it keeps rank 1 ahead of Red.
		blue.SetCurrentLap (2);
		blue.SetCurrentWayPointIndex (2);
		manager.UpdateLaps (blue);
		Assert.True (blue.GetIsFinishedRace ());
		Game.Run (1f);
		Assert.Equal (-10f, blue.GetRemainingDistance ());
		Assert.Equal ("Blue icon", Game.Sprite ("Rank 1"));
		Assert.Equal ("Red icon", Game.Sprite ("Rank 2"));
	}

	[Fact]
	public void GameManager_RemainingDistanceAndTheTrackBarIconFollowTheWaypoints ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player human = Game.Human (manager);
		RectTransform icon = GameObject.Find ("Track Red").GetComponent<RectTransform> ();
		Game.Run (5f);
		// Before waypoint 1 is reached, remaining distance is 160 minus the straight distance from
		// the origin. The icon's x is progress over 160, scaled to 600 and shifted by -90. For
		// example, with 150 remaining: 10/160*600-90 = -52.5.
		Assert.Equal (160f - Vector3.Distance (Vector3.zero, human.transform.position), human.GetRemainingDistance (), 3);
		Assert.Equal ((160f - human.GetRemainingDistance ()) / 160f * 600f - 90f, icon.anchoredPosition.x, 3);
		// The runner is put near waypoint 1 at (0,0,30). After that, remaining distance is 130
		// minus the distance to that waypoint.
		human.transform.position = new Vector3 (0.5f, 0, 29f);
		Game.Run (2f);
		Assert.Equal (1, human.GetCurrentWayPointIndex ());
		Assert.Equal (160f - 30f - Vector3.Distance (new Vector3 (0, 0, 30), human.transform.position), human.GetRemainingDistance (), 3);
	}

	[Fact]
	public void GameManager_CoinRevivesCostMoreEachTime_VideoAtMostTwiceAndOnlyWhenReady ()
	{
		Game.Start ();
		GameData.sharedInstance.UpdateCoins (900);
		GameManager manager = Game.Level (3);
		LevelCanvasManager canvas = manager._LevelCanvasManager;
		// With no video ready, only the coin button shows. Each coin revive costs 250 more than
		// the last and sets the time scale back to 1.
		TapdaqAdManager.sharedInstance.rewardedVideoReady = false;
		foreach (int price in new[] { 250, 500 }) {
			int coins = GameData.sharedInstance.GetCoins ();
			manager.GameOver (true);
			Assert.False (canvas._ReviveVideoButton.activeSelf);
			Assert.True (canvas._ReviveCoinsButton.activeSelf);
			Assert.Equal (price.ToString (), canvas.coinsRevivePriceText.text);
			manager.ReviveAction ("Coins");
			Assert.Equal (coins - price, GameData.sharedInstance.GetCoins ());
			Assert.Equal (1f, Time.timeScale);
		}
		manager.GameOver (true);
		Assert.Equal ("750", canvas.coinsRevivePriceText.text);
		manager.ReviveAction ("Coins");
		Assert.Equal (250, GameData.sharedInstance.GetCoins ());
		// A price the player cannot pay opens the get-more-coins panel.
		Assert.True (canvas.getMoreCoinsPanel.activeSelf);

		TapdaqAdManager.sharedInstance.rewardedVideoReady = true;
		// Video revives hide the coin button, but after two of them the coin button returns.
		for (int video = 0; video < 2; video++) {
			manager.GameOver (true);
			Assert.True (canvas._ReviveVideoButton.activeSelf);
			Assert.False (canvas._ReviveCoinsButton.activeSelf);
			manager.ReviveAction ("Video");
		}
		manager.GameOver (true);
		Assert.False (canvas._ReviveVideoButton.activeSelf);
		Assert.True (canvas._ReviveCoinsButton.activeSelf);
	}

	[Fact]
	public void Player_AShieldPasses_AJumpOnlyFromTheGround_AStuckRunnerRespawnsFree ()
	{
		Game.Start ();
		GameManager manager = Game.Level (2);
		Player human = Game.Human (manager);
		Game.Run (3.1f);
		// The shield is set through reflection, and touching the spawned spikes then costs no life
		// and shows no death effect.
		Game.Set (human, "isShielded", true);
		human.transform.position = Game.Spawned ("BoxSpikesA0").transform.position;
		Engine.Frame ();
		Assert.Equal ("3", Game.Text ("Lives"));
		Assert.False (human.dieEffect.activeSelf);

		human.transform.position = new Vector3 (0.5f, 0, 1);
		Game.Click ("LevelCanvas", "OnClickJump");
		Game.Run (0.3f);
		Assert.True (human.transform.position.y > 0.5f);
		// This second press comes while the runner is in the air, and within 1.3 seconds it is
		// back at height 0.
		Game.Click ("LevelCanvas", "OnClickJump");
		Game.Run (1.3f);
		Assert.Equal (0f, human.transform.position.y);

		Vector3 spot = human.transform.position;
		// The runner is pinned in place for up to 2000 frames until it counts as stuck. The
		// respawn that follows leaves lives at "3".
		for (int frame = 0; frame < 2000 && !human.dieEffect.activeSelf; frame++) {
			human.transform.position = spot;
			Engine.Frame ();
		}
		Assert.True (human.dieEffect.activeSelf);
		Assert.Equal ("3", Game.Text ("Lives"));
	}

	[Fact]
	public void ObstacleOrCoinRandomizer_AMissingObstaclePositionSpawnsTheOthersAndTheCoin ()
	{
		Game.Start ();
		Game.Level (2);
		Object.FindObjectOfType<PlatformsObj> ().destroyObjs ();
		// This frame lets the destroyed objects go away before anything is counted.
		Engine.Frame ();
		ObstacleOrCoinRandomizer floor = Object.FindObjectOfType<ObstacleOrCoinRandomizer> ();
		// Without a gear position, `createObjs` still places one coin, one spike box and one
		// propeller.
		floor.gearPosition = null;
		floor.createObjs ();
		Assert.Single (GameObject.FindGameObjectsWithTag ("Coin"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("BoxSpikesA0"));
		Assert.Single (GameObject.FindGameObjectsWithTag ("Propeller"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("Gear"));
	}
}
