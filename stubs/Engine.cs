// Stand-in for the Unity engine's runtime: objects, components, the life of a script, coroutines, Invoke, scenes and the frame loop.
// Engine is not Unity's: it is the hook the start program uses to register scenes, feed input and advance frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Drives a single list of game objects frame by frame. Step starts scripts that have not
	/// started yet, calls Update, fires due Invokes, advances coroutines, ticks animators and
	/// tweens, then runs end-of-frame coroutines, clears input, drops destroyed objects and loads
	/// any pending scene. Script messages are found by name through reflection and cached per type.
	/// Reset clears all of this shared static state between runs.
	/// </summary>
	public static class Engine {
		public static TextWriter Out = Console.Out;
		public static event Action OnReset;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Coroutine> invokes = new List<Coroutine>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingScene;
		internal static bool loading;
		public static bool quit;	// the game called Application.Quit

		public static void Log(string line) { Out.WriteLine(line); }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		// clears objects, scenes, keys, time and input, so that each run starts afresh
		public static void Reset(int seed = 0) {
			if(OnReset != null) OnReset();
			foreach(GameObject go in objects) {
				go.destroyed = true;
				foreach(Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear();
			LeanTween.tweens.Clear();
			PlayerPrefs.keys.Clear();
			Time.time = 0f; Time.deltaTime = 0f; Time.timeScale = 1f; Time.frameCount = 0;
			Input.Clear();
			Random.rng = new System.Random(seed);
			pendingScene = null;
			quit = false;
			Application.loadedLevel = 0;
			Application.loadedLevelName = "";
		}

		public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		internal static string SceneName(int index) { return index < scenes.Count ? scenes[index].Key : index.ToString(); }

		// builds objects with their fields wired, then wakes them as a loaded scene
		public static void Load(Action build) {
			int first = objects.Count;
			bool outer = loading;
			loading = true;
			try { build(); } finally { loading = outer; }
			if(outer) return;
			for(int i = first; i < objects.Count; i++) {
				foreach(Component c in objects[i].components.ToArray()) Wake(c);
			}
		}

		public static void Click(Vector3 pos) { Input.mousePosition = pos; Input.mouseDown = true; }

		public static void Press(KeyCode key) { Input.keys.Add(key); }

		// one frame of dt seconds
		public static void Step(float dt) {
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach(MonoBehaviour mb in Live<MonoBehaviour>()) {
				if(mb.started || !mb.live) continue;
				mb.started = true;
				IEnumerator e = Call(mb, "Start", null, false) as IEnumerator;
				if(e != null) mb.StartCoroutine(e);
			}
			foreach(MonoBehaviour mb in Live<MonoBehaviour>()) {
				if(mb.started && mb.live) Call(mb, "Update", null, false);
			}
			foreach(Coroutine inv in invokes.ToArray()) {
				if(Time.time < inv.until || !invokes.Remove(inv)) continue;
				if(!inv.owner.destroyed) Call(inv.owner, inv.name, null, false);
			}
			RunCoroutines(false);
			foreach(Animator a in Live<Animator>()) a.Tick(Time.deltaTime);
			LeanTween.Tick(Time.deltaTime);
			RunCoroutines(true);
			Input.Clear();
			objects.RemoveAll(o => o.destroyed);
			if(pendingScene != null) LoadScene();
		}

		static void RunCoroutines(bool endOfFrame) {
			foreach(Coroutine co in coroutines.ToArray()) {
				if(!co.done && co.Ready(endOfFrame)) co.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void LoadScene() {
			string name = pendingScene;
			pendingScene = null;
			foreach(GameObject go in objects.ToArray()) {
				if(!go.keep && (object)go.transform.parent == null) Object.Destroy(go);
			}
			objects.RemoveAll(o => o.destroyed);
			int index = scenes.FindIndex(s => s.Key == name);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			if(index < 0) {
				Log("scene " + name + " is not registered: an empty scene is loaded");
				return;
			}
			Log("scene loaded: " + name);
			Load(scenes[index].Value);
			foreach(MonoBehaviour mb in Live<MonoBehaviour>()) Call(mb, "OnLevelWasLoaded", index, true);
		}

		internal static IEnumerable<T> Live<T>() where T : Component {
			return objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>().ToArray());
		}

		// Awake the first time, then OnEnable, as Unity does for an active object
		internal static void Wake(Component c) {
			if(c.destroyed || !c.gameObject.activeInHierarchy) return;
			if(!c.awake) {
				c.awake = true;
				Call(c, "Awake", null, false);
			}
			Behaviour b = c as Behaviour;
			if(b == null || b.live || !b.enabled || !c.gameObject.activeInHierarchy) return;
			b.live = true;
			Call(c, "OnEnable", null, false);
		}

		internal static void Sleep(Component c) {
			Behaviour b = c as Behaviour;
			if(b == null || !b.live) return;
			b.live = false;
			Call(c, "OnDisable", null, false);
			if(c is MonoBehaviour) coroutines.ForEach(co => { if(co.owner == c) co.done = true; });
		}

		internal static MethodInfo Find(Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if(methods.TryGetValue(key, out m)) return m;
			for(Type t = type; t != null && m == null; t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			return methods[key] = m;
		}

		// calls a method by name, as Unity calls messages: private ones and those of base classes too
		internal static object Call(object target, string name, object arg, bool hasArg) {
			MethodInfo m = Find(target.GetType(), name);
			if(m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if(ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				args[0] = hasArg && arg != null && !pt.IsInstanceOfType(arg) ? Convert.ChangeType(arg, pt) : arg;
				if(args[0] == null && pt.IsValueType) args[0] = Activator.CreateInstance(pt);
			}
			// An exception thrown by a script leaves Step at once, keeping its original stack,
			// unlike Unity, which logs it and goes on with the other scripts and the rest of the
			// frame.
			try {
				return m.Invoke(target, args);
			} catch(TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}

	public class Object {
		string objName;
		internal bool destroyed;

		// a component bears its object's name
		public string name {
			get { Component c = this as Component; return c != null ? c.gameObject.name : objName; }
			// Setting a component's name changes nothing it reports here, unlike Unity, where it
			// renames the GameObject.
			set { objName = value; }
		}

		static bool Null(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Null(o); }
		public static bool operator ==(Object a, Object b) { return Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		// copies an object with its children and components; public fields that point inside the copy are pointed at the copy
		public static Object Instantiate(Object original) {
			Component comp = original as Component;
			GameObject src = comp ? comp.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Engine.Load(() => {
				copy = Clone(src, null, map);
				copy.name = src.name + "(Clone)";
				foreach(KeyValuePair<Object, Object> pair in map.ToArray()) {
					if(pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				}
			});
			return comp ? map[comp] : copy;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.active = src.active;
			map[src] = go;
			map[src.transform] = go.transform;
			if(parent) go.transform.parent = parent;
			foreach(Component c in src.components) {
				if(!(c is Transform)) map[c] = go.AddComponent(c.GetType());
			}
			foreach(Transform child in src.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for(Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				// Only public fields of these kinds are copied, so lists, dictionaries and other
				// class instances keep whatever the new component's constructor gave them, unlike
				// Unity, which also copies serialized lists and private fields marked for
				// serialization.
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(from);
					Array arr = v as Array;
					if(arr != null) {
						arr = (Array)arr.Clone();
						for(int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
						f.SetValue(to, arr);
					} else if(v == null || v is Object || v is string || f.FieldType.IsValueType) {
						f.SetValue(to, Remap(v, map));
					}
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			return o != null && map.ContainsKey(o) ? map[o] : v;
		}

		public static T FindObjectOfType<T>() where T : Object {
			return Engine.Live<Component>().OfType<T>().FirstOrDefault();
		}

		public static void DontDestroyOnLoad(Object target) {
			Component c = target as Component;
			(c ? c.gameObject : (GameObject)target).keep = true;
		}

		/// <summary>
		/// Destroy takes effect at once here: the object tests as null and OnDisable runs
		/// immediately, and OnDestroy is never called, unlike Unity, which defers destruction to
		/// the end of the frame and then calls OnDestroy.
		/// </summary>
		public static void Destroy(Object o) {
			if(o.destroyed) return;
			GameObject go = o as GameObject;
			if((object)go == null) {
				Component c = (Component)o;
				Engine.Sleep(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach(Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
			foreach(Component c in go.components) {
				Engine.Sleep(c);
				c.destroyed = true;
			}
			go.destroyed = true;
			if(go.transform.parent) go.transform.parent.children.Remove(go.transform);
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if(inScene) Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if(active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if(Engine.loading || was == activeInHierarchy) return;
			foreach(Component c in Tree()) {
				if(value) Engine.Wake(c); else Engine.Sleep(c);
			}
		}

		// the components of this object and of its children that follow its activity
		IEnumerable<Component> Tree() {
			foreach(Component c in components.ToArray()) yield return c;
			foreach(Transform child in transform.children.ToArray()) {
				if(!child.gameObject.active) continue;
				foreach(Component c in child.gameObject.Tree()) yield return c;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if(!Engine.loading) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) {
			if(!includeInactive && !activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if(found != null) return found;
			foreach(Transform child in transform.children) {
				found = child.gameObject.GetComponentInChildren<T>(includeInactive);
				if(found != null) return found;
			}
			return default(T);
		}

		public void SendMessage(string name) { SendMessage(name, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string name, object value) { SendMessage(name, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string name, SendMessageOptions options) { SendMessage(name, null, options); }

		// calls the method on each component that has it; an inactive object gets no message, as in Unity
		public void SendMessage(string name, object value, SendMessageOptions options) {
			if(!activeInHierarchy) return;
			bool received = false;
			foreach(Component c in components.ToArray()) {
				if(Engine.Find(c.GetType(), name) == null) continue;
				received = true;
				Engine.Call(c, name, value, value != null);
			}
			if(!received && options == SendMessageOptions.RequireReceiver) {
				throw new MissingMethodException("SendMessage " + name + " has no receiver on " + this.name);
			}
		}
	}

	public class Component : Object {
		internal bool awake;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string name) { gameObject.SendMessage(name); }
		public void SendMessage(string name, object value) { gameObject.SendMessage(name, value); }
		public void SendMessage(string name, SendMessageOptions options) { gameObject.SendMessage(name, options); }
		public void SendMessage(string name, object value, SendMessageOptions options) { gameObject.SendMessage(name, value, options); }
	}

	public class Behaviour : Component {
		internal bool live;
		/// <summary>
		/// Changing enabled after a script has woken neither calls OnEnable or OnDisable nor stops
		/// its Update here, because Step checks only live; Unity does both.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return Start((IEnumerator)Engine.Call(this, methodName, null, false), methodName); }
		public Coroutine StartCoroutine(string methodName, object value) { return Start((IEnumerator)Engine.Call(this, methodName, value, true), methodName); }

		Coroutine Start(IEnumerator routine, string name) {
			Coroutine co = new Coroutine { owner = this, routine = routine, name = name };
			Engine.coroutines.Add(co);
			co.Advance();
			return co;
		}

		public void StopCoroutine(string methodName) {
			Engine.coroutines.ForEach(co => { if(co.owner == this && co.name == methodName) co.done = true; });
		}

		public void StopAllCoroutines() {
			Engine.coroutines.ForEach(co => { if(co.owner == this) co.done = true; });
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Coroutine { owner = this, name = methodName, until = Time.time + time });
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	// a running coroutine, or an Invoke waiting for its time
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool done, endOfFrame;
		internal float until;
		internal int frame;

		// WaitForEndOfFrame at the frame's end; WaitForSeconds once its time is up; null at the next frame
		internal bool Ready(bool atEnd) {
			return atEnd ? endOfFrame : !endOfFrame && Time.time >= until && (until > 0f || frame < Time.frameCount);
		}

		internal void Advance() {
			if(done || routine == null || !routine.MoveNext()) {
				done = true;
				return;
			}
			// A yielded Coroutine, or any value other than these two waits, is treated like null
			// and resumes the next frame, unlike Unity, which waits for a yielded coroutine to
			// finish.
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			until = wait != null ? Time.time + wait.seconds : 0f;
			endOfFrame = routine.Current is WaitForEndOfFrame;
			frame = Time.frameCount;
		}
	}
}
