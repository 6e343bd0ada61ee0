// Stand-in of the Unity engine: Debug, Application, Time, Random, Screen, Input, RenderSettings,
// PlayerPrefs (kept in memory; Save, and the player's quit, write them to a file under
// Application.persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			Driver.Record(type, text);
			Application.Raise(text, type);
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void Raise(string text, LogType type)
		{
			LogCallback handler = logMessageReceived;
			// The stack trace argument is always empty here, where Unity passes the trace of the
			// logging call.
			if (handler != null) handler(text, "", type);
		}

		internal static void Reset()
		{
			logMessageReceived = null;
		}

		public static string persistentDataPath
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "persistent"); }
		}

		public static void OpenURL(string url)
		{
			// Only logs the address; Unity hands it to the system to open.
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts 1/30 s times timeScale, where Unity measures real frame time.
		/// </summary>
		const float frame = 1f / 30f;

		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = frame * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			time = 0f;
			frameCount = 0;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		public static int Range(int min, int max)
		{
			if (max <= min) return min;
			return rng.Next(min, max);
		}

		public static float Range(float min, float max)
		{
			return min + (float)rng.NextDouble() * (max - min);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 640 by 1136, where Unity reports the real screen.
		/// </summary>
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	// 入力はない: 押されたものは何もない
	public static class Input
	{
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetButton(string buttonName) { return false; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public static class RenderSettings
	{
		public static Color fogColor;
		public static float fogStartDistance;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null) Reload();
				return values;
			}
		}

		internal static void Reload()
		{
			values = File.Exists(FilePath)
				? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
				: new Dictionary<string, string>();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int n;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			// Ints are stored as text, so GetString reads what SetInt wrote; Unity keeps the two
			// types apart.
			SetString(key, value.ToString());
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}
	}
}
