// A stand-in for the Unity engine: the host's side (levels, prefabs, the frame loop, the screen),
// and time, screen, application, input, player prefs, resources and the plain assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		// The builder of each build index, registered by the host.
		public static Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		// Each GUI call of the last frame, one line each.
		public static List<string> screen = new List<string> ();
		internal static Dictionary<GameObject, float> pendingDestroy = new Dictionary<GameObject, float> ();
		internal static bool building;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Kept out of the level: no messages, no physics, not found by tag; its clones are live.
		public static void Prefab (GameObject go) { go.prefab = true; }

		// Unloads the level and builds another; its scripts get Awake once it is all built.
		public static void Build (Action builder) {
			foreach (GameObject go in objects.ToArray ()) Kill (go);
			objects.Clear ();
			pendingDestroy.Clear ();
			Input.Reset ();
			Time.timeSinceLevelLoad = 0;
			building = true;
			try { builder (); } finally { building = false; }
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray ()) Awake (c);
		}

		public static void Frame () {
			Input.touches = Input.fingers.Values.ToArray ();
			Each (null);
			Each ("FixedUpdate");
			Physics.Step ();
			Each ("Update");
			screen = new List<string> ();
			Each ("OnGUI");
			foreach (KeyValuePair<GameObject, float> p in pendingDestroy.ToArray ()) {
				if (p.Value > 0) pendingDestroy[p.Key] = p.Value - Time.deltaTime;
				else { pendingDestroy.Remove (p.Key); Kill (p.Key); }
			}
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.EndFrame ();
		}

		// Start once before the first other message, then the message, to each live enabled script.
		static void Each (string message) {
			foreach (GameObject go in objects.ToArray ())
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (!b.enabled || !b.awoken || !go.activeInHierarchy) continue;
					if (!b.started) {
						b.started = true;
						Send (b, "Start");
					}
					if (message != null && b.enabled && go.activeInHierarchy) Send (b, message);
				}
		}

		internal static void SendAll (GameObject go, string message, object arg) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToArray ())
				if (b.awoken && go.activeInHierarchy) Send (b, message, arg);
		}

		// The most derived declaration of the message on the class or its bases, public or not.
		internal static void Send (MonoBehaviour b, string message, params object[] args) {
			Type type = b.GetType ();
			MethodInfo m;
			if (!methods.TryGetValue ((type, message), out m)) {
				for (Type t = type; m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethod (message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(type, message)] = m;
			}
			if (m == null) return;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
			}
		}

		internal static void Awake (Component c) {
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken) return;
			b.awoken = true;
			Send (b, "Awake");
		}

		internal static void AwakeAll (GameObject go) {
			foreach (Component c in go.components.ToArray ()) Awake (c);
			foreach (Transform t in go.transform.children.ToArray ())
				if (t.gameObject.activeInHierarchy) AwakeAll (t.gameObject);
		}

		// Destroys at once, children too, with OnDestroy.
		static void Kill (GameObject go) {
			if (go.destroyed) return;
			foreach (Transform t in go.transform.children.ToArray ()) Kill (t.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ())
				if (b.awoken) Send (b, "OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
			objects.Remove (go);
		}

		// A copy of the hierarchy; fields that point into the original point at the copy's parts.
		internal static GameObject Clone (GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject root = CloneTree (original, null, map);
			root.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof (Transform) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
						object v = f.GetValue (c);
						Object o = v as Object, n;
						if (o != null && map.TryGetValue (o, out n)) {
							f.SetValue (c, n);
						} else if (v is Object[]) {
							Object[] a = (Object[])((Object[])v).Clone ();
							for (int i = 0; i < a.Length; i++)
								if (a[i] != null && map.TryGetValue (a[i], out n)) a[i] = n;
							f.SetValue (c, a);
						}
					}
			return root;
		}

		static GameObject CloneTree (GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject (original.name);
			go.tag = original.tag;
			go.active = original.active;
			map[original] = go;
			map[original.transform] = go.transform;
			Transform t = go.transform, o = original.transform;
			t.parentTransform = parent;
			if (parent != null) parent.children.Add (t);
			t.localPosition = o.localPosition;
			t.localRotation = o.localRotation;
			t.localScale = o.localScale;
			foreach (Component c in original.components)
				if (!(c is Transform)) {
					Component n = (Component)c.ShallowCopy ();
					MonoBehaviour b = n as MonoBehaviour;
					if (b != null) b.awoken = b.started = false;
					go.components.Add (n);
					map[c] = n;
				}
			foreach (Transform child in o.children) CloneTree (child.gameObject, t, map);
			return go;
		}
	}

	public static class Time {
		/// <summary>
		/// The value is fixed at 0.02 for every frame here, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// These are settable fields here, unlike Unity, whose Screen.width and height are
		/// read-only and report the real resolution.
		/// </summary>
		public static int width = 1024, height = 768;
	}

	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum SystemLanguage { English, French, German, Korean, Russian, Unknown }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			Action builder;
			if (!Engine.levels.TryGetValue (index, out builder)) {
				Debug.LogError ("Level " + index + " couldn't be loaded");
				return;
			}
			loadedLevel = index;
			Engine.Build (builder);
		}
		/// <summary>
		/// The level loads at once and nothing is returned, unlike Unity, whose LoadLevelAsync
		/// returns an AsyncOperation and loads over later frames.
		/// </summary>
		public static void LoadLevelAsync (int index) { LoadLevel (index); }
		// There is no Pro licence here.
		public static bool HasProLicense () { return false; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Return, Escape, Space }

	public struct Touch {
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// Set by the host before each frame.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool mousePresent;
		internal static Dictionary<int, Touch> fingers = new Dictionary<int, Touch> ();
		static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		static bool mouseDown, mouseUp, mouseHeld;
		static Vector2 mouse;

		// A finger touches or moves to (x, y), in pixels with y up from the bottom.
		public static void SetTouch (int fingerId, float x, float y) {
			Touch t;
			Vector2 p = new Vector2 (x, y);
			if (fingers.TryGetValue (fingerId, out t)) {
				t.deltaPosition += p - t.position;
				if (t.phase != TouchPhase.Began) t.phase = TouchPhase.Moved;
			} else {
				t = new Touch { fingerId = fingerId, phase = TouchPhase.Began };
			}
			t.position = p;
			fingers[fingerId] = t;
		}
		public static void LiftTouch (int fingerId) {
			Touch t;
			if (!fingers.TryGetValue (fingerId, out t)) return;
			t.phase = TouchPhase.Ended;
			fingers[fingerId] = t;
		}
		// Pressed in the next frame.
		public static void PressKey (KeyCode key) { keys.Add (key); }
		// Mouse button 0 goes down or up at a GUI point (y down).
		public static void SetMouseButton (bool down, float x, float y) {
			mouse = new Vector2 (x, y);
			mouseHeld = down;
			if (down) mouseDown = true;
			else mouseUp = true;
		}

		/// <summary>
		/// This is true only in the frame after PressKey, unlike Unity's GetKey, which stays true
		/// for as long as the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		/// <summary>
		/// Only button 0 is tracked, so other buttons always give false, unlike Unity, which also
		/// reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && mouseUp; }
		internal static bool Clicked (Rect r) { return mouseUp && r.Contains (mouse); }
		internal static bool Held (Rect r) { return mouseHeld && r.Contains (mouse); }

		internal static void EndFrame () {
			foreach (Touch t in touches) {
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				n.deltaPosition = Vector2.zero;
				if (t.phase == TouchPhase.Ended) fingers.Remove (t.fingerId);
				else fingers[t.fingerId] = n;
			}
			keys.Clear ();
			mouseDown = mouseUp = false;
		}
		internal static void Reset () {
			fingers.Clear ();
			touches = new Touch[0];
			keys.Clear ();
			mouseDown = mouseUp = mouseHeld = false;
		}
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		/// <summary>
		/// Values are kept in memory only and lost when the program ends, unlike Unity, which saves
		/// PlayerPrefs between runs.
		/// </summary>
		public static int GetInt (string key, int defaultValue) {
			int v;
			return ints.TryGetValue (key, out v) ? v : defaultValue;
		}
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	// Assets from the Resources folder beside the running program.
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		static string Root { get { return Path.Combine (AppContext.BaseDirectory, "Resources"); } }

		public static Object Load (string path) {
			string dir = Path.Combine (Root, Path.GetDirectoryName (path));
			if (!Directory.Exists (dir)) return null;
			string file = Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault ();
			return file == null ? null : Asset (file);
		}
		public static Object[] LoadAll (string path) {
			string dir = Path.Combine (Root, path);
			if (!Directory.Exists (dir)) return new Object[0];
			return Directory.GetFiles (dir).OrderBy (f => f).Select (Asset).Where (a => a != null).ToArray ();
		}

		static Object Asset (string file) {
			Object a;
			if (loaded.TryGetValue (file, out a)) return a;
			switch (Path.GetExtension (file).ToLowerInvariant ()) {
			case ".txt": a = new TextAsset { text = File.ReadAllText (file) }; break;
			case ".png":
				// Width and height stand big-endian at bytes 16 and 20 of the header.
				byte[] b = File.ReadAllBytes (file);
				a = new Texture2D (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
				break;
			case ".wav": a = new AudioClip (); break;
			case ".ttf": a = new Font (); break;
			default: return null;
			}
			a.name = Path.GetFileNameWithoutExtension (file);
			loaded[file] = a;
			return a;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public void SetPixels (Color[] colors) { colors.CopyTo (pixels, 0); }
		public void SetPixel (int x, int y, Color color) { pixels[y * width + x] = color; }
		public Color GetPixel (int x, int y) { return pixels[y * width + x]; }
		/// <summary>
		/// Does nothing here, while Unity's Apply uploads pixel changes to the GPU.
		/// </summary>
		public void Apply () { }
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	// The stand-in's speaker prints each sound.
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) { Console.WriteLine ("sound: " + clip.name); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Console.WriteLine ("sound: " + clip.name); }
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (go => go.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	// Nothing is drawn in 3D; the bounds come from the object's position and scale.
	public class Renderer : Component {
		public Material material = new Material ();
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}
}
