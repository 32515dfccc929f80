// Stand-in for the engine's services: Time, Application, Input (set by the host), Screen, PlayerPrefs (a file), Resources (src/Resources), Debug, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1;
		public static float time { get; private set; }
		static float frameDelta;
		internal static bool inFixedUpdate;
		// Inside FixedUpdate the engine gives the fixed step.
		public static float deltaTime { get { return inFixedUpdate ? fixedDeltaTime : frameDelta; } private set { frameDelta = value; } }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Returns the current delta without smoothing, unlike Unity, which averages it over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static float timeScale
		{
			get { return scale; }
			set { if (scale != value) Engine.Print("time scale " + value); scale = value; }
		}
		/// <summary>
		/// All of these clocks, realtimeSinceStartup included, move only by the step the host
		/// passes in, not by the wall clock as in Unity. For example, at timeScale 0.5 a step of
		/// 0.02 adds 0.02 to realtimeSinceStartup and 0.01 to time.
		/// </summary>
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			realtimeSinceStartup += step;
			deltaTime = step * scale;
			time += deltaTime;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate;
		public static string persistentDataPath { get { return PlayerPrefs.Folder; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static void LoadLevel(string name) { Engine.RequestLoad(name, false, true); }
		public static void LoadLevel(int index) { Engine.RequestLoad(index, false, true); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name, false, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.RequestLoad(name, true, false); }
		public static void ExternalCall(string function, params object[] args) { WebPage.Call(function, args); }
		public static void ExternalEval(string script) { WebPage.Eval(script); }
		/// <summary>
		/// Only writes a line through Engine.Print and the program keeps running, unlike a Unity
		/// player, which exits.
		/// </summary>
		public static void Quit() { Engine.Print("quit"); }
	}

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		// The host presses and releases keys (mouse buttons are KeyCode.Mouse0..).
		public static void SetKey(KeyCode k, bool pressed)
		{
			if (pressed && held.Add(k)) down.Add(k);
			if (!pressed && held.Remove(k)) up.Add(k);
		}
		internal static void EndFrame() { down.Clear(); up.Clear(); }
		public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
		public static bool GetMouseButtonDown(int b) { return GetKeyDown(KeyCode.Mouse0 + b); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed public values, unlike Unity, which reports the actual window size.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	// Kept in a file in the folder that UNITY_PREFS_DIR names (a temporary folder when it is unset).
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		internal static string Folder
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("UNITY_PREFS_DIR") ?? Path.Combine(Path.GetTempPath(), "game-prefs");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		static string FilePath { get { return Path.Combine(Folder, "PlayerPrefs.txt"); } }
		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null || folderRead != Folder)
				{
					folderRead = Folder;
					values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
				}
				return values;
			}
		}
		static string folderRead;
		public static IDictionary<string, int> All { get { return Values; } }
		public static int GetInt(string key, int fallback = 0) { int v; return Values.TryGetValue(key, out v) ? v : fallback; }
		/// <summary>
		/// SetInt, DeleteKey and DeleteAll each rewrite the whole file at once. Unity keeps changes
		/// in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save() { File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value)); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public override string ToString() { return text; }
	}

	// Reads src/Resources (copied beside the game's assembly): text files as TextAsset, images as blank textures (missing art).
	public static class Resources
	{
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		static readonly string[] images = { ".png", ".jpg", ".psd", ".tga" };
		static Object FromFile(string file)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			if (images.Contains(Path.GetExtension(file).ToLower())) return new Texture2D(1, 1) { name = name };
			return new TextAsset { name = name, text = File.ReadAllText(file) };
		}
		public static Object Load(string path)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			return file == null ? null : FromFile(file);
		}
		public static Object[] LoadAll(string path)
		{
			string dir = Path.Combine(Root, path);
			return Directory.Exists(dir) ? Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(FromFile).ToArray() : new Object[0];
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path).OfType<T>().ToArray(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
		public static void LogError(object message) { Engine.Print("Error: " + message); }
		public static void LogException(Exception e) { Engine.Print("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
		/// <summary>
		/// Draws nothing, where Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b, Color c = default(Color), float t = 0) {}
		public static void DrawRay(Vector3 a, Vector3 d, Color c = default(Color), float t = 0) {}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 a, Vector3 b) {}
		public static void DrawCube(Vector3 c, Vector3 s) {}
		public static void DrawIcon(Vector3 c, string name, bool scale) {}
	}

	// Immediate-mode GUI: draws nothing; a button returns true in the frame in which the host clicks its label.
	public static class GUI
	{
		public static string click;
		public static int clickIndex;
		static string clicked;
		static int clickedIndex, seen;
		public static readonly List<string> shown = new List<string>();
		internal static void BeginFrame() { clicked = click; click = null; clickedIndex = clickIndex; clickIndex = 0; seen = 0; shown.Clear(); }
		internal static void EndFrame() { clicked = null; }
		// With a click index n (from 1), only the n-th button of that label in the frame is pressed.
		internal static bool Press(string label)
		{
			shown.Add(label);
			return clicked != null && label != null && label.Trim() == clicked && (++seen == clickedIndex || clickedIndex == 0);
		}
		public static bool Button(Rect r, string label) { return Press(label); }
		public static void Label(Rect r, string label) { shown.Add(label); }
	}

	public static class GUILayout
	{
		public static bool Button(string label, params GUILayoutOption[] o) { return GUI.Press(label); }
		public static void Label(string label, params GUILayoutOption[] o) { GUI.shown.Add(label); }
		public static void BeginArea(Rect r) {}
		public static void EndArea() {}
		public static void BeginVertical(params GUILayoutOption[] o) {}
		public static void EndVertical() {}
		public static void BeginHorizontal(params GUILayoutOption[] o) {}
		public static void EndHorizontal() {}
	}
	public class GUILayoutOption {}
}
