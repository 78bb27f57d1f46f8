// NGUI stand-in: widgets (UIWidget, UIBasicSprite, UISprite, UITexture, UILabel) and UIPanel, UIAtlas; they hold their state, nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	Color mColor = Color.white;
	int mDepth;
	int mWidth = 100;
	int mHeight = 100;

	public Color color {
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha {
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth {
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>
	/// Any width is stored as given here, whereas NGUI raises a width below the widget's minimum to
	/// that minimum.
	/// </summary>
	public int width {
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height {
		get { return mHeight; }
		set { mHeight = value; }
	}

	public void SetDimensions(int w, int h) {
		mWidth = w;
		mHeight = h;
	}
}

public class UIBasicSprite : UIWidget {
	float mFillAmount = 1f;

	public float fillAmount {
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite {
	string mSpriteName;

	public string spriteName {
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UITexture : UIBasicSprite {
	Texture mTexture;

	public Texture mainTexture {
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UILabel : UIWidget {
	string mText = "";

	public string text {
		get { return mText; }
		set { mText = value; }
	}

	// Shows the number as the label's text.
	public void Set(int value) {
		mText = value.ToString();
	}
}

public class UIPanel : MonoBehaviour {
	float mAlpha = 1f;

	public float alpha {
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UIAtlas : MonoBehaviour {
}
