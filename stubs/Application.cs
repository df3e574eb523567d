// A stand-in for Unity: the console, the platform, links, levels and PlayerPrefs in a text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum SystemLanguage { English, Japanese }
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Application {
		public static SystemLanguage systemLanguage {
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string loadedLevelName { get; private set; }

		// No browser here: the address is printed.
		public static void OpenURL (string url) { Debug.Log("OpenURL " + url); }

		// No scene files exist: the level's name is printed and kept.
		public static void LoadLevel (string name) {
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
	}

	public class WWW {
		public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode(s); }
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		static bool changed;

		static Dictionary<string, string> Prefs {
			get { return prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>(); }
		}

		public static int GetInt (string key, int defaultValue) { return Prefs.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue; }
		public static void SetInt (string key, int value) { SetString(key, value.ToString()); }
		public static string GetString (string key, string defaultValue) { return Prefs.TryGetValue(key, out var v) ? v : defaultValue; }

		public static void SetString (string key, string value) {
			Prefs[key] = value;
			changed = true;
		}

		public static void DeleteAll () {
			Prefs.Clear();
			changed = true;
		}

		// Writes the file once for all that changed; Engine.Advance calls it at the end of each frame.
		public static void Save () {
			if (changed) File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
			changed = false;
		}
	}
}
