// Stands in for PreviewLabs.PlayerPrefs, the prefs plug-in the game saves through: a small working
// replacement that keeps the values in memory and writes them on Flush to one text file,
// Application.persistentDataPath/PlayerPrefs.txt. The file is read again when that path changes, or
// after Reset (a test's way to act as a restarted game).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		// Forgets what is in memory; the next call reads the file again.
		public static void Reset() { loadedFrom = null; }

		static Dictionary<string, string> Values
		{
			get
			{
				if (loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values.Clear();
					if (File.Exists(loadedFrom))
						foreach (string line in File.ReadAllLines(loadedFrom))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}

		static string Get(string key) { string v; return Values.TryGetValue(key, out v) ? v : null; }

		public static bool GetBool(string key) { return Get(key) == "True"; }
		public static void SetBool(string key, bool value) { Values[key] = value.ToString(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v = Get(key); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { string v = Get(key); return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", CultureInfo.InvariantCulture); }

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, lines);
		}
	}
}
