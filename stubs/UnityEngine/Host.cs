// Stand-in for the Unity engine's player loop: the scene's objects, the life cycle (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy), activation, destruction, Invoke, and the host's
// handle that the example and the tests drive (build/load a scene, step frames, mouse, tilt, pause).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Component> ticking = new List<Component>();
		internal static List<Collider> colliders = new List<Collider>();
		static List<Object> pendingDestroy = new List<Object>();
		static List<(MonoBehaviour b, string method, float due, int frame)> invokes = new List<(MonoBehaviour, string, float, int)>();
		static List<(string obj, string method, string arg)> queued = new List<(string, string, string)>();
		static bool loaded;
		static readonly object queueLock = new object();

		public static bool QuitCalled { get; internal set; }

		public static void NewScene()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects = new List<GameObject>();
			behaviours = new List<MonoBehaviour>();
			ticking = new List<Component>();
			colliders = new List<Collider>();
			pendingDestroy = new List<Object>();
			invokes.Clear();
			lock (queueLock) queued.Clear();
			Physics.Reset();
			loaded = false;
			QuitCalled = false;
			Time.Reset();
			Input.Reset();
			Screen.width = 320; Screen.height = 480;
			PlayerPrefs.Load();
			Random.Reseed();
		}

		public static void MakePrefab(GameObject go)
		{
			foreach (GameObject g in go.Tree())
			{
				g.inScene = false;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour) Refresh((MonoBehaviour)c);
			}
		}

		public static void LoadScene()
		{
			loaded = true;
			foreach (MonoBehaviour b in behaviours.ToArray()) Refresh(b);
		}

		public static void Step()
		{
			Time.Advance();
			Input.NextFrame();
			List<(string obj, string method, string arg)> msgs;
			lock (queueLock) { msgs = queued; queued = new List<(string, string, string)>(); }
			foreach (var m in msgs)
			{
				GameObject target = GameObject.Find(m.obj);
				if (target == null) Debug.LogError("UnitySendMessage: no active object named '" + m.obj + "' for " + m.method);
				else target.SendMessage(m.method, m.arg);
			}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.running && !b.started) { b.started = true; Messages.CallIfPresent(b, "Start", Messages.NoArg); }
			Each("Update");
			RunInvokes();
			Coroutines.Run();
			foreach (Component c in ticking.ToArray())
				if (!c.destroyed && c.go.Findable) c.Tick();
			// Physics checks run here, after Update and the coroutines. In Unity, physics steps
			// and their collision and trigger messages come in the fixed-update phase, before
			// Update.
			Physics.CheckAll();
			Each("LateUpdate");
			FlushDestroys();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60f);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void MouseDown(Vector2 position, int button = 0) { Input.Press(position, button); }
		public static void MouseMove(Vector2 position) { Input.mousePosition = position; }
		public static void MouseUp(int button = 0) { Input.Release(button); }
		public static void Tilt(float y) { Input.acceleration = new Vector3(0, y, 0); }

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.awoken && !b.destroyed && b.go.Findable) Messages.CallIfPresent(b, "OnApplicationPause", paused);
		}

		// Every PlayerPrefs key (in ordinal order) with its value as text, for printing.
		public static List<KeyValuePair<string, string>> Prefs() { return PlayerPrefs.All(); }

		// Delivered at the next frame to the active object of that name (the Java side's UnitySendMessage).
		public static void QueueMessage(string objectName, string method, string arg)
		{
			lock (queueLock) queued.Add((objectName, method, arg));
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.running && b.started && Messages.Has(b.GetType(), method))
					Messages.CallIfPresent(b, method, Messages.NoArg);
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);
			if (c is Collider) colliders.Add((Collider)c);
			if (c is Animation || c is AudioSource) ticking.Add(c);
		}

		// Brings a behaviour's Awake/OnEnable/OnDisable up to date with its object's flag and its own.
		internal static void Refresh(MonoBehaviour b)
		{
			GameObject g = b.go;
			if (Copier.building > 0 || b.destroyed) return;
			if (loaded && g.inScene && g.activeSelf && !b.awoken)
			{
				b.awoken = true;
				Messages.CallIfPresent(b, "Awake", Messages.NoArg);
			}
			bool run = loaded && g.inScene && g.activeSelf && !g.destroyed && !b.destroyed && b.awoken && b.enabled;
			if (run == b.running) return;
			b.running = run;
			Messages.CallIfPresent(b, run ? "OnEnable" : "OnDisable", Messages.NoArg);
		}

		// Sets the flag(s) first, then raises OnEnable/OnDisable; deactivation stops coroutines and sounds.
		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			List<GameObject> list = recursive ? go.Tree() : new List<GameObject> { go };
			List<GameObject> changed = new List<GameObject>();
			foreach (GameObject g in list)
				if (g.activeSelf != value) { g.activeSelf = value; changed.Add(g); }
			foreach (GameObject g in changed)
				foreach (Component c in g.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (!value && b != null) b.StopAllCoroutines();
					if (!value && c is AudioSource) ((AudioSource)c).Stop();
					if (b != null) Refresh(b);
				}
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay)
		{
			invokes.Add((b, method, Time.time + delay, Time.frameCount));
		}

		static void RunInvokes()
		{
			foreach (var inv in invokes.ToArray())
			{
				if (inv.b.destroyed) { invokes.Remove(inv); continue; }
				if (inv.frame >= Time.frameCount || Time.time + Time.Margin < inv.due) continue;
				invokes.Remove(inv);
				if (!Messages.CallIfPresent(inv.b, inv.method, Messages.NoArg))
					Debug.LogError("Trying to Invoke method: " + inv.b.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		internal static void QueueDestroy(Object o)
		{
			if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] list = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object o in list)
				{
					if (o.destroyed) continue;
					GameObject g = o as GameObject;
					if (g != null)
					{
						if (g.transform.par != null) g.transform.par.children.Remove(g.transform);
						foreach (GameObject d in g.Tree())
							foreach (Component c in d.components.ToArray()) DestroyComponent(c);
						foreach (GameObject d in g.Tree()) { d.destroyed = true; objects.Remove(d); }
					}
					else if (!(o is Transform)) { DestroyComponent((Component)o); ((Component)o).go.components.Remove((Component)o); }
				}
			}
		}

		static void DestroyComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				b.StopAllCoroutines();
				if (b.running) { b.running = false; Messages.CallIfPresent(b, "OnDisable", Messages.NoArg); }
				if (b.awoken) Messages.CallIfPresent(b, "OnDestroy", Messages.NoArg);
				behaviours.Remove(b);
			}
			c.destroyed = true;
			if (c is Collider) colliders.Remove((Collider)c);
			ticking.Remove(c);
		}

		internal static void LogException(Exception e, Object context, string where)
		{
			Console.Error.WriteLine("Exception in " + (context != null ? context.GetType().Name + "." : "") + where + ": " + e);
		}
	}
}
