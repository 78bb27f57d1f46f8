using UnityEngine;

public class OnClickTurnOff : MonoBehaviour {

	void OnEnable () {
		
	}

	void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
	
	}
	
	public void OnClick () {
		// Hides the grandparent object, so this button must sit two levels below the panel it
		// closes.
		transform.parent.parent.gameObject.SetActive(false);
	}
}
