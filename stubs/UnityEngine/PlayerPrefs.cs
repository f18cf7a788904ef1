// Stand-in for the Unity engine's API: PlayerPrefs, kept in a text file (the setting PLAYERPREFS,
// else playerprefs.prefs in the working folder), written on each change.
// File format: one entry a line, "<i|f|s><TAB><key><TAB><value>", with \\, \t, \n, \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		internal static void Load()
		{
			string p = Environment.GetEnvironmentVariable("PLAYERPREFS");
			path = Path.GetFullPath(string.IsNullOrEmpty(p) ? "playerprefs.prefs" : p);
			values = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), v = Unescape(parts[2]);
				int i; float f;
				if (parts[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) values[key] = i;
				else if (parts[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) values[key] = f;
				else if (parts[0] == "s") values[key] = v;
			}
		}

		static Dictionary<string, object> Values { get { if (values == null) Load(); return values; } }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = Show(kv.Key);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Every set rewrites the whole file at once, unlike Unity, which keeps changes in memory
		/// until Save or quitting.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		// For the host: every key, in order, with its value as text.
		internal static List<KeyValuePair<string, string>> All()
		{
			List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
			foreach (string k in Values.Keys) list.Add(new KeyValuePair<string, string>(k, Show(k)));
			list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return list;
		}
		static string Show(string key)
		{
			object v;
			if (!Values.TryGetValue(key, out v)) return null;
			return v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
				char n = s[++i];
				sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
			}
			return sb.ToString();
		}
	}
}
