// Replacement for the LeanTween tweening library: scale tweens only, run by the engine stand-in's frames.
using System;
using UnityEngine;

public enum LeanTweenType { linear, easeOutBack }

public class LTDescr {
	public LeanTweenType ease;

	public LTDescr setEase (LeanTweenType ease) {
		this.ease = ease;
		return this;
	}
}

public static class LeanTween {
	// Moves the object's localScale from its scale now to the target over that many seconds of scaled time.
	public static LTDescr scale (GameObject gameObject, Vector3 to, float time) {
		var tween = new LTDescr ();
		Vector3 from = gameObject.transform.localScale;
		double start = Engine.now;
		Engine.tasks.Add (() => {
			float t = (float)Math.Min (1, (Engine.now - start) / time);
			float e = tween.ease == LeanTweenType.easeOutBack ? 1 + 2.70158f * (t - 1) * (t - 1) * (t - 1) + 1.70158f * (t - 1) * (t - 1) : t;
			gameObject.transform.localScale = new Vector3 (from.x + (to.x - from.x) * e, from.y + (to.y - from.y) * e, from.z + (to.z - from.z) * e);
			return t < 1;
		});
		return tween;
	}
}
