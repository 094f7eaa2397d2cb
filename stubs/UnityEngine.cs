// Stand-in for the Unity engine's core (namespace UnityEngine): objects, components and their calls
// in Unity's order, coroutines, simulated time, input fed by the host, an orthographic camera, box
// collider raycasts, in-memory PlayerPrefs and the console as the log. No renderer and no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name {
			get { return _name; }
			set { _name = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Destroy acts at once here and ignores the delay t. Unity destroys the object at the end
		/// of the current frame, or after t seconds.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f) {
			if (!obj) return;
			if (obj is GameObject go) Engine.DestroyGameObject(go);
			else if (obj is Component c) Engine.DestroyComponent(c);
			else obj.destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object {
			if (original is GameObject go) return Engine.Clone(go) as T;
			if (original is Component c) return Engine.Clone(c.gameObject).GetComponent(c.GetType()) as T;
			throw new ArgumentException("Cannot instantiate " + original);
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.keptOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (go.activeInHierarchy) found.AddRange(go.components.OfType<T>());
			}
			return found.ToArray();
		}
	}

	/// <summary>The host's side of the engine: runs frames and loads scenes.</summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>Runs one frame of dt seconds: Start, Update, coroutines, tweens, then a pending scene load.</summary>
		public static void Frame(float dt = 1f / 60f) {
			Time.Advance(dt);
			foreach (Behaviour b in Behaviours()) {
				if (b.live && !b.started) {
					b.started = true;
					b.Call("Start");
				}
			}
			foreach (Behaviour b in Behaviours()) {
				if (b.live && b.started) b.Call("Update");
			}
			foreach (Coroutine co in coroutines.ToArray()) co.Step();
			DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
			Input.EndFrame();
			SceneManagement.SceneManager.LoadPending();
		}

		/// <summary>Runs frames until the given simulated real time has passed.</summary>
		public static void Run(float seconds, float dt = 1f / 60f) {
			for (float t = 0; t < seconds; t += dt) Frame(dt);
		}

		static List<Behaviour> Behaviours() {
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in objects.ToArray()) {
				foreach (Component c in go.components.ToArray()) {
					if (c is Behaviour b) list.Add(b);
				}
			}
			return list;
		}

		internal static void Register(GameObject go) {
			objects.Add(go);
		}

		internal static void AddCoroutine(Coroutine co) {
			coroutines.Add(co);
		}

		internal static void StopCoroutines(MonoBehaviour owner) {
			coroutines.RemoveAll(co => co.owner == owner);
		}

		internal static void RemoveCoroutine(Coroutine co) {
			coroutines.Remove(co);
		}

		/// <summary>Awake and OnEnable for a newly active object tree, as Unity does on activation.</summary>
		internal static void Activate(GameObject go) {
			if (loading) return;
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour b && !c.destroyed && go.activeInHierarchy) b.Wake();
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) Activate(child.gameObject);
			}
		}

		internal static void Deactivate(GameObject go) {
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour b && b.live) b.Disable();
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			}
			coroutines.RemoveAll(co => co.owner.gameObject == go || !co.owner.gameObject.activeInHierarchy);
		}

		/// <summary>Ends a scene build: wakes every active object in creation order.</summary>
		internal static void FinishLoading() {
			loading = false;
			foreach (GameObject go in objects.ToArray()) {
				if (go.transform.parent == null && go.activeSelf) Activate(go);
			}
		}

		internal static void DestroyGameObject(GameObject go) {
			if (go.activeInHierarchy) Deactivate(go);
			DestroyTree(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		static void DestroyTree(GameObject go) {
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray()) {
				if (c is Behaviour b && b.awoken) b.Call("OnDestroy");
				c.destroyed = true;
			}
			coroutines.RemoveAll(co => co.owner.gameObject == go);
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void DestroyComponent(Component c) {
			if (c is Behaviour b) {
				if (b.live) b.Disable();
				if (b.awoken) b.Call("OnDestroy");
			}
			coroutines.RemoveAll(co => co.owner == c);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		/// <summary>Unloads every root object that was not kept with DontDestroyOnLoad.</summary>
		internal static void UnloadScene() {
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyGameObject(go);
			}
		}

		/// <summary>Deep copy of a GameObject tree; references inside the copy point at the copy.</summary>
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CloneTree(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			}
			loading = wasLoading;
			copy.name = original.name + "(Clone)";
			if (copy.activeSelf) Activate(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name, original.transform.GetType());
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.CopyFrom(original.transform);
			if (parent != null) copy.transform.SetParent(parent, false);
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				Component cc = copy.AddComponent(c.GetType());
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map) {
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != typeof(Engine).Assembly) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			if (value is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
			// Materials and meshes that the original refers to get fresh copies in this stub.
			// Unity's Instantiate leaves the copy sharing those assets with the original.
			if (value is Material m) return new Material(m);
			if (value is Mesh mesh) return new Mesh { name = mesh.name, uv = (Vector2[])mesh.uv.Clone() };
			if (value is Array a) {
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name = "GameObject", params Type[] componentTypes) {
			this.name = name;
			Type transformType = componentTypes.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
			Transform tr = (Transform)Activator.CreateInstance(transformType);
			tr.gameObject = this;
			components.Add(tr);
			Engine.Register(this);
			foreach (Type t in componentTypes) {
				if (t != transformType) AddComponent(t);
			}
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			if (activeSelf == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			bool now = activeInHierarchy;
			if (now && !was) Engine.Activate(this);
			else if (was && !now) Engine.Deactivate(this);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t) return t;
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy && !Engine.loading) b.Wake();
			return c;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component {
		bool _enabled = true;
		internal bool awoken, started, live;

		public bool enabled {
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Enable();
				else Disable();
			}
		}

		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			if (_enabled && !live && !destroyed && gameObject.activeInHierarchy) Enable();
		}

		void Enable() {
			live = true;
			Call("OnEnable");
		}

		internal void Disable() {
			live = false;
			Call("OnDisable");
		}

		internal void Call(string method) {
			for (Type t = GetType(); t != typeof(Behaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					try {
						m.Invoke(this, null);
					} catch (TargetInvocationException e) {
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return;
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine(this, routine);
			Engine.AddCoroutine(co);
			co.Step();
			return co;
		}

		public void StopAllCoroutines() {
			Engine.StopCoroutines(this);
		}
	}

	public sealed class Coroutine {
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float resumeAt;
		bool realtime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			stack.Push(routine);
		}

		internal void Step() {
			if ((realtime ? Time.realtimeSinceStartup : Time.time) < resumeAt) return;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) {
					stack.Pop();
					continue;
				}
				// Only WaitForSeconds and IEnumerator values are waited on. Any other yielded
				// value, a Coroutine included, resumes on the next frame in this stub, whereas
				// Unity waits for a yielded Coroutine to finish.
				if (top.Current is WaitForSeconds wait) {
					realtime = false;
					resumeAt = Time.time + wait.seconds;
				} else if (top.Current is IEnumerator nested) {
					stack.Push(nested);
					continue;
				}
				return;
			}
			Engine.RemoveCoroutine(this);
		}
	}

	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Transform : Component {
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		internal virtual void CopyFrom(Transform other) {
			localPosition = other.localPosition;
			localScale = other.localScale;
			localEulerAngles = other.localEulerAngles;
		}

		public Transform parent {
			get { return _parent; }
			set { SetParent(value); }
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		public Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		/// <summary>
		/// Rotation is ignored: the world position is the parent's position plus the scaled local
		/// position. Unity also turns the local position by the parents' rotations.
		/// </summary>
		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Divide(value - _parent.position, _parent.lossyScale); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true) {
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			_parent = newParent;
			if (_parent != null) _parent.children.Add(this);
			if (worldPositionStays) position = world;
			bool now = gameObject.activeInHierarchy;
			if (now && !was) Engine.Activate(gameObject);
			else if (was && !now) Engine.Deactivate(gameObject);
		}

		public void Rotate(Vector3 eulers) {
			localEulerAngles += eulers;
		}

		/// <summary>
		/// Only direct children are matched, by exact name, in this stub. Unity also accepts a
		/// slash-separated path and walks down the hierarchy with it.
		/// </summary>
		public Transform Find(string childName) {
			return children.FirstOrDefault(c => c.name == childName);
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		internal override void CopyFrom(Transform other) {
			base.CopyFrom(other);
			sizeDelta = ((RectTransform)other).sizeDelta;
		}

		/// <summary>
		/// This is simply the local x and y here. In Unity it is measured from the anchors, so the
		/// two agree only when the anchors sit at the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition {
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		/// <summary>
		/// The rect is always centred on the transform in this stub. Unity places it by the pivot,
		/// so it is centred only for a pivot of 0.5, 0.5.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
	}

	public sealed class Camera : Behaviour {
		public float orthographicSize = 6f;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					if (go.tag == "MainCamera" && go.activeInHierarchy) {
						Camera cam = go.GetComponent<Camera>();
						if (cam != null && cam.enabled) return cam;
					}
				}
				return null;
			}
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 origin = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f));
			return new Ray(origin, Vector3.forward);
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics {
		/// <summary>Nearest enabled box collider of an active object along the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (!(c is BoxCollider box) || !box.enabled) continue;
					Vector3 half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
					// The box center is added unscaled and rotation is ignored here. Unity
					// transforms the whole box, center included, by the object's scale and
					// rotation.
					Vector3 mid = go.transform.position + box.center;
					if (Slab(ray, mid - half, mid + half, out float dist) && dist < best) {
						best = dist;
						hitInfo = new RaycastHit { collider = box };
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Slab(Ray ray, Vector3 min, Vector3 max, out float dist) {
			float near = 0f, far = float.MaxValue;
			for (int i = 0; i < 3; i++) {
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1e-6f) {
					if (o < min[i] || o > max[i]) { dist = 0; return false; }
					continue;
				}
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			dist = near;
			return near <= far;
		}
	}

	public class Material : Object {
		public Color color = Color.white;
		public int renderQueue = 2000;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public Material(string name = "Material") {
			this.name = name;
		}

		/// <summary>
		/// Only name, color and render queue are copied, so texture offsets and scales start empty
		/// in the copy. Unity copies every property of the source material.
		/// </summary>
		public Material(Material source) {
			name = source.name;
			color = source.color;
			renderQueue = source.renderQueue;
		}

		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public Vector2 GetTextureOffset(string property) { return offsets.TryGetValue(property, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
		/// <summary>
		/// Always false in this stub. Unity reports whether the keyword is enabled on the material.
		/// </summary>
		public bool IsKeywordEnabled(string keyword) { return false; }
	}

	public class Renderer : Component {
		Material[] _materials = { new Material() };
		bool instanced;

		/// <summary>As in Unity, the first read gives this renderer a copy of its own.</summary>
		public Material material {
			get {
				if (!instanced) {
					instanced = true;
					_materials[0] = new Material(_materials[0]);
				}
				return _materials[0];
			}
			set {
				_materials[0] = value;
				instanced = false;
			}
		}

		public Material[] materials {
			// The array is returned as stored, with no material copied. In Unity, reading
			// materials gives this renderer its own copies of them.
			get { return _materials; }
			set { _materials = value; }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Mesh : Object {
		public Vector2[] uv = new Vector2[0];
		/// <summary>
		/// Counts UV entries here, whereas Unity counts the mesh's vertices.
		/// </summary>
		public int vertexCount { get { return uv.Length; } }
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();
	}

	public class ParticleSystem : Component {
		public float duration = 1f;
	}

	public static class DynamicGI {
		/// <summary>No renderer here, so there is no lighting to update.</summary>
		public static void UpdateEnvironment() {
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		/// <summary>Reads Resources/NAME.txt beside the program.</summary>
		public static T Load<T>(string path) where T : Object {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
			return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height = 8f) {
		}
	}

	public static class Debug {
		public static void Log(object message, Object context = null) { Console.WriteLine(message); }
		public static void LogWarning(object message, Object context = null) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message, Object context = null) { Console.WriteLine("Error: " + message); }
	}

	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float dt) {
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			realtimeSinceStartup += dt;
		}
	}

	public enum KeyCode { B, L, N, R, Escape, Menu, LeftShift }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Touches and keys as the host feeds them for the next frame.</summary>
	public static class Input {
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static bool mouseDown, mouseHeld, mouseUp;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// The button index is ignored, so every index reads the one simulated button. Unity tells
		/// buttons 0, 1 and 2 apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		/// <summary>Sets the one finger's position and phase for the next frame.</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase) {
			touches.Clear();
			touches.Add(new Touch { position = position, phase = phase });
		}

		/// <summary>Moves the mouse and holds or lets go of its one button for the next frame.</summary>
		public static void SetMouse(Vector3 position, bool pressed) {
			mousePosition = position;
			mouseDown = pressed && !mouseHeld;
			mouseUp = !pressed && mouseHeld;
			mouseHeld = pressed;
		}

		public static void PressKey(KeyCode key) {
			down.Add(key);
			held.Add(key);
		}

		public static void ReleaseKey(KeyCode key) {
			held.Remove(key);
			up.Add(key);
		}

		internal static void EndFrame() {
			// A touch keeps the phase the host gave it until that phase is Ended, so a Began touch
			// reads as Began on every frame. Unity reports Began on the first frame only.
			if (touches.Count > 0 && touches[0].phase == TouchPhase.Ended) touches.Clear();
			mouseDown = mouseUp = false;
			down.Clear();
			up.Clear();
		}
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>Kept in memory only, so there is nothing to write.</summary>
		public static void Save() {
		}
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, OSXPlayer }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public enum DeviceOrientation { Unknown }

	public static class Application {
		/// <summary>
		/// Always LinuxPlayer here, whatever the host runs on. Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Settable so that the host or a test can take the network away.</summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 1200 screen in this stub. Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 1200; } }
		public static int sleepTimeout;
	}

	public static class SystemInfo {
		public static string deviceModel { get { return "Console host"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public static class QualitySettings {
		static int level = 2;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		/// <summary>
		/// From NextDouble, so 0 is included and 1 is excluded. Unity's Random.value can also
		/// return 1.
		/// </summary>
		public static float value { get { return (float)random.NextDouble(); } }
	}

	public struct Keyframe {
		public float time;
		public float value;

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve {
		readonly Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		/// <summary>Linear between keys, flat beyond the ends.</summary>
		public float Evaluate(float time) {
			// Unity interpolates between keys along their tangents instead. The time-and-value
			// Keyframe constructor gives flat tangents, so Unity's curve eases into each key
			// rather than running straight.
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
}
