using UnityEngine;

/// <summary>
/// Empty placeholder component for a reward list slot.
/// </summary>
public class BigRewardDataSlot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
