// Part of the stand-in for the Unity engine (DESIGN.md): Debug (to standard error), PlayerPrefs (one file under
// Application.persistentDataPath), Resources (blank placeholders), JsonUtility and Handheld.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	// Standard output belongs to the host, so the log goes to standard error.
	public static class Debug
	{
		public static bool isDebugBuild => false;
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("Warning: ", message);
		public static void LogError(object message) => Write("Error: ", message);
		public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
		public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
		static void Write(string prefix, object message) => Console.Error.WriteLine(prefix + (message ?? "Null"));
	}

	// Values live in memory and go to <persistentDataPath>/PlayerPrefs.txt on Save (and on quitting); they are read at start
	// and at PlayerLoop.Reset. One line per key: type (i, f, s), key and value, tab-separated, with \\ \t \n \r escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static Dictionary<string, object> V { get { if (values == null) Load(); return values; } }
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		public static int GetInt(string key, int defaultValue = 0) => V.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => V.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => V.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => V[key] = value;
		public static void SetFloat(string key, float value) => V[key] = value;
		public static void SetString(string key, string value) => V[key] = value ?? "";

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in V)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		internal static void Load()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			foreach (var line in File.ReadAllLines(FilePath))
			{
				var p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), value = Unescape(p[2]);
				if (p[0] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) values[key] = i;
				else if (p[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) values[key] = f;
				else if (p[0] == "s") values[key] = value;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	// No art or sound ships with the stand-in: a path loads a blank AudioClip named after its last part (the only
	// caller, SoundServer, loads sounds), the same object for the same path.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		public static Object Load(string path)
		{
			path = path ?? "";
			if (!loaded.TryGetValue(path, out var o)) loaded[path] = o = new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
			return o;
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		};
		public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
	}

	// No activity indicator on this device: the calls only say what they were asked.
	public static class Handheld
	{
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) => Debug.Log("Handheld: activity indicator style " + style);
		public static void StartActivityIndicator() => Debug.Log("Handheld: start activity indicator");
		public static void StopActivityIndicator() => Debug.Log("Handheld: stop activity indicator");
	}
}
