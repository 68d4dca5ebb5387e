// A stand-in for the Unity engine: plain physics. Colliders are world axis-aligned boxes, bodies
// pass through each other, and the ground of the character controller is y = 0.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force, Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true, isKinematic;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) {
			velocity += force / mass * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
		}
	}

	public abstract class Collider : Component {
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider {
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds {
			get {
				Vector3 s = Vector3.Scale (size, transform.lossyScale);
				return new Bounds (transform.TransformPoint (center), new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)));
			}
		}
	}

	public class CharacterController : Collider {
		public float radius = 0.5f, height = 2;
		public bool isGrounded;
		public override Bounds bounds { get { return new Bounds (transform.position, new Vector3 (radius * 2, height, radius * 2)); } }

		// Moves by the vector; the bottom stops at the ground.
		public void Move (Vector3 motion) {
			// This Move returns nothing, unlike Unity's, which returns CollisionFlags.
			Vector3 p = transform.position + motion;
			isGrounded = p.y - height / 2 <= 0;
			if (isGrounded) p.y = height / 2;
			transform.position = p;
		}
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> (), triggered = new HashSet<(Collider, Collider)> ();

		// The components of a kind on the objects in the level.
		static T[] Live<T> () {
			return Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ()).ToArray ();
		}

		// Moves the bodies, then sends collision and trigger messages to both objects of each pair.
		internal static void Step () {
			foreach (Rigidbody r in Live<Rigidbody> ()) {
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += gravity * Time.deltaTime;
				r.transform.position += r.velocity * Time.deltaTime;
			}
			Collider[] cs = Live<Collider> ();
			HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)> (), nowTriggered = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < cs.Length; i++)
				for (int j = i + 1; j < cs.Length; j++) {
					Collider a = cs[i], b = cs[j];
					if (a.gameObject == b.gameObject || !a.bounds.Intersects (b.bounds)) continue;
					if (a.isTrigger || b.isTrigger) {
						if (!Body (a) && !Body (b)) continue;
						nowTriggered.Add ((a, b));
						if (triggered.Contains ((a, b))) continue;
						Engine.SendAll (a.gameObject, "OnTriggerEnter", b);
						Engine.SendAll (b.gameObject, "OnTriggerEnter", a);
					} else if (a.rigidbody || b.rigidbody) {
						string message = touching.Contains ((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
						nowTouching.Add ((a, b));
						Engine.SendAll (a.gameObject, message, new Collision { gameObject = b.gameObject });
						Engine.SendAll (b.gameObject, message, new Collision { gameObject = a.gameObject });
					}
				}
			// A pair that stops overlapping just drops out of these sets, and an overlapping
			// trigger pair gets no stay message; Unity also sends exit messages for collisions and
			// triggers, and OnTriggerStay.
			touching = nowTouching;
			triggered = nowTriggered;
		}

		static bool Body (Collider c) { return c.rigidbody || c is CharacterController; }

		// Hits non-trigger boxes, skipping those that hold the origin.
		public static bool Raycast (Vector3 origin, Vector3 direction, float distance) {
			Vector3 d = direction.normalized;
			foreach (Collider c in Live<Collider> ()) {
				Bounds b = c.bounds;
				if (c.isTrigger || b.Contains (origin)) continue;
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++) {
					if (Math.Abs (d[i]) < 1e-6f) {
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) far = -1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far) return true;
			}
			return false;
		}
	}
}
