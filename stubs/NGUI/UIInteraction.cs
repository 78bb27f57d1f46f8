// NGUI stand-in: click receivers (UIEventListener, UIButtonMessage, UIButton, UIToggle), the press receiver UIEventTrigger with its EventDelegate, UIInput and UICamera. A tap arrives as the message "OnClick" sent to the tapped GameObject, a press and its release as "OnPress" (true, then false), as NGUI's UICamera sends them.
using System.Collections.Generic;
using UnityEngine;

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) {
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	protected void OnClick() {
		if (onClick != null) {
			onClick(gameObject);
		}
	}
}

public class UIButtonMessage : MonoBehaviour {
	// A property, so that the engine leaves an unset target null; null means this GameObject.
	GameObject mTarget;
	public string functionName;

	public GameObject target {
		get { return mTarget; }
		set { mTarget = value; }
	}

	protected void OnClick() {
		if (!enabled || string.IsNullOrEmpty(functionName)) {
			return;
		}
		GameObject go = (mTarget == null) ? gameObject : mTarget;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIEventTrigger : MonoBehaviour {
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	protected void OnPress(bool pressed) {
		EventDelegate.Execute(pressed ? onPress : onRelease);
	}
}

// A method without parameters on a script, as the inspector names it.
public class EventDelegate {
	MonoBehaviour mTarget;
	string mMethodName;

	public EventDelegate(MonoBehaviour target, string methodName) {
		mTarget = target;
		mMethodName = methodName;
	}

	public static void Execute(List<EventDelegate> list) {
		foreach (EventDelegate del in list.ToArray()) {
			if (del.mTarget != null) {
				Engine.SendTo(del.mTarget, del.mMethodName, null);
			}
		}
	}
}

public class UIButton : MonoBehaviour {
	bool mIsEnabled = true;

	public bool isEnabled {
		get { return mIsEnabled; }
		set { mIsEnabled = value; }
	}
}

public class UIToggle : MonoBehaviour {
	static List<UIToggle> list = new List<UIToggle>();

	// Toggles sharing a non-zero group are exclusive: checking one unchecks the others.
	public int group;
	public bool optionCanBeNone;
	bool mIsActive;

	public bool value {
		get { return mIsActive; }
		set {
			if (group == 0 || value || optionCanBeNone) {
				Set(value);
			}
		}
	}

	void Set(bool state) {
		if (mIsActive == state) {
			return;
		}
		if (group != 0 && state) {
			foreach (UIToggle other in list.ToArray()) {
				if (other != this && other != null && other.group == group) {
					other.Set(false);
				}
			}
		}
		mIsActive = state;
	}

	protected void OnEnable() {
		list.Add(this);
	}

	protected void OnDisable() {
		list.Remove(this);
	}

	protected void OnClick() {
		if (enabled) {
			value = !value;
		}
	}
}

public class UIInput : MonoBehaviour {
	public UILabel label;
	string mValue = "";

	public string value {
		get { return mValue; }
		set {
			mValue = value ?? "";
			if (label != null) {
				label.text = mValue;
			}
		}
	}
}

public class UICamera : MonoBehaviour {
	static List<UICamera> list = new List<UICamera>();

	// Culling masks are not modelled: the first live UICamera answers for every layer.
	public static UICamera FindCameraForLayer(int layer) {
		foreach (UICamera cam in list) {
			if (cam != null) {
				return cam;
			}
		}
		return null;
	}

	protected void OnEnable() {
		list.Add(this);
	}

	protected void OnDisable() {
		list.Remove(this);
	}
}
