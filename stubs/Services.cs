// Stand-in for the game engine's services (UnityEngine): time, input, logging, saved preferences, resources and URLs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
		/// <summary>
		/// Unity smooths this over recent frames, but here it is always exactly deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }

		internal static void Advance()
		{
			deltaTime = timeScale / 60f;
			time += deltaTime;
		}
	}

	/// <summary>The host sets the mouse for one frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool down, up;

		/// <summary>
		/// The button argument is ignored, so every button reports the one mouse state the host
		/// set; Unity answers for each button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }

		public static void SetMouse(Vector3 position, bool pressed, bool released)
		{
			mousePosition = position;
			down = pressed;
			up = released;
		}

		internal static void Clear() { down = up = false; }
	}

	public static class Debug
	{
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Loads Resources/PATH.* beside the program as text; null when there is no such file.</summary>
		public static Object Load(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string[] files = Directory.GetFiles(Path.GetDirectoryName(full), Path.GetFileName(full) + ".*");
			if (files.Length == 0) return null;
			return new TextAsset { name = path, text = File.ReadAllText(files[0]) };
		}
	}

	/// <summary>Kept in memory; Save writes them to a file beside the program, read again at the next start.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static readonly Dictionary<string, string> values = Load();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return HasKey(key) ? int.Parse(values[key], CultureInfo.InvariantCulture) : 0; }
		public static float GetFloat(string key) { return HasKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : 0f; }
		public static string GetString(string key) { return HasKey(key) ? values[key] : string.Empty; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		static Dictionary<string, string> Load()
		{
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] parts = line.Split('\t');
					loaded[parts[0]] = parts[1];
				}
			return loaded;
		}
	}
}
