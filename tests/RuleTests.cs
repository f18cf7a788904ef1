/*
 * Checks the game's rules directly. Each test starts the game with Game.Start or Game.StartTaught,
 * then drives it by UI command strings through Game.Do and Click, by single frames through
 * Host.Step, or by calling singletons such as RoadManager.self, ObjectPool.self and mytime.self.
 * The helpers turn those singletons into countable facts: generated road batches become lists,
 * pool contents become counts per tag, piece flags become 1-based positions, and lit daily letters
 * become a streak. State lives in the singletons, PersistValues, UserStat and PlayerPrefs. Restart
 * depends on this, because it writes PlayerPrefs and then restarts with Game.Start(false).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Each call gives generateNextRoad a new empty list to fill, so the returned list is exactly
	/// one batch. The stage test shows that a batch is a group of pieces, then a turn, then one
	/// more piece.
	/// </summary>
	static List<NewRoadInfo> Next()
	{
		List<NewRoadInfo> infos = new List<NewRoadInfo>();
		RoadManager.self.generateNextRoad(infos);
		return infos;
	}

	/// <summary>
	/// Takes the last digit anywhere in the tag, so "normal1a" gives '1' and "turn level1to2" gives
	/// '2'. A tag with no digit makes Last throw InvalidOperationException.
	/// </summary>
	static char Level(string tag) { return tag.Last(char.IsDigit); }

	/// <summary>
	/// Returns the 1-based positions of the pieces that pass f. A flag on the first piece reads as
	/// 1, so the placement test's numbers mean "the nth piece".
	/// </summary>
	static int[] Where(List<NewRoadInfo> pieces, Func<NewRoadInfo, bool> f)
	{
		return Enumerable.Range(1, pieces.Count).Where(n => f(pieces[n - 1])).ToArray();
	}

	/// <summary>
	/// Counts only objects of this tag that sit as direct children of the pool's transform. An
	/// object handed out by getObject stops counting, which is why three taken copies leave 0.
	/// </summary>
	static int Pooled(string tag)
	{
		Transform pool = ObjectPool.self.transform;
		return Enumerable.Range(0, pool.childCount).Count(i => pool.GetChild(i).tag == tag);
	}

	static void Click(string target, string message, int times = 1)
	{
		for (int i = 0; i < times; i++) Game.Do("click " + target + " " + message);
	}

	// Runs until the runner dies, then lets the revive panel time out on these totals.
	static void Die(int coins, int distance, int score, string start = "click Control TapBegin")
	{
		// The default start begins from the main menu. Later runs in the same test pass "click
		// failPanel RunAgain" instead.
		Game.Do(start);
		// Steps at most 3600 frames, which is 60 seconds at the 60 frames a second that RunTests'
		// Until counts. The assert below fails the test if no death came by then.
		for (int i = 0; i < 3600 && !buttoncontrol.self.revivePanel.active; i++) Host.Step();
		Assert.True(buttoncontrol.self.revivePanel.active);
		// The totals are overwritten while the revive panel is up, so the numbers recorded for the
		// run are exactly these. That lets the stat and mission tests aim at exact thresholds.
		buttoncontrol.self.CurCoin = coins;
		buttoncontrol.self.CurDistance = distance;
		buttoncontrol.self.CurScore = score;
		// Six seconds outlast the five idle seconds after which the revive panel is expected to
		// give way to the fail panel.
		Game.Do("wait 6");
	}

	static int Restart(int streak, int lastDay, int lastMonth)
	{
		PlayerPrefs.SetInt("havelastdata", streak);
		PlayerPrefs.SetInt("lastdata", lastDay);
		PlayerPrefs.SetInt("lastmonth", lastMonth);
		Game.Start(false);
		Game.Do("click Control ShowDailyPanel");
		mytime m = mytime.self;
		// The first letter always counts. Each of letters two to four counts when its red channel
		// is above 0.9, so three such letters give 4. The count shown must match the streak stored
		// back under havelastdata.
		int lit = 1 + new[] { m.dailyzimu2, m.dailyzimu3, m.dailyzimu4 }.Count(l => l.color.r > 0.9f);
		Assert.Equal(lit, PlayerPrefs.GetInt("havelastdata"));
		return lit;
	}

	static void Letters(int n)
	{
		for (int i = 0; i < n; i++) mytime.self.GetLetter("x");
	}

	[Fact]
	public void RoadManager_StagesOneTwoThree()
	{
		Game.Start();
		// Twelve successive batches from one start, with no level change asked for.
		List<NewRoadInfo>[] roads = Enumerable.Range(0, 12).Select(i => Next()).ToArray();
		// A group and a turn and one more piece: stage one's groups of 1, stage two's of 2 (three times), stage three's of 3 or 4 (6 counted as 5), and 8.
		Assert.Equal(new[] { 3, 3, 4, 4, 4, 4, 4, 4, 5, 5, 10, 5 }, roads.Select(r => r.Count == 6 ? 5 : r.Count));
		// The turn is always second to last, whatever the batch length.
		Assert.All(roads, r => Assert.Contains("turn ", r[r.Count - 2].Tag));
		Assert.All(roads.SelectMany(r => r), p => Assert.Equal('1', Level(p.Tag)));
	}

	[Fact]
	public void RoadManager_LevelChangeStartsWithTheChangePieceAndTheNextLevel()
	{
		Game.Start();
		RoadManager rm = RoadManager.self;
		// Here the first, third and fifth SetChangeScene calls lead to a change batch. The second
		// call is followed by a batch wholly at level 2.
		rm.SetChangeScene(0);
		List<NewRoadInfo> change = Next();
		// TrimEnd drops a trailing a or b, so "normal2a" compares as "normal2". A change batch is
		// just the change turn and one piece of the new level.
		Assert.Equal(new[] { "turn level1to2", "normal2" }, change.Select(p => p.Tag.TrimEnd('a', 'b')));
		rm.SetChangeScene(0);
		Assert.All(Next(), p => Assert.Equal('2', Level(p.Tag)));
		rm.SetChangeScene(0);
		change = Next();
		Assert.Equal(new[] { "turn level2to3", "normal3" }, change.Select(p => p.Tag.TrimEnd('a', 'b')));
		rm.SetChangeScene(0);
		rm.SetChangeScene(0);
		change = Next();
		// After level 3 the change wraps back to level 1.
		Assert.Equal(new[] { "turn level3to1", "normal1" }, change.Select(p => p.Tag.TrimEnd('a', 'b')));
	}

	[Fact]
	public void RoadManager_PlacesCoinsSkillsChestAndLetterByCount()
	{
		Game.Start();
		Game.Do("click Control TapBegin", "wait 1");
		// Some positions may take either of two values, so the same checks repeat over ten resets.
		// Each reset clears the generator so that counting starts from the first piece.
		for (int run = 0; run < 10; run++)
		{
			RoadManager.self.reset();
			List<NewRoadInfo> pieces = new List<NewRoadInfo>();
			while (pieces.Count < 40) pieces.AddRange(Next().Where(p => !p.Tag.Contains("turn")));
			pieces = pieces.Take(40).ToList();
			int[] coins = Where(pieces, p => p.ShowCoin), skills = Where(pieces, p => p.ShowSkill), letters = Where(pieces, p => p.ShowLetter);
			// Of 40 pieces, 28 carry coins, and the first coin is on the fourth piece.
			Assert.Equal(28, coins.Length);
			Assert.Equal(4, coins[0]);
			Assert.Contains(skills[0], new[] { 16, 20 });
			// Skill pieces follow the first at offsets 6, 13 and 20. A first skill at 16 therefore
			// puts the rest at 22, 29 and 36.
			Assert.Equal(new[] { 0, 6, 13, 20 }, skills.Select(n => n - skills[0]));
			// Assert.Single fails unless exactly one of the 40 pieces shows a chest.
			Assert.Contains(Assert.Single(Where(pieces, p => p.ShowTreasureBox)), new[] { 17, 19 });
			Assert.Contains(letters[0], new[] { 11, 13 });
			// Every piece, whether it shows a letter or not, carries dazimu1 as its letter object.
			Assert.All(pieces, p => Assert.Same(mytime.self.dazimu1, p.LetterObj));
		}
	}

	[Fact]
	public void ObjectPool_KeepsCopiesByNameAndMakesMoreWhenEmpty()
	{
		Game.Start();
		ObjectPool pool = ObjectPool.self;
		// Starting stock is 30 coins, 3 copies of normal1a, 2 of trap1a and 3 of skill1.
		Assert.Equal(new[] { 30, 3, 2, 3 }, new[] { "coin", "normal1a", "trap1a", "skill1" }.Select(Pooled));
		GameObject[] taken = Enumerable.Range(0, 3).Select(i => pool.getObject("normal1a")).ToArray();
		Assert.Equal(0, Pooled("normal1a"));
		// With all three copies out, a fourth request makes a new object rather than returning a
		// taken one. The new object comes back inactive and parked at z 1000.
		GameObject extra = pool.getObject("normal1a");
		Assert.DoesNotContain(extra, taken);
		Assert.False(extra.active);
		Assert.Equal(1000f, extra.transform.position.z);
		// Returning the new copy gives a count of 1, since the three taken earlier stay out.
		pool.addObject(extra);
		Assert.Equal(1, Pooled("normal1a"));
		// An unknown tag yields null rather than a new object.
		Assert.Null(pool.getObject("no such tag"));
	}

	[Fact]
	public void ObjectUtil_ARoadPieceHandedBackToThePoolTakesItsLetterAway()
	{
		Game.Start();
		GameObject road = ObjectPool.self.getObject("normal1a");
		road.active = true;
		road.GetComponent<RoadUtil>().ShowLetter(mytime.self.dazimu1, true);
		Transform anchor = road.GetComponent<ObjectUtil>().letter.transform;
		Assert.Equal(1, anchor.childCount);
		ObjectPool.self.addObject(road);
		// The letter is expected to be gone only after one Host.Step, not right at addObject.
		Host.Step();
		Assert.Equal(0, anchor.childCount);
	}

	[Fact]
	public void ShowSkill_PicksByTheUpgradedOdds()
	{
		Game.Start();
		// 8100 gold and 9 diamonds are the totals the upgrade test subtracts for item20010's five
		// levels.
		PersistValues.addGold(8100);
		PersistValues.addDiamond(9);
		Click("Control", "ShowStore");
		Click("item20013", "OnPressItem");
		Click("storePanel", "upgrade20013", 5);
		Click("storePanel", "mainMenu");
		ObjectUtil piece = ObjectPool.self.getObject("normal1a").GetComponent<ObjectUtil>();
		int[] counts = new int[5];
		// Each skill found goes straight back to the pool. FindGameObjectWithTag finds only active
		// objects, so the next search is expected to see only the latest draw.
		for (int i = 0; i < 700; i++)
		{
			piece.ShowSkill(true);
			for (int k = 1; k <= 4; k++)
			{
				GameObject skill = GameObject.FindGameObjectWithTag("skill" + k);
				if (skill == null) continue;
				counts[k]++;
				ObjectPool.self.addObject(skill);
			}
		}
		// Exactly one skill per draw means the counts sum to 700. The ranges centre on 250 for
		// skill4 and 150 for each of the others, and 250 + 3 × 150 = 700.
		Assert.Equal(700, counts.Sum());
		Assert.InRange(counts[4], 215, 285);
		Assert.All(counts.Skip(1).Take(3), c => Assert.InRange(c, 115, 185));
	}

	[Fact]
	public void PowerupStore_SpareLifeCostsMoreWithEachOwned()
	{
		Game.Start();
		PersistValues.addGold(1000);
		Click("Control", "ShowStore");
		Click("item20001", "OnPressItem");
		// Three buy attempts on 1000 gold: the first costs 250 and the second 500, leaving 250.
		// The third would cost 750, so it fails and the dialog shows the 500 short.
		Click("storePanel", "buy20001", 3);
		Assert.Equal(2, PersistValues.item20001.Count);
		Assert.Equal(250, PersistValues.getGold());
		Assert.Equal("750", buttoncontrol.self.storePanel.GetComponent<PowerupStore>().priceLabel20001.text);
		Assert.True(NoMoneyDialog.self.noMoneyDialog.active);
		Assert.Equal("500", NoMoneyDialog.self.label.text);
	}

	[Fact]
	public void Upgrades_FollowTheCostTablesUpToLevelFive()
	{
		Game.Start();
		PersistValues.addGold(20000);
		PersistValues.addDiamond(30);
		Click("Control", "ShowStore");
		Click("item20010", "OnPressItem");
		// Six clicks, but the level stops at 5 and the sixth costs nothing. Gold falls by 300 +
		// 600 + 1800 + 5400 = 8100, and diamonds fall by 9.
		Click("storePanel", "upgrade20010", 6);
		Assert.Equal(new[] { 5, 20000 - 300 - 600 - 1800 - 5400, 30 - 9 }, new[] { PersistValues.item20010.Level, PersistValues.getGold(), PersistValues.getDiamond() });
		Click("item20033", "OnPressItem");
		// From 11900 gold and 21 diamonds, item20033's five levels take 250 + 500 + 1800 + 5000 =
		// 7550 gold and 18 diamonds. That leaves 4350 and 3.
		Click("storePanel", "upgrade20033", 6);
		Assert.Equal(new[] { 5, 11900 - 250 - 500 - 1800 - 5000, 21 - 18 }, new[] { PersistValues.item20033.Level, PersistValues.getGold(), PersistValues.getDiamond() });
		// Missions 10027 and 10028 each raise the multiplier once, whichever upgrade completes them.
		Assert.Equal(new[] { 1, 3 }, new[] { PersistValues.mission10028.Complete, PersistValues.ScoreMultiplier });
		// The magnet time is expected to be 11 + 3 = 14 seconds once both items stand at level
		// five.
		Assert.Equal(11f + 3, buttoncontrol.self.MagnetLastTime);
	}

	[Fact]
	public void RoleStore_ExchangesFragmentsOnlyWhenEnough()
	{
		Game.Start();
		PersistValues.item20031.Count = 29;
		Click("Control", "ShowStore");
		Click("storePanel", "CharacterPage");
		// Five steps right bring up the page whose exchange label reads item20031's count against
		// 30.
		Click("storePanel", "rightCharacter", 5);
		RoleStore rs = RoleStore.self;
		Assert.Equal("29 / 30", rs.exchangeLabel.text);
		Assert.False(rs.exchangeButton.collider.enabled);
		// A disabled button is not pressed: Game.Do returns this message instead. Neither the
		// unlock nor the no-money dialog follows.
		Assert.Equal("the button that sends BuyRole to storePanel is switched off\n", Game.Do("click storePanel BuyRole"));
		Assert.Equal(0, PersistValues.item20036.Unlocked);
		Assert.False(NoMoneyDialog.self.noMoneyDialog.active);
		PersistValues.item20031.Count = 30;
		// The page is left and re-entered after the count rises, and only then does the exchange
		// button read as enabled.
		Click("storePanel", "leftCharacter");
		Click("storePanel", "rightCharacter");
		Assert.True(rs.exchangeButton.collider.enabled);
		Assert.Equal("the button that sends BuyBox to storePanel is switched off\n", Game.Do("click storePanel BuyBox"));
		Click("storePanel", "BuyRole");
		Assert.Equal(1, PersistValues.item20036.Unlocked);
		Assert.True(rs.activeButtonObj.active);
	}

	[Fact]
	public void BoxPanel_DrawsByOddsLeavingOutOwnedCharacters()
	{
		Game.Start();
		PersistValues.addGold(1500);
		// BoxPanel.probabilities is a static weight table, and CopyTo overwrites its first ten
		// entries. Only the last entry has weight here, so the open gives one item20032 fragment
		// and costs 500 gold.
		new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1 }.CopyTo(BoxPanel.probabilities, 0);
		Game.Do("click Control ShowStore", "click item20009 OnPressItem", "click storePanel OpenBox", "wait 5");
		Assert.Equal(new[] { 1, 1000 }, new[] { PersistValues.item20032.Count, PersistValues.getGold() });
		// With the first character complete, the second's unlock and fragment keep their own odds.
		PersistValues.item20036.Unlocked = 1;
		PersistValues.item20031.Count = 30;
		// Entries 6, 7 and 9 have weight. The draw is expected to leave item20037 locked and raise
		// item20032 to 2.
		new[] { 0, 0, 0, 0, 0, 0, 1000, 1000, 0, 1 }.CopyTo(BoxPanel.probabilities, 0);
		Game.Do("click storePanel OpenBox", "wait 5");
		Assert.Equal(new[] { 0, 2 }, new[] { PersistValues.item20037.Unlocked, PersistValues.item20032.Count });
		PersistValues.item20036.Unlocked = PersistValues.item20037.Unlocked = 1;
		PersistValues.item20031.Count = PersistValues.item20032.Count = 30;
		// With both characters complete, fragments stay at 30. Gold ends at 100 from 1500 after
		// three opens, so if each open costs 500 like the first, this draw added 100.
		new[] { 1, 0, 0, 0, 0, 0, 1000, 1000, 1000, 1000 }.CopyTo(BoxPanel.probabilities, 0);
		Game.Do("click storePanel OpenBox", "wait 5");
		Assert.Equal(new[] { 30, 30, 100 }, new[] { PersistValues.item20031.Count, PersistValues.item20032.Count, PersistValues.getGold() });
		Assert.False(buttoncontrol.self.boxPanel.active);
	}

	[Fact]
	public void UserStat_KeepsOnlyHigherBestsPerRun()
	{
		Game.StartTaught();
		// Two runs. The per-run bests keep each higher value: 300 coins from the first run, 1200
		// metres from the second, and an equal 5000 score. The totals add both runs, and GameTime
		// counts two.
		Die(300, 900, 5000);
		Die(100, 1200, 5000, "click failPanel RunAgain");
		Assert.Equal(new[] { 300, 1200, 5000 }, new[] { UserStat.MaxCoinPerRun, UserStat.MaxDistancePerRun, UserStat.MaxScorePerRun });
		Assert.Equal(new[] { 400, 2100, 10000, 2 }, new[] { UserStat.MaxCoin, UserStat.MaxDistance, UserStat.MaxScore, UserStat.GameTime });
	}

	[Fact]
	public void CheckMission_CompletesAtTheThresholds()
	{
		Game.StartTaught();
		Mission[] first = { PersistValues.mission10001, PersistValues.mission10013, PersistValues.mission10022 };
		Mission[] next = { PersistValues.mission10002, PersistValues.mission10014, PersistValues.mission10023 };
		// One below each threshold (200 coins, 260 metres, 10000 score) completes nothing.
		Die(199, 259, 9999);
		Assert.All(first.Concat(next), m => Assert.Equal(0, m.Complete));
		// At the thresholds, the first mission of each kind completes and the next stays open. The
		// three completions bring the score multiplier to 4.
		Die(200, 260, 10000, "click failPanel RunAgain");
		Assert.All(first, m => Assert.Equal(1, m.Complete));
		Assert.All(next, m => Assert.Equal(0, m.Complete));
		Assert.Equal(4, PersistValues.ScoreMultiplier);
	}

	[Fact]
	public void Mytime_StreakGrowsByTheDayAcrossMonthsKeepsOnTheSameDayAndBreaksOnAGap()
	{
		Game.Start();
		DateTime now = DateTime.Now;
		// A visit yesterday grows the streak from 1 to 2.
		Assert.Equal(2, Restart(1, now.Day - 1, now.Month));
		// A second visit on the same day keeps the streak at 2.
		Assert.Equal(2, Restart(2, now.Day, now.Month));
		Assert.Equal(4, Restart(3, now.Day - 1, now.Month));
		// A stored day of today + 30 in the previous month grows 2 to 3, and today + 29 in the
		// previous month grows 1 to 2.
		Assert.Equal(3, Restart(2, now.Day + 30, now.Month - 1));
		Assert.Equal(2, Restart(1, now.Day + 29, now.Month - 1));
		// A two-day gap resets the streak to 1, whatever was stored.
		Assert.Equal(1, Restart(3, now.Day - 2, now.Month));
	}

	[Fact]
	public void Mytime_FourLettersGiveTheStreakInDiamondsOnceADay()
	{
		Game.Start();
		DateTime now = DateTime.Now;
		Restart(2, now.Day - 1, now.Month);
		Letters(3);
		Assert.Equal(0, PersistValues.getDiamond());
		Letters(1);
		// The fourth letter pays the streak of 3 in diamonds.
		Assert.Equal(3, PersistValues.getDiamond());
		Letters(4);
		// More letters later the same day pay nothing, both in the same session and after a
		// restart with Game.Start(false).
		Game.Start(false);
		Letters(4);
		Assert.Equal(3, PersistValues.getDiamond());
		// A new day with a streak of 2 pays 2 more, for 5 in all.
		Restart(1, now.Day - 1, now.Month);
		Letters(4);
		Assert.Equal(5, PersistValues.getDiamond());
	}
}
