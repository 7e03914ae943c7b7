// Stand-in for the Unity engine's components and services: transform, 2D touch, camera, animation, audio, scenes, input, time and saved keys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		Transform parentTf;
		internal readonly List<Transform> children = new List<Transform>();

		// setting it keeps the world position
		public Transform parent {
			get { return parentTf; }
			set {
				Vector3 world = position;
				if(parentTf) parentTf.children.Remove(this);
				parentTf = value;
				if(value) value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			get { return parentTf ? parentTf.position + localPosition : localPosition; }
			set { localPosition = parentTf ? value - parentTf.position : value; }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path) {
			Transform tf = this;
			foreach(string part in path.Split('/')) {
				tf = tf.children.FirstOrDefault(c => c.name == part);
				if(tf == null) return null;
			}
			return tf;
		}

		public Transform FindChild(string name) { return Find(name); }

		// in its own axes: a body turned about y (a monster facing left) moves the other way
		public void Translate(Vector3 translation) {
			float turn = Mathf.Cos(localEulerAngles.y * Mathf.PI / 180f);
			position += new Vector3(translation.x * turn, translation.y, translation.z * turn);
		}
	}

	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2(1f, 1f);
	}

	public static class Physics2D {
		// the active collider whose box, centred on its transform, holds the point
		public static Collider2D OverlapPoint(Vector2 point) {
			return Engine.Live<Collider2D>().LastOrDefault(c => c.enabled
				&& Mathf.Abs(point.x - c.transform.position.x) <= c.size.x / 2f
				&& Mathf.Abs(point.y - c.transform.position.y) <= c.size.y / 2f);
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(); } }
		// screen and world share units here
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	// plays the clip of a trigger's name once; its events are sent to the object at their times
	public class Animator : Behaviour {
		public AnimationClip[] clips = new AnimationClip[0];
		AnimationClip playing;
		float clipTime;
		int nextEvent;

		public void SetTrigger(string name) {
			playing = clips.FirstOrDefault(c => c.name == name);
			clipTime = 0f;
			nextEvent = 0;
		}

		// a hidden object's animator starts over when shown again
		void OnDisable() { playing = null; }

		internal void Tick(float dt) {
			AnimationClip clip = playing;
			if(clip == null) return;
			clipTime += dt;
			while(playing == clip && nextEvent < clip.events.Length && clip.events[nextEvent].time <= clipTime) {
				gameObject.SendMessage(clip.events[nextEvent++].functionName, SendMessageOptions.DontRequireReceiver);
			}
			if(playing == clip && clipTime >= clip.length) playing = null;
		}
	}

	public class AudioClip : Object { }

	// each sound is printed with its clip's name and volume, as a speaker would play it
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Engine.Log("sound: " + clip.name + " at " + volume.ToString("0.##") + (loop ? ", looping" : ""));
		}

		public void Stop() {
			if(isPlaying) Engine.Log("sound stops: " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) {
			Engine.Log("sound: " + clip.name + " at " + volumeScale.ToString("0.##"));
		}
	}

	public static class Resources {
		static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

		// the art is missing: a blank placeholder object stands for it
		public static Object Load(string path) {
			GameObject go;
			if(!assets.TryGetValue(path, out go)) assets[path] = go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false);
			return go;
		}

		public static void UnloadUnusedAssets() { }
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		public static bool genuine { get { return true; } }

		public static SystemLanguage systemLanguage {
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ko") ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		// at the end of the frame
		public static void LoadLevel(string name) { Engine.pendingScene = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }

		public static void OpenURL(string url) { Engine.Log("open URL: " + url); }
		public static void Quit() { Engine.Log("the game quits"); Engine.quit = true; }
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class Input {
		public static Vector3 mousePosition;
		internal static bool mouseDown;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void Clear() {
			mouseDown = false;
			keys.Clear();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	// keeps its keys in memory
	public static class PlayerPrefs {
		internal static readonly Dictionary<string, string> keys = new Dictionary<string, string>();
		public static void SetString(string key, string value) { keys[key] = value; }
		public static string GetString(string key) { string v; return keys.TryGetValue(key, out v) ? v : ""; }
		public static bool HasKey(string key) { return keys.ContainsKey(key); }
		public static void DeleteKey(string key) { keys.Remove(key); }
		public static void DeleteAll() { keys.Clear(); }
	}

	public enum KeyCode { Escape }
	public enum SystemLanguage { English, Korean }
	public enum TextAnchor { UpperCenter }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
