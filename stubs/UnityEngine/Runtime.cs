// Stand-in for the game engine (UnityEngine): time, input, logging, resources, the application
// and player preferences. Host.cs sets what the engine would read from the device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get { return 1920; } }
		public static int height { get { return 1080; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool simulateMouseWithTouches;
		public static bool GetMouseButton(int button) { return button == 0 && Host.mouseButton; }
		// True only in the frame in which the press began.
		public static bool GetMouseButtonDown(int button) { return GetMouseButton(button) && !Host.wasHeld; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { Object o; Host.resources.TryGetValue(path, out o); return o; }
	}

	public static class Application
	{
		public static string dataPath = Environment.CurrentDirectory;
		public static int levelCount { get { return Host.scenes.Count; } }
		// The scene is replaced at the end of the frame.
		public static void LoadLevel(int index) { Host.nextLevel = index; }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Host.quit = true; }
	}

	// Kept in memory: they outlive scenes, not the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	// There is no touch keyboard here, so Open gives none.
	public class TouchScreenKeyboard
	{
		public bool done;
		public string text;
		public static TouchScreenKeyboard Open(string text) { return null; }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
