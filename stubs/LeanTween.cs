// Stand-in for LeanTween: moves of localPosition.y over time, run on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens advance in Engine.Step after animators, using its scaled frame time, and each one writes
/// the object's localPosition.y directly; only vertical local moves, cancelling by object and four
/// eases are provided here.
/// </summary>
public enum LeanTweenType { linear, easeOutCubic, easeSpring, easeOutQuad }

public class LTDescr {
	internal GameObject go;
	internal float from, to, time, passed;
	internal LeanTweenType ease;
	internal Action onComplete;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
}

public static class LeanTween {
	internal static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveLocalY(GameObject go, float to, float time) {
		LTDescr d = new LTDescr { go = go, from = go.transform.localPosition.y, to = to, time = time };
		tweens.Add(d);
		return d;
	}

	public static void cancel(GameObject go) { tweens.RemoveAll(d => d.go == go); }

	static float Ease(LeanTweenType ease, float k) {
		switch(ease) {
		case LeanTweenType.easeOutCubic: return 1f - Mathf.Pow(1f - k, 3f);
		case LeanTweenType.easeOutQuad: return 1f - (1f - k) * (1f - k);
		case LeanTweenType.easeSpring: return (Mathf.Sin(k * Mathf.PI * (0.2f + 2.5f * k * k * k)) * Mathf.Pow(1f - k, 2.2f) + k) * (1f + 1.2f * (1f - k));
		default: return k;
		}
	}

	internal static void Tick(float dt) {
		foreach(LTDescr d in tweens.ToArray()) {
			if(!tweens.Contains(d)) continue;
			if(!d.go) { tweens.Remove(d); continue; }
			d.passed += dt;
			float k = d.time > 0f ? Mathf.Clamp01(d.passed / d.time) : 1f;
			d.go.transform.localPosition.y = d.from + (d.to - d.from) * Ease(d.ease, k);
			if(k < 1f) continue;
			tweens.Remove(d);
			if(d.onComplete != null) d.onComplete();
		}
	}
}
