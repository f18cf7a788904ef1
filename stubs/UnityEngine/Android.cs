// Stand-in for the Unity engine's API: AndroidJavaClass/AndroidJavaObject. A Java class stands for
// the C# class of the same full name (the Java package is the namespace) in any loaded assembly.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class AndroidJavaObject { }

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;
		readonly string className;

		public AndroidJavaClass(string className)
		{
			this.className = className;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = a.GetType(className, false);
				if (type != null) break;
			}
			if (type == null) Debug.LogError("AndroidJavaClass: no class " + className);
		}

		// Calls its public static method of that name whose parameters take the arguments.
		public void CallStatic(string methodName, params object[] args)
		{
			if (type == null) { Debug.LogError("AndroidJavaClass: no class " + className + " for " + methodName); return; }
			args = args ?? new object[0];
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name != methodName || !Fits(m.GetParameters(), args)) continue;
				try { m.Invoke(null, args); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
				return;
			}
			Debug.LogError("AndroidJavaClass: no static method " + className + "." + methodName + " for " + args.Length + " argument(s)");
		}

		static bool Fits(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length != args.Length) return false;
			for (int i = 0; i < ps.Length; i++)
			{
				Type t = ps[i].ParameterType;
				if (args[i] == null ? t.IsValueType : !t.IsInstanceOfType(args[i])) return false;
			}
			return true;
		}

		// Reads its static field or property.
		public T GetStatic<T>(string fieldName)
		{
			if (type == null) { Debug.LogError("AndroidJavaClass: no class " + className + " for " + fieldName); return default(T); }
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
			FieldInfo f = type.GetField(fieldName, flags);
			if (f != null) return (T)f.GetValue(null);
			PropertyInfo p = type.GetProperty(fieldName, flags);
			if (p != null) return (T)p.GetValue(null);
			Debug.LogError("AndroidJavaClass: no static field " + className + "." + fieldName);
			return default(T);
		}
	}
}
