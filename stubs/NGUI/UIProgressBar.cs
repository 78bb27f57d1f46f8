// NGUI stand-in: UIProgressBar and its subclasses UISlider and UIScrollBar; the value is kept between 0 and 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
	float mValue = 1f;

	public float value {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar {
}

public class UIScrollBar : UISlider {
}
