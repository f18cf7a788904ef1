// Stand-in for the Unity engine's API: Time, Input, Screen, SystemInfo, Application and Debug.
using System;
using System.IO;

namespace UnityEngine
{
	// 60 frames a second of simulated time.
	public static class Time
	{
		const float Frame = 1f / 60f;
		// A wait of s seconds is over at the first frame where time >= start + s, within this margin.
		internal const float Margin = 1e-4f;
		static float scale = 1;
		static double now, real;   // summed in double so 60 frames make one second
		public static float deltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static float realtimeSinceStartup { get { return (float)real; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

		internal static void Advance()
		{
			deltaTime = Frame * scale;
			now += (double)scale / 60.0;
			real += 1.0 / 60.0;
			frameCount++;
		}
		internal static void Reset() { scale = 1; deltaTime = 0; now = 0; real = 0; frameCount = 0; }
	}

	public static class Input
	{
		// Per button: presses/releases the host made, taken one a frame; held state; this frame's edges.
		static System.Collections.Generic.Queue<bool>[] events = New();
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static Vector3 acceleration { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return Ok(button) && down[button]; }
		public static bool GetMouseButton(int button) { return Ok(button) && held[button]; }
		public static bool GetMouseButtonUp(int button) { return Ok(button) && up[button]; }

		static bool Ok(int b) { return b >= 0 && b < 3; }
		static System.Collections.Generic.Queue<bool>[] New()
		{
			var q = new System.Collections.Generic.Queue<bool>[3];
			for (int i = 0; i < 3; i++) q[i] = new System.Collections.Generic.Queue<bool>();
			return q;
		}

		internal static void Press(Vector2 position, int button) { mousePosition = position; if (Ok(button)) events[button].Enqueue(true); }
		internal static void Release(int button) { if (Ok(button)) events[button].Enqueue(false); }

		internal static void NextFrame()
		{
			for (int i = 0; i < 3; i++)
			{
				down[i] = up[i] = false;
				if (events[i].Count == 0) continue;
				bool press = events[i].Dequeue();
				if (press && !held[i]) { held[i] = true; down[i] = true; }
				else if (!press && held[i]) { held[i] = false; up[i] = true; }
			}
		}

		internal static void Reset()
		{
			events = New();
			held = new bool[3]; down = new bool[3]; up = new bool[3];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 320;
		public static int height { get; internal set; } = 480;
	}

	public static class SystemInfo
	{
		static string id;
		// Stable on a machine: a hash of the machine's id (or its name) and the user.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id != null) return id;
				string seed = Environment.MachineName + "/" + Environment.UserName;
				try { if (File.Exists("/etc/machine-id")) seed = File.ReadAllText("/etc/machine-id").Trim() + "/" + Environment.UserName; } catch (IOException) { }
				byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(seed));
				return id = Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		// No browser here: the address goes to the log.
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Host.QuitCalled = true; }
	}

	// Everything goes to standard error.
	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
