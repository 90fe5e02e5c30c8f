// Stands in for the Unity engine (4.6): objects, components and transforms, with Unity's rule
// that a destroyed object compares equal to null and tests false.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		public static bool operator == (Object a, Object b) { return IsNull (a) ? IsNull (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// This stub accepts only GameObjects: passing a Component throws InvalidCastException.
		/// Unity, by contrast, clones the component's object and returns the copy of that
		/// component.
		/// </summary>
		public static Object Instantiate (Object original) { return ((GameObject)original).Clone (null); }

		// At the end of the frame, with the object's children.
		public static void Destroy (Object obj) { Host.destroyQueue.Add ((GameObject)obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			var g = target as GameObject ?? ((Component)target).gameObject;
			g.keep = true;
		}

		public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

		/// <summary>
		/// This stub searches components of active objects only, so asking for GameObject returns
		/// an empty array. Unity returns the active GameObjects.
		/// </summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			return Host.objects.ToArray ().Where (g => g.activeInHierarchy).SelectMany (g => g.components)
				.Where (c => type.IsInstanceOfType (c) && !c.destroyed).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		internal Component CopyTo (GameObject owner)
		{
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool started;
		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.Run (this, routine); }
		public void StopAllCoroutines () { Host.coroutines.RemoveAll (c => ReferenceEquals (c.owner, this)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			Host.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// This stub only sets the flag. Unity also calls OnDisable or OnEnable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		// Adds what the component requires first, then wakes it, as Unity does.
		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.m_Type0) == null) AddComponent (r.m_Type0);
			if (c is Behaviour) Host.Awake ((Behaviour)c);
			return c;
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault (c => type.IsInstanceOfType (c) && !c.destroyed); }
		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem> (); } }

		/// <summary>
		/// This stub matches the exact name only. Unity also accepts a path with slashes.
		/// </summary>
		public static GameObject Find (string name) { return Host.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		// Calls the method of that name on every script of the object: with the value, or with none where it takes none.
		public void SendMessage (string methodName, object value)
		{
			bool received = false;
			foreach (var c in components.ToArray ()) {
				var m = c.GetType ().GetMethods (Host.Flags).Where (x => x.Name == methodName)
					.OrderByDescending (x => x.GetParameters ().Length)
					.FirstOrDefault (x => x.GetParameters ().Length == 0 || value != null && x.GetParameters ().Length == 1 && x.GetParameters ()[0].ParameterType.IsInstanceOfType (value));
				if (m == null) continue;
				received = true;
				Host.Call (c, m, m.GetParameters ().Length == 0 ? null : new[] { value });
			}
			if (!received) Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Clone (Transform parent)
		{
			var g = new GameObject (parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			g.transform.SetParent (parent, false);
			g.transform.localPosition = transform.localPosition;
			g.transform.localScale = transform.localScale;
			g.transform.rotation = transform.rotation;
			foreach (var c in components.Where (c => !(c is Transform)))
				g.components.Add (c.CopyTo (g));
			foreach (Transform child in transform) child.gameObject.Clone (g.transform);
			foreach (var b in g.components.OfType<Behaviour> ()) {
				b.started = false;
				Host.Awake (b);
			}
			return g;
		}
	}

	// World position is the parent's position plus the local one; rotation and scale move nothing.
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			if (worldPositionStays) position = world;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// This stub looks only at direct children by exact name. Unity also follows a
		/// slash-separated path.
		/// </summary>
		public Transform Find (string name) { return children.FirstOrDefault (c => c.name == name); }
		public Transform FindChild (string name) { return Find (name); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}
}
