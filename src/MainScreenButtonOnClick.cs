/*
 * Drives the main screen's buttons. Each handler shows one entry of MainScreenObjs by a fixed
 * index, and Escape shows entry 7, so the array needs at least eight entries. The two update
 * methods change the coin and diamond totals, store them in PlayerPrefs and refresh their labels.
 */
using UnityEngine;

public class MainScreenButtonOnClick : MonoBehaviour {
	public GameObject[] MainScreenObjs;
	public UILabel coinLabel;
	public int coinNum = 0;
	public UILabel diamonLabel;
	public int diamonNum = 0;

	// Use this for initialization
	void Start () {
		UserHelper userHelper = new UserHelper ();
		// The labels start from the inspector values of coinNum and diamonNum. This class writes
		// the PlayerPrefs keys but never reads them.
		coinLabel.text = coinNum.ToString ();
		diamonLabel.text = diamonNum.ToString ();
	}

	public void UpDateCoinLabel(int _coinNum){
		// The argument is a change, not a new total: passing -50 when the count is 200 stores and
		// shows 150.
		coinNum += _coinNum;
		PlayerPrefs.SetInt ("PlayerCoin", coinNum);
		coinLabel.text = coinNum.ToString ();
	}

	public void UpDateDiamonLabel(int _diamonNum){
		diamonNum += _diamonNum;
		PlayerPrefs.SetInt ("PlayerDiamon", diamonNum);
		diamonLabel.text = diamonNum.ToString ();
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			MainScreenObjs[7].SetActive(true);
		}
	}

	//set all object inactive
	void AllObjInActive(){
		for(int i = 0; i < MainScreenObjs.Length; i++){
			MainScreenObjs[i].SetActive(false);
		}
	}

	//Button setting
	public void OnClickSetButton (){		
		MainScreenObjs [0].SetActive (true);
	}

	//Button LevelSetting
	public void PlayerLevelButton (){		
		MainScreenObjs [1].SetActive (true);
	}


	//Button Internet
	public void WlanNetButton (){		
		MainScreenObjs [2].SetActive (true);
	}

	//Button Mission
	public void MissionButton (){
		MainScreenObjs [3].SetActive (true);
	}

	//Button Car Team
	public void CarTeamButton (){
		MainScreenObjs [4].SetActive (true);
	}

	//Button User About
	public void UserAboutButton (){
		MainScreenObjs [5].SetActive (true);
	}

	//Button ActiveCode
	public void ActiveCodeButton (){
		MainScreenObjs [6].SetActive (true);
	}

	public void QuitGame(){
		DataBaseConnectionControl._instance.quitGame ();
	}
}
