// Stand-in for the Unity engine's API: message delivery by method name (SendMessage, the life-cycle
// calls Awake/Start/Update/..., trigger messages), to methods of any access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		internal static readonly object NoArg = new object();
		static readonly Dictionary<(Type, string), MethodInfo[]> cache = new Dictionary<(Type, string), MethodInfo[]>();

		// Methods of that name with no parameter or one, declared by the script class or its bases.
		static MethodInfo[] Candidates(Type type, string name)
		{
			MethodInfo[] found;
			if (cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
			return cache[(type, name)] = list.ToArray();
		}

		// With a value: a one-parameter method that takes it, else a parameterless one.
		// Without: a parameterless method, else a one-parameter one (given null/default).
		internal static MethodInfo Find(Type type, string name, object value)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (zero == null) zero = m; continue; }
				Type pt = ps[0].ParameterType;
				bool fits = value == NoArg || (value == null ? !pt.IsValueType : pt.IsInstanceOfType(value));
				if (fits && one == null) one = m;
			}
			return value == NoArg ? zero ?? one : one ?? zero;
		}

		internal static bool Has(Type type, string name) { return Candidates(type, name).Length > 0; }

		// Calls the method; logs what it throws (as the engine does) and runs a returned IEnumerator as a coroutine.
		internal static void Call(MonoBehaviour b, MethodInfo m, object value)
		{
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type pt = m.GetParameters()[0].ParameterType;
				args = new object[] { value == NoArg || value == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null) : value };
			}
			object result;
			try { result = m.Invoke(b, args); }
			catch (TargetInvocationException e) { Host.LogException(e.InnerException, b, m.Name); return; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null) b.StartCoroutine(routine);
		}

		internal static bool CallIfPresent(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Find(b.GetType(), name, value);
			if (m == null) return false;
			Call(b, m, value);
			return true;
		}

		// Every behaviour of the object, enabled or not; logs an error when none has the method.
		internal static void Send(GameObject go, string name, object value, bool requireReceiver)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.destroyed && CallIfPresent(b, name, value)) received = true;
			}
			if (!received && requireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (object '" + go.name + "')");
		}
	}
}
