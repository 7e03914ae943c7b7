// The start: plays the game's scenes as Unity would load them, and feeds it taps and keys, read one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Game {
	public const float Frame = 1f / 30f;
	readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();

	public static int Main(string[] args) {
		Game game = new Game();
		game.Boot();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while(!Engine.quit && (line = input.ReadLine()) != null) game.Run(line);
		return 0;
	}

	// the objects that live through every scene, the scenes, then the lobby
	public void Boot() {
		Engine.Reset();
		Scenes.Register();
		Engine.Load(Scenes.Persistent);
		Application.LoadLevel("lobby");
		Step(2);
		PrintChanges();
	}

	public void Run(string line) {
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if(w.Length == 0 || w[0].StartsWith("#")) return;
		switch(w[0]) {
		case "tap": Tap(Find(w[1]), w[2], w.Skip(3).ToArray()); Step(1); break;
		case "click": Engine.Click(Find(w[1]).transform.position); Step(1); break;
		case "key": Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Step(1); break;
		case "wait": Step(Mathf.RoundToInt(float.Parse(w[1], CultureInfo.InvariantCulture) / Frame)); break;
		case "show": Show(Find(w[1]).transform); break;
		default: Engine.Log("unknown command: " + line); break;
		}
		PrintChanges();
	}

	public void Step(int frames) {
		for(int i = 0; i < frames; i++) Engine.Step(Frame);
	}

	// an active object of that name first, else an inactive one
	public static GameObject Find(string name) {
		GameObject[] all = Engine.Objects.Where(o => o.name == name).ToArray();
		GameObject go = all.FirstOrDefault(o => o.activeInHierarchy) ?? all.FirstOrDefault();
		if(go == null) throw new ArgumentException("no object named " + name);
		return go;
	}

	// a button's press: the method on a component of the object, with numbers or scene objects as arguments
	static void Tap(GameObject go, string method, string[] args) {
		foreach(MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
			MethodInfo m = mb.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if(m == null) continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] values = new object[args.Length];
			for(int i = 0; i < args.Length; i++) {
				values[i] = ps[i].ParameterType == typeof(GameObject) ? Find(args[i])
					: Convert.ChangeType(args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
			}
			m.Invoke(mb, values);
			return;
		}
		throw new ArgumentException(go.name + " has no " + method);
	}

	// prints each shown label whose text changed
	void PrintChanges() {
		foreach(GameObject go in Engine.Objects) {
			UILabel lbl = go.GetComponent<UILabel>();
			string last;
			if(lbl == null || !go.activeInHierarchy || (shown.TryGetValue(lbl, out last) ? last : "") == lbl.text) continue;
			shown[lbl] = lbl.text;
			Engine.Log(go.name + ": " + lbl.text);
		}
	}

	static void Show(Transform tf) {
		UILabel lbl = tf.GetComponent<UILabel>();
		UISprite spr = tf.GetComponent<UISprite>();
		tk2dSprite tk = tf.GetComponent<tk2dSprite>();
		string state = tf.gameObject.activeInHierarchy ? "" : " (hidden)";
		if(lbl != null) Engine.Log(tf.name + ": " + lbl.text + state);
		if(spr != null) Engine.Log(tf.name + ": [" + spr.spriteName + " " + spr.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + "]" + state);
		if(tk != null) Engine.Log(tf.name + ": [" + tk.spriteName + "]" + state);
		if(lbl == null && spr == null && tk == null) Engine.Log(tf.name + state);
		for(int i = 0; i < tf.childCount; i++) Show(tf.GetChild(i));
	}
}
