// NGUI stand-in: UIScrollView, UIDragScrollView and SpringPanel; a spring panel reaches its target at once.
using UnityEngine;

public class UIScrollView : MonoBehaviour {
}

public class UIDragScrollView : MonoBehaviour {
	public UIScrollView scrollView;
}

public class SpringPanel : MonoBehaviour {
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	// While enabled, the panel moves to the target in the next frame and the spring then stops, as NGUI's does on arrival.
	protected void Update() {
		transform.localPosition = target;
		enabled = false;
	}
}
