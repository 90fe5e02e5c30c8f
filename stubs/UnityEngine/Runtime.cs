// Stands in for the Unity engine (4.6): time, levels, the log, saved settings, input, coroutines and random numbers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		// The level is built at the end of the frame, once every object not kept is destroyed.
		public static void LoadLevel (string name) { Host.nextLevel = name; }
		public static void Quit () { Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object> ();

		public static int GetInt (string key, int defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static float GetFloat (string key, float defaultValue) { object v; return prefs.TryGetValue (key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat (string key, float value) { prefs[key] = value; }
		public static void DeleteAll () { prefs.Clear (); }
	}

	public enum KeyCode { Escape = 27 }

	// The mouse and keys as Host feeds them: a button's change counts in one frame only.
	public static class Input
	{
		internal static bool held, down, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static bool multiTouchEnabled { get; set; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }

		internal static void EndFrame ()
		{
			down = up = false;
			keys.Clear ();
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	// In scaled time.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double until;
	}

	public static class Random
	{
		static int seedValue;
		static System.Random rng = new System.Random ();

		public static int seed { get { return seedValue; } set { seedValue = value; rng = new System.Random (value); } }

		// The int Range leaves out its max; the float one does not.
		public static int Range (int min, int max) { return max > min ? rng.Next (min, max) : min; }
		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;
		public const float Deg2Rad = 0.01745329f;
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static int CeilToInt (float f) { return (int)Math.Ceiling (f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2 (y, x); }
		public static float Clamp01 (float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Clamp01 (t); }
	}
}
