// Stand-in for NGUI's tweens (an outside UI asset): a tween plays while enabled, from `from` to `to`
// over `duration` unscaled seconds, and calls each EventDelegate in onFinished when it ends.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate (MonoBehaviour target, string methodName) {
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute () { Host.Call(target, methodName); }
}

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor;
	int direction = 1;

	public void PlayForward () { Play(1); }
	public void PlayReverse () { Play(-1); }

	void Play (int towards) {
		direction = towards;
		enabled = true;
	}

	void Update () {
		factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
		Sample(factor);
		if (factor == (direction > 0 ? 1f : 0f)) {
			enabled = false;
			foreach (EventDelegate call in onFinished.ToArray()) call.Execute();
		}
	}

	protected abstract void Sample (float f);
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void Sample (float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener {
	public Vector3 from, to;
	protected override void Sample (float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener {
	public Vector3 from, to = Vector3.one;
	protected override void Sample (float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenFOV : UITweener {
	public float from, to;
	protected override void Sample (float f) { GetComponent<Camera>().fieldOfView = from + (to - from) * f; }
}

public class TweenVolume : UITweener {
	public float from, to = 1f;
	protected override void Sample (float f) { GetComponent<AudioSource>().volume = from + (to - from) * f; }
}
