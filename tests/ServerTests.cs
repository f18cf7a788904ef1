/*
 * These tests run the game against a local HTTP server and check what it takes from the served
 * files and what it posts back. Served builds the data folder, either the shipped one or a temp
 * copy with chosen files overwritten. It starts the server for the span of a callback, stops it,
 * and returns the request log. ServerTests then checks the game's stored and shown state: prices
 * and chest odds, coin-button flags, notice fields, posted stats and receipts, and fallbacks when
 * data is bad or no server answers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using UnityEngine;
using Xunit;

// The server stand-in for a test: its data (the shipped folder, or a copy with some bodies replaced)
// and a play while it is up; returns its log.
static class Served
{
	public const string Prices = "gameserver/snowdata.php", Flags = "gameserver/pyramid2_android101.php", Notice = "api/gameNotice.php";

	/// <summary>
	/// Trimmed so a trailing newline in the file does not break the exact match with the string
	/// kept in PlayerPrefs.
	/// </summary>
	public static string Shipped(string file) { return File.ReadAllText(Path.Combine(GameServer.DefaultDataDir(), file)).Trim(); }

	/// <summary>
	/// Arguments come in path, body pairs, e.g. (Prices, A) writes one file. Each call copies into
	/// a new GUID-named temp folder, so no test sees another's changes.
	/// </summary>
	public static string Data(params string[] fileThenBody)
	{
		string shipped = GameServer.DefaultDataDir(), dir = Path.Combine(Path.GetTempPath(), "game-test-data-" + Guid.NewGuid());
		foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(dir, Path.GetRelativePath(shipped, f));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(f, to);
		}
		// Runs after the full copy, so the given bodies overwrite the shipped files at the same
		// relative path.
		for (int i = 0; i < fileThenBody.Length; i += 2) File.WriteAllText(Path.Combine(dir, fileThenBody[i]), fileThenBody[i + 1]);
		return dir;
	}

	/// <summary>
	/// The finally stops the server even when the play throws. A log file that does not exist
	/// yields "".
	/// </summary>
	public static string Play(string dataDir, Action<string> play)
	{
		string url, log;
		HttpListener server = Game.Server(out url, out log, dataDir);
		try { play(url); }
		finally { server.Stop(); }
		return File.Exists(log) ? File.ReadAllText(log) : "";
	}

	public static string Start(string dataDir = null, bool fresh = true)
	{
		// fresh is passed through to Game.Start. The fallback test passes false right after
		// writing the server_data it depends on.
		return Play(dataDir, url => Game.Start(fresh, url));
	}
}

public class ServerTests
{
	/// <summary>
	/// Twenty fields each. Only the last nineteen are checked against nine prices followed by ten
	/// chest odds, so the first field is not compared.
	/// </summary>
	const string A = "2.0,301,1201,601,901,451,20001,51,26,27,5,6,7,8,9,10,11,12,13,14";
	const string B = "3.0,302,1202,602,902,452,20002,52,28,29,15,16,17,18,19,20,21,22,23,24";
	const string BuiltIn = "1.0,250,1000,500,800,500,25000,60,30,30,180,220,100,68,20,10,1,200,1,200";

	static string Kept()
	{
		float[] prices = { PersistValues.item20001.Price, PersistValues.item20002.Price, PersistValues.item20004.Price, PersistValues.item20005.Price, PersistValues.item20009.Price,
			PersistValues.item20016.Price, PersistValues.item20017.Price, PersistValues.item20036.Price, PersistValues.item20037.Price };
		// Floats print without a trailing ".0", so a price of 301 joins as "301" and matches the
		// served text.
		return string.Join(",", prices.Concat(BoxPanel.probabilities.Select(o => (float)o)));
	}

	static void AssertInUse(string data)
	{
		// For A, dropping "2.0," leaves "301,1201,...,14", which must equal the prices and odds
		// now in use.
		Assert.Equal(data.Substring(data.IndexOf(',') + 1), Kept());
		Assert.Equal(data, PlayerPrefs.GetString("server_data"));
	}

	static Store Store { get { return buttoncontrol.self.storePanel.GetComponent<Store>(); } }
	static FreePanel Free { get { return buttoncontrol.self.freePanel.GetComponent<FreePanel>(); } }
	static JsonParse Notice { get { return GameObject.Find("Control").GetComponent<JsonParse>(); } }

	[Fact]
	public void PricesAndChestOddsAsServed()
	{
		Served.Start();
		AssertInUse(Served.Shipped(Served.Prices));
		Game.Do("click Control ShowStore");
		Assert.Equal("300", buttoncontrol.self.storePanel.GetComponent<PowerupStore>().priceLabel20001.text);
	}

	[Fact]
	public void ServedFlagsDriveTheCoinButtons()
	{
		// The body "0,1" gives Tapjoy "0" and HideFreeBtn 1. The store then shows the free button
		// and hides the bank and more-coin objects.
		Served.Start(Served.Data(Served.Flags, "0,1"));
		Assert.Equal("0", web.self.Tapjoy);
		Assert.Equal(1, PlayerPrefs.GetInt("HideFreeBtn"));
		Game.Do("click Control ShowStore", "click storePanel ClickFreeCoin");
		Assert.True(Store.freeBtn.active);
		Assert.False(buttoncontrol.self.bankbutton.active);
		Assert.False(Free.moreCoinObj.active);
	}

	[Fact]
	public void NoticeFieldsAsServed()
	{
		Served.Start();
		JsonParse n = Notice;
		Assert.Equal(new object[] { 1, "101", "store", "Double coins all weekend", "0", "", "102", "daily", "Collect the four letters of the daily word" },
			new object[] { n.success, n.id1, n.action1, n.message1, n.forceAction1, n.pic, n.id2, n.action2, n.message2 });
		Assert.True(NoticeDone);
		// No server: no notice is read, and none is taken as done.
		Assert.DoesNotContain("Exception", Game.Log(() => Game.Start()));
		Assert.False(NoticeDone);
	}

	/// <summary>
	/// Reads the private field "done" by reflection. If it is renamed, this fails at run time.
	/// </summary>
	static bool NoticeDone { get { return (bool)typeof(JsonParse).GetField("done", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Notice); } }

	[Fact]
	public void RunTotalsOnceADayAndUserDataOnceNamed()
	{
		string log = Served.Play(null, url =>
		{
			Game.Start(true, url);
			PlayerPrefs.SetString("UserName", "ann");
			PlayerPrefs.SetString("Email", "ann@example.com");
			Game.Start(false, url);
			Game.Start(false, url);
		});
		string uuid = "uuid=" + SystemInfo.deviceUniqueIdentifier;
		string[] lines = log.Split('\n');
		// Three starts give two requests. Stats are posted once, and name and email are posted
		// once only after both are set.
		Assert.Single(lines, l => l == "/zombiechasing_data.php " + uuid + " TotalSession=0 MostCoinsOneGame=0 LongestDistance=0 HighestScore=0 TotalCoinsGet=0 TotalDistance=0");
		Assert.Single(lines, l => l == "/zombiechasing_email.php " + uuid + " name=ann email=ann@example.com");
		Assert.Equal(2, lines.Count(l => l.Length > 0));
	}

	[Fact]
	public void ReceiptPostedAndRefused()
	{
		string log = Served.Play(null, url =>
		{
			Game.Start(true, url);
			// Set to 0 first, so the -1 afterwards can only come from the served refusal. No gold
			// or diamonds are granted.
			buy.buyState = 0;
			Game.Do("receipt receipt-42", "wait 1");
		});
		Assert.Contains("\n/verifyiapreceipt_buy.php receipt=receipt-42 sandbox=0\n", log);
		Assert.Equal(-1, buy.buyState);
		Assert.Equal(0, PersistValues.getGold());
		Assert.Equal(0, PersistValues.getDiamond());
	}

	[Fact]
	public void ServerData_FallsBackToTheKeptCopyThenTheBuiltIn()
	{
		// The steps trace in order. A valid A is taken. A negative price is refused, so kept B is
		// used. Then "5x" and junk kept data fall back to BuiltIn. Last, with no server, kept A is
		// used.
		Served.Start(Served.Data(Served.Prices, A));
		AssertInUse(A);
		PlayerPrefs.SetString("server_data", B);
		Served.Start(Served.Data(Served.Prices, A.Replace(",1201,", ",-1201,")), false);
		AssertInUse(B);
		PlayerPrefs.SetString("server_data", "junk");
		Served.Start(Served.Data(Served.Prices, A.Replace(",51,", ",5x,")), false);
		AssertInUse(BuiltIn);
		PlayerPrefs.SetString("server_data", A);
		Game.Start(false);
		AssertInUse(A);
	}

	[Fact]
	public void JsonParse_TakesFieldsInOrderAndEmptyValuesAsEmpty()
	{
		// n.pic holds the first notice's pic, and empty JSON strings stay "" rather than null.
		Served.Start(Served.Data(Served.Notice, "{\"success\":0,\"notices\":[{\"id\":\"\",\"action\":\"\",\"message\":\"Hi\",\"forceAction\":\"\",\"pic\":\"pics/video.png\"},"
			+ "{\"id\":\"7\",\"action\":\"go\",\"message\":\"\",\"forceAction\":\"1\",\"pic\":\"q.png\"}]}"));
		JsonParse n = Notice;
		Assert.Equal(new object[] { 0, "", "", "Hi", "", "pics/video.png", "7", "go", "" },
			new object[] { n.success, n.id1, n.action1, n.message1, n.forceAction1, n.pic, n.id2, n.action2, n.message2 });
	}

	[Fact]
	public void WebFlags_ServerDownOrMalformed_StayUnsetAndTheStoreStillOpens()
	{
		Game.Start();
		AssertFlagsUnset(null);
		// A one-field body sets Tapjoy to "1" but leaves HideFreeBtn unset.
		Served.Start(Served.Data(Served.Flags, "1"));
		AssertFlagsUnset("1");
	}

	static void AssertFlagsUnset(string tapjoy)
	{
		Assert.Equal(tapjoy, web.self.Tapjoy);
		Assert.False(PlayerPrefs.HasKey("HideFreeBtn"));
		Game.Do("click Control ShowStore");
		Assert.False(Store.freeBtn.active);
		Assert.True(buttoncontrol.self.bankbutton.active);
	}
}
