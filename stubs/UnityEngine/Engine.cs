// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, device, log, PlayerPrefs and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Each frame advances by this fixed step whatever the wall-clock time, so
		/// unscaledDeltaTime stays at it even when timeScale is zero; in Unity these times are
		/// measured.
		/// </summary>
		public const float frameTime = 0.02f;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get { return frameTime; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = frameTime * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = time = 0;
			frameCount = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl, Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static List<Action> queued = new List<Action>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Dictionary<int, Touch> heldTouches = new Dictionary<int, Touch>();
		static List<Touch> frameTouches = new List<Touch>();
		static bool mouseHeld, mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static int touchCount { get { return frameTouches.Count; } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only button 0 is tracked, so buttons 1 and 2 always give false here; Unity reports them.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		internal static void Queue(Action change) { queued.Add(change); }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			mouseDown = mouseUp = false;
			frameTouches.Clear();
			Action[] changes = queued.ToArray();
			queued.Clear();
			foreach (Action change in changes) change();
			foreach (Touch t in heldTouches.Values)
				if (!frameTouches.Exists(f => f.fingerId == t.fingerId))
					frameTouches.Add(new Touch { fingerId = t.fingerId, phase = TouchPhase.Stationary, position = t.position });
		}

		internal static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}

		internal static void SetMouse(float x, float y, bool pressed)
		{
			mousePosition = new Vector3(x, y, 0);
			if (pressed) mouseDown = true; else mouseUp = true;
			mouseHeld = pressed;
		}

		internal static void SetTouch(int fingerId, TouchPhase phase, float x, float y)
		{
			Touch t = new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) };
			frameTouches.Add(t);
			if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) heldTouches.Remove(fingerId);
			else heldTouches[fingerId] = t;
		}

		internal static void Reset()
		{
			queued.Clear(); held.Clear(); down.Clear(); up.Clear(); heldTouches.Clear(); frameTouches.Clear();
			mouseHeld = mouseDown = mouseUp = false;
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

	public enum SystemLanguage
	{
		Unknown, Belarusian, Chinese, ChineseSimplified, ChineseTraditional, English, Estonian, French, German, Italian,
		Japanese, Korean, Polish, Russian, Spanish, Swedish, Turkish, Ukrainian
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string identifier { get; set; } = "com.example.rocket";
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) { Host.pendingScene = name; }

		public static void Quit()
		{
			Console.WriteLine("[application] quit");
			Host.quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("[application] open url " + url);
			Host.openedUrls.Add(url);
		}
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return Environment.OSVersion.Platform.ToString(); } }
		/// <summary>
		/// Derived from the machine name here, so every program on one machine gets the same value.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); Host.errors.Add(message + string.Empty); }
		public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
	}

	// Kept as typed strings ("i:5", "f:1.5", "s:text") in a JSON file that the host names.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = Host.prefsPath != null && File.Exists(Host.prefsPath)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Host.prefsPath))
						: new Dictionary<string, string>();
				return values;
			}
		}

		internal static void Unload() { values = null; }

		static string Get(string key, char type)
		{
			string v;
			return Values.TryGetValue(key, out v) && v[0] == type ? v.Substring(2) : null;
		}

		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = "i:" + value; }
		public static void SetFloat(string key, float value) { Values[key] = "f:" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = "s:" + value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		/// <summary>
		/// Nothing reaches the file unless Save is called, and nothing is written when
		/// Host.prefsPath is null; Unity also saves on quit.
		/// </summary>
		public static void Save()
		{
			if (Host.prefsPath != null) File.WriteAllText(Host.prefsPath, JsonSerializer.Serialize(Values));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	// Text assets are read from the Resources folder beside the program; other assets are registered by the host.
	public static class Resources
	{
		public static Object Load(string path)
		{
			Object asset;
			if (Host.assets.TryGetValue(path, out asset)) return asset;
			foreach (string ext in new[] { ".json", ".txt", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object asset = Load(path);
			return type.IsInstanceOfType(asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}
}
