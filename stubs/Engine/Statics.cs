// Stand-in for the engine (not the engine): time, input, application, levels, prefs and settings.
// Input is set by the host or a test through the stand-in-only Set calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public const float frame = 1f / 60;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		/// <summary>
		/// Gives deltaTime as it is, where Unity smooths it over several frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return frame; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Reset() { timeScale = 1; time = 0; frameCount = 0; deltaTime = 0; }
		/// <summary>
		/// Each frame moves time on by a fixed 1/60 s times timeScale (timeScale 0.5 gives a
		/// deltaTime of 1/120 s), where Unity measures the real length of the frame.
		/// </summary>
		internal static void BeginFrame()
		{
			frameCount++;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode { None, Return, Escape, Tab }

	public static class Input
	{
		class State { public bool down; public int changed = -1; public float axis; }
		static readonly Dictionary<string, State> states = new Dictionary<string, State>();
		/// <summary>Screen position of the mouse in pixels; set by the host or a test.</summary>
		public static Vector3 mousePosition;

		internal static void Reset() { states.Clear(); mousePosition = Vector3.zero; }

		static string Name(KeyCode k) { return k.ToString().ToLowerInvariant(); }
		static State Get(string name) { return states.TryGetValue(name, out State s) ? s : new State(); }
		static void Set(string name, bool down)
		{
			if (!states.TryGetValue(name, out State s)) states[name] = s = new State();
			if (s.down != down) { s.down = down; s.changed = Time.frameCount + 1; }
		}

		/// <summary>Stand-in-only: presses or releases a key; Down / Up are true on the next frame.</summary>
		public static void SetKey(string key, bool down) { Set("key:" + key, down); }
		public static void SetKey(KeyCode key, bool down) { SetKey(Name(key), down); }
		/// <summary>Stand-in-only: presses or releases a button of the input settings (p1jump, key1right ...).</summary>
		public static void SetButton(string button, bool down) { Set("button:" + button, down); }
		/// <summary>Stand-in-only: sets an axis (p1horizontal, p1vertical) in -1..1.</summary>
		public static void SetAxis(string axis, float value) { if (!states.ContainsKey("axis:" + axis)) states["axis:" + axis] = new State(); states["axis:" + axis].axis = value; }
		/// <summary>Stand-in-only: presses or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool down) { Set("mouse:" + button, down); }

		static bool Held(string name) { return Get(name).down; }
		static bool Down(string name) { State s = Get(name); return s.down && s.changed == Time.frameCount; }
		static bool Up(string name) { State s = Get(name); return !s.down && s.changed == Time.frameCount; }
		public static bool GetKeyDown(string key) { return Down("key:" + key); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
		public static bool GetKeyUp(string key) { return Up("key:" + key); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
		public static bool GetButton(string button) { return Held("button:" + button); }
		public static bool GetButtonDown(string button) { return Down("button:" + button); }
		public static bool GetButtonUp(string button) { return Up("button:" + button); }
		/// <summary>
		/// Gives the value last set for the axis at once, with none of the smoothing, sensitivity
		/// or dead zone that Unity's input settings apply.
		/// </summary>
		public static float GetAxis(string axis) { return Get("axis:" + axis).axis; }
		public static bool GetMouseButtonDown(int button) { return Down("mouse:" + button); }
		public static bool GetMouseButtonUp(int button) { return Up("mouse:" + button); }
	}

	/// <summary>The stand-in runs as a standalone player.</summary>
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application
	{
		static string dataPath;
		public static string loadedLevelName { get; internal set; } = "";
		public static int targetFrameRate;
		/// <summary>Stand-in-only setter, for a test on a device's platform.</summary>
		public static RuntimePlatform platform;
		/// <summary>Raised by Quit: the host ends its loop.</summary>
		public static event Action quitting;
		/// <summary>The folder for the game's files; stand-in-only setter, for a test's temporary folder.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "deerGame");
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; PlayerPrefs.Reload(); }
		}
		internal static void Reset() { quitting = null; loadedLevelName = ""; platform = RuntimePlatform.LinuxPlayer; }
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
		public static void Quit() { PlayerPrefs.Save(); quitting?.Invoke(); }
	}

	/// <summary>Kept in a plain file, prefs.txt, in persistentDataPath: one "kind key value" line a key.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static Dictionary<string, object> All
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				string file = Path.Combine(Application.persistentDataPath, "prefs.txt");
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						string[] p = line.Split('\t', 3);
						if (p.Length < 3) continue;
						prefs[p[1]] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
					}
				return prefs;
			}
		}
		internal static void Reload() { prefs = null; }
		public static void Save()
		{
			if (prefs == null) return;
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "prefs.txt"), prefs.Select(p =>
				(p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
		public static void SetInt(string key, int value) { All[key] = value; }
		public static void SetFloat(string key, float value) { All[key] = value; }
		public static void SetString(string key, string value) { All[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int fallback) { return All.TryGetValue(key, out object v) && v is int i ? i : fallback; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float fallback) { return All.TryGetValue(key, out object v) && v is float f ? f : fallback; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string fallback) { return All.TryGetValue(key, out object v) && v is string s ? s : fallback; }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields that start at 1280 by 720 and change only when set, where Unity's are
		/// read-only and report the actual screen size.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static float shadowDistance = 150;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogEndDistance = 300;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
