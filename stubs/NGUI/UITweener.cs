// NGUI stand-in: tweens (UITweener, TweenPosition, TweenRotation, TweenScale, TweenAlpha, TweenColor) and UIPlayTween; a tween reaches its end value at once.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public int tweenGroup = 0;
	// 1 forward (towards "to"), -1 reverse (towards "from").
	int mDirection = 1;
	float mFactor = 0f;

	public int direction {
		get { return mDirection; }
	}

	public void PlayForward() {
		Play(true);
	}

	public void PlayReverse() {
		Play(false);
	}

	public void Play(bool forward) {
		mDirection = forward ? 1 : -1;
		Finish();
	}

	// Plays towards the end it is not at.
	public void Toggle() {
		Play(mFactor <= 0f);
	}

	public void ResetToBeginning() {
		mFactor = (mDirection > 0) ? 0f : 1f;
		OnUpdate(mFactor);
	}

	// An enabled tween plays in its direction; it finishes at once and disables itself, as a one-shot tween does at its end.
	protected void Update() {
		Finish();
	}

	void Finish() {
		mFactor = (mDirection > 0) ? 1f : 0f;
		OnUpdate(mFactor);
		enabled = false;
	}

	// Applies the value at factor (0 = from, 1 = to).
	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenRotation : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localEulerAngles = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor) {
		float a = Mathf.Lerp(from, to, factor);
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if (widget != null) {
			widget.alpha = a;
			return;
		}
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		if (panel != null) {
			panel.alpha = a;
		}
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor) {
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		if (widget != null) {
			widget.color = (factor >= 1f) ? to : from;
		}
	}
}

public class UIPlayTween : MonoBehaviour {
	// The int settings take the values of NGUI's AnimationOrTween enums (src/AnimationOrTween).
	// Direction: -1 Reverse, 0 Toggle, 1 Forward.
	public int playDirection = 1;
	// EnableCondition: 0 DoNothing, 1 EnableThenPlay, 2 IgnoreDisabledState.
	public int ifDisabledOnPlay = 0;
	// DisableCondition: -1 DisableAfterReverse, 0 DoNotDisable, 1 DisableAfterForward.
	public int disableWhenFinished = 0;
	public int tweenGroup = 0;
	public bool includeChildren = false;
	public bool resetOnPlay = false;
	// A property, so that the engine leaves an unset target null; null means this GameObject.
	GameObject mTweenTarget;

	public GameObject tweenTarget {
		get { return mTweenTarget; }
		set { mTweenTarget = value; }
	}

	protected void OnClick() {
		if (enabled) {
			Play(true);
		}
	}

	public void Play(bool forward) {
		GameObject go = (mTweenTarget == null) ? gameObject : mTweenTarget;
		if (!go.activeSelf) {
			if (ifDisabledOnPlay != 1) {
				return;
			}
			go.SetActive(true);
		}
		List<UITweener> tweens = new List<UITweener>();
		go.transform.GetComponentsInChildren<UITweener>(true, tweens);
		if (!includeChildren) {
			tweens.RemoveAll(tw => tw.gameObject != go);
		}
		if (playDirection == -1) {
			forward = !forward;
		}
		bool properDirection = true;
		foreach (UITweener tw in tweens) {
			if (tw.tweenGroup != tweenGroup) {
				continue;
			}
			if (playDirection == 0) {
				tw.Toggle();
			} else {
				if (resetOnPlay) {
					tw.Play(forward);
					tw.ResetToBeginning();
				}
				tw.Play(forward);
			}
			if (tw.direction != disableWhenFinished) {
				properDirection = false;
			}
		}
		// All tweens have finished by now; the target goes inactive if they ended in the named direction.
		if (disableWhenFinished != 0 && properDirection && mTweenTarget != null) {
			mTweenTarget.SetActive(false);
		}
	}
}
