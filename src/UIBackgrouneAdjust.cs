/*
 * Stretches this object in Awake so a background laid out at standard_width by standard_height
 * covers a screen of another shape: x is scaled on wider screens, y on narrower or equal ones, and
 * siginObj is activated when set.
 */
using UnityEngine;

public class UIBackgrouneAdjust : MonoBehaviour {	
	public float standard_width = 1280;	
	public GameObject siginObj;
	public float standard_height = 720f;


	// Use this for initialization
	void Awake () {
		if(siginObj != null)
		{
			siginObj.SetActive(true);
		}
		SetBackgroundSize();
	}
	
	/// <summary>
    ///             注入背景解决全屏现实背景问题
    /// </summary>
	void SetBackgroundSize()
	{
		float width = UnityEngine.Screen.width;
		float height = UnityEngine.Screen.height;		
		float screenRatio =0;
		if(this.transform != null)
		{
			float cameraRatio = standard_width / standard_height;
			screenRatio = width / height;
			float addedScale = 0;
			if(screenRatio > cameraRatio)
			{
				// Example: 2340 by 1080 gives 2.1667 against 1.7778, so x scales by about 1.219.
				addedScale = screenRatio / cameraRatio;
				this.transform.localScale = new Vector3 (addedScale, 1f,1f);
			}
			else
			{
				addedScale = cameraRatio / screenRatio;
				this.transform.localScale = new Vector3 (1f, addedScale, 1f);
			}			
		}
	}
	
	
}
