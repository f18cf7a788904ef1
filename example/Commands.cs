// The player's side of the example: one command a line, each doing what a finger, the device or
// the engine would do to the loaded scene, and printing what it shows.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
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
		UIButtonMessage button = root != null && w.Length == 3 ? ShownButton(root.transform, w[1], w[2], true) : null;
		if (button == null) return "no shown button sends " + string.Join(" ", w, 2, w.Length - 2) + " to " + w[1] + "\n";
		if (!On(button.transform)) return "the button that sends " + w[2] + " to " + w[1] + " is switched off\n";
		button.OnClick();
		return "";
	}

	// A button shows while its own object and its panel (a child of the UI root) are active; as in
	// Unity 3, an object between them does not hide it (RunStat hides `skills`, then shows the
	// buttons under it one by one).
	static UIButtonMessage ShownButton(Transform t, string target, string message, bool panels)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (panels && !c.gameObject.active) continue;
			UIButtonMessage b = c.GetComponent<UIButtonMessage>();
			if (b != null && c.gameObject.active && b.functionName == message && (b.target != null ? b.target : c.gameObject).name == target) return b;
			if ((b = ShownButton(c, target, message, false)) != null) return b;
		}
		return null;
	}

	// The game switches a button off by switching off its collider: NGUI delivers it no touch.
	static bool On(Transform c) { return c.collider == null || c.collider.enabled; }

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

	// The screen in the UI root's pixels: manualHeight high, as wide as the screen's shape makes it.
	static float halfWidth, halfHeight;

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		GameObject root = GameObject.Find("UI Root");
		if (root != null)
		{
			halfHeight = root.GetComponent<UIRoot>().manualHeight / 2f;
			halfWidth = halfHeight * Screen.width / Screen.height;
			sb.Append("panels:");
			Transform t = root.transform;
			for (int i = 0; i < t.childCount; i++)
				if (Shows(t.GetChild(i), t.GetChild(i).localPosition)) sb.Append(' ').Append(t.GetChild(i).name);
			sb.Append('\n');
			Labels(t, "", Vector3.zero, sb);
		}
		if (GameObject.Find("Player") != null) View(sb);
		if (PersistValues.item20001 != null)
			sb.Append("gold: ").Append(PersistValues.getGold()).Append("  diamonds: ").Append(PersistValues.getDiamond()).Append('\n');
		return sb.ToString();
	}

	// On screen: within the screen's width and in the UI camera's depth (as deep as the screen is
	// high), where the tweens and scripts move widgets in and out. Height is not checked: the store's
	// list runs below the screen and scrolls there, which the example does not do.
	static bool OnScreen(Vector3 at) { return Math.Abs(at.x) <= halfWidth && Math.Abs(at.z) <= halfHeight; }

	// A panel shows while one of its objects is active and on screen (at its place under the UI root).
	static bool Shows(Transform t, Vector3 at)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if ((c.gameObject.active && OnScreen(at + c.localPosition)) || Shows(c, at + c.localPosition)) return true;
		}
		return false;
	}

	static void Labels(Transform t, string path, Vector3 at, StringBuilder sb)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			// Unity 3: a child's flag is its own, so an active label shows even under an inactive parent.
			Transform c = t.GetChild(i);
			string p = path + (path.Length > 0 ? "/" : "") + c.name;
			string text = c.gameObject.active && OnScreen(at + c.localPosition) ? Shown(c, Worded(t)) : null;
			if (!string.IsNullOrEmpty(text)) sb.Append("  ").Append(p).Append(": ").Append(text.Replace("\r", "").Replace("\n", " | ")).Append(On(c) ? "" : " (off)").Append('\n');
			Labels(c, p, at + c.localPosition, sb);
		}
	}

	// What a widget shows: a label's text (a readout's as of now), a sprite's name, a bar's fill.
	static string Shown(Transform c, bool worded)
	{
		ReadoutLabel readout = c.GetComponent<ReadoutLabel>();
		if (readout != null) readout.Refresh();
		UILabel label = c.GetComponent<UILabel>();
		if (label != null) return label.text;
		if (worded || Worded(c)) return null;
		UISprite sprite = c.GetComponent<UISprite>();
		UISlider bar = c.GetComponent<UISlider>();
		if (sprite != null && sprite.spriteName != "") return "sprite " + sprite.spriteName;
		return bar != null ? "bar " + bar.sliderValue.ToString("0.00", inv) : null;
	}

	// A readout among an object's children words the sprites and bars of the object and its children.
	static bool Worded(Transform t)
	{
		for (int i = 0; i < t.childCount; i++)
			if (t.GetChild(i).GetComponent<ReadoutLabel>() != null) return true;
		return false;
	}

	// Within sight: up to 40 units ahead on the runner's way and 8 aside (the road's lanes are 2 apart).
	const float Sight = 40, Aside = 8;
	static readonly string[] moves = { "running", "jumping", "sliding", "turning left", "turning right", "stumbling" };

	static object Field(object script, string name) { return script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script); }

	static string At(Transform t)
	{
		Vector3 p = t.position;
		return string.Format(inv, "x {0:0.0} y {1:0.0} z {2:0.0} facing {3:0}", p.x, p.y, p.z, t.eulerAngles.y);
	}

	// How far a point lies along the runner's way and to its right.
	static float Along(Transform r, Vector3 p, out float across)
	{
		Vector3 d = p - r.position, f = r.forward;
		across = d.x * f.z - d.z * f.x;
		return d.x * f.x + d.z * f.z;
	}

	// The 3D view: the runner, the chaser, the road ahead within sight, the camera, the UI's height
	// and the clouds, read from the scene's objects and their scripts' fields.
	static void View(StringBuilder sb)
	{
		player p = player.self;
		Transform r = p.transform;
		GameObject dead = (GameObject)Field(buttoncontrol.self, "deadModel");
		if (dead != null && dead.active) sb.Append("runner: down, ").Append(At(dead.transform));
		else
		{
			CharacterAnimation ca = p.animationPlayer;
			string[] clips = { ca.runName, ca.jumpName, ca.slideName, ca.leftSlideName, ca.rightSlideName, ca.fallName };
			string move = "still";
			for (int i = clips.Length - 1; i >= 0; i--)
				if (ca.animation.IsPlaying(clips[i])) move = moves[i];
			// The model that runs, named as the character page names it.
			int k = Array.IndexOf(p.characters, (Transform)Field(p, "curCharacter"));
			sb.Append("runner: ").Append(k >= 0 ? Scene.roleNames[k] + ", " : "").Append(At(r)).Append(", ").Append(move);
			if (p.ifTurn) sb.Append(", in a turn box");
			if (player.magnet) sb.Append(", magnet");
			ModelUtil look = p.modelUtil;
			if (look.materialObj.Length > 0 && look.materialObj[0].renderer.material == look.transparentMaterial)
				sb.Append(", skill material alpha ").Append(look.transparentMaterial.color.a.ToString("0.00", inv)).Append((bool)Field(p, "ifshan") ? " flashing" : "");
		}

		npc n = npc.self;
		GameObject chaser = n.monsterNpcs.active ? n.monsterNpcs : n.humanNpcs.active ? n.humanNpcs : null;
		float along, across;
		sb.Append("\nchaser: ");
		if (chaser == null) sb.Append("none");
		else
		{
			along = Along(r, chaser.transform.position, out across);
			sb.Append(chaser.name).Append(' ').Append(Math.Sqrt(along * along + across * across).ToString("0.0", inv)).Append(along > 0 ? " ahead" : " behind");
		}

		// The triggers on the road within sight, nearest first, with their distance and side.
		var ahead = new System.Collections.Generic.SortedList<float, string>();
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
		{
			string kind = c.isTrigger ? Kind(c.gameObject) : null;
			along = Along(r, c.transform.position, out across);
			if (kind == null || along < -1 || along > Sight || Math.Abs(across) > Aside) continue;
			string lane = Math.Abs(across) < 1 ? "" : " (" + Math.Abs(across).ToString("0", inv) + (across < 0 ? " left)" : " right)");
			while (ahead.ContainsKey(along)) along += 0.001f;
			ahead.Add(along, kind + " " + along.ToString("0", inv) + lane);
		}
		sb.Append("\nahead: ").Append(ahead.Count > 0 ? string.Join(", ", ahead.Values) : "nothing");

		Transform cam = Camera.main.transform;
		smoothfollow follow = cam.GetComponent<smoothfollow>();
		bool looking = follow.target != null && !(bool)Field(follow, "ifdead");
		string mode = (bool)Field(cam.GetComponent<SplineController>(), "isPlaying") ? "spline flight" : looking && follow.iflook ? "smoothfollow" : (bool)Field(follow, "bWander") ? "wander" : "still";
		sb.Append("\ncamera: ").Append(At(cam)).Append(", ").Append(mode);
		if (looking) sb.Append(", looking at ").Append(follow.target.root.name);
		sb.Append("\nui height: ").Append(GameObject.Find("UI Root").GetComponent<UIRoot>().manualHeight).Append("\nclouds: x");
		foreach (Background cloud in UnityEngine.Object.FindObjectsOfType(typeof(Background)))
			sb.Append(' ').Append(cloud.transform.position.x.ToString("0.0", inv));
		sb.Append('\n');
	}

	// What a trigger on the road is, by the layers and tags that player.OnTriggerEnter reads.
	static string Kind(GameObject go)
	{
		switch (go.layer)
		{
			case 9: return "deadly block";
			case 10: return "wall";
			case 11: return "stumble block";
			case 12: return "low block";
			case 28: return "monster";
			case 14: return go.tag == "turn1" ? "turn left box" : go.tag == "turn2" ? "turn right box" : "turn both ways box";
			case 16: return "coin pack";
			case 17: return "magnet";
			case 18: return "invincible";
			case 19: return "acceleration";
		}
		return go.tag == "coin" ? "coin" : go.tag == "treasure box" ? "chest" : go.tag == "letter" ? "letter " + go.name.Substring(0, 1) : null;
	}

	static string Prefs(string key)
	{
		StringBuilder sb = new StringBuilder();
		foreach (var kv in Host.Prefs())
			if (key == null || kv.Key == key) sb.Append(kv.Key).Append(" = ").Append(kv.Value).Append('\n');
		return sb.Length > 0 ? sb.ToString() : "no such key: " + key + "\n";
	}
}
