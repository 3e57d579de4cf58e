/*
 * Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
 * MonoBehaviour, with coroutines and Invoke. Lifecycle messages are run by Host.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		[NonSerialized] internal bool destroyed;
		internal string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}
		public static bool operator ==(Object a, Object b) {
			bool aAlive = a, bAlive = b;
			if(!aAlive || !bAlive) return aAlive == bAlive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? !this : o is Object ob && this == ob; }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name; }

		internal void Check() {
			if(destroyed) throw new MissingReferenceException("The object of type " + GetType().Name + " has been destroyed.");
		}

		public static void Destroy(Object obj) { if(obj) Host.destroyQueue.Add(obj); }
		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if(go) go.transform.root.gameObject.keptOnLoad = true;
		}
		public static Object Instantiate(Object original) {
			return Host.Clone(original, null, Quaternion.identity);
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Host.Clone(original, position, rotation);
		}
	}

	public class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) { }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal Transform transformField;
		internal bool activeField = true;
		internal bool prefab;
		[NonSerialized] internal bool keptOnLoad;
		public string tag = "Untagged";

		public GameObject(string name, params Type[] types) {
			this.name = name;
			Host.gameObjects.Add(this);
			AddComponent(typeof(Transform));
			foreach(Type t in types) AddComponent(t);
		}

		public Transform transform { get { Check(); return transformField; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeField; } }
		public bool activeInHierarchy {
			get { return activeField && (transformField.parentField == null || transformField.parentField.gameObject.activeInHierarchy); }
		}
		internal bool inScene { get { return !destroyed && !transformField.root.gameObject.prefab; } }

		public void SetActive(bool value) {
			if(activeField == value) return;
			activeField = value;
			Host.Refresh(this);
		}

		public Component AddComponent(Type type) {
			Check();
			// RequireComponent attributes on the type are not read here, so required components
			// are not added alongside it as Unity adds them.
			Component c = Host.Create(type);
			Attach(c);
			Host.Refresh(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void Attach(Component c) {
			c.gameObjectField = this;
			if(c is Transform t) {
				if(transformField != null) {
					t.CopyPlacement(transformField);
					components.Remove(transformField);
					transformField.destroyed = true;
				}
				transformField = t;
				components.Insert(0, t);
			}
			else components.Add(c);
			if(c is Behaviour b) Host.behaviours.Add(b);
		}

		public Component GetComponent(Type type) {
			Check();
			foreach(Component c in components)
				if(!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInParent<T>() {
			// Inactive parents are searched too in this stub, unlike Unity, whose
			// GetComponentInParent by default skips components on inactive GameObjects.
			for(Transform t = transform; t != null; t = t.parentField) {
				object c = t.gameObject.GetComponent(typeof(T));
				if(c != null) return (T)c;
			}
			return default(T);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			// When no script has the method, nothing happens here, unlike Unity, whose SendMessage
			// by default logs an error for a message with no receiver.
			foreach(Component c in components.ToArray())
				if(c is MonoBehaviour && !c.destroyed) Host.Call(c, methodName, value);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		internal static IEnumerable<GameObject> Live() {
			foreach(GameObject go in Host.gameObjects.ToArray())
				if(go.inScene && go.activeInHierarchy) yield return go;
		}
		public static GameObject Find(string name) {
			foreach(GameObject go in Live()) if(go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException for it.
			foreach(GameObject go in Live()) if(go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach(GameObject go in Live()) if(go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object {
		[NonSerialized] internal GameObject gameObjectField;

		public GameObject gameObject { get { Check(); return gameObjectField; } }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
	}

	public class Behaviour : Component {
		internal bool enabledField = true;
		[NonSerialized] internal bool awoken, started, live;

		public bool enabled {
			get { return enabledField; }
			set { if(enabledField == value) return; enabledField = value; Host.Refresh(gameObjectField); }
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) {
			// The routine starts even when this GameObject is inactive, unlike Unity, which
			// refuses to start a coroutine there and logs an error.
			Coroutine c = new Coroutine(this, routine);
			Host.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines() {
			foreach(Coroutine c in Host.coroutines) if(c.owner == this) c.done = true;
		}

		public void Invoke(string methodName, float time) {
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, at = Time.time + time });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/* A running coroutine: Host steps it once a frame, after Update, until its routine ends. */
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal bool done;
		Stack<IEnumerator> routines = new Stack<IEnumerator>();
		float resumeAt;
		Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			routines.Push(routine);
		}

		internal void Step() {
			if(done || Time.time < resumeAt || (waitingFor != null && !waitingFor.done)) return;
			waitingFor = null;
			while(routines.Count > 0) {
				IEnumerator top = routines.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch(Exception e) { Debug.LogException(e); done = true; return; }
				if(!more) { routines.Pop(); continue; }
				object y = top.Current;
				if(y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				else if(y is Coroutine c) { waitingFor = c; if(c.done) continue; }
				else if(y is IEnumerator nested) { routines.Push(nested); continue; }
				return;
			}
			done = true;
		}
	}
}
