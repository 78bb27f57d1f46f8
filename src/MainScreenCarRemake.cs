using UnityEngine;

public class MainScreenCarRemake : MonoBehaviour {
	public GameObject carStyleObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CarPlateCustomized(){
		// Records that the panel stack now stands at depth 4 before this panel hands over to the
		// car style panel.
		MainScreenTopButtonManager.instance.panelNum = 4;
		carStyleObj.SetActive (true);
		this.gameObject.SetActive (false);
	}

}
