// Stand-in for the Unity engine's API: Object and GameObject (names, copies, destruction,
// activation flags, components, messages, finding objects) and the script attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The engine names these attribute classes without the "Attribute" ending.
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class Object
	{
		internal string objName = "";
		internal bool destroyed;

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.objName : objName; }
			set { Component c = this as Component; if (c != null) c.gameObject.objName = value; else objName = value; }
		}

		public static Object Instantiate(Object original) { return Copier.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Copier.Instantiate(original, position, rotation); }

		// The object goes at the end of the current frame (of the next one when called between frames).
		public static void Destroy(Object obj) { if (obj) Host.QueueDestroy(obj); }

		// The components of that type on the scene's active objects (a prefab's are not in the scene).
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Host.objects)
				if (g.Findable) found.AddRange(g.components.FindAll(type.IsInstanceOfType));
			return found.ToArray();
		}

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, inScene = true;
		string tagName = "Untagged";
		Transform tr;

		public GameObject(string name)
		{
			objName = name;
			Host.objects.Add(this);
			tr = (Transform)Attach(typeof(Transform));
		}

		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any tag is stored here, unlike Unity, which throws for a tag not defined in the project;
		/// CompareTag and FindGameObjectWithTag likewise only compare strings.
		/// </summary>
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }
		/// <summary>
		/// Any number is stored, unlike Unity, which takes only layers 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool CompareTag(string t) { return tagName == t; }

		// Unity 3: the flag of this object only.
		public bool active { get { return activeSelf; } set { Host.SetActive(this, value, false); } }
		public void SetActiveRecursively(bool state) { Host.SetActive(this, state, true); }

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			Host.Register(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
				throw new ArgumentException("AddComponent: " + componentType + " is not a component type");
			if (componentType == typeof(Transform)) return tr;
			Component c = Attach(componentType);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) Host.Refresh(b);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SendMessage(string methodName) { Messages.Send(this, methodName, Messages.NoArg, true); }
		public void SendMessage(string methodName, object value) { Messages.Send(this, methodName, value, true); }

		// Active objects of the scene only (prefabs and inactive objects are not found).
		public static GameObject Find(string name)
		{
			// Only the object's own name is compared, unlike Unity, where a name with slashes is
			// read as a path through parents.
			foreach (GameObject g in Host.objects)
				if (g.Findable && g.objName == name) return g;
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Host.objects)
				if (g.Findable && g.tagName == tag) return g;
			return null;
		}

		internal bool Findable { get { return activeSelf && inScene && !destroyed; } }

		// This object and all its descendants, parents before children.
		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(this);
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
			return list;
		}
	}
}
