/*
 * Sells a single car from a dialog. SetBuyCarData supplies the car and the object holding
 * LevelEnsure, and the buy buttons charge the car's buy price under its id. A successful PayResult
 * unlocks and selects the car, records the spend, and goes straight on through
 * LevelEnsure.OnClickEnsure.
 */
using UnityEngine;

public class PowerPackage : DialogParent {

	private UserCarData userCarData;

	private GameObject obj;

	void OnEnable(){
		GeneralUtil.isButtonClick = true;
	}

	void Update(){
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}
	
	public void SetBuyCarData(UserCarData _userCarData,GameObject _obj){
		userCarData = _userCarData;
		obj = _obj;
	}

	public void OnClickBuyButton(){
		// buyPrice is cast to int, so any fraction is dropped.
		ToolsUtil.Buy (userCarData.getCarDataMessage().id.ToString(), (int)userCarData.getCarDataMessage().buyPrice, gameObject.name, "PayResult");
	}

	public void OnClickOtherButton(){
		JNI.showPayChooseSDK (userCarData.getCarDataMessage().id.ToString(), (int)userCarData.getCarDataMessage().buyPrice, gameObject.name, "PayResult");
	}

	public void PayResult(string _code){
		string[] str = _code.Split (new char[]{'|'});
		if(str[0].Equals("0")){
			int buyMoney = (int)userCarData.getCarDataMessage().buyPrice;
			userCarData.isLocked = false;
			userCarData.saveUserCarDataMessage();
			PlayerPrefs.SetInt("CarId",userCarData.id);
			// The price is added to rechargeMoney on the top bar's user data, so
			// MainScreenTopDataManager.instance must exist here.
			MainScreenTopDataManager.instance.userHelper.rechargeMoney += buyMoney;
			MainScreenTopDataManager.instance.userHelper.saveUserMessage(true);
			MissionHelper.UpdateMissionDataByMissionAttribute(new int[]{9},new float[]{1});
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("BUYSUCCESS",Language.chinese));
			LevelEnsure._userCarData = userCarData;
			OnClickChallenge();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}

	public void OnClickChallenge(){
		LevelEnsure.isPowerPackage = false;
		obj.GetComponent<LevelEnsure> ().OnClickEnsure ();
		OnClickCloseButton ();
	}

	public void OnClickCloseButton(){
		// Destroy waits for the end of the frame, so the road and flag lines below still run.
		Destroy (gameObject);
		if(RoadInfo.g_currentRoad != null){
			RoadInfo.g_currentRoad.RoadSetEnable (true);
		}
		GeneralUtil.isButtonClick = false;
	}
}
