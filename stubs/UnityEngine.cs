// Stand-in for the Unity engine (UnityEngine), which is not on these machines and is not rebuilt:
// a plain scene in memory with only the members the game's scripts call, plus the host's few
// (Engine: load a scene, run one tick, keys and the mouse, what was drawn and played).
// No rendering; physics is a ray against spheres.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The host's side: the scene, the frame loop, input, and what was drawn and played.
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static string scene, levelToLoad;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		public static Vector3 mouse;
		public static bool mouseDown, quit;
		public static List<string> drawn = new List<string>(), played = new List<string>();
		internal static List<GameObject> destroyed = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Clears the scene and builds it anew; a name with no builder gives an empty scene.
		public static void Load(string name) {
			objects.Clear();
			destroyed.Clear();
			scene = name;
			levelToLoad = null;
			quit = false;
			if(scenes.TryGetValue(name, out Action build))
				build();
		}

		// One tick of 0.02 s.
		public static void Tick() {
			drawn.Clear();
			foreach(MonoBehaviour b in Behaviours())
				if(!b.awoken && b.gameObject.activeInHierarchy){
					b.awoken = true;
					Call(b, "Awake", null);
				}
			foreach(MonoBehaviour b in Behaviours())
				if(b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy){
					b.started = true;
					Call(b, "Start", null);
				}
			// Each tick runs FixedUpdate once, then Update, LateUpdate and OnGUI once each; Unity
			// runs FixedUpdate zero or more times a frame by elapsed time and OnGUI once per GUI
			// event.
			foreach(string message in new[] { "FixedUpdate", "Update", "LateUpdate", "OnGUI" })
				foreach(MonoBehaviour b in Behaviours())
					if(b.started && b.enabled && b.gameObject.activeInHierarchy)
						Call(b, message, null);
			keysDown.Clear();
			objects.RemoveAll(o => {
				for(Transform t = o.transform; t != null; t = t.parent)
					if(destroyed.Contains(t.gameObject))
						return true;
				return false;
			});
			destroyed.Clear();
			if(levelToLoad != null)
				Load(levelToLoad);
		}

		// Calls the method on every script of the object that has it; false where none has.
		public static bool Send(GameObject o, string message, object arg = null) {
			bool found = false;
			foreach(MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
				found |= Call(b, message, arg);
			return found;
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Call(MonoBehaviour b, string message, object arg) {
			if(!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
				methods[(b.GetType(), message)] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null)
				return false;
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			return true;
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// Scripts on the copy wake at the next Tick here, whereas Unity calls Awake on an active
		/// clone before Instantiate returns.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = original.Clone(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		// Leaves the scene at the end of the tick.
		public static void Destroy(GameObject obj) {
			Engine.destroyed.Add(obj);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// Only the flag changes; Unity also calls OnEnable or OnDisable.
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public bool CompareTag(string tag) {
			return this.tag == tag;
		}

		public void SendMessage(string methodName, object value = null) {
			// Throws when no script has the method, where Unity's SendMessage by default logs an
			// error and goes on.
			if(!Engine.Send(this, methodName, value))
				throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// Any tag name is accepted here, while Unity throws for a tag not defined in its tag
			// manager.
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}

		// A copy with its components and children, in the scene.
		internal GameObject Clone(Transform parent) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.activeSelf = activeSelf;
			foreach(Component c in components.Where(c => !(c is Transform))){
				// A shallow copy: fields pointing at objects inside the original still point
				// there, while Unity's Instantiate redirects such references to the copy's own
				// objects.
				Component k = c.Copy();
				k.gameObject = copy;
				if(k is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(k);
			}
			copy.transform.parent = parent;
			parent?.children.Add(copy.transform);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach(Transform child in transform.children.ToList())
				child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag) {
			return gameObject.CompareTag(tag);
		}

		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
	}

	public class Transform : Component {
		public Transform parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position {
			// Parent scale is ignored here, unlike Unity, where a scaled parent scales its
			// children's offsets.
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Keeps the world position and rotation, as Unity does.
		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = pos;
			rotation = rot;
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			// The Camera's enabled flag is not checked, while Unity's Camera.main takes only an
			// enabled camera tagged MainCamera.
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	// A sphere around its object.
	public class Collider : Behaviour {
		public float radius = 0.5f;
	}

	public class MeshRenderer : Behaviour {
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(1, 1, 1, 1);
		public Rect pixelInset;
	}

	public class GUIText : Behaviour {
		public string text;
	}

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool mute;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
			// Only records the clip name: nothing plays, and position and volume are ignored,
			// where Unity plays the clip at that point.
			Engine.played.Add(clip.name);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			return Raycast(ray.origin, ray.direction, out hit, maxDistance);
		}

		// The nearest enabled collider of an active object that the ray meets.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach(GameObject o in Engine.objects){
				Collider c = o.GetComponent<Collider>();
				if(c == null || !c.enabled || !o.activeInHierarchy)
					continue;
				Vector3 m = origin - o.transform.position;
				float b = Vector3.Dot(m, d), disc = b * b - Vector3.Dot(m, m) + c.radius * c.radius;
				float t = -b - (float)Math.Sqrt(disc);
				if(disc >= 0 && t >= 0 && t <= maxDistance){
					maxDistance = t;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}

	public enum KeyCode { E, Tab, Escape, R, Mouse0 }

	public static class Input {
		public static bool GetKey(KeyCode key) {
			return Engine.keys.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return Engine.keysDown.Contains(key);
		}
	}

	public class GUIStyle {
	}

	public static class GUI {
		public static void Label(Rect position, string text, GUIStyle style = null) {
			Engine.drawn.Add(text);
		}

		public static void Box(Rect position, string text) {
			Engine.drawn.Add(text);
		}

		// While the mouse is pressed inside the rect, the value at the mouse's x.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			Vector3 m = Engine.mouse;
			if(Engine.mouseDown && m.x >= position.x && m.x <= position.x + position.width && m.y >= position.y && m.y <= position.y + position.height)
				value = leftValue + (m.x - position.x) / position.width * (rightValue - leftValue);
			Engine.drawn.Add("slider " + value.ToString("0.##"));
			return value;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 × 600, where Unity gives the current window size.
		/// </summary>
		public const int width = 800, height = 600;
	}

	public static class Time {
		/// <summary>
		/// Every frame is exactly 0.02 s, where Unity's deltaTime follows real frame time.
		/// </summary>
		public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// In memory only and lost when the process ends, unlike Unity, which saves PlayerPrefs to
		/// disk.
		/// </summary>
		static Dictionary<string, float> values = new Dictionary<string, float>();

		public static int GetInt(string key) {
			return (int)GetFloat(key);
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static float GetFloat(string key) {
			return values.TryGetValue(key, out float value) ? value : 0;
		}

		public static void SetFloat(string key, float value) {
			values[key] = value;
		}
	}

	public static class QualitySettings {
		public static int antiAliasing, vSyncCount;
	}

	public static class RenderSettings {
		public static float reflectionIntensity;
	}

	public static class DynamicGI {
		public static float indirectScale;
	}

	public static class Cursor {
		public static bool visible;
	}

	public static class Application {
		public static string loadedLevelName { get { return Engine.scene; } }

		// The scene changes at the end of the tick.
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}

		public static float value { get { return (float)random.NextDouble(); } }
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static int CeilToInt(float f) {
			return (int)Math.Ceiling(f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		// In degrees.
		public static float Angle(Vector3 from, Vector3 to) {
			float cos = Dot(from.normalized, to.normalized);
			return (float)(Math.Acos(Math.Clamp(cos, -1, 1)) * 180 / Math.PI);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		// Eases a part of the way and keeps the result a unit rotation.
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0, 1);
			if(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0)
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return n > 0 ? new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n) : q;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0, 0, 0, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public class HideInInspector : Attribute {
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}
}
