// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store store;
		private static string loadedFrom;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		private static Store Data
		{
			get
			{
				if (PlayerPrefs.store == null || PlayerPrefs.loadedFrom != PlayerPrefs.FilePath)
				{
					PlayerPrefs.loadedFrom = PlayerPrefs.FilePath;
					PlayerPrefs.store = File.Exists(PlayerPrefs.loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(PlayerPrefs.loadedFrom)) : new Store();
				}
				return PlayerPrefs.store;
			}
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.FilePath)));
			File.WriteAllText(PlayerPrefs.FilePath, JsonSerializer.Serialize(PlayerPrefs.Data));
		}

		private static void Remove(string key)
		{
			PlayerPrefs.Data.Ints.Remove(key);
			PlayerPrefs.Data.Floats.Remove(key);
			PlayerPrefs.Data.Strings.Remove(key);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.Remove(key);
			PlayerPrefs.Data.Ints[key] = value;
			// Every Set and Delete writes the whole file at once here, while Unity keeps changes
			// in memory until Save or quit.
			PlayerPrefs.Save();
		}

		public static void SetFloat(string key, float value)
		{
			PlayerPrefs.Remove(key);
			PlayerPrefs.Data.Floats[key] = value;
			PlayerPrefs.Save();
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.Remove(key);
			PlayerPrefs.Data.Strings[key] = value;
			PlayerPrefs.Save();
		}

		public static int GetInt(string key)
		{
			return PlayerPrefs.GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return PlayerPrefs.Data.Ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float value;
			return PlayerPrefs.Data.Floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return PlayerPrefs.Data.Strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return PlayerPrefs.Data.Ints.ContainsKey(key) || PlayerPrefs.Data.Floats.ContainsKey(key) || PlayerPrefs.Data.Strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.Remove(key);
			PlayerPrefs.Save();
		}

		public static void DeleteAll()
		{
			PlayerPrefs.store = new Store();
			PlayerPrefs.Save();
		}
	}
}
