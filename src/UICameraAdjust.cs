/*
 * Sets the camera's orthographic size in Awake from the screen shape, using the ratio of the two
 * aspect ratios; screens as wide as standard_width by standard_height or wider leave it unchanged.
 */
using UnityEngine;

public class UICameraAdjust : MonoBehaviour {

	public float standard_width = 1280;
	public float standard_height = 720f;

	private float device_width;
	private float device_height;
	// Use this for initialization
	void Awake () {
		device_width = UnityEngine.Screen.width;
		device_height = UnityEngine.Screen.height;		
		SetCameraSize();
	}


	void SetCameraSize()
	{		
		float orthographicSize = 0;
		float cameraRatio = standard_width / standard_height;
		float screenRatio = device_width / device_height;
		if(screenRatio < cameraRatio)
		{
			// Example: 1024 by 768 gives 1.333 against 1.778, so the size becomes 1.333.
			orthographicSize = cameraRatio / screenRatio;
			this.gameObject.GetComponent<Camera>().orthographicSize = orthographicSize;
		}
	}
}
