/*
 * Stands in for the PreviewLabs PlayerPrefs plug-in: a small working store of ints, floats and
 * bools, kept in memory and written by Flush to the plain file prefs.txt under
 * Application.persistentDataPath, one "key=value" a line; the file is read at first use.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		static Dictionary<string, string> Store()
		{
			string path = Path.Combine(Application.persistentDataPath, "prefs.txt");
			if (values == null || file != path)
			{
				values = new Dictionary<string, string>();
				file = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int split = line.IndexOf('=');
						if (split > 0) values[line.Substring(0, split)] = line.Substring(split + 1);
					}
			}
			return values;
		}

		static string Get(string key) { return Store().TryGetValue(key, out string v) ? v : null; }
		static void Set(string key, string value) { Store()[key] = value; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key) == null ? defaultValue : int.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key) == null ? defaultValue : float.Parse(Get(key), CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

		public static bool GetBool(string key) { return GetBool(key, false); }
		public static bool GetBool(string key, bool defaultValue) { return Get(key) == null ? defaultValue : Get(key) == "True"; }
		public static void SetBool(string key, bool value) { Set(key, value.ToString()); }

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Store())
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
