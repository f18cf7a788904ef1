// Stand-in for the Unity engine's API: Component, Behaviour, MonoBehaviour (coroutines, Invoke)
// and Transform (the object hierarchy and its positions).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Each component holds the GameObject it sits on and passes its tag, component lookups and
	/// messages on to that object. When a MonoBehaviour's enabled flag actually changes, it is
	/// handed to Host.Refresh. MonoBehaviour starts coroutines either from an enumerator or from a
	/// method found by name through Messages, and keeps them in routines so StopCoroutine can stop
	/// them by name; only coroutines started by name carry one. Transform stores local position,
	/// rotation, scale and parent, and works out world values by walking up through the parents.
	/// Reparenting with keepWorld recomputes the local values so the world pose stays the same.
	/// </summary>
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.CompareTag(t); }
		public Animation animation { get { return go.animation; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		// Engine components copy their whole state here when an object is instantiated.
		internal virtual void CopyFrom(Component source) { }
		// Engine components that play over time (Animation, AudioSource) advance here once a frame.
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled == value) return; isEnabled = value; MonoBehaviour b = this as MonoBehaviour; if (b != null) Host.Refresh(b); }
		}
		internal override void CopyFrom(Component source) { isEnabled = ((Behaviour)source).isEnabled; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, running, started;
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartByName(methodName, Messages.NoArg); }
		public Coroutine StartCoroutine(string methodName, object value) { return StartByName(methodName, value); }

		Coroutine StartByName(string methodName, object value)
		{
			System.Reflection.MethodInfo m = Messages.Find(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value == Messages.NoArg ? null : value });
			return Coroutines.Start(this, e, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in routines.ToArray())
				if (c.name == methodName) Coroutines.Stop(c);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in routines.ToArray()) Coroutines.Stop(c);
		}

		// Calls the method after `time` seconds of game time.
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }
	}

	public sealed class Transform : Component
	{
		internal Vector3 lpos, lscale = Vector3.one;
		internal Quaternion lrot = Quaternion.identity;
		internal Transform par;
		internal readonly List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position, rotation and (as far as it can) scale.
		public Transform parent { get { return par; } set { SetParent(value, true); } }

		internal void SetParent(Transform p, bool keepWorld)
		{
			if (ReferenceEquals(p, par)) return;
			for (Transform t = p; t != null; t = t.par)
				if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make " + name + " a child of its own descendant"); return; }
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (par != null) par.children.Remove(this);
			par = p;
			if (p != null) p.children.Add(this);
			if (!keepWorld) return;
			position = wp;
			rotation = wr;
			Vector3 ps = p == null ? Vector3.one : p.lossyScale;
			lscale = new Vector3(ps.x != 0 ? ws.x / ps.x : lscale.x, ps.y != 0 ? ws.y / ps.y : lscale.y, ps.z != 0 ? ws.z / ps.z : lscale.z);
		}

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		internal Vector3 lossyScale { get { return par == null ? lscale : Vector3.Scale(par.lossyScale, lscale); } }

		public Vector3 position
		{
			get { return par == null ? lpos : par.TransformPoint(lpos); }
			set { lpos = par == null ? value : par.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lrot : par.rotation * lrot; }
			set { lrot = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { if (value.sqr > 1e-12f) rotation = Quaternion.LookRotation(value, Vector3.up); }
		}
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }
		public int childCount { get { return children.Count; } }
		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 l = lpos + lrot * Vector3.Scale(lscale, p);
			return par == null ? l : par.TransformPoint(l);
		}
		internal Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(lrot) * ((par == null ? w : par.InverseTransformPoint(w)) - lpos);
			return new Vector3(lscale.x != 0 ? l.x / lscale.x : 0, lscale.y != 0 ? l.y / lscale.y : 0, lscale.z != 0 ? l.z / lscale.z : 0);
		}

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqr > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		// Both turn and move in the object's own space, as Unity's default Space.Self does.
		public void Rotate(float xAngle, float yAngle, float zAngle) { lrot = lrot * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Translate(float x, float y, float z) { position = position + TransformDirection(new Vector3(x, y, z)); }

		internal override void CopyFrom(Component source)
		{
			Transform s = (Transform)source;
			lpos = s.lpos; lrot = s.lrot; lscale = s.lscale;
		}
	}
}
