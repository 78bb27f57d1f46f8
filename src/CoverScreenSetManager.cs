/*
 * Shows the CarControl setting (default 1) on a toggle and switches it between 1 and 2 on each
 * click, saving right away.
 */
using UnityEngine;

public class CoverScreenSetManager : MonoBehaviour {
	public UIToggle ControlTog;
	private int carControlTypeNum;
	// Use this for initialization
	void Start () {
		carControlTypeNum=PlayerPrefs.GetInt("CarControl",1);
		if(carControlTypeNum==1){
			ControlTog.value=true;
		}else{
			ControlTog.value=false;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickMusicTog()
	{

	}

	public void OnClickControl()
	{
		// Any stored value other than 2 becomes 2.
		if(carControlTypeNum==2){
			carControlTypeNum=1;
		}else{
			carControlTypeNum=2;
		}
		PlayerPrefs.SetInt("CarControl",carControlTypeNum);
	}

}
