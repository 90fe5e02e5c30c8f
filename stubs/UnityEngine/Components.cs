// Stands in for the Unity engine (4.6): the camera, renderers, particles, sound and the animator. Nothing is drawn or heard;
// each keeps the state that the scripts set, so that the host can show it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class Sprite : Object { }

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	// Orthographic, size 5, on a 16:9 screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect = 16f / 9f;

		public static Camera main { get { return Object.FindObjectsOfType (typeof (Camera)).Cast<Camera> ().FirstOrDefault (c => c.tag == "MainCamera"); } }

		public Vector3 ViewportToWorldPoint (Vector3 position)
		{
			Vector3 c = transform.position;
			float height = 2 * orthographicSize;
			return new Vector3 (c.x + (position.x - 0.5f) * height * aspect, c.y + (position.y - 0.5f) * height, c.z + position.z);
		}
	}

	// A sound that does not loop ends after a second.
	public class AudioSource : Behaviour
	{
		float end;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; end = Time.time + 1f; }
		public void Stop () { isPlaying = false; }
		void Update () { if (isPlaying && !loop && Time.time >= end) isPlaying = false; }
	}

	// The clips are not rebuilt. It remembers the last trigger set, and where a trigger is given the name of an
	// animation event, that event is sent to the object when the clip ends, a fixed short time later.
	public class Animator : Behaviour
	{
		const float clipLength = 0.5f;
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		readonly List<KeyValuePair<float, string>> due = new List<KeyValuePair<float, string>> ();
		public readonly Dictionary<string, string> events = new Dictionary<string, string> ();
		public float speed = 1f;
		public string lastTrigger { get; private set; }

		public void SetTrigger (string name)
		{
			lastTrigger = name;
			string message;
			if (events.TryGetValue (name, out message)) due.Add (new KeyValuePair<float, string> (Time.time + clipLength, message));
		}

		public void ResetTrigger (string name) { if (lastTrigger == name) lastTrigger = null; }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool value; return bools.TryGetValue (name, out value) && value; }

		void Update ()
		{
			foreach (var e in due.Where (e => Time.time >= e.Key).ToList ()) {
				due.Remove (e);
				gameObject.SendMessage (e.Value);
			}
		}
	}
}
