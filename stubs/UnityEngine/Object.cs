// A stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum Space { World, Self }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute {
		public Type type;
		public RequireComponent (Type type) { this.type = type; }
	}

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// Destroyed objects are false and equal to null, as in the engine.
		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }
		public static bool operator == (Object a, Object b) {
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be cloned here; Unity's Instantiate also takes a component and
			// returns that component's copy.
			GameObject go = Engine.Clone ((GameObject)original);
			go.transform.position = position;
			go.transform.rotation = rotation;
			if (go.activeInHierarchy) Engine.AwakeAll (go);
			return go;
		}

		// Destroyed at the end of the frame, or t seconds later.
		public static void Destroy (Object obj, float t = 0) {
			// The cast means only game objects can be queued; a component or other Object fails it
			// here, unlike Unity, where Destroy also removes a single component.
			if (obj) Engine.pendingDestroy[(GameObject)obj] = t;
		}

		internal Object ShallowCopy () { return (Object)MemberwiseClone (); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, prefab;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !prefab && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) {
			active = value;
			if (value && activeInHierarchy && !Engine.building) Engine.AwakeAll (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public Component AddComponent (Type type) {
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null) AddComponent (r.type);
			Component c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			// The editor gives serialized arrays and strings an empty value.
			foreach (FieldInfo f in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue (c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
				else if (f.FieldType == typeof (string)) f.SetValue (c, "");
			}
			components.Add (c);
			if (!Engine.building && activeInHierarchy) Engine.Awake (c);
			return c;
		}

		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// A tag that no object carries gives an empty array here, unlike Unity, which throws
			// for a tag not defined in its tag manager.
			return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public virtual Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public override Transform transform { get { return this; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3 (s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }
		public Vector3 InverseTransformPoint (Vector3 p) {
			Vector3 v = Quaternion.Inverse (rotation) * (p - position), s = lossyScale;
			return new Vector3 (v.x / s.x, v.y / s.y, v.z / s.z);
		}
		public Vector3 TransformDirection (Vector3 d) { return rotation * d; }

		// World rotates about the world's axes (in front), Self about the object's own (behind).
		public void Rotate (float x, float y, float z, Space relativeTo = Space.Self) {
			Quaternion q = Quaternion.Euler (x, y, z);
			if (relativeTo == Space.World) rotation = q * rotation;
			else localRotation = localRotation * q;
		}
		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt (Vector3 point) {
			if (point != position) rotation = Quaternion.LookRotation (point - position, Vector3.up);
		}
		public void LookAt (Transform target) { LookAt (target.position); }
		public void Translate (Vector3 v, Space relativeTo = Space.Self) {
			position += relativeTo == Space.Self ? TransformDirection (v) : v;
		}
	}
}
