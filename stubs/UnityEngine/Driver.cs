// Stand-in of the Unity engine: the driver (not Unity API) that the host and the tests use in Unity's
// place: reset everything, boot an assembly, step frames, read the log, print the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Driver
	{
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();

		internal static void Record(LogType type, string text)
		{
			Log.Add(text);
			if (type == LogType.Error || type == LogType.Exception) Errors.Add(text);
		}

		// 終了して起動し直す: PlayerPrefs を保存して読み直し、シーンもアセットも時間も消す
		public static void Reset()
		{
			PlayerPrefs.Save();
			Runtime.Reset();
			Resources.Reset();
			Application.Reset();
			Time.Reset();
			Random.InitState(0);
			PlayerPrefs.Reload();
			Log.Clear();
			Errors.Clear();
		}

		// [RuntimeInitializeOnLoadMethod] の静的メソッドを呼ぶ: Unity がシーンを読んだ後にすること
		public static void Boot(Assembly assembly)
		{
			foreach (MethodInfo m in assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			{
				if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)) m.Invoke(null, null);
			}
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Runtime.Frame();
		}

		// 実時間の秒数ぶん(1/30 秒のフレームで)進める
		public static void Run(float seconds)
		{
			Step((int)Math.Ceiling(seconds * 30 - 1e-4));
		}

		public static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in Runtime.objects.Where(o => o.InScene && o.transform.parent == null && o.activeSelf).ToList())
			{
				Print(root, 0, sb);
			}
			return sb.ToString();
		}

		static void Print(GameObject go, int depth, StringBuilder sb)
		{
			sb.Append(new string(' ', depth * 2)).Append(go.name);
			UI.Text text = (UI.Text)go.GetComponentNoCreate(typeof(UI.Text));
			if (text != null && text.text != "") sb.Append(": \"").Append(text.text.Replace("\n", "\\n")).Append('"');
			sb.AppendLine();
			foreach (Transform child in go.transform.children)
			{
				if (child.gameObject.activeSelf) Print(child.gameObject, depth + 1, sb);
			}
		}
	}
}
