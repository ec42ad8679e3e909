// Stand-in for the Unity engine's PlayerPrefs, which is not on this machine: the preferences live in a
// plain text file, one key=value a line, that the program opens before the first frame.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		/// <summary>Not in the engine: sets the file and reads it, once.</summary>
		public static void Open(string file)
		{
			path = file;
			values.Clear();
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
			{
				int i = line.IndexOf('=');
				if (i > 0)
				{
					values[line.Substring(0, i)] = line.Substring(i + 1);
				}
			}
		}

		public static string GetString(string key) => values.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static int GetInt(string key) => int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
		public static void Save() => File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
	}
}
