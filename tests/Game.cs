// The tests' side of the start: each test plays the example's own scene through the example's own
// commands, on a fresh phone (a new PlayerPrefs file), with a fixed RANDOM_SEED.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static int count;
	public static string PrefsFile;
	// Nothing listens on port 9 here: a server that is down.
	public const string NoServer = "http://127.0.0.1:9";

	// Starts the game as a player does; fresh gives a new phone, else the last one's PlayerPrefs.
	public static void Start(bool fresh = true, string server = NoServer)
	{
		if (fresh)
		{
			PrefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Environment.ProcessId + "-" + ++count + ".prefs");
			File.Delete(PrefsFile);
		}
		Environment.SetEnvironmentVariable("PLAYERPREFS", PrefsFile);
		Environment.SetEnvironmentVariable("RANDOM_SEED", "1");
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		Scene.BuildMain();
		Do("wait 2");
	}

	// A phone that has played the tutorial already, so runs start on the normal road.
	public static void StartTaught()
	{
		Start();
		PersistValues.TeachComplete = 1;
		Start(false);
	}

	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Commands.Run));
	}

	public static string Show() { return Commands.Show(); }

	// What the game and the stand-ins wrote to the log meanwhile.
	public static string Log(Action play)
	{
		TextWriter err = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try { play(); }
		finally { Console.SetError(err); }
		return log.ToString();
	}

	public static void Pay(string answer)
	{
		GameObject.Find("Control").SendMessage("OnBillingResult", answer);
	}

	// Plays on until the runner stands in a turn box, then swipes the way it turns; n turns, or
	// until the time is up. Returns the turns made.
	public static int Turn(int n = 1, float seconds = 40)
	{
		FieldInfo box = typeof(player).GetField("turnBoxScript", BindingFlags.Instance | BindingFlags.NonPublic);
		int made = 0;
		for (int frame = 0; made < n && frame < seconds * 60; frame++)
		{
			Host.Step();
			if (!player.self.ifTurn) continue;
			Component turn = (Component)box.GetValue(player.self);
			Do("swipe " + (turn.tag == "turn2" ? "right" : "left"));
			while (player.self.ifTurn && frame++ < seconds * 60) Host.Step();
			made++;
		}
		return made;
	}

	// The game server stand-in on a free loopback port, its log in a new file.
	public static HttpListener Server(out string url, out string log, string dataDir = null)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port;
		log = Path.Combine(Path.GetTempPath(), "game-test-server-" + Environment.ProcessId + "-" + port + ".log");
		File.Delete(log);
		return GameServer.Start(url + "/", log, dataDir);
	}
}
