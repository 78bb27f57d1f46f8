using UnityEngine;

public class DotBlink : MonoBehaviour {
	UILabel dot;
	// Use this for initialization
	void Start () {
		dot = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		// The pattern changes every 20 frames and repeats every 60. Frames 0–19 show one dot and
		// frames 40–59 show three.
		int i = (int)(Time.frameCount / 20) % 3;
		if(i == 0){
			dot.text = ".";
		}else if(i == 1){
			dot.text = "..";
		}else if(i == 2){
			dot.text = "...";
		}
	}
}
