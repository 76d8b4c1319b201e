// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file (PLAYERPREFS_FILE, default playerprefs.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "playerprefs.json"; } }

		// Read at first use: whole numbers come back as int, others as float, text as string.
		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return prefs;
				using (var doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
					foreach (var p in doc.RootElement.EnumerateObject())
					{
						var v = p.Value;
						if (v.ValueKind == JsonValueKind.String) prefs[p.Name] = v.GetString();
						else if (v.ValueKind == JsonValueKind.Number) prefs[p.Name] = v.TryGetInt32(out var i) ? (object)i : v.GetSingle();
					}
				return prefs;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			if (!Prefs.TryGetValue(key, out var v)) return defaultValue;
			return v is float f ? f : v is int i ? i : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

		/// <summary>Writes every key to the file.</summary>
		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
		}

		/// <summary>Stand-in extra (tests): forgets the cache so the next use reads the file again.</summary>
		public static void Reload() { prefs = null; }
	}
}
