// The run as a player plays it, then the rules it rests on. The seeded
// taught run: a trap piece at z 40-70 (a low block at x -2, z 50; a monster at x 2, z 60), then a
// right turn whose wall kills at ~9 s. Turning (Game.Turn), the runner passes five coins at ~21 s,
// stumble blocks in the right-hand lane at ~32 s and ~37 s, the coin pack and a chest at ~67 s.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RunTests
{
	static Transform Runner { get { return player.self.transform; } }
	static buttoncontrol Bc { get { return buttoncontrol.self; } }

	/// <summary>
	/// The first line of Game.Show names the open panels after a leading word, which Skip(1) drops.
	/// </summary>
	static string[] Panels() { return Game.Show().Split('\n')[0].Split(' ').Skip(1).ToArray(); }

	static void AssertPanels(string shown, string hidden = null)
	{
		Assert.Contains(shown, Panels());
		if (hidden != null) Assert.DoesNotContain(hidden, Panels());
	}

	static void Until(Func<bool> done, float seconds = 30)
	{
		// Steps at most seconds × 60 frames and stops early once done is true; 30 seconds means
		// 1800 frames. It never fails on its own, so callers assert afterwards.
		for (int i = 0; i < seconds * 60 && !done(); i++) Host.Step();
	}

	// A run that makes the given turns, dies at the next wall and skips the revive.
	static void Die(int turns = 0)
	{
		// With turns = 0 the runner misses the first turn and dies at its wall. The "wait 1" after
		// the skip lets the fail panel come up.
		Game.Do("click Control TapBegin");
		Game.Turn(turns, 80);
		Until(() => Bc.revivePanel.active);
		Game.Do("click revivePanel ClickSkip", "wait 1");
	}

	[Fact]
	public void StartShowsTheMenuAndASecondStartKeepsGoldStatsAndMissions()
	{
		// Game.Log captures what the start writes, including the payment and analytics start-up
		// lines.
		string log = Game.Log(() => Game.Start());
		Assert.Contains("TomPay Init", log);
		Assert.Contains("TalkingData OnStart", log);
		Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("is_data_init"), PlayerPrefs.GetInt("sesstionTime") });
		Assert.Equal(4, PlayerPrefs.GetString("lastzimu").Length);
		Assert.NotEqual("", PlayerPrefs.GetString("uuid"));
		AssertPanels("mainPanel");
		Assert.True(player.self.menuAudio.isPlaying);
		Assert.False(Bc.loadinggameobject.active);
		// With the tutorial marked done, the next run takes the normal road, so Die ends at the
		// first wall with 28 metres.
		PersistValues.TeachComplete = 1;
		Game.Start(false);
		Die();
		// Gold and a completed mission set between starts must survive Game.Start(false).
		PersistValues.addGold(150);
		PersistValues.mission10001.Complete = 1;
		Game.Start(false);
		Assert.Contains("gold: 150", Game.Show());
		// sesstionTime rises by one per start, reaching 3 after three. One run is counted with a
		// 28-metre best, and the completed 10001 raises the multiplier to 2.
		Assert.Equal(new[] { 3, 1, 28, 1, 2 }, new[] { PlayerPrefs.GetInt("sesstionTime"), UserStat.GameTime, UserStat.MaxDistance, PersistValues.mission10001.Complete, PersistValues.ScoreMultiplier });
		Assert.Equal("不错的竞速者", PersistValues.mission10001.Name);
	}

	[Fact]
	public void BeginRunTweensTheMenuOutShowsCoinsAndScoreAndLaysRoad()
	{
		Game.StartTaught();
		Game.Do("click Control TapBegin", "wait 1");
		AssertPanels("runPanel", "mainPanel");
		Assert.Contains("runPanel/head/coin: 0\n", Game.Show());
		Assert.Contains("runPanel/head/score: ", Game.Show());
		Assert.Contains("runner: 文森 Vincent, ", Game.Show());
		Assert.True(player.self.backgroundAudio.isPlaying);
		// By the wall at about 9 s one road end has passed: 18 + 10 = 28 metres.
		Game.Do("wait 6");
		Assert.Equal(28, Bc.CurDistance);
	}

	[Fact]
	public void RunningScoresEachSecondAndEachRoadEndAddsDistance()
	{
		Game.StartTaught();
		Game.Do("click Control TapBegin");
		// Game.Turn returns the number of turns it made.
		Assert.Equal(2, Game.Turn(2));
		// Passing 84 means three road ends at 28 each, so the 100 m tip is showing.
		Until(() => Bc.CurDistance > 84);
		Assert.Contains("runPanel/tips/distance: 100m", Game.Show());
		Assert.Equal(1, Game.Turn(1));
		// Six road ends: 18 + 10 each, and 3 more from the fourth on.
		Assert.Equal(3 * 28 + 3 * 31, Bc.CurDistance);
		// Each tip slides in and away, the second as the first.
		Until(() => Bc.CurDistance >= 250);
		Assert.Contains("runPanel/tips/distance: 250m", Game.Show());
		Game.Do("wait 1.5");
		Assert.DoesNotContain("runPanel/tips/distance", Game.Show());
		// Past the thousands up to 10000 the tips go on at 13000, with none between.
		typeof(RunStat).GetField("isOut3000", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(RunStat.self, true);
		typeof(RunStat).GetField("tipsIndex", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(RunStat.self, 6);
		// From 9990, the next road end, worth 28 or 31, crosses 10000 and brings that tip.
		// Likewise, 12990 crosses 13000.
		Bc.CurDistance = 9990;
		Game.Turn(2);
		Assert.Equal("10000m", RunStat.self._labelTips.text);
		Bc.CurDistance = 12990;
		Game.Turn(1);
		Assert.Equal("13000m", RunStat.self._labelTips.text);
		Game.Do("click Control TapPause");
		// At least 20 seconds counted, with the score at 300 a second at the start multiplier. The
		// missions test expects 600 once the multiplier is doubled.
		Assert.True(player.self.secondNum >= 20);
		Assert.Contains("pausePanel/score: " + 300 * player.self.secondNum + "\n", Game.Show());
	}

	[Fact]
	public void JumpSlideLaneTiltAndTurnOnlyOnceControlIsGiven()
	{
		Game.StartTaught();
		// In the first 0.2 s, control has not been given yet. The swipes, the tilt and the pause
		// click all leave the runner at x 0, y 0 and the pause panel shut.
		Game.Do("click Control TapBegin", "wait 0.2", "swipe left", "swipe up", "tilt 0.5", "click Control TapPause", "wait 0.1");
		Assert.True(Runner.position.z < 6);
		Assert.Equal(new Vector3(0, 0, Runner.position.z), Runner.position);
		AssertPanels("runPanel", "pausePanel");
		Game.Do("tilt 0", "wait 1", "swipe left", "wait 1");
		// Lanes lie 2 apart: one swipe left puts the runner at x -2, and a swipe right brings it
		// back to 0.
		Assert.Equal(-2, Runner.position.x, 1);
		Game.Do("swipe right", "wait 1");
		Assert.Equal(0, Runner.position.x, 1);
		Game.Do("swipe up", "wait 0.25");
		Assert.True(Runner.position.y > 1);
		Game.Do("wait 1", "swipe down");
		Assert.True(player.self.animationPlayer.animation.IsPlaying("slide"));
		// A tilt of 0.4 moves the runner left, to x -2, within half a second.
		Game.Do("wait 0.5", "tilt 0.4", "wait 0.5");
		Assert.Equal(-2, Runner.position.x, 0);
		Game.Do("tilt -0.4", "wait 0.5", "tilt 0");
		Assert.Equal(1, Game.Turn(1));
		Game.Do("wait 2.5");
		// A right turn leaves the runner facing 90 degrees.
		Assert.Equal(90, Runner.eulerAngles.y, 1);
	}

	[Theory]
	[InlineData(0, 5)]
	[InlineData(1, 10)]
	public void EachCoinAddsOneOrTwoWithTheDoubleCoinItem(int doubleCoin, int coins)
	{
		Game.StartTaught();
		PersistValues.item20002.Count = doubleCoin;
		Game.Do("click Control TapBegin");
		// Two turns take the runner past the five coins at about 21 s. With the double-coin item
		// each coin counts 2, so 10. The item is used up by the run either way.
		Game.Turn(2);
		Game.Do("wait 6");
		Assert.Contains("runPanel/head/coin: " + coins + "\n", Game.Show());
		Assert.Equal(0, PersistValues.item20002.Count);
	}

	[Fact]
	public void CoinPackAndChestPickedUpThenTheChestPanelBeforeTheFailPanel()
	{
		Game.StartTaught();
		// Nine turns reach the coin pack and chest near 67 s, then die at the next wall.
		Die(9);
		AssertPanels("boxPanel", "failPanel");
		Game.Do("wait 6");
		AssertPanels("failPanel", "boxPanel");
		Assert.True(Bc.CurCoin >= 250, "the coin pack's 200 on top of about 50 coins: " + Bc.CurCoin);
		// mission10013 completes at 200 coins, as the rule tests' thresholds show, and the coin
		// pack alone gives 200.
		Assert.Equal(1, PersistValues.mission10013.Complete);
	}

	[Fact]
	public void OwnedInvincibleUsedFromStockInTheFirstSeconds()
	{
		Game.StartTaught();
		PersistValues.item20004.Count = 1;
		Game.Do("click Control TapBegin", "wait 1");
		Assert.Contains("runPanel/skills/invincibleButton/time: ", Game.Show());
		Assert.DoesNotContain("accelerationButton", Game.Show());
		// Invincibility goes on, then the runner swipes into the right lane, where the monster
		// stands at z 60.
		Game.Do("click runPanel ActiveInvincible", "swipe right");
		Assert.DoesNotContain("invincibleButton", Game.Show());
		// Using it spends the one owned and completes mission10034.
		Assert.Equal(new[] { 0, 1 }, new[] { PersistValues.item20004.Count, PersistValues.mission10034.Complete });
		Until(() => Runner.position.z > 65 || Bc.revivePanel.active, 10);
		Assert.True(Runner.position.z > 65, "past the monster at z 60");
	}

	[Fact]
	public void AStumbleBringsTheChaserAndASecondOneIsCaught()
	{
		Game.StartTaught();
		Game.Do("click Control TapBegin");
		Game.Turn(3);
		// Three turns, then a move into the right lane ahead of the stumble block at about 32 s.
		Game.Do("wait 2", "swipe right");
		Until(() => player.self.animationPlayer.IsPlayingFall());
		Game.Do("wait 0.5", "swipe left");
		// After the first stumble, the chaser is about 2 units behind, measured on the ground
		// plane and rounded to whole units.
		Vector3 gap = Runner.position - npc.self.transform.position;
		Assert.Equal(2, Math.Sqrt(gap.x * gap.x + gap.z * gap.z), 0);
		Game.Turn(1);
		// The second block is at about 37 s. This stumble is caught, and the revive panel comes up
		// within a second rather than at once.
		Game.Do("wait 0.5", "swipe right");
		Until(() => player.self.animationPlayer.IsPlayingFall());
		AssertPanels("runPanel", "revivePanel");
		Until(() => Bc.revivePanel.active, 1);
		AssertPanels("revivePanel", "runPanel");
	}

	[Fact]
	public void ContinueWithFiveDiamondsRevivesFromTheCountdown()
	{
		Game.StartTaught();
		PersistValues.addDiamond(5);
		Game.Do("click Control TapBegin");
		Until(() => Bc.revivePanel.active);
		Game.Do("wait 1");
		Assert.InRange(Loading.self.slider.sliderValue, 0.7f, 0.9f);
		Assert.Contains("revivePanel/diamond: 5\n", Game.Show());
		// Continuing spends all five diamonds and resumes the run, which carries on past the turn
		// to x > 10.
		Game.Do("click revivePanel ClickContinue", "wait 1");
		Assert.Contains("diamonds: 0", Game.Show());
		AssertPanels("runPanel", "revivePanel");
		Game.Do("wait 4");
		Assert.True(Runner.position.x > 10, "running on past the turn");
	}

	[Theory]
	[InlineData("RunAgain", "runPanel")]
	[InlineData("MainMenu", "mainPanel")]
	[InlineData("ShowStore", "storePanel")]
	public void FailPanelShowsTheRunCountsItAndLeadsOn(string button, string panel)
	{
		Game.StartTaught();
		PersistValues.addGold(100);
		// Two turns collect the five coins, so gold goes from 100 to 105 and the per-run coin best
		// is 5.
		Die(2);
		string shown = Game.Show();
		Assert.Contains("failPanel/coin: 5\n", shown);
		Assert.Contains("failPanel/distance: " + Bc.CurDistance + "\n", shown);
		Assert.Contains("failPanel/score: " + Bc.CurScore + "\n", shown);
		Assert.Contains("gold: 105", shown);
		Assert.Equal(new[] { 1, 5, Bc.CurDistance }, new[] { UserStat.GameTime, UserStat.MaxCoinPerRun, UserStat.MaxDistancePerRun });
		Game.Do("click failPanel " + button, "wait 1");
		AssertPanels(panel, "failPanel");
	}

	[Fact]
	public void PauseAndBackgroundStopTimeAndResumeCountsDown()
	{
		Game.StartTaught();
		// The game goes to the background two seconds in, and z is read a second later.
		Game.Do("click Control TapBegin", "wait 2", "background", "wait 1");
		float z = Runner.position.z;
		Game.Do("wait 1", "foreground", "wait 1");
		// The runner is still frozen one second after the return to the foreground, then moves
		// more than 5 units in the next 2.5 s.
		Assert.Equal(z, Runner.position.z);
		Game.Do("wait 2.5");
		Assert.True(Runner.position.z > z + 5);
		Game.Do("wait 4.5", "click Control TapPause");
		AssertPanels("pausePanel", "runPanel");
		// 28 metres: one road end has passed.
		Assert.Contains("pausePanel/distance: 28\n", Game.Show());
		Assert.Contains("pausePanel/score: " + Bc.CurScore + "\n", Game.Show());
		z = Runner.position.z;
		float t = Time.time;
		Game.Do("wait 2");
		// Time.time stands still while paused.
		Assert.Equal(t, Time.time);
		Game.Do("click pausePanel ResumeGame", "wait 0.5");
		AssertPanels("runPanel", "pausePanel");
		// Resume starts a countdown at 3. The runner stays still through 2.9 s of it and moves
		// within the next 0.5 s.
		Assert.Contains("runPanel/countDown: sprite 3", Game.Show());
		Game.Do("wait 2.4");
		Assert.Equal(z, Runner.position.z);
		Game.Do("wait 0.5");
		Assert.True(Runner.position.z > z + 2);
	}

	[Fact]
	public void TutorialTeachesOnASlowRoadRevivesInPlaceThenRunsAreNormal()
	{
		Game.Start();
		Game.Do("click Control TapBegin", "wait 1");
		float z = Runner.position.z;
		Game.Do("wait 1");
		// The tutorial runs at 9 units a second, against 11 in the normal run below.
		Assert.Equal(9, Runner.position.z - z, 0);
		Until(() => Runner.position.z > 14);
		Assert.Contains("teachPanel/lesson00/text: Swipe up to jump", Game.Show());
		AssertPanels("teachPanel");
		Until(() => Runner.position.z > 55);
		// Passing the trap piece raises no revive panel in the tutorial.
		AssertPanels("runPanel", "revivePanel");
		Until(() => Runner.position.z > 84);
		Assert.Contains("teachPanel/lesson07/text: Tilt to steer: you are ready", Game.Show());
		Assert.Equal(1, PersistValues.TeachComplete);
		Until(() => Bc.revivePanel.active);
		Game.Do("click revivePanel ClickSkip", "wait 1");
		Assert.DoesNotContain("lesson", Game.Show());
		// After the skip the lessons are gone, and the fail panel shows without runPanelDaily.
		AssertPanels("failPanel", "runPanelDaily");
		Game.Do("click failPanel RunAgain", "wait 1");
		// The next run is on the normal road, with the teaching objects switched off.
		Assert.True(Bc.normalRunRoad.active);
		Assert.False(Bc.allteach.active);
		z = Runner.position.z;
		Game.Do("wait 1");
		Assert.Equal(11, Runner.position.z - z, 0);
	}

	[Fact]
	public void CameraWandersOnMenusFliesThenFollowsAndTheUiScales()
	{
		Game.StartTaught();
		Transform cam = Camera.main.transform, cloud = GameObject.Find("cloud0").transform;
		float turn = cam.eulerAngles.y;
		Vector3 drift = cloud.position;
		// On menus the camera turns and the clouds drift. The UI height follows the screen height:
		// 640, then 480.
		Game.Do("screen 320 640", "wait 1");
		Assert.NotEqual(turn, cam.eulerAngles.y);
		Assert.NotEqual(drift, cloud.position);
		Assert.Contains("ui height: 640", Game.Show());
		Game.Do("screen 640 480", "wait 0.1");
		Assert.Contains("ui height: 480", Game.Show());
		Game.Do("click Control TapBegin");
		// Within a second of the start, the camera is above 11 and still far back, on the spline's
		// first nodes.
		Until(() => cam.position.y > 11, 1);
		Assert.True(cam.position.z < -19, "on the spline's first nodes");
		Game.Do("wait 1.5");
		Assert.True(cam.position.z < Runner.position.z - 9, "still flying");
		Assert.Contains(", spline flight, looking at Player", Game.Show());
		Game.Do("wait 2.5");
		// After the flight, the camera follows 7 units behind the runner.
		Assert.Equal(Runner.position.z - 7, cam.position.z, 0);
		Assert.Contains("smoothfollow, looking at Player", Game.Show());
	}

	[Theory]
	[InlineData("mainPanel", 0, 2, null, null, "runPanel")]
	[InlineData("mainPanel", 1, 5, null, null, "runPanel")]
	[InlineData("failPanel", 0, 2, null, null, "runPanel")]
	[InlineData("mainPanel", 0, 3, "ActiveGameNo", null, "mainPanel")]
	[InlineData("mainPanel", 0, 3, "ActiveGameYes", null, "mainPanel")]
	[InlineData("mainPanel", 0, 3, "ActiveGameYes", "0", "runPanel")]
	[InlineData("failPanel", 0, 3, "ActiveGameNo", null, "mainPanel")]
	[InlineData("failPanel", 0, 3, "ActiveGameYes", null, "failPanel")]
	[InlineData("failPanel", 0, 3, "ActiveGameYes", "1", "runPanel")]
	public void TrialCheck_DeadCountAndActivationFromTheMenuAndTheFailPanel(string from, int active, int dead, string answer, string paid, string panel)
	{
		Game.StartTaught();
		PersistValues.HasActiveGame = active;
		// DeadCount is preset so the coming run is death number dead: from the fail panel, Die
		// adds one, so 3 is stored as 2. Without activation, 3 deaths bring the pay panel and 2 do
		// not. An activated game runs on even at 5.
		PersistValues.DeadCount = from == "mainPanel" ? dead : dead - 1;
		if (from == "failPanel") Die();
		Game.Do(from == "mainPanel" ? "click Control TapBegin" : "click failPanel RunAgain", "wait 1");
		Assert.Equal(answer != null, Panels().Contains("activeGamePayPanel"));
		if (answer == null)
		{
			AssertPanels(panel, from);
			return;
		}
		string log = Game.Log(() => Game.Do("click Control " + answer, "wait 1"));
		// Only Yes starts a payment: code 60 from the menu, 61 from the fail panel. It is logged
		// as not paid until Game.Pay answers.
		Assert.Equal(answer == "ActiveGameYes", log.Contains("TomPay code=" + (from == "mainPanel" ? 60 : 61) + ": not paid"));
		// Unpaid, Yes returns to the panel it came from. No from the fail panel leads to the main
		// menu.
		if (paid != null) Game.Pay(paid);
		Game.Do("wait 1");
		AssertPanels(panel, "activeGamePayPanel");
		Assert.Equal(paid != null ? 1 : 0, PersistValues.HasActiveGame);
	}

	[Theory]
	[InlineData("swipe right", "", true)]
	[InlineData("swipe right", "click runPanel ActiveAcceleration", false)]
	[InlineData("swipe left", "", true)]
	[InlineData("swipe left", "swipe down", false)]
	public void Obstacles_MonsterAndLowBlockKillUnlessAcceleratingOrSlidUnder(string lane, string dodge, bool dies)
	{
		Game.StartTaught();
		PersistValues.item20005.Count = 1;
		Game.Do("click Control TapBegin", "wait 1", lane);
		if (dodge.StartsWith("click")) Game.Do(dodge);
		// The slide is swiped only after z 43, close to the low block at z 50.
		Until(() => Runner.position.z > 43, 10);
		if (dodge.StartsWith("swipe")) Game.Do(dodge);
		Until(() => Runner.position.z > 62 || Bc.revivePanel.active, 5);
		// The right lane meets the monster at z 60, and the left lane meets the low block at z 50.
		// Accelerating or sliding under lets the runner reach z 62 alive.
		Assert.Equal(dies, Bc.revivePanel.active);
	}

	[Fact]
	public void Obstacles_AnInvincibleRunnerIsNotKilledByTheWallOfAMissedTurn()
	{
		Game.StartTaught();
		PersistValues.item20004.Count = 1;
		Game.Do("click Control TapBegin", "wait 1", "click runPanel ActiveInvincible");
		// A missed turn sends the runner straight at the wall at z 93.5. Invincible, it goes
		// through.
		Until(() => Runner.position.z > 95 || Bc.revivePanel.active, 10);
		Assert.True(Runner.position.z > 95, "through the wall at z 93.5");
	}

	[Fact]
	public void Fall_OffTheRoadTheRunnerFallsAndDiesStraightToTheFailPanelCountedOnce()
	{
		Game.StartTaught();
		// Three swipes left from the middle: the first reaches the left lane, and the rest carry
		// the runner off the road, down to y -12 or below.
		Game.Do("click Control TapBegin", "wait 2", "swipe left", "wait 1", "swipe left", "wait 1", "swipe left", "wait 2");
		Assert.True(Runner.position.y <= -12);
		AssertPanels("failPanel", "revivePanel");
		// A fall goes straight to the fail panel, counting one death. That is too few for the
		// activation panel on the next run.
		Assert.Equal(1, PersistValues.DeadCount);
		Game.Do("click failPanel RunAgain", "wait 1");
		AssertPanels("runPanel", "activeGamePayPanel");
	}

	[Fact]
	public void Missions_ARunPast260MetresDoublesTheNextRunsScorePerSecond()
	{
		Game.StartTaught();
		// Three turns carry the run past 260 metres, which completes 10001 only.
		Die(3);
		Assert.True(Bc.CurDistance >= 260);
		Assert.Equal(new[] { 1, 0, 0 }, new[] { PersistValues.mission10001.Complete, PersistValues.mission10002.Complete, PersistValues.mission10013.Complete });
		Game.Do("click failPanel RunAgain", "wait 5", "click Control TapPause");
		// The next run scores 600 a second, double the 300 seen without the mission.
		Assert.Contains("pausePanel/score: " + 600 * player.self.secondNum + "\n", Game.Show());
	}

	[Fact]
	public void Revive_SpareLifeRevivesAtOnceAndCompletesMission10033()
	{
		Game.StartTaught();
		PersistValues.item20001.Count = 1;
		// The wall at about 9 s would end the run. By 15 s the spare life has been spent and the
		// runner is on past the turn.
		Game.Do("click Control TapBegin", "wait 15");
		AssertPanels("runPanel", "revivePanel");
		Assert.Equal(new[] { 0, 1 }, new[] { PersistValues.LifeNum, PersistValues.mission10033.Complete });
		Assert.True(Runner.position.x > 30, "running on past the turn");
	}

	// The spare life's protection ends 10 s after the revive, here in the next run, while the owned
	// invincibility used since then still holds: the monster does not kill.
	[Fact]
	public void Revive_ItsProtectionEndingLeavesALaterInvincibilityOn()
	{
		Game.StartTaught();
		PersistValues.item20001.Count = PersistValues.item20004.Count = 1;
		Game.Do("click Control TapBegin", "wait 1", "swipe right");
		// LifeNum reaching 0 marks the spare life being used in the monster lane. The time is kept
		// to measure its protection.
		Until(() => PersistValues.LifeNum == 0);
		float revived = Time.time;
		Until(() => Bc.failPanel.active || Bc.revivePanel.active);
		// The second death may bring the revive panel or go straight to the fail panel. Skipping
		// ends the run either way.
		if (Bc.revivePanel.active) Game.Do("click revivePanel ClickSkip");
		// Waiting until 7 s after the revive means the 10 s mark passes while the next run
		// approaches the monster.
		Until(() => Time.time > revived + 7);
		Game.Do("click failPanel RunAgain", "wait 1", "click runPanel ActiveInvincible", "swipe right");
		Until(() => Runner.position.z > 65 || Bc.revivePanel.active, 10);
		Assert.True(Time.time > revived + 10, "past the revive's protection");
		Assert.True(Runner.position.z > 65, "past the monster at z 60");
	}

	[Fact]
	public void Revive_FewerThanFiveDiamondsAsksToPayAndUnpaidEndsOnTheFailPanel()
	{
		Game.StartTaught();
		PersistValues.addDiamond(4);
		Game.Do("click Control TapBegin");
		Until(() => Bc.revivePanel.active);
		// With 4 diamonds, continuing asks for payment instead of reviving.
		Game.Do("click revivePanel ClickContinue", "wait 5");
		Assert.Contains("revivePayPanel/text: Revive for 5 diamonds?", Game.Show());
		AssertPanels("revivePayPanel", "failPanel");
		// The payment, code 64, stays unpaid, so the run ends on the fail panel and the diamonds
		// stay at 4.
		string log = Game.Log(() => Game.Do("click revivePanel Revive", "wait 1"));
		Assert.Contains("TomPay code=64: not paid", log);
		AssertPanels("failPanel", "revivePayPanel");
		Assert.Contains("diamonds: 4", Game.Show());
	}

	[Theory]
	[InlineData("click revivePanel ClickSkip")]
	[InlineData("wait 5")]
	public void Revive_SkipOrFiveIdleSecondsEndOnTheFailPanelCountedOnce(string command)
	{
		Game.StartTaught();
		Game.Do("click Control TapBegin");
		Until(() => Bc.revivePanel.active);
		Game.Do("wait 0.5");
		AssertPanels("revivePanel", "failPanel");
		Game.Do(command, "wait 1");
		AssertPanels("failPanel", "revivePanel");
		// Six more seconds confirm the death is counted once: one run and one death.
		Game.Do("wait 6");
		Assert.Equal(new[] { 1, 1 }, new[] { UserStat.GameTime, PersistValues.DeadCount });
	}

	[Theory]
	[InlineData("ConfirmMainMenu", "ConfirmYes", "mainPanel")]
	[InlineData("ConfirmNewGame", "ConfirmYes", "runPanel")]
	[InlineData("ConfirmMainMenu", "ConfirmNo", "pausePanel")]
	public void Pause_MainMenuOrNewGameOnlyOnceConfirmed(string ask, string answer, string panel)
	{
		Game.StartTaught();
		// Three seconds in, the run is paused and the choice asked. The confirm text appears
		// inside noMoneyDialog.
		Game.Do("click Control TapBegin", "wait 3", "click Control TapPause", "click pausePanel " + ask);
		Assert.Contains("noMoneyDialog/confirm/text: ", Game.Show());
		Game.Do("click noMoneyDialog " + answer, "wait 1");
		AssertPanels(panel);
		Assert.DoesNotContain("noMoneyDialog/confirm", Game.Show());
		// Only No keeps the paused run, which is still past z 20. Yes on either choice ends it,
		// leaving the runner at or before z 20.
		Assert.Equal(panel == "pausePanel", Runner.position.z > 20);
	}

	// At the start speed, at top speed (every road end past the scene's thresholds) and with acceleration,
	// each pulled coin counts once.
	[Theory]
	[InlineData(false, "start", 0)]
	[InlineData(true, "start", 5)]
	[InlineData(true, "top", 5)]
	[InlineData(true, "acceleration", 5)]
	public void Magnet_PullsInTheRowBesideTheRunnerForItsTimePlusItsUpgrade(bool magnet, string speed, int coins)
	{
		Game.StartTaught();
		PersistValues.item20033.Level = 5;
		if (speed == "top") player.self.modelsCount = new[] { 0, 0, 0 };
		Game.Do("click Control TapBegin");
		Game.Turn(2);
		// The seeded road lays no magnet in the first 100 s: this is what running over one calls.
		if (magnet) player.self.ActiveMagnet();
		if (speed == "acceleration") player.self.ActiveAcceleration();
		float on = Time.time;
		// The runner then moves to the right lane, leaving the five coins in the row beside it.
		// Without the magnet none are collected; with it, all five count once.
		Game.Do("wait 0.7", "swipe right");
		Until(() => Runner.position.z > 154);
		Game.Do("swipe left", "wait 1");
		Assert.Equal(coins, Bc.CurCoin);
		// Only the start-speed magnet run goes on to check the duration.
		if (speed != "start" || !magnet) return;
		Game.Turn(1);
		// With item20033 at level 5, the magnet is still on 13.5 s after activation and off a
		// second later, which fits 14 s.
		Until(() => Time.time > on + 13.5f);
		Assert.True(player.magnet);
		Game.Do("wait 1");
		Assert.False(player.magnet);
	}
}
