// Stand-in for the Unity engine: Time, Input, PlayerPrefs (in memory), Application (scene loads,
// URLs and quit are recorded in Host.Log, nothing is opened) and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static readonly HashSet<int> mouseDown = new HashSet<int>();

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }

		public static float GetAxis (string axisName) {
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown (int button) { return mouseDown.Contains(button); }
		public static void ResetInputAxes () { axes.Clear(); }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt (string key, int defaultValue = 0) {
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) { values[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel (int index) {
			Host.Record("LoadLevel " + index);
			Host.RequestLoad(index, "");
		}

		public static void LoadLevel (string name) {
			Host.Record("LoadLevel " + name);
			Host.RequestLoad(-1, name);
		}

		public static void OpenURL (string url) { Host.Record("OpenURL " + url); }
		public static void Quit () { Host.Record("Quit"); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {}
	}
}
