// Stands in for the Unity engine (4.6): plain 2D physics. Bodies fall and move by their velocity, a hinge holds
// a body at its anchor's length from the connected body, and boxes that start to overlap call the body's scripts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		static readonly Vector2 gravity = new Vector2 (0, -9.81f);
		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>> ();
		bool sleeping;
		public Vector2 velocity;
		public bool isKinematic;
		public bool fixedAngle;

		public void Sleep () { sleeping = true; velocity = new Vector2 (0, 0); }
		public void WakeUp () { sleeping = false; }
		public bool IsSleeping () { return sleeping; }
		bool Moves { get { return !isKinematic && !sleeping; } }

		internal static void Simulate (float dt)
		{
			var now = new HashSet<KeyValuePair<Collider2D, Collider2D>> ();
			foreach (Rigidbody2D body in Object.FindObjectsOfType (typeof (Rigidbody2D))) {
				if (!body.Moves) continue;
				Transform t = body.transform;
				body.velocity += gravity * dt;
				t.position += (Vector3)(body.velocity * dt);
				var hinge = body.GetComponent<HingeJoint2D> ();
				if (hinge != null && hinge.enabled && hinge.connectedBody != null) {
					Vector2 centre = hinge.connectedBody.transform.position;
					Vector2 rope = (Vector2)t.position - centre;
					if (rope.magnitude > 0) {
						Vector2 along = rope * (1 / rope.magnitude);
						// This stub uses only the anchor's length, as a rope length around the
						// connected body's position. Unity pins the anchor point itself.
						Vector2 held = centre + along * hinge.anchor.magnitude;
						t.position = new Vector3 (held.x, held.y, t.position.z);
						body.velocity -= Vector2.Dot (body.velocity, along) * along;
					}
				}
				var own = Colliders (t).ToList ();
				var all = Object.FindObjectsOfType (typeof (Collider2D));
				foreach (var mine in own)
					foreach (Collider2D other in all) {
						var pair = new KeyValuePair<Collider2D, Collider2D> (mine, other);
						// Unlike Unity, this stub never pushes overlapping colliders apart. Only
						// the moving body's object gets the enter message; Unity sends it to both
						// objects.
						if (own.Contains (other) || !mine.Live || !other.Live || !mine.Overlaps (other)) continue;
						now.Add (pair);
						if (touching.Contains (pair) || !body.Moves) continue;
						if (mine.isTrigger || other.isTrigger) body.gameObject.SendMessage ("OnTriggerEnter2D", other);
						else body.gameObject.SendMessage ("OnCollisionEnter2D", new Collision2D { transform = other.transform });
					}
			}
			touching = now;
		}

		static IEnumerable<Collider2D> Colliders (Transform t)
		{
			return t.gameObject.components.OfType<Collider2D> ().Concat (t.children.SelectMany (Colliders));
		}
	}

	public class HingeJoint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public Vector2 anchor;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 extents { get { return new Vector2 (0, 0); } }

		internal bool Overlaps (Collider2D other)
		{
			Vector3 a = transform.position, b = other.transform.position;
			return System.Math.Abs (a.x - b.x) < extents.x + other.extents.x && System.Math.Abs (a.y - b.y) < extents.y + other.extents.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2 (1, 1);
		internal override Vector2 extents { get { return size * 0.5f; } }
	}

	public class Collision2D
	{
		public Transform transform { get; internal set; }
	}
}
