using UnityEngine;

public class MainScreenCarStyle : MonoBehaviour {
	public GameObject editorCarPlate;
	public GameObject carPlateStyle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The two plate panels are exclusive, so each action shows one and hides the other.
	/// </summary>
	public void EditorCarPlate(){
		editorCarPlate.SetActive (true);
		carPlateStyle.SetActive (false);
	}

	public void CarPlateStyle(){
		editorCarPlate.SetActive (false);
		carPlateStyle.SetActive (true);
	}
}
