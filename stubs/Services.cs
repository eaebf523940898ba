// Stand-in for the engine's services (Input, Time, Application, PlayerPrefs, Resources, Screen,
// Cursor, RenderSettings, Debug): plain static state that the host sets and reads.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { Space, Escape, H, R, X, Z, F9, F12 }

	public static class Input
	{
		static readonly HashSet<object> held = new HashSet<object>(), down = new HashSet<object>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		// The host's part: a press is down and held for this frame; Hold keeps it held until released.
		public static void Press(KeyCode key) { down.Add(key); }
		public static void Press(int button) { down.Add(button); }
		public static void Hold(KeyCode key, bool on) { if (on) held.Add(key); else held.Remove(key); }
		public static void Hold(int button, bool on) { if (on) held.Add(button); else held.Remove(button); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetMouseButton(int button) { return held.Contains(button) || down.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains(button); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

		internal static void EndFrame() { down.Clear(); axes.Clear(); }
		internal static void Clear() { EndFrame(); held.Clear(); mousePosition = Vector3.zero; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static float time;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		// Set by the host, or by the last load.
		public static int loadedLevel;
		public static string loadedLevelName = "";
		// Records of what was asked, for a test to read.
		public static bool quitRequested;
		public static string openedURL;

		/// <summary>Ends the current level at the end of the frame; scenes are not written, so the host builds the next.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return Engine.pendingLoad = new AsyncOperation(); }
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { openedURL = url; }
	}

	/// <summary>Kept for the life of the process; an unset key reads 0, 0f or "".</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}

	/// <summary>Loads from the Resources folder copied next to the program: a .mat gives a Material, a .png a Texture.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			if (path.Length == 0) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".mat")) return new Material { name = path };
			if (File.Exists(file + ".png")) return new Texture { name = path };
			return null;
		}
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
		/// <summary>The same lock as Cursor.lockState.</summary>
		public static bool lockCursor { get { return Cursor.lockState == CursorLockMode.Locked; } set { Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None; } }
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class RenderSettings
	{
		public static float ambientIntensity = 1f;
	}

	/// <summary>The log goes nowhere here.</summary>
	public static class Debug
	{
		public static void Log(object message) { }
		public static void LogError(object message) { }
	}
}
