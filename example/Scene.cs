// The engine's scene file, written in code: builds the main scene from the game's own classes,
// wired as the scripts expect. Art and sound are blank placeholder objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
	/// <summary>
	/// Shared roots: control must exist before any Slide call that names a finished message,
	/// because that tween reports to control; ui parents every panel; playerObj is read back after
	/// Fill.
	/// </summary>
	public static GameObject control, ui, playerObj;
	/// <summary>
	/// Every object passed through Prefab. Fill skips behaviours under these roots, and BuildMain
	/// turns each into a prefab.
	/// </summary>
	static List<GameObject> prefabs = new List<GameObject>();
	/// <summary>
	/// Every MonoBehaviour added through Add, plus the ones Fill adds itself. This is the list Fill
	/// walks.
	/// </summary>
	static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
	/// <summary>
	/// Field names that Fill leaves null even when they are empty.
	/// </summary>
	static readonly string[] noFill = { "curRoadLeft", "curRoadRight", "target" };

	/// <summary>
	/// The position is set after parenting, so x, y and z are in the parent's space. For example,
	/// Obj("slot2", coin, 0, 0.5f, 12) sits 12 ahead of the coin holder.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Only MonoBehaviours are recorded. Camera, CharacterController, Animation and Renderer added
	/// here are never visited by Fill.
	/// </summary>
	public static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		if (c is MonoBehaviour) behaviours.Add(c as MonoBehaviour);
		return c;
	}

	/// <summary>
	/// Layer and tag are set on the object itself, and a null tag keeps the default. The box is
	/// centred on pos, so size is the full extent: size (8,3,1) at z 30 spans z 29.5..30.5.
	/// </summary>
	public static GameObject Trigger(string name, GameObject parent, Vector3 pos, Vector3 size, int layer = 0, string tag = null)
	{
		GameObject go = Obj(name, parent, pos.x, pos.y, pos.z);
		go.layer = layer;
		if (tag != null) go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = size;
		return go;
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		// Add records the label, but Fill passes over it because its type name starts with "UI".
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	// An NGUI button (UIButtonMessage): pressing it sends message to target, its own object when null.
	public static GameObject Sends(GameObject go, GameObject target, string message)
	{
		// Registered through Add, but skipped by Fill like every UI-prefixed type.
		UIButtonMessage b = Add<UIButtonMessage>(go);
		b.target = target;
		b.functionName = message;
		return go;
	}

	// A widget (a new child, or the given object) that a TweenPosition moves from x = fromX to x = toX
	// when its UIButtonTween plays.
	public static UIButtonTween Slide(GameObject parent, string name, float fromX, float toX, string finished = null)
	{
		// The new child starts at fromX, so it sits where the tween begins before it ever plays.
		return Slide(Obj(name, parent, fromX), fromX, toX, finished);
	}

	/// <summary>
	/// This overload tweens an existing object without moving it. The teaching panel's lessons use
	/// it.
	/// </summary>
	static UIButtonTween Slide(GameObject go, float fromX, float toX, string finished = null)
	{
		TweenPosition tp = Add<TweenPosition>(go);
		tp.from = new Vector3(fromX, 0, 0);
		tp.to = new Vector3(toX, 0, 0);
		tp.duration = 0.3f;
		// The tween is disabled so it stays at rest until its UIButtonTween plays it.
		tp.enabled = false;
		if (finished != null)
		{
			// The finished message goes to control. For example, the main background sends
			// "MainPanelDisable" to control when its slide ends.
			tp.eventReceiver = control;
			tp.callWhenFinished = finished;
		}
		// Callers keep the UIButtonTween. Its gameObject is the widget itself, which is why later
		// code takes .transform or .gameObject from it.
		return Add<UIButtonTween>(go);
	}

	public static Animation Clips(GameObject go, params string[] names)
	{
		// An object that already has an Animation gets its new clips added to that same component.
		Animation ani = go.GetComponent<Animation>() ?? Add<Animation>(go);
		foreach (string n in names) ani.AddClip(n, 1f);
		return ani;
	}

	/// <summary>
	/// The object is returned unchanged, so a call can be registered in the middle of an
	/// expression.
	/// </summary>
	static GameObject Prefab(GameObject go)
	{
		prefabs.Add(go);
		return go;
	}

	/// <summary>
	/// The steps run in this order: a new scene, empty lists so a second build starts clean,
	/// control first, the world, then UI, then Fill, then prefabs.
	/// </summary>
	public static void BuildMain()
	{
		Host.NewScene();
		prefabs.Clear();
		behaviours.Clear();
		control = Obj("Control");
		Add<PersistValues>(control);
		buttoncontrol bc = Add<buttoncontrol>(control);
		bc.mydate = Add<date>(control);
		bc.myweb = Add<web>(control);
		mytime mt = bc.mytimemethod = Add<mytime>(control);
		Add<ServerData>(control);
		Add<SubmitData>(control);
		Add<JsonParse>(control);
		// The buy component is linked to the store component on the same object.
		Add<buy>(control).storescript = Add<store>(control);

		BuildCamera(bc);
		BuildPlayer(bc);
		BuildRoads(bc);
		BuildPool();
		BuildLetters(mt);
		// Three clouds at x = -20, 0 and 20, all at height 30 and depth 60.
		for (int i = 0; i < 3; i++) Add<Background>(Obj("cloud" + i, null, i * 20 - 20, 30, 60));

		// The UI stands apart from the 3D world, as on its own layer: its buttons' boxes are no floor.
		ui = Obj("UI Root", null, 0, 1000, 0);
		Add<UIRoot>(ui);
		Add<AutoScale>(ui);
		BuildRunPanels(bc, mt);
		BuildMenus(bc, mt);

		// Fill fills only null fields, so everything the Build methods wired above is kept. It has
		// to run after them.
		Fill();
		player runner = playerObj.GetComponent<player>();
		// This comes after Fill, which supplies any component reference still empty on the runner
		// at that point.
		runner.menuAudio.loop = runner.backgroundAudio.loop = true;
		// Prefabs are made after Fill. Fill skipped every behaviour under a prefab root, so those
		// keep their own null fields.
		foreach (GameObject p in prefabs) Host.MakePrefab(p);
		Host.LoadScene();
	}

	static void BuildCamera(buttoncontrol bc)
	{
		GameObject cam = Obj("Main Camera", null, 0, 8, -14);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		Add<smoothfollow>(cam).water = Obj("water", null, 0, -1, 0);
		SplineController spline = Add<SplineController>(cam);
		GameObject nodes = Obj("CameraSpline");
		// The nodes are at (0,12,-20), (0,9.5,-17), (0,7,-14) and (0,4.5,-11). SplineController
		// sorts them by name, and in AUTO mode adds a mirrored point at each end: 6 points, so 3
		// equal curve segments.
		for (int i = 0; i < 4; i++) Obj("node" + i, nodes, 0, 12 - i * 2.5f, -20 + i * 3);
		spline.splineRoot = nodes;
		Add<CameraWander>(cam);
		// This sits 2 ahead of the last spline node, at the same height of 4.5.
		bc.cameraInitTrans = Obj("cameraInit", null, 0, 4.5f, -9).transform;
	}

	static void BuildPlayer(buttoncontrol bc)
	{
		playerObj = Obj("Player");
		Add<CharacterController>(playerObj).center = new Vector3(0, 1, 0);
		player p = Add<player>(playerObj);
		Add<scoll>(playerObj);
		// Read by player; the values are passed as they stand.
		p.modelsCount = new int[] { 5, 10, 20 };
		p.lookPoint = Obj("lookPoint", playerObj, 0, 1.5f, 2).transform;
		GameObject box = Obj("characterBox");
		p.characterBox = box.transform;
		p.characters = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject model = Obj("character" + i, box);
			CharacterAnimation ca = Add<CharacterAnimation>(model);
			// The clip names are the CharacterAnimation defaults read just after Add, so they
			// match the names it plays.
			Clips(model, ca.runName, ca.jumpName, ca.slideName, ca.leftSlideName, ca.rightSlideName, ca.fallName);
			Add<SoundPlay>(model);
			ModelUtil look = Add<ModelUtil>(model);
			look.materialObj = new[] { Obj("body", model) };
			Add<Renderer>(look.materialObj[0]);
			look.normalMaterial = new[] { new Material() };
			// Only character0 starts shown. Fill's placeholders under the hidden models are hidden
			// with them.
			model.active = i == 0;
			p.characters[i] = model.transform;
		}
		bc.myplayer = playerObj;
		bc.playerBeginTranform = Obj("playerBegin").transform;

		// The chaser starts 3 behind the runner, which stands at the origin.
		GameObject chaser = Obj("npc", null, 0, 0, -3);
		npc n = Add<npc>(chaser);
		n.monsterNpcs = Obj("monsterNpcs", chaser);
		Clips(n.monsterNpcs, "run");
		// The runName matches the "run" clip added just above. humanNpcs has only "run new".
		Add<Npc_a>(n.monsterNpcs).runName = "run";
		n.humanNpcs = Obj("humanNpcs", chaser);
		Clips(n.humanNpcs, "run new");
		Add<npc2>(n.humanNpcs);
		bc.npc = chaser;
	}

	// The start area: the normal start road and the teaching road, one of which InitGame hides.
	static void BuildRoads(buttoncontrol bc)
	{
		GameObject start = bc.startSpot = Obj("startSpot");
		GameObject road = bc.normalRunRoad = Obj("normalRunRoad", start);
		// The floor spans z -10..40. That far edge matches startPoint1 at z 40 below.
		Floor(road, -3, 3, -10, 40);
		Add<TriggerFollow>(Trigger("follow", road, new Vector3(0, 1, 30), new Vector3(8, 3, 1)));
		// Layer 29 marks this trigger, 6 ahead of the start.
		Trigger("control", road, new Vector3(0, 1, 6), new Vector3(8, 3, 1), 29);

		GameObject teach = bc.allteach = Obj("allteach", start);
		// The teaching road is longer: its floor ends at z 100, where startPoint0 lies.
		Floor(teach, -3, 3, -10, 100);
		Add<TriggerFollow>(Trigger("follow", teach, new Vector3(0, 1, 30), new Vector3(8, 3, 1)));
		Trigger("control", teach, new Vector3(0, 1, 6), new Vector3(8, 3, 1), 29);
		// Lessons lesson00..lesson07 sit at z 12, 22 … 82 on layers 20..27. The names match the
		// teaching panel's lesson fields.
		for (int i = 0; i < 8; i++)
			Trigger("lesson0" + i, teach, new Vector3(0, 1, 12 + i * 10), new Vector3(8, 3, 1), 20 + i);
		// A layer-9 obstacle in the middle lane at z 47, with its revive point at z 51.
		Obstacle(teach, 9, 0, 47);
		// This trigger lies at z 103, past the end of both start floors.
		Add<HideStart>(Trigger("hideStart", start, new Vector3(0, 1, 103), new Vector3(8, 3, 1))).start = start;

		MapManager mm = Add<MapManager>(Obj("MapManager"));
		mm.startPoint1 = Obj("startPoint1", null, 0, 0, 40).transform;
		mm.startPoint0 = Obj("startPoint0", null, 0, 0, 100).transform;

		RoadManager rm = Add<RoadManager>(Obj("RoadManager"));
		// Each string is the tag of a pool piece built in BuildPool. The a/b variants exist at
		// every level; trap3c, trap3d and turn both3 exist only at level 3.
		rm.normal1 = new[] { "normal1a", "normal1b" };
		rm.normal2 = new[] { "normal2a", "normal2b" };
		rm.normal3 = new[] { "normal3a", "normal3b" };
		rm.trap1 = new[] { "trap1a", "trap1b" };
		rm.trap2 = new[] { "trap2a", "trap2b" };
		rm.trap3 = new[] { "trap3a", "trap3b", "trap3c", "trap3d" };
		rm.turn1 = new[] { "turn left1", "turn right1" };
		rm.turn2 = new[] { "turn left2", "turn right2" };
		rm.turn3 = new[] { "turn left3", "turn right3", "turn both3" };
		rm.level1to2 = "turn level1to2";
		rm.level2to3 = "turn level2to3";
		rm.level2to1 = "turn level2to1";
		rm.level1to3 = "turn level1to3";
		rm.level3to1 = "turn level3to1";
		rm.level3to2 = "turn level3to2";
		var G = RoadManager.GroupNumber.A1;
		rm.stage1 = new[] { G, RoadManager.GroupNumber.B1 };
		rm.stage2 = new[] { RoadManager.GroupNumber.C2, RoadManager.GroupNumber.D2 };
		rm.stage3 = new[] { RoadManager.GroupNumber.G3, RoadManager.GroupNumber.K4, RoadManager.GroupNumber.N8 };
		rm.A = new[] { G, RoadManager.GroupNumber.B1 };
		rm.B = new[] { RoadManager.GroupNumber.C2, RoadManager.GroupNumber.D2, RoadManager.GroupNumber.E2 };
		rm.C = new[] { RoadManager.GroupNumber.G3, RoadManager.GroupNumber.H3, RoadManager.GroupNumber.I3, RoadManager.GroupNumber.J3 };
		rm.D = new[] { RoadManager.GroupNumber.K4, RoadManager.GroupNumber.L4, RoadManager.GroupNumber.M4 };
		// Short aliases for the group layouts below.
		const RoadManager.Group N = RoadManager.Group.normal, T = RoadManager.Group.trap;
		rm.A1 = new[] { N };
		rm.B1 = new[] { T };
		rm.C2 = new[] { N, T };
		rm.D2 = new[] { T, N };
		rm.E2 = new[] { N, N };
		rm.G3 = new[] { N, T, N };
		rm.H3 = new[] { T, N, T };
		rm.I3 = new[] { N, N, T };
		rm.J3 = new[] { T, T, N };
		rm.K4 = new[] { N, T, N, T };
		rm.L4 = new[] { T, N, N, T };
		rm.M4 = new[] { N, N, T, T };
		rm.N8 = new[] { N, T, N, N, T, N, T, N };
		rm.randomMethod1 = new[] { 1, 2, 2 };
		rm.randomMethod2 = new[] { 2, 3 };
		rm.randomMethod3 = new[] { 3, 2 };
		rm.coinsRandomMethod1 = new[] { 1, 1, 0, 1 };
		rm.coinsRandomMethod2 = new[] { 1, 0, 1, 1 };
		rm.coinsRandomMethod3 = new[] { 0, 1, 1, 1 };
		rm.skillShowMethod = new[] { 2, 3, 2 };
	}

	// The road's floor: a solid box whose top (y = 0) spans x0..x1 and z0..z1 of its parent's space.
	static void Floor(GameObject parent, float x0, float x1, float z0, float z1)
	{
		// The centre is half a unit down with height 1, so the top is at y 0. For example, (other,
		// -3, 3, 0, 30) gives centre (0,-0.5,15) and size (6,1,30).
		GameObject go = Obj("floor", parent, (x0 + x1) / 2, -0.5f, (z0 + z1) / 2);
		go.AddComponent<BoxCollider>().size = new Vector3(x1 - x0, 1, z1 - z0);
	}

	// An obstacle on the given layer in the lane at x, with its revive point ahead in the middle lane.
	static GameObject Obstacle(GameObject parent, int layer, float x, float z)
	{
		// A 1.5×1×1 box centred at y 0.5, so it stands on the floor.
		GameObject o = Trigger("obstacle" + layer, parent, new Vector3(x, 0.5f, z), new Vector3(1.5f, 1, 1), layer);
		// The local offset (-x,-0.5,4) puts the revive point at x 0, floor level, 4 ahead. For an
		// obstacle at (-2,0.5,10) it is at (0,0,14).
		Obj("life", o, -x, -0.5f, 4);
		return o;
	}

	// kind: 0 straight, 1 turn left, 2 turn right, 3 both ways. A level change is a left turn.
	static void Piece(string tag, string name, int kind, params int[] traps)
	{
		// The tag is the group RoadManager asks for, such as "normal1a". The name adds a suffix,
		// such as "normal1a03".
		GameObject root = Prefab(Obj(name));
		root.tag = tag;
		RoadUtil ru = Add<RoadUtil>(root);
		StreetUtil su = Add<StreetUtil>(root);
		ObjectUtil ou = Add<ObjectUtil>(root);
		ru.m_start = Obj("start", root).transform;
		GameObject other = ou.other = Obj("other", root);
		ou.coin = Obj("coin", root);
		ou.bridge = Obj("bridge", root, 0, 0, 15);
		// The bridge is placed mid-piece at z 15 but starts hidden.
		ou.bridge.active = false;
		ou.shiftWidth = 0.3f;
		if (kind == 0)
		{
			ru.m_end = Obj("end", root, 0, 0, 30).transform;
			Floor(other, -3, 3, 0, 30);
			// Five coin slots at z 4, 8, 12, 16 and 20.
			for (int i = 0; i < 5; i++) Obj("slot" + i, ou.coin, 0, 0.5f, 4 + i * 4);
			ou.skill = Obj("skill", root, 0, 0.5f, 25);
			ou.letter = Obj("letter", root, 0, 0.5f, 27);
			// The end trigger, tagged "end", sits just before the piece's end at z 30.
			Trigger("end1", other, new Vector3(0, 1, 29), new Vector3(8, 3, 1), 0, "end");
			// The first trap goes in the left lane at z 10, the second in the right lane at z 20.
			// For example, traps (9, 11) put layer 9 at (-2,·,10) and layer 11 at (2,·,20).
			for (int i = 0; i < traps.Length; i++) Obstacle(other, traps[i], i == 0 ? -2 : 2, 10 + i * 10);
		}
		else
		{
			// +1 for a right turn. -1 for a left turn and for both-ways, whose first end is the
			// left one.
			float side = kind == 2 ? 1 : -1;
			Floor(other, -3, 3, 0, 23);
			// The crossing floor spans z 17..23: x -12..0 for left, 0..12 for right, -12..12 for
			// both.
			Floor(other, kind == 2 ? 0 : -12, kind == 1 ? 0 : 12, 17, 23);
			// The end is 12 to the side at z 20, turned ±90° so the next piece continues sideways.
			ru.m_end = Obj("end", root, side * 12, 0, 20).transform;
			ru.m_end.rotation = Quaternion.Euler(0, side * 90, 0);
			// A thin trigger 8 to the side across the branch, tagged "end".
			Trigger("end1", other, new Vector3(side * 8, 1, 20), new Vector3(1, 3, 8), 0, "end");
			if (kind == 3)
			{
				// Both-ways pieces add a right-hand end mirroring the left one.
				ru.m_end2 = Obj("end2", root, 12, 0, 20).transform;
				ru.m_end2.rotation = Quaternion.Euler(0, 90, 0);
				Trigger("end2", other, new Vector3(8, 1, 20), new Vector3(1, 3, 8), 0, "end");
			}
			ou.skill = Obj("skill", root, 0, 0.5f, 5);
			ou.letter = Obj("letter", root, 0, 0.5f, 3);
			// Covers z 7..21 of the straight part. It is named TurnBox2 only for a right turn, and
			// tagged "turn1", "turn2" or "turn3" by kind.
			GameObject tb = Trigger(kind == 2 ? "TurnBox2" : "TurnBox1", other, new Vector3(0, 1, 14), new Vector3(8, 3, 14), 14, "turn" + kind);
			turnBox t = Add<turnBox>(tb);
			t.turnPositionTransform = Obj("turnPosition", root, 0, 0, 20).transform;
			// The runner turning left lands on rightPositionTransform and turning right on leftPositionTransform.
			t.rightPositionTransform = Obj("leftBranch", root, -2, 0, 20).transform;
			t.leftPositionTransform = Obj("rightBranch", root, 2, 0, 20).transform;
			// The wall past the turn, and on a one-way turn the wall on the closed side.
			Wall(other, new Vector3(0, 1, 23.5f), new Vector3(8, 3, 1), side);
			// For a left turn this is at x 3.5, just outside the floor edge at 3. It blocks the
			// side that doesn't open.
			if (kind != 3) Wall(other, new Vector3(-side * 3.5f, 1, 20), new Vector3(1, 3, 8), side);
		}
		su.side1 = ru.m_end;
		// Pieces with one end report the same end for both sides.
		su.side2 = ru.m_end2 != null ? ru.m_end2 : ru.m_end;
	}

	static void Wall(GameObject other, Vector3 pos, Vector3 size, float side)
	{
		// Walls use layer 10, distinct from the obstacle layers that Piece passes in.
		GameObject w = Trigger("wall", other, pos, size, 10);
		GameObject life = Obj("life", w);
		// Adding (side*4 − pos.x, −1, 20 − pos.z) cancels the wall's own offset. Every wall's
		// revive point therefore lands at (side*4, 0, 20) of the piece, inside the open branch.
		// For a left turn's back wall: (0,1,23.5) + (-4,-1,-3.5) = (-4,0,20).
		life.transform.position = w.transform.position + new Vector3(side * 4 - pos.x, -1, 20 - pos.z);
		life.transform.rotation = Quaternion.Euler(0, side * 90, 0);
	}

	static void BuildPool()
	{
		GameObject pool = Obj("ObjectPool");
		// Six pieces per level: two straight, two trap, a left turn and a right turn.
		for (int l = 1; l <= 3; l++)
		{
			Piece("normal" + l + "a", "normal" + l + "a03", 0);
			Piece("normal" + l + "b", "normal" + l + "b03", 0);
			Piece("trap" + l + "a", "trap" + l + "a02", 0, 9, 11);
			Piece("trap" + l + "b", "trap" + l + "b02", 0, 12, 28);
			Piece("turn left" + l, "turn left" + l + " 02", 1);
			Piece("turn right" + l, "turn right" + l + " 02", 2);
		}
		Piece("trap3c", "trap3c02", 0, 11, 9);
		Piece("trap3d", "trap3d02", 0, 28, 12);
		Piece("turn both3", "turn both3 02", 3);
		foreach (string change in new[] { "1to2", "2to3", "2to1", "1to3", "3to1", "3to2" })
			Piece("turn level" + change, "level" + change[3] + " " + change + " 02", 1);

		// The outer 6×3×6 box tagged "coin" is on layer 0. The inner body uses layer 13.
		GameObject coin = Prefab(Trigger("coin30", null, Vector3.zero, new Vector3(6, 3, 6), 0, "coin"));
		CoinMove cm = Add<CoinMove>(coin);
		cm.ani = Clips(coin, "round");
		// The pickup box keeps its world orientation on every road (the pool lays coins unturned), so it is
		// square: short of a side lane's runner (lanes 2 apart, a row shifted up to 0.3), and as deep as
		// that allows, so that a coin the magnet pulls stays inside the runner's box behind it at the start
		// and top speeds and with acceleration, and counts once.
		cm.coin = Trigger("coinBody", coin, Vector3.zero, new Vector3(2.2f, 2, 2.2f), 13).transform;
		// The four skill pickups use layers 16..19 and tags skill1..skill4.
		for (int i = 1; i <= 4; i++) Prefab(Trigger("skill" + i + "03", null, Vector3.zero, new Vector3(1.5f, 2, 1.5f), 15 + i, "skill" + i));
		Prefab(Trigger("treasure box02", null, Vector3.zero, new Vector3(1.5f, 2, 1.5f), 0, "treasure box"));
		foreach (string dead in new[] { "dead_tanxianjia2", "dead_nvTanxianjia", "dead_RenZhe", "dead_Monster", "dead_kexuejia", "dead_nanShibing", "dead_nvshibing" })
		{
			GameObject d = Prefab(Obj(dead + "01"));
			// Each tag is the name without its "01".
			d.tag = dead;
			Add<DeathAnimation>(d).anis = new[] { Clips(d, "Take 001") };
		}
		// This takes a copy of the list as it is now. The 26 letters registered later in
		// BuildLetters are made prefabs but are not in this array.
		Add<ObjectPool>(pool).prefabs = prefabs.ToArray();
	}

	// The 26 letter models that RoadManager lays on the road for the daily word.
	static void BuildLetters(mytime mt)
	{
		for (char c = 'a'; c <= 'z'; c++)
		{
			GameObject letter = Prefab(Trigger(c.ToString(), null, Vector3.zero, new Vector3(1.5f, 2, 1.5f), 0, "letter"));
			// mytime must have a public field for each letter a..z. Otherwise GetField returns
			// null and the call throws.
			typeof(mytime).GetField(c.ToString()).SetValue(mt, letter);
		}
	}

	static void BuildRunPanels(buttoncontrol bc, mytime mt)
	{
		GameObject main = bc.mainPanel = Obj("mainPanel", ui);
		MainPanel mp = Add<MainPanel>(main);
		mp.loadingObj = bc.loadinggameobject = Obj("loading", main);
		// Every main-menu widget slides from x 0 out to 400.
		bc.title_anchorTween = Slide(main, "title", 0, 400);
		bc.shopTween = Slide(main, "shopButton", 0, 400);
		bc.playTween = Slide(main, "playButton", 0, 400);
		bc.staicTween = Slide(main, "statsButton", 0, 400);
		bc.moregameTween = Slide(main, "moreButton", 0, 400);
		bc.missionTween = Slide(main, "missionButton", 0, 400);
		bc.gamecenterTween = Slide(main, "gamecenterButton", 0, 400);
		bc.dailyTween = Slide(main, "dailyButton", 0, 400);
		bc.beginbackgroundTween = Slide(main, "background", 0, 400, "MainPanelDisable");
		// The panel's button fields are the same objects the tweens move.
		mp.playButton = bc.playTween.transform;
		mp.shopButton = bc.shopTween.transform;
		mp.moreButton = bc.moregameTween.transform;
		mp.missionButton = bc.missionTween.transform;
		mp.statsButton = bc.staicTween.transform;
		Sends(mp.playButton.gameObject, control, "TapBegin");
		Sends(mp.shopButton.gameObject, control, "ShowStore");
		// This message goes to the main panel, unlike the others, which go to control.
		Sends(mp.moreButton.gameObject, main, "ClickMoreGame");
		Sends(mp.missionButton.gameObject, control, "ShowMission");
		Sends(mp.statsButton.gameObject, control, "ShowStat");
		Sends(bc.dailyTween.gameObject, control, "ShowDailyPanel");
		Sends(Obj("quitButton", main), control, "Quitmy");

		GameObject run = bc.runPanel = Obj("runPanel", ui);
		RunStat rs = bc.runStart = Add<RunStat>(run);
		rs.head = Obj("head", run);
		rs.coinLabel = Label(rs.head, "coin", "0");
		rs.distanceLabel = Label(rs.head, "score", "0");
		rs._distanceBGObj = rs.head.transform;
		rs.reviveObj = Obj("revive", rs.head);
		rs.reviveLabel = Label(rs.reviveObj, "lifes");
		// A distance tip shows in the middle and drifts off to the left.
		rs._tipsTween = Slide(run, "tips", 0, -400);
		// Overrides the 0.3-second default that Slide sets.
		rs._tipsTween.GetComponent<TweenPosition>().duration = 3;
		rs._labelTips = Label(rs._tipsTween.gameObject, "distance");
		rs.reviveTipsTween = Slide(run, "reviveTips", 0, 0);
		rs.reviveTipsTween2 = Slide(run, "lifeUsedTips", 0, 0);
		rs.skills = Obj("skills", run);
		rs.invincibleButton = Obj("invincibleButton", rs.skills);
		rs._labelTime = Label(rs.invincibleButton, "time");
		rs.accelerationButton = Obj("accelerationButton", rs.skills);
		rs._labelTime2 = Label(rs.accelerationButton, "time");
		Sends(rs.invincibleButton, run, "ActiveInvincible");
		Sends(rs.accelerationButton, run, "ActiveAcceleration");
		rs.pauseButton = Sends(Obj("pauseButton", run), control, "TapPause");
		rs.tipsMethod = new[] { 100, 250, 500, 1000, 2000, 3000 };
		rs.countDownSprite = Add<UISprite>(Obj("countDown", run));
		// Hidden panels are set up before Fill, so the placeholders Fill makes in them are hidden
		// too.
		run.SetActiveRecursively(false);

		GameObject daily = bc.runPanelDaily = Obj("runPanelDaily", ui);
		// The same tween is handed to both buttoncontrol and mytime. It slides in from 400 to 0.
		bc.playdailyTween = mt.playdailybutton = Slide(daily, "dailyWord", 400, 0);
		mt.playzimu1 = Label(bc.playdailyTween.gameObject, "letter1");
		mt.playzimu2 = Label(bc.playdailyTween.gameObject, "letter2");
		mt.playzimu3 = Label(bc.playdailyTween.gameObject, "letter3");
		mt.playzimu4 = Label(bc.playdailyTween.gameObject, "letter4");
		mt.playfinishdailybutton = Slide(daily, "dailyDone", 400, 0);
		daily.SetActiveRecursively(false);

		GameObject pause = bc.pausePanel = Obj("pausePanel", ui);
		PausePanel pp = Add<PausePanel>(pause);
		pp.distanceLabel = Label(pause, "distance");
		pp.scoreLabel = Label(pause, "score");
		// Only the background slides out (0 to 400). The other pause widgets slide in from 400.
		bc.PasueBack1Tween = Slide(pause, "background", 0, 400);
		bc.PasueBack2Tween = Slide(pause, "board", 400, 0);
		bc.PasueMainween = Slide(pause, "mainMenuButton", 400, 0, "PausePanelDisable");
		bc.PasueNewTween = Slide(pause, "newGameButton", 400, 0);
		bc.PasueResumeTween = Slide(pause, "resumeButton", 400, 0);
		bc.wenziTween = Slide(pause, "title", 400, 0);
		Sends(bc.PasueResumeTween.gameObject, pause, "ResumeGame");
		Sends(bc.PasueNewTween.gameObject, pause, "ConfirmNewGame");
		Sends(bc.PasueMainween.gameObject, pause, "ConfirmMainMenu");
		pause.SetActiveRecursively(false);

		GameObject fail = bc.failPanel = Obj("failPanel", ui);
		FailPanel fp = Add<FailPanel>(fail);
		fp.coinLabel = Label(fail, "coin");
		fp.distanceLabel = Label(fail, "distance");
		fp.scoreLabel = Label(fail, "score");
		bc.FailBack1Tween = Slide(fail, "background", 400, 0);
		bc.FailBack2Tween = Slide(fail, "board", 400, 0);
		bc.FailMainween = Slide(fail, "mainMenuButton", 400, 0, "FailPanelDisable");
		bc.FailstoreTween = Slide(fail, "storeButton", 400, 0);
		bc.FailRunagainTween = Slide(fail, "runAgainButton", 400, 0);
		bc.FailwenziTween = Slide(fail, "title", 400, 0);
		Sends(bc.FailRunagainTween.gameObject, fail, "RunAgain");
		Sends(bc.FailMainween.gameObject, fail, "MainMenu");
		Sends(bc.FailstoreTween.gameObject, fail, "ShowStore");
		fail.SetActiveRecursively(false);

		GameObject revive = bc.revivePanel = Obj("revivePanel", ui);
		RevivePanel rp = Add<RevivePanel>(revive);
		bc.revivePanelTween = Slide(revive, "board", 400, 0);
		bc.tittleTween = Slide(revive, "title", 400, 0);
		bc.reviveBackGroundTween = Slide(revive, "background", 400, 0);
		Common money = Add<Common>(revive);
		// RevivePanel and Common share the same two labels.
		rp.coinLabel = money.coinLabel = Label(revive, "coin");
		rp.diamondLabel = money.diamondLabel = Label(revive, "diamond");
		// Sends returns the object, so the image button sits on the same object as the message.
		rp.continueButton = Add<UIImageButton>(Sends(Obj("continueButton", revive), revive, "ClickContinue"));
		rp.skipButton = Add<UIImageButton>(Sends(Obj("skipButton", revive), revive, "ClickSkip"));
		rp.cards = new Transform[3];
		rp.pivots = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			// The three cards sit at x -60, 0 and 60, each with a pivot at the same spot.
			rp.cards[i] = Obj("card" + i, revive, i * 60 - 60).transform;
			rp.pivots[i] = Obj("pivot" + i, revive, i * 60 - 60).transform;
		}
		UISlider bar = Add<UISlider>(Obj("countdownBar", revive));
		// The bar's Loading component drives this slider, using its own duration.
		Add<Loading>(bar.gameObject).slider = bar;
		// The pay panel is a child of ui, not of revive, so it is hidden separately.
		rp.revivePayPanel = Obj("revivePayPanel", ui);
		// The price is read once, when the scene is built.
		Label(rp.revivePayPanel, "text", "Revive for " + PersistValues.ContinuePrice + " diamonds?");
		Sends(Label(rp.revivePayPanel, "yes", "Yes").gameObject, revive, "Revive");
		rp.revivePayPanel.SetActiveRecursively(false);
		revive.SetActiveRecursively(false);

		GameObject teach = bc.teachPanel = Obj("teachPanel", ui);
		TeachPanel tp = Add<TeachPanel>(teach);
		string[] lessons = { "Swipe up to jump", "Good", "Good", "Swipe down to slide", "Good", "Good", "Swipe left or right to turn", "Tilt to steer: you are ready" };
		for (int i = 0; i < 8; i++)
		{
			GameObject lesson = Obj("lesson0" + i, teach);
			Label(lesson, "text", lessons[i]);
			// TeachPanel must declare public fields lesson00..lesson07.
			typeof(TeachPanel).GetField("lesson0" + i).SetValue(tp, lesson);
			lesson.SetActiveRecursively(false);
		}
		// This uses the overload that tweens the lesson itself rather than a new child.
		tp.tween00 = new[] { Slide(tp.lesson00, 0, 400) };
		tp.tween03 = new[] { Slide(tp.lesson03, 0, 400) };
		tp.tween06 = new[] { Slide(tp.lesson06, 0, 400) };
		tp.tween07 = Slide(tp.lesson07, 0, 400);
		// Only the root is switched off here. The lessons were hidden one by one above.
		teach.active = false;

		// This panel also hangs from ui, and its buttons report to control.
		bc.activeGamePayPanel = Obj("activeGamePayPanel", ui);
		Label(bc.activeGamePayPanel, "text", "Activate the full game?");
		Sends(Label(bc.activeGamePayPanel, "yes", "Yes").gameObject, control, "ActiveGameYes");
		Sends(Label(bc.activeGamePayPanel, "no", "No").gameObject, control, "ActiveGameNo");
		bc.activeGamePayPanel.SetActiveRecursively(false);
	}

	// What a scene file gives every reference still empty: a blank child named after the field for
	// objects and components, an empty array or string, a new material.
	static void Fill()
	{
		// Each behaviour is handled once. Passes repeat while any field was filled, because
		// filling can add behaviours. A pass that fills nothing ends the loop.
		var done = new HashSet<MonoBehaviour>();
		for (bool more = true; more;)
		{
			more = false;
			// The loop runs over a copy, since the list grows during the pass.
			foreach (MonoBehaviour mb in behaviours.ToArray())
			{
				// The root check skips behaviours anywhere under a prefab.
				if (!done.Add(mb) || prefabs.Contains(mb.transform.root.gameObject)) continue;
				Type type = mb.GetType();
				// NGUI types keep their own defaults.
				if (type.Name.StartsWith("UI") || type.Name.StartsWith("Tween")) continue;
				// Walks each class up to MonoBehaviour with DeclaredOnly, so base-class private
				// fields are reached and engine fields are left alone.
				for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						// Only fields the engine would serialize are filled: public ones, or
						// private ones marked SerializeField. Anything already set or named in
						// noFill is kept.
						if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(mb) != null || Array.IndexOf(noFill, f.Name) >= 0) continue;
						Type ft = f.FieldType;
						object value = null;
						// Arrays become empty arrays of their element type. Game-script references
						// fall through to null, so those must be wired by the Build methods.
						if (ft == typeof(string)) value = "";
						else if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
						else if (ft == typeof(Material)) value = new Material();
						else if (ft == typeof(GameObject)) value = Obj(f.Name, mb.gameObject);
						else if (ft == typeof(Transform)) value = Obj(f.Name, mb.gameObject).transform;
						else if (typeof(Component).IsAssignableFrom(ft) && (!typeof(MonoBehaviour).IsAssignableFrom(ft) || ft.Name.StartsWith("UI") || ft.Name.StartsWith("Tween")))
						{
							// AddComponent bypasses Add, so the new behaviour is recorded by hand.
							// It is UI- or Tween-named, so later passes skip it.
							value = Obj(f.Name, mb.gameObject).AddComponent(ft);
							if (value is MonoBehaviour) behaviours.Add(value as MonoBehaviour);
							// Each placeholder audio source gets a clip named after its field.
							if (value is AudioSource) ((AudioSource)value).clip = new AudioClip(f.Name, 1f);
						}
						// Numbers, enums and script references are not touched.
						if (value == null) continue;
						// A placeholder in a hidden panel is hidden with it, as the scene file has it.
						GameObject made = value is Component ? ((Component)value).gameObject : value as GameObject;
						// This checks the owner's own active flag. Owners hidden with
						// SetActiveRecursively or directly count as hidden.
						if (made != null && !mb.gameObject.active) made.active = false;
						f.SetValue(mb, value);
						// A filled field forces another pass over any newly added behaviours.
						more = true;
					}
			}
		}
	}
}
