// Stands in for the Unity engine (4.6): the engine's one world and its frame, which the host drives.
// Not a Unity class: player/ and the tests register the scenes by name, step the frames, feed the mouse and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static bool quit;
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static string nextLevel;
		static List<Behaviour> awakeQueue; // while a scene is built, as Unity wakes a scene once it is whole
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo> ();
		static int frame;
		static double time, fixedTime;

		public static void Press () { Input.down = !Input.held; Input.held = true; }
		public static void Release () { Input.up = Input.held; Input.held = false; }
		public static void Key (KeyCode key) { Input.keys.Add (key); }

		// One frame of dt seconds: Start, the fixed steps with physics, Update, coroutines, LateUpdate, then what ends a frame.
		public static void Step (float dt)
		{
			Load ();
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			time += Time.deltaTime;
			Time.time = (float)time;
			foreach (var b in Behaviours ().Where (b => b.Live && !b.started)) {
				b.started = true;
				var routine = Invoke (b, "Start") as IEnumerator;
				if (routine != null) ((MonoBehaviour)b).StartCoroutine (routine);
			}
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime) {
				Broadcast ("FixedUpdate");
				Rigidbody2D.Simulate (Time.fixedDeltaTime);
			}
			Broadcast ("Update");
			foreach (var c in coroutines.ToArray ())
				if (c.frame < frame && time >= c.until - 1e-4 && coroutines.Contains (c) && c.owner.gameObject.activeInHierarchy)
					Resume (c);
			Broadcast ("LateUpdate");
			Input.EndFrame ();
			foreach (var g in destroyQueue.ToArray ()) Remove (g);
			destroyQueue.Clear ();
			Load ();
		}

		// An empty world, as a new run of the game has.
		public static void Clear ()
		{
			foreach (var g in objects.ToArray ()) Remove (g);
			destroyQueue.Clear ();
			coroutines.Clear ();
			nextLevel = null;
			quit = false;
			time = fixedTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			Input.held = false;
			Input.EndFrame ();
		}

		static void Load ()
		{
			while (nextLevel != null) {
				string level = nextLevel;
				nextLevel = null;
				foreach (var g in objects.ToArray ().Where (g => g.transform.parent == null && !g.keep)) Remove (g);
				Application.loadedLevelName = level;
				awakeQueue = new List<Behaviour> ();
				scenes[level] ();
				var woken = awakeQueue;
				awakeQueue = null;
				foreach (var b in woken.Where (b => !b.destroyed)) Invoke (b, "Awake");
			}
		}

		internal static void Awake (Behaviour b)
		{
			if (awakeQueue != null) awakeQueue.Add (b);
			else Invoke (b, "Awake");
		}

		static void Remove (GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform) Remove (child.gameObject);
			if (g.transform.parent != null) g.transform.parent.children.Remove (g.transform);
			g.destroyed = true;
			foreach (var c in g.components) c.destroyed = true;
			objects.Remove (g);
			coroutines.RemoveAll (c => ReferenceEquals (c.owner.gameObject, g));
		}

		static Behaviour[] Behaviours () { return objects.ToArray ().SelectMany (g => g.components.OfType<Behaviour> ()).ToArray (); }

		static void Broadcast (string method)
		{
			foreach (var b in Behaviours ().Where (b => b.started))
				if (b.Live) Invoke (b, method);
		}

		static object Invoke (Component c, string method)
		{
			var key = Tuple.Create (c.GetType (), method);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) methods[key] = m = c.GetType ().GetMethod (method, Flags, null, Type.EmptyTypes, null);
			return m == null ? null : Call (c, m, null);
		}

		// A script's exception is printed with its stack, as Unity's console does, and the frame goes on.
		internal static object Call (object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
				return null;
			}
		}

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Resume (c);
			return c;
		}

		static void Resume (Coroutine c)
		{
			bool more = false;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Console.WriteLine (e);
			}
			if (!more) {
				coroutines.Remove (c);
				return;
			}
			var wait = c.routine.Current as WaitForSeconds;
			c.frame = frame;
			c.until = wait == null ? 0 : time + wait.seconds;
		}
	}
}
