// Stand-in for Unity's Application, PlayerPrefs, Resources and Debug. Levels are the host's level
// list (Engine.Levels); a load takes effect at the end of the frame, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, WindowsEditor }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>Set by Quit, so the host stops.</summary>
		public static bool quit;

		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.Levels.Count)
				Engine.pending = Engine.Levels[index];
			else
				Engine.Out("Error: level " + index + " couldn't be loaded because it has not been added to the build settings");
		}

		public static void LoadLevel(string name)
		{
			if (Engine.Levels.Contains(name))
				Engine.pending = name;
			else
				Engine.Out("Error: level '" + name + "' couldn't be loaded because it has not been added to the build settings");
		}

		public static float GetStreamProgressForLevel(string levelName) => Engine.Levels.Contains(levelName) ? 1 : 0;

		public static void Quit()
		{
			quit = true;
			Engine.Out("quit");
		}

		public static void OpenURL(string url) => Engine.Out("url " + url);
	}

	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out var value) && value is int i ? i : 0;

		public static void SetInt(string key, int value) => values[key] = value;

		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;

		public static void SetString(string key, string value) => values[key] = value;

		public static void DeleteAll() => values.Clear();

		// Host side
		public static IEnumerable<KeyValuePair<string, object>> All => values;
	}

	public static class Resources
	{
		/// <summary>A texture where Resources/NAME.png ships beside the build, null otherwise.</summary>
		public static Object Load(string path) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Texture2D { name = path } : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Out(message?.ToString());
	}
}
