// Stand-in for the Unity engine's PlayerPrefs (UnityEngine), for running the game's scripts without Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Small saved settings, kept in PlayerPrefs.txt under the persistent data folder
	/// (one "kind key value" line each, written on every change).
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, KeyValuePair<char, string>> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, KeyValuePair<char, string>> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] parts = line.Split(' ');
						if (parts.Length == 3) values[Uri.UnescapeDataString(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Uri.UnescapeDataString(parts[2]));
					}
				return values;
			}
		}

		static string Get(string key, char kind)
		{
			KeyValuePair<char, string> v;
			return Values.TryGetValue(key, out v) && v.Key == kind ? v.Value : null;
		}

		static void Set(string key, char kind, string value)
		{
			Values[key] = new KeyValuePair<char, string>(kind, value);
			Save();
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			string v = Get(key, 'f');
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> e in Values)
				text.Append(e.Value.Key).Append(' ').Append(Uri.EscapeDataString(e.Key)).Append(' ').Append(Uri.EscapeDataString(e.Value.Value)).Append('\n');
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, text.ToString());
		}

		// Forgets the cache; the file is read again on next use.
		internal static void Reset() { values = null; }
	}
}
