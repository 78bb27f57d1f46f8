/*
 * OnClick hides UiGameObj and enables the camera's CarRotateCamera component, and OnClickBack
 * reverses both.
 */
using UnityEngine;

public class MainScreenOnClick : MonoBehaviour
{
	public GameObject UiGameObj;
	public GameObject carCamera;
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	public void OnClick ()
	{
		UiGameObj.SetActive (false);
		carCamera.GetComponent<CarRotateCamera> ().enabled = true;
	}

	public void OnClickBack ()
	{
		UiGameObj.SetActive (true);
		carCamera.GetComponent<CarRotateCamera> ().enabled = false;
	}
}
