// The player's side of the example: one command a line, each doing what a finger, the device or
// the engine would do to the loaded scene, and printing what it shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Commands
{
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	public static void Loop(TextReader input, TextWriter output)
	{
		string line;
		while (!Host.QuitCalled && (line = input.ReadLine()) != null)
		{
			output.Write(Run(line));
			output.Flush();
		}
	}

	public static string Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return "";
		try
		{
			switch (w[0])
			{
				case "wait": Host.Run(float.Parse(w[1], inv)); return "";
				case "click": return Click(w);
				case "receipt": Host.QueueMessage("Control", "setTran", w[1]); Host.QueueMessage("Control", "setVal", ""); return "";
				case "swipe": return Swipe(w[1]);
				case "tap":
					int button = w.Length > 1 ? int.Parse(w[1]) : 0;
					Host.MouseDown(Center(), button);
					Host.Step();
					Host.MouseUp(button);
					Host.Step();
					return "";
				case "tilt": Host.Tilt(float.Parse(w[1], inv)); return "";
				case "background": Host.ApplicationPause(true); return "";
				case "foreground": Host.ApplicationPause(false); return "";
				case "screen": Host.SetScreen(int.Parse(w[1]), int.Parse(w[2])); return "";
				case "show": return Show();
				case "prefs": return Prefs(w.Length > 1 ? w[1] : null);
				case "quit": Application.Quit(); return "";
			}
			return "unknown command: " + w[0] + "\n";
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			return "bad arguments: " + line + "\n";
		}
	}

	static Vector2 Center() { return new Vector2(Screen.width / 2, Screen.height / 2); }

	// Presses the shown button that sends w[2] to the object w[1]; no button here has an argument.
	static string Click(string[] w)
	{
		GameObject root = GameObject.Find("UI Root");
		UIButtonMessage button = root != null && w.Length == 3 ? Shown(root.transform, w[1], w[2], true) : null;
		if (button == null) return "no shown button sends " + string.Join(" ", w, 2, w.Length - 2) + " to " + w[1] + "\n";
		button.OnClick();
		return "";
	}

	// A button shows while its own object and its panel (a child of the UI root) are active; as in
	// Unity 3, an object between them does not hide it (RunStat hides `skills`, then shows the
	// buttons under it one by one).
	static UIButtonMessage Shown(Transform t, string target, string message, bool panels)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (panels && !c.gameObject.active) continue;
			UIButtonMessage b = c.GetComponent<UIButtonMessage>();
			if (b != null && c.gameObject.active && b.functionName == message && (b.target != null ? b.target : c.gameObject).name == target) return b;
			if ((b = Shown(c, target, message, false)) != null) return b;
		}
		return null;
	}

	// A drag across the screen, as scoll reads it: press, move 60 pixels, release.
	static string Swipe(string dir)
	{
		Vector2 from = Center(), d;
		switch (dir)
		{
			case "up": d = new Vector2(0, 60); break;
			case "down": d = new Vector2(0, -60); break;
			case "left": d = new Vector2(-60, 0); break;
			case "right": d = new Vector2(60, 0); break;
			default: return "swipe up, down, left or right\n";
		}
		Host.MouseDown(from);
		Host.Step();
		Host.MouseMove(from + d);
		Host.Step();
		Host.MouseUp();
		Host.Step();
		return "";
	}

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		GameObject root = GameObject.Find("UI Root");
		if (root != null)
		{
			sb.Append("panels:");
			Transform t = root.transform;
			for (int i = 0; i < t.childCount; i++)
				if (t.GetChild(i).gameObject.active) sb.Append(' ').Append(t.GetChild(i).name);
			sb.Append('\n');
			Labels(t, "", sb);
		}
		if (PersistValues.item20001 != null)
			sb.Append("gold: ").Append(PersistValues.getGold()).Append("  diamonds: ").Append(PersistValues.getDiamond()).Append('\n');
		return sb.ToString();
	}

	static void Labels(Transform t, string path, StringBuilder sb)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			// Unity 3: a child's flag is its own, so an active label shows even under an inactive parent.
			Transform c = t.GetChild(i);
			string p = path + (path.Length > 0 ? "/" : "") + c.name;
			UILabel label = c.GetComponent<UILabel>();
			if (c.gameObject.active && label != null && !string.IsNullOrEmpty(label.text)) sb.Append("  ").Append(p).Append(": ").Append(label.text.Replace("\r", "").Replace("\n", " | ")).Append('\n');
			Labels(c, p, sb);
		}
	}

	static string Prefs(string key)
	{
		StringBuilder sb = new StringBuilder();
		foreach (var kv in Host.Prefs())
			if (key == null || kv.Key == key) sb.Append(kv.Key).Append(" = ").Append(kv.Value).Append('\n');
		return sb.Length > 0 ? sb.ToString() : "no such key: " + key + "\n";
	}
}
