// Stand-in for LeanTween, a Unity tween asset: scale() tweens a RectTransform's localScale over frames.
using System;
using System.Collections;
using UnityEngine;

public class LTDescr {
	internal float delay;
	internal Func<float, float> ease = k => k;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setEaseInOutBack() { ease = InOutBack; return this; }

	static float InOutBack(float k) {
		const float s = 1.70158f * 1.525f;
		k *= 2;
		if (k < 1) return 0.5f * k * k * ((s + 1) * k - s);
		k -= 2;
		return 0.5f * (k * k * ((s + 1) * k + s) + 2);
	}
}

public static class LeanTween {
	public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) {
		LTDescr tween = new();
		Engine.Start(rectTrans, Run(tween, rectTrans, to, time));
		return tween;
	}

	static IEnumerator Run(LTDescr tween, Transform target, Vector3 to, float time) {
		Vector3 from = target.localScale;
		for (float start = Time.time, k = 0; k < 1;) {
			yield return null;
			k = Mathf.Clamp((Time.time - start - tween.delay) / time, 0, 1);
			target.localScale = k < 1 ? Vector3.LerpUnclamped(from, to, tween.ease(k)) : to;
		}
	}
}
