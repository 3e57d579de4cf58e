/*
 * The host's side of the engine stand-in: what Unity's player loop would do. The example and the
 * tests use it to register and load scenes, make prefabs, set input and run frames; the rest of
 * the stand-in calls into it for lifecycle messages, cloning and destruction.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {

	public static class Host {
		internal static List<GameObject> gameObjects = new List<GameObject>();
		internal static List<Behaviour> behaviours = new List<Behaviour>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static string pendingScene;
		static int building;
		static float fixedTime;

		internal class Invocation { public MonoBehaviour target; public string method; public float at; }

		/* Where PlayerPrefs lives between runs; null keeps it in memory only. */
		public static string prefsPath = "game.prefs";
		public static SystemLanguage systemLanguage = Application.MachineLanguage();
		public static bool quit;
		/* What Debug printed, in order; echo also writes it to the console. */
		public static List<string> log = new List<string>();
		public static bool echo = true;

		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();
		/* The mouse, or each touch while there are any, is over UI. */
		public static bool pointerOverUI;
		internal static bool mouseHeld, mouseDown, mouseUp;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		internal static void Print(string line) {
			log.Add(line);
			if(echo) Console.WriteLine(line);
		}

		/* A fresh, quiet host with no objects, scenes, prefs file or time behind it, as each test needs. */
		public static void Reset() {
			foreach(GameObject go in gameObjects.ToArray()) DestroyNow(go);
			gameObjects.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear();
			sceneNames.Clear(); builders.Clear(); touches.Clear(); keysDown.Clear(); log.Clear();
			pendingScene = null; building = 0; fixedTime = 0;
			Time.time = Time.unscaledTime = Time.deltaTime = Time.unscaledDeltaTime = 0;
			Time.frameCount = 0; Time.timeScale = 1;
			Application.loadedLevelName = ""; Application.loadedLevel = -1;
			mouseHeld = mouseDown = mouseUp = quit = pointerOverUI = echo = false;
			mousePosition = Vector3.zero;
			systemLanguage = Application.MachineLanguage();
			Random.source = new System.Random(1);
			prefsPath = null;
			PlayerPrefs.Forget();
		}

		// Scenes

		/* Registers a scene; its build index is the order of registration. */
		public static void AddScene(string name, Action build) {
			if(!builders.ContainsKey(name)) sceneNames.Add(name);
			builders[name] = build;
		}

		/* Loads a scene now, as the player does at start: every object not kept is destroyed, then
		   the scene's builder runs, and its objects wake once all of them are wired. */
		public static void Load(string name, Action build = null) {
			if(build != null) AddScene(name, build);
			foreach(GameObject go in gameObjects.ToArray())
				if(go.inScene && go.transformField.parentField == null && !go.keptOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneNames.IndexOf(name);
			Action builder;
			if(builders.TryGetValue(name, out builder) && builder != null) Build(builder);
		}

		/* Runs build with waking held back, as a scene or prefab is wired before it wakes. */
		static void Build(Action build) {
			building++;
			try { build(); }
			finally { building--; }
			foreach(GameObject go in gameObjects.ToArray())
				if(!go.destroyed && go.transformField.parentField == null) Refresh(go);
		}

		/* A GameObject kept out of the scene: not updated nor found, copied live by Instantiate. */
		public static GameObject Prefab(string name, params Type[] components) {
			GameObject go = new GameObject(name);
			go.prefab = true;
			foreach(Type t in components) go.AddComponent(t);
			return go;
		}

		/* A scene object with the given components under an optional parent. */
		public static GameObject Make(string name, GameObject parent, params Type[] components) {
			GameObject go = new GameObject(name);
			if(parent != null) go.transform.SetParent(parent.transform, false);
			foreach(Type t in components) go.AddComponent(t);
			return go;
		}

		// Input: down and up last one frame.

		public static void MouseDown() { mouseHeld = mouseDown = true; }
		public static void MouseUp() { mouseHeld = false; mouseUp = true; }
		public static void KeyDown(KeyCode key) { keysDown.Add(key); }
		/* Puts the mouse on the screen point that the main camera shows at world point p. */
		public static void PointAt(Vector2 p) {
			Vector3 v = Camera.main.WorldToViewportPoint(p);
			mousePosition = new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
		}

		// Frames

		public static void Run(float seconds, float dt = 0.02f) {
			for(int i = (int)Math.Round(seconds / dt); i > 0 && !quit; i--) Frame(dt);
		}

		public static void Frame(float dt = 0.02f) {
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			float scaled = dt * Time.timeScale;
			fixedTime += scaled;
			while(fixedTime >= Time.fixedDeltaTime - 1e-5f) {
				fixedTime -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				StartPending();
				Broadcast("FixedUpdate");
				foreach(GameObject go in GameObject.Live()) {
					Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
					if(rb != null) rb.Step(Time.fixedDeltaTime);
				}
			}
			Time.deltaTime = scaled;
			Time.time += scaled;
			StartPending();
			Broadcast("Update");
			foreach(Invocation inv in invokes.ToArray())
				if(inv.at <= Time.time) {
					invokes.Remove(inv);
					if(inv.target) Call(inv.target, inv.method, null);
				}
			foreach(Coroutine c in coroutines.ToArray()) {
				GameObject go = c.owner.gameObjectField;
				if(!c.owner || !go.activeInHierarchy) c.done = true;
				else c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			Broadcast("LateUpdate");
			EndOfFrame();
		}

		static void EndOfFrame() {
			while(destroyQueue.Count > 0) {
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach(Object o in queue) {
					if(o is GameObject go) DestroyNow(go);
					else if(o is Component c) DestroyNow(c);
				}
			}
			behaviours.RemoveAll(b => b.destroyed);
			gameObjects.RemoveAll(g => g.destroyed);
			if(pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
			mouseDown = mouseUp = false;
			keysDown.Clear();
		}

		static void StartPending() {
			foreach(Behaviour b in behaviours.ToArray())
				if(b.live && !b.started) { b.started = true; Call(b, "Start", null); }
		}

		static void Broadcast(string message) {
			foreach(Behaviour b in behaviours.ToArray())
				if(b.live && b.started) Call(b, message, null);
		}

		// Lifecycle

		/* Sends Awake, OnEnable and OnDisable through go and its children as their state changed. */
		internal static void Refresh(GameObject go) {
			if(building > 0 || go == null || go.destroyed) return;
			bool active = go.inScene && go.activeInHierarchy;
			foreach(Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if(b == null || b.destroyed) continue;
				if(active && !b.awoken) { b.awoken = true; Call(b, "Awake", null); }
				bool live = active && b.enabledField;
				if(live && !b.live) { b.live = true; Call(b, "OnEnable", null); }
				else if(!live && b.live) { b.live = false; Call(b, "OnDisable", null); }
			}
			foreach(Transform child in go.transformField.children.ToArray()) Refresh(child.gameObjectField);
		}

		static void DestroyNow(GameObject go) {
			if(go.destroyed) return;
			Transform t = go.transformField;
			if(t.parentField != null) t.parentField.children.Remove(t);
			t.parentField = null;
			go.activeField = false;
			Refresh(go);
			MarkDestroyed(go);
		}
		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach(Component c in go.components) c.destroyed = true;
			foreach(Transform child in go.transformField.children) MarkDestroyed(child.gameObjectField);
		}
		static void DestroyNow(Component c) {
			if(c.destroyed) return;
			if(c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable", null); }
			c.destroyed = true;
			c.gameObjectField.components.Remove(c);
		}

		static Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		/* Calls a script's message by name, public or not, as Unity does; what it throws is logged. */
		internal static void Call(Component target, string name, object value) {
			Type type = target.GetType();
			Dictionary<string, MethodInfo[]> byName;
			if(!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if(!byName.TryGetValue(name, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for(Type t = type; t != null && t != typeof(Component); t = t.BaseType)
					foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if(m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
				byName[name] = found = list.ToArray();
			}
			if(found.Length == 0) return;
			MethodInfo method = Array.Find(found, m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? found[0];
			ParameterInfo[] ps = method.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
			try { method.Invoke(target, args); }
			catch(TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		static object Convert(object value, Type type) {
			if(value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if(type.IsInstanceOfType(value)) return value;
			if(type.IsEnum) return Enum.ToObject(type, value);
			return System.Convert.ChangeType(value, type);
		}

		internal static Component Create(Type type) {
			try { return (Component)Activator.CreateInstance(type, true); }
			catch(MissingMethodException) { return (Component)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type); }
		}

		// Instantiate

		/* Copies a hierarchy as Unity does: fresh components, their serialized fields copied, and
		   references into the original pointed at the copy. */
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			building++;
			GameObject copy;
			try {
				copy = CloneTree(src, map);
				foreach(KeyValuePair<Object, Object> pair in map)
					if(pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				copy.name = src.name + "(Clone)";
				Transform t = copy.transformField;
				t.localPosition = position ?? src.transform.position;
				t.localRotation = position.HasValue ? rotation : src.transform.rotation;
			}
			finally { building--; }
			Refresh(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.activeField = src.activeField;
			foreach(Component c in src.components) {
				if(c.destroyed) continue;
				Component n = c is Transform && c.GetType() == typeof(Transform) ? go.transformField : Create(c.GetType());
				if(n != go.transformField) go.Attach(n);
				map[c] = n;
			}
			foreach(Transform child in src.transformField.children) {
				GameObject cc = CloneTree(child.gameObjectField, map);
				cc.transformField.parentField = go.transformField;
				go.transformField.children.Add(cc.transformField);
			}
			return go;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
			for(Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
					if(!engine && !f.IsPublic) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			if(v == null) return null;
			if(v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if(v is Array a) {
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for(int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
				return n;
			}
			if(v is System.Collections.IList list && v.GetType().IsGenericType) {
				System.Collections.IList n = (System.Collections.IList)Activator.CreateInstance(v.GetType());
				foreach(object e in list) n.Add(Remap(e, map));
				return n;
			}
			if(v is Delegate d && d.Target is Object target && map.ContainsKey(target))
				return Delegate.CreateDelegate(d.GetType(), map[target], d.Method);
			if(v is UnityEventBase) {
				object n = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object> {
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}
	}
}
