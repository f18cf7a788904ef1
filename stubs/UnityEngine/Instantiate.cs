// Stand-in for the Unity engine's API: Object.Instantiate. Copies an object with its children and
// components: scripts' serialized fields (public or [SerializeField]) and engine components' state;
// references into the original's hierarchy point to the copy's counterparts.
#pragma warning disable SYSLIB0050 // the NotSerialized and Serializable flags are what Unity reads too
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Copier
	{
		internal static int building;   // > 0 while a copy is being made: its life cycle waits
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			building++;
			try
			{
				copy = CopyTree(source, map);
				foreach (KeyValuePair<Object, Object> kv in new List<KeyValuePair<Object, Object>>(map))
				{
					if (!(kv.Key is Component)) continue;
					((Component)kv.Value).CopyFrom((Component)kv.Key);
					if (kv.Key is MonoBehaviour) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map, 0);
				}
				copy.objName = source.objName + "(Clone)";
				copy.transform.position = position ?? source.transform.position;
				copy.transform.rotation = rotation ?? source.transform.rotation;
			}
			finally { building--; }
			if (building == 0)
				foreach (GameObject g in copy.Tree())
					foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour) Host.Refresh((MonoBehaviour)c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.objName);
			g.tag = source.tag;
			g.layer = source.layer;
			g.activeSelf = source.activeSelf;
			map[source] = g;
			foreach (Component c in source.components)
				map[c] = c is Transform ? g.transform : g.Attach(c.GetType());
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		// The fields Unity serializes: instance fields that are public or [SerializeField], not
		// [NonSerialized], readonly or const, of a serializable type.
		static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] found;
			if (fieldCache.TryGetValue(type, out found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Serializable(f.FieldType))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Vector3).Assembly && t.IsValueType) return true;
			string ns = t.Namespace ?? "";
			return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !t.IsGenericType && ns != "System" && !ns.StartsWith("System.");
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in Fields(type)) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null nested object of a plain serializable class stays null in the copy. Unity's
			// serializer gives such a field a new default instance on Instantiate instead.
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object counterpart; return map.TryGetValue(o, out counterpart) ? counterpart : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			Array a = v as Array;
			if (a != null)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
				return na;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in list) nl.Add(CopyValue(e, map, depth));
				return nl;
			}
			if (depth > 7) return null; // Unity stops serializing nested classes at a small depth too
			object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, t, map, depth + 1);
			return n;
		}
	}
}
