// Stand-in for LeanTween, a Unity tween asset: scale() tweens a RectTransform's localScale linearly over frames.
using System.Collections;
using UnityEngine;

public class LTDescr {
	internal float delay;

	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	/// <summary>
	/// Ignores the easing: motion stays linear, unlike LeanTween's in-out-back ease with overshoot.
	/// </summary>
	public LTDescr setEaseInOutBack() => this;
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
			target.localScale = Vector3.LerpUnclamped(from, to, k);
		}
	}
}
