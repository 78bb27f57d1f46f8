/*
 * Keeps the first effect shown and the second hidden until OpenEffect swaps them.
 */
using UnityEngine;

public class LevelGiftEffect : MonoBehaviour {

	public GameObject effect1;
	public GameObject effect2;

	// Use this for initialization
	void Start () {
		effect1.SetActive (true);
		effect2.SetActive (false);
	}

	public void OpenEffect(){
		effect1.SetActive (false);
		effect2.SetActive (true);
	}
}
