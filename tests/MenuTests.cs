/*
 * Drives the game's menus through text commands and checks the screen text, the money line and the
 * saved values that follow. Each test starts a new game through Game, often sets money or stock
 * straight in PersistValues, and plays commands with See, which fails on any command that does not
 * reach its receiver. It then reads labels out of the last screen text with Label, Has, Open and
 * Money. A label that is not on screen reads as null, so Has with a null expected text checks that
 * something is hidden. The Buttons theory instead expects the refusal text and compares a snapshot
 * of saved values taken before and after.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Label path prefixes: the store's item rows, the mission list and the dialog that reports
	/// missing money.
	/// </summary>
	const string Items = "storePanel/storePage/items/", Missions = "missionPanel/missions/", NoMoney = "noMoneyDialog/noMoney/";
	string shown;

	// Plays the commands, each reaching its receiver, and keeps what the screen shows after them.
	void See(params string[] commands)
	{
		// Commands.Run gives empty text for a command that reached its receiver, so any refusal
		// text fails here; splitting at newlines lets one argument built by Times or Right carry
		// several commands.
		Assert.Equal("", Game.Do(commands.SelectMany(c => c.Split('\n')).ToArray()));
		shown = Game.Show();
	}

	string Label(string path)
	{
		// A label is a screen line indented by two spaces, "  path: text"; the path is escaped so
		// its slashes and dots match only themselves, and a missing line gives null.
		Match m = Regex.Match(shown, "^  " + Regex.Escape(path) + ": (.*)$", RegexOptions.Multiline);
		return m.Success ? m.Groups[1].Value : null;
	}

	void Has(params string[] pathThenText)
	{
		// Arguments come in pairs of path and expected text; a null expected text asserts the
		// label is absent.
		for (int i = 0; i < pathThenText.Length; i += 2) Assert.Equal(pathThenText[i + 1], Label(pathThenText[i]));
	}

	/// <summary>
	/// True when the panel's name is one of the space-separated words on the first line of the
	/// screen text.
	/// </summary>
	bool Open(string panel) { return shown.Split('\n')[0].Split(' ').Contains(panel); }

	/// <summary>
	/// The screen text must end with the money line, e.g. "gold: 100  diamonds: 0" and a newline,
	/// with two spaces between the parts.
	/// </summary>
	void Money(int gold, int diamonds) { Assert.EndsWith("gold: " + gold + "  diamonds: " + diamonds + "\n", shown); }

	/// <summary>
	/// Times(3, c) gives c three times joined by newlines, which See splits back into three
	/// commands.
	/// </summary>
	static string Times(int n, string command) { return string.Join("\n", Enumerable.Repeat(command, n)); }

	static string Right(int n) { return Times(n, "click storePanel rightCharacter"); }

	// Opens (or closes) a row of the store's item list, which shows its buy or upgrade button.
	static string Row(string id) { return "click item" + id + " OnPressItem"; }

	int Left()
	{
		// Group 0 is the whole match and is skipped, so "Time:01:02:03" gives 1, 2 and 3, and the
		// result 3600 + 120 + 3 = 3723 seconds.
		int[] hms = Regex.Match(Label("dailyPanel/time"), @"Time:(\d+):(\d+):(\d+)$").Groups.Cast<Group>().Skip(1).Select(g => int.Parse(g.Value)).ToArray();
		return hms[0] * 3600 + hms[1] * 60 + hms[2];
	}

	/// <summary>
	/// Two stocks plus two unlock levels; Chest expects this sum to rise by one when the reward
	/// shown is not gold.
	/// </summary>
	static int Owned() { return PersistValues.item20031.Count + PersistValues.item20032.Count + PersistValues.item20036.Unlocked + PersistValues.item20037.Unlocked; }

	// Opens a chest with these clicks; the reward shown is the reward given; the panel closes itself.
	void Chest(params string[] open)
	{
		// Gold expected after paying 500 for the chest, before any reward is added.
		int gold = PersistValues.getGold() - 500, owned = Owned();
		// The 3.8 seconds let the opening finish before the reward label is read.
		See(open.Append("wait 3.8").ToArray());
		string amount = Label("boxPanel/others/gold/amount");
		// The shown amount is parsed after dropping its first character; with no gold amount
		// shown, gold stays at the paid-down value and an item is counted instead.
		Assert.Equal(amount == null ? gold : gold + int.Parse(amount.Substring(1)), PersistValues.getGold());
		Assert.Equal(amount == null ? owned + 1 : owned, Owned());
		// One more second, and the box panel must have closed with no click.
		See("wait 1");
		Assert.False(Open("boxPanel"));
	}

	// A run that turns n times, then dies at the next turn's wall; the fail panel's coins, distance, score.
	int[] Run(string start, int turns)
	{
		See(start);
		// The 25 seconds that follow leave room for the runner to hit the wall and for the fail
		// panel to show.
		Game.Turn(turns);
		See("wait 25");
		// The fail panel's numbers, in the order coin, distance, score.
		return new[] { "coin", "distance", "score" }.Select(k => int.Parse(Label("failPanel/" + k))).ToArray();
	}

	[Fact]
	public void PowerupShop_SpendsGoldForStockAndShowsTheShortfall()
	{
		Game.Start();
		// By these expectations the first two buys leave 100 gold, and the shortfall of 900 means
		// item20002 needed 1000, so its count stays 0.
		PersistValues.addGold(1400);
		See("click Control ShowStore", Row("20004"), "click storePanel buy20004", Row("20005"), "click storePanel buy20005", Row("20002"), "click storePanel buy20002");
		Has(Items + "item20004/count", "1", Items + "item20005/count", "1", Items + "item20002/count", "0", "storePanel/common/gold", "100",
			NoMoney + "shortfall", "900", NoMoney + "type0", "gold", NoMoney + "type1", null);
		Money(100, 0);
	}

	[Fact]
	public void Chest_FromTheStoreAndTheCharacterPageGivesTheRewardShown()
	{
		Game.Start();
		// 1100 gold covers two chests at 500, so the third BuyBox must show the shortfall to 500;
		// this assumes the two rewards left the gold below 500.
		PersistValues.addGold(1100);
		Chest("click Control ShowStore", Row("20009"), "click storePanel OpenBox");
		// Here the chest takes a second click, in noMoneyDialog, and the third try must show only
		// the shortfall, not that dialog's buyBox text.
		Chest("click storePanel CharacterPage", Right(5), "click storePanel BuyBox", "click noMoneyDialog BuyBox");
		See("click storePanel BuyBox");
		Has(NoMoney + "shortfall", (500 - PersistValues.getGold()).ToString(), NoMoney + "type0", "gold", "noMoneyDialog/buyBox/text", null);
	}

	[Fact]
	public void Upgrades_LevelPriceAndBarUpToFiveWithTheMissions()
	{
		Game.Start();
		// All 8350 gold gets spent, as Money(0, 0) checks below; the clicks on item20011 stop at a
		// level priced in diamonds, 9 short with none owned.
		PersistValues.addGold(8350);
		See("click Control ShowStore", Row("20034"), "click storePanel upgrade20034", Row("20011"), Times(5, "click storePanel upgrade20011"), "wait 0.1");
		Has(Items + "item20034/level", "bar 0.20, gold icon, button upgrade", Items + "item20034/price", "500",
			Items + "item20011/level", "bar 0.76, diamond icon, button upgrade", NoMoney + "shortfall", "9", NoMoney + "type1", "diamonds");
		Assert.Equal(9, int.Parse(Label(Items + "item20011/price")));
		// Exactly the 9 diamonds missing, so the last level goes through and the row shows
		// complete with no price.
		PersistValues.addDiamond(9);
		See("click noMoneyDialog Close", "click storePanel upgrade20011", "wait 0.1");
		Has(Items + "item20011/level", "bar 1.00, diamond icon, button complete", Items + "item20011/price", null, NoMoney + "shortfall", null);
		// A further click is refused because the finished upgrade's button is switched off.
		Assert.Equal("the button that sends upgrade20011 to storePanel is switched off\n", Game.Do("click storePanel upgrade20011"));
		Money(0, 0);
		// After the upgrades, missions 10027 and 10028 are complete, and 10029 is not complete but
		// has progress 1.
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { PersistValues.mission10027.Complete, PersistValues.mission10028.Complete, PersistValues.mission10029.Complete, PersistValues.mission10029.CurrentProgress });
	}

	[Fact]
	public void Characters_BoughtActivatedAndRunningTheNextRunWithTheHumanChaser()
	{
		Game.Start();
		// 27000 gold is exactly the 2,000 and 25,000 prices shown, so buying characters 1 and 3
		// leaves nothing.
		PersistValues.addGold(27000);
		const string page = "storePanel/characterPage/";
		See("click Control ShowStore", "click storePanel CharacterPage");
		Has(page + "names/name0", "文森 Vincent", page + "activeButton/text", "当前使用", page + "buyButton/price", null);
		See("click storePanel rightCharacter");
		Has(page + "names/name1", "艾娃 Ava", page + "buyButton/price", "2,000", page + "buyButton/goldIcon", "gold", page + "buyButton/diamondIcon", null);
		// Buys character 1, then two steps right reach character 3.
		See("click storePanel BuyRole", Right(2));
		Has(page + "names/name3", "怪物 Monster", page + "buyButton/price", "25,000");
		See("click storePanel BuyRole", "click storePanel ActiveRole");
		Has(page + "activeButton/text", "当前使用");
		See(Times(3, "click storePanel leftCharacter"));
		Has(page + "names/name0", "文森 Vincent", page + "activeButton/text", "已经激活");
		Money(0, 0);
		Assert.Equal(3, PlayerPrefs.GetInt("current_character"));
		// The next run uses the saved choice: character3 is placed under Player, character0 is
		// absent and the human chasers are present instead of the monster ones.
		See("click storePanel mainMenu", "click Control TapBegin", "wait 1");
		Assert.Same(GameObject.Find("Player").transform, GameObject.Find("character3").transform.parent);
		Assert.Null(GameObject.Find("character0"));
		Assert.Contains("runner: 怪物 Monster, ", Game.Show());
		Assert.NotNull(GameObject.Find("humanNpcs"));
		Assert.Null(GameObject.Find("monsterNpcs"));
	}

	[Fact]
	public void Bank_ShowsThePacksAndUnpaidBillingAddsNothing()
	{
		Game.Start();
		// The store header's bank button opens the bank panel over the power-up page, not over the bank page.
		See("click Control ShowStore", "click storePanel ShowBankPanel");
		Assert.True(Open("bankPanel"));
		// Over the bank page the same header button leaves the bank panel shut.
		See("click bankPanel ExitBankPanel", "click storePanel BankPage", "click storePanel ShowBankPanel");
		Assert.False(Open("bankPanel"));
		See("click bankPage Buy20019");
		Has("storePanel/bankPage/goldPack/amount", "4,000", "storePanel/bankPage/goldPack/price", "6", "storePanel/bankPage/diamondPack/amount", "10", "storePanel/bankPage/diamondPack/price", "6",
			"storePanel/bankPage/goldPack/info", "您将获得 4,000 金币", "storePanel/bankPage/diamondPack/info", "您将获得 10 钻石");
		Assert.True(Open("coinPayPanel"));
		See("click bankPage BuyCoinNo", "click bankPage Buy20023", "click bankPage BuyDiamondNo");
		Assert.False(Open("coinPayPanel") || Open("diamondPayPanel"));
		// Yes starts a payment that shows only in the log, as codes 62 and 63; no money arrives
		// until a billing result comes.
		string log = Game.Log(() => See("click bankPage Buy20019", "click bankPage BuyCoinYes", "click bankPage Buy20023", "click bankPage BuyDiamondYes", "wait 0.1"));
		Assert.Contains("TomPay code=62", log);
		Assert.Contains("TomPay code=63", log);
		Assert.False(Open("coinPayPanel") || Open("diamondPayPanel"));
		Money(0, 0);
		// Billing results 2 and 3 reach Control as a payment would, and by the labels give the
		// gold pack and the diamond pack.
		Game.Pay("2");
		Game.Pay("3");
		See("wait 0.1");
		Has("storePanel/common/gold", "4000", "storePanel/common/diamonds", "10");
	}

	[Fact]
	public void NoMoneyDialog_ShowsTheKindMissingClosesAndOpensTheBank()
	{
		Game.Start();
		// With 100 gold and 50 diamonds, item20004 is 400 gold short, so it costs 500; character 4
		// is 10 diamonds short, so it costs 60.
		PersistValues.addGold(100);
		PersistValues.addDiamond(50);
		See("click Control ShowStore", Row("20004"), "click storePanel buy20004");
		Has(NoMoney + "shortfall", "400", NoMoney + "type0", "gold", NoMoney + "get0", "Get gold in the bank", NoMoney + "type1", null);
		See("click noMoneyDialog Close");
		Assert.Null(Label(NoMoney + "shortfall"));
		See("click storePanel CharacterPage", Right(4), "click storePanel BuyRole");
		Has(NoMoney + "shortfall", "10", NoMoney + "type1", "diamonds", NoMoney + "get1", "Get diamonds in the bank", NoMoney + "type0", null);
		// OpenShop closes the dialog and opens the bank panel, which shows the 50 diamonds held.
		See("click noMoneyDialog OpenShop");
		Assert.Null(Label(NoMoney + "shortfall"));
		Assert.True(Open("bankPanel"));
		Has("bankPanel/goldPack/amount", "4,000", "bankPanel/diamonds", "50");
	}

	[Fact]
	public void Missions_ListsAllWithDoneMarksAndBarsWhereCounted()
	{
		Game.Start();
		PersistValues.addGold(2300);
		See("click Control ShowStore", Row("20010"), "click storePanel upgrade20010", "click storePanel CharacterPage", "click storePanel rightCharacter", "click storePanel BuyRole",
			"click storePanel mainMenu", "click Control ShowMission", "wait 0.1");
		// Seventeen mission rows have a text that starts with a non-space character.
		Assert.Equal(17, Regex.Matches(shown, "^  " + Missions + @"m\d+/text: \S", RegexOptions.Multiline).Count);
		Has(Missions + "m10001/text", "跑米数超过 260", Missions + "m10027/done", "done", Missions + "m10030/done", "done", Missions + "m10028/done", null,
			Missions + "m10001/progress/bar", null, Missions + "m10029/progress/bar", "bar 0.00");
		// The label reads "bar " and a number; Substring(4) leaves the number, which must lie
		// strictly inside the bar.
		float part = float.Parse(Label(Missions + "m10031/progress/bar").Substring(4));
		Assert.InRange(part, 0.01f, 0.99f);
		See("click missionPanel MainMenu");
		Assert.False(Open("missionPanel"));
		Assert.True(Open("mainPanel"));
	}

	[Fact]
	public void Stats_TotalsAndBestsOfTheRuns()
	{
		Game.StartTaught();
		// Run a dies at the first turn's wall and run b after two turns; totals are checked as
		// sums of the two and bests as the larger value.
		int[] a = Run("click Control TapBegin", 0), b = Run("click failPanel RunAgain", 2);
		See("click failPanel MainMenu", "click Control ShowStat");
		Has("statPanel/totalCoins", "累计金币" + (a[0] + b[0]), "statPanel/totalDistance", "累计距离 : " + (a[1] + b[1]), "statPanel/totalScore", "累计分数 : " + (a[2] + b[2]),
			"statPanel/runs", "玩的次数 : 2", "statPanel/bestCoins", "单次最多金币 : " + Math.Max(a[0], b[0]),
			"statPanel/bestDistance", "单次最长距离 : " + Math.Max(a[1], b[1]), "statPanel/bestScore", "单次最大分数 : " + Math.Max(a[2], b[2]));
		// The distances must differ, so the best distance comes from one run alone.
		Assert.NotEqual(a[1], b[1]);
		See("click statPanel ClickMenu");
		Assert.False(Open("statPanel"));
		Assert.True(Open("mainPanel"));
	}

	[Fact]
	public void DailyPanel_TodaysWordTimeLeftStreakAndTheLettersPickedUpKeptTheSameDay()
	{
		Game.StartTaught();
		// lastzimu holds the day's word; letter1 and letter4 are its first character and the rest
		// from the fourth on.
		string word = PlayerPrefs.GetString("lastzimu");
		See("click Control ShowDailyPanel", "wait 1.5");
		Has("dailyPanel/word/letter1", word.Substring(0, 1), "dailyPanel/word/letter4", word.Substring(3), "dailyPanel/lit", "letters _ _ _ _, streak days 1 _ _ _");
		Assert.NotNull(Label("dailyPanel/notDoneButton/text"));
		// The clock must be within five seconds of the real time left until local midnight.
		int left = Left(), midnight = (int)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
		Assert.InRange(left, midnight - 5, midnight + 5);
		See("wait 2");
		// After 2 simulated seconds it shows exactly 2 fewer, so it counts down with the game's
		// time.
		Assert.Equal(left - 2, Left());
		See("click Control HideDailyPanel", "click Control TapBegin");
		// Up to 12 turns, stopping as soon as zimufinishid counts a letter picked up.
		for (int i = 0; i < 12 && PlayerPrefs.GetInt("zimufinishid") == 0; i++) Game.Turn();
		See();
		int got = PlayerPrefs.GetInt("zimufinishid");
		Assert.InRange(got, 1, 3);
		// With a word ABCD and two letters picked up, lit is "A B _ _".
		string lit = string.Join(" ", word.Select((c, i) => i < got ? c.ToString() : "_"));
		Has("runPanelDaily/dailyWord/lit", "picked up: " + lit);
		See("wait 25", "click failPanel MainMenu", "click Control ShowDailyPanel", "wait 0.1");
		Has("dailyPanel/lit", "letters " + lit + ", streak days 1 _ _ _");
		// A restart on the same phone keeps the letters picked up today.
		Game.Start(false);
		See("click Control ShowDailyPanel", "wait 0.1");
		Has("dailyPanel/lit", "letters " + lit + ", streak days 1 _ _ _", "dailyPanel/word/letter1", word.Substring(0, 1));
	}

	[Fact]
	public void FreeCoins_VideoAddsGoldAndRegistrationHidesOnceNamed()
	{
		Game.Start();
		PersistValues.addDiamond(3);
		PlayerPrefs.SetInt("HideFreeBtn", 1);
		See("click Control ShowStore", "click storePanel ClickFreeCoin");
		Has("freePanel/gold", "0", "freePanel/diamonds", "3");
		Assert.NotNull(Label("freePanel/register/text"));
		// The video leaves a VideoAd Play line in the log, and Return closes the panel.
		Assert.Contains("VideoAd Play", Game.Log(() => See("click freePanel MoreGame", "wait 0.1", "click freePanel Return")));
		Assert.False(Open("freePanel"));
		// With a user name saved, reopening shows 2000 gold and no registration text.
		PlayerPrefs.SetString("UserName", "ann");
		See("click storePanel ClickFreeCoin");
		Has("freePanel/gold", "2000", "freePanel/register/text", null);
		Money(2000, 3);
	}

	[Fact]
	public void MainMenuExtras_QuitAsksFirstAndTheDailyPanelHides()
	{
		Game.Start();
		See("click Control Quitmy");
		Assert.True(Open("pannelgameobject"));
		See("click Control QuitmyNo", "click mainPanel ClickMoreGame", "click Control ShowDailyPanel", "click Control HideDailyPanel");
		// QuitmyNo closes the question without quitting, and the daily panel hides again.
		Assert.False(Open("pannelgameobject") || Open("dailyPanel") || Host.QuitCalled);
		Assert.True(Open("mainPanel"));
		See("click Control Quitmy", "click Control QuitmyYes");
		Assert.True(Host.QuitCalled);
	}

	[Fact]
	public void ItemList_PressOpensOneRowClosesTheOtherAndSpacesTheList()
	{
		Game.Start();
		See("click Control ShowStore", "click item20002 OnPressItem", "wait 0.1");
		// The open row's gap reads 65 where the others read 50 (the seventh is 20 either way): the
		// third gap for item20002, the eighth for item20010.
		Has(Items + "layout", "open: item20002, gaps: 45 50 65 50 50 50 20 50 50 50 50 50 50", Items + "item20002/buy/text", "Buy");
		Assert.NotNull(Label(Items + "item20002/info"));
		See("click item20010 OnPressItem", "wait 0.1");
		Has(Items + "layout", "open: item20010, gaps: 45 50 50 50 50 50 20 65 50 50 50 50 50", Items + "item20002/buy/text", null, Items + "item20002/info", null, Items + "item20010/upgrade/text", "Upgrade");
		See("click item20010 OnPressItem", "wait 0.1");
		// Pressing the open row again closes it and every gap returns to its closed value.
		Has(Items + "layout", "open: none, gaps: 45 50 50 50 50 50 20 50 50 50 50 50 50", Items + "item20010/upgrade/text", null);
	}

	// Refused presses: a button the scripts hide, or a message from outside the scene, is no button to
	// press; a button the game has switched off (the shown page's tab, the character in use) takes no touch.
	[Theory]
	[InlineData("", "Control OnBillingResult 2")]
	[InlineData("", "Control OnBillingResult 0")]
	[InlineData("", "Control ActiveGameYes")]
	[InlineData("click storePanel CharacterPage|" + "click storePanel rightCharacter|" + "click storePanel BuyRole", "storePanel BuyRole")]
	[InlineData("click storePanel CharacterPage|" + "click storePanel rightCharacter|click storePanel rightCharacter|click storePanel rightCharacter|click storePanel rightCharacter", "storePanel ActiveRole")]
	[InlineData("click storePanel CharacterPage", "storePanel leftCharacter")]
	[InlineData("click storePanel mainMenu|click Control TapBegin|wait 1", "runPanel ActiveInvincible")]
	[InlineData("click storePanel mainMenu|click Control TapBegin|wait 11", "runPanel ActiveInvincible")]
	[InlineData("click storePanel mainMenu|click Control TapBegin|wait 1", "Control TapBegin")]
	[InlineData("", "storePanel StorePage", true)]
	[InlineData("click storePanel CharacterPage", "storePanel CharacterPage", true)]
	[InlineData("click storePanel CharacterPage", "storePanel ActiveRole", true)]
	public void Buttons_AHiddenOrSwitchedOffButtonOrAMessageFromOutsideIsRefusedAndChangesNothing(string before, string click, bool off = false)
	{
		Game.Start();
		PersistValues.addGold(4000);
		// Only the case that waits 11 seconds into the run starts with one item20004 in stock; the
		// others have none.
		PersistValues.item20004.Count = before.EndsWith("wait 11") ? 1 : 0;
		// before is a list of commands split at '|', played after opening the store; empty parts
		// are dropped.
		See(("click Control ShowStore|" + before).Split('|', StringSplitOptions.RemoveEmptyEntries));
		// Gold, the active game flag, the current character, item20004's stock and the character
		// tab label, read before and after the press.
		Func<string[]> now = () => new[] { "" + PersistValues.getGold(), "" + PersistValues.HasActiveGame, "" + PersistValues.CurrentCharacter, "" + PersistValues.item20004.Count, Label("storePanel/characterTab") };
		string[] was = now();
		string[] w = click.Split(' ');
		// For "Control OnBillingResult 2" this is "no shown button sends OnBillingResult 2 to
		// Control"; with off, "storePanel ActiveRole" gives "the button that sends ActiveRole to
		// storePanel is switched off".
		string says = off ? "the button that sends " + w[1] + " to " + w[0] + " is switched off\n" : "no shown button sends " + string.Join(" ", w.Skip(1)) + " to " + w[0] + "\n";
		// The half second gives any effect of the press time to reach the values compared below.
		Assert.Equal(says, Game.Do("click " + click, "wait 0.5"));
		shown = Game.Show();
		Assert.Equal(was, now());
	}

	[Fact]
	public void ModelViewer_ClipsInTurnSlideTurnAndShake()
	{
		Scene.BuildViewer();
		See("wait 0.1", "tap 2");
		Assert.Matches("playing: idle, model x 0 turned 0°, camera y 1.00", Label("viewer/view"));
		See("tap 2", "tap 1", "tap 1", "wait 1");
		// The lookahead requires the camera height to have moved off 1.00 while the attack clip
		// plays.
		Assert.Matches(@"playing: attack, model x 200 turned 0°, camera y (?!1\.00)", Label("viewer/view"));
		Assert.Matches(@"Position : [12]\d\d", Label("viewer/info"));
		See("tap 1", "wait 1", "click TestManager LeftRotate", "wait 0.1");
		Assert.Matches("model x -200 turned 30°", Label("viewer/view"));
		Assert.Matches(@"Position : -[12]\d\d", Label("viewer/info"));
		// From 30°, two RightRotate clicks reach 330°, that is -30° read within 0 to 360.
		See("click TestManager RightRotate", "click TestManager RightRotate", "wait 0.1");
		Assert.Matches("turned 330°", Label("viewer/view"));
	}
}
