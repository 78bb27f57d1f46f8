/*
 * Dialog for buying one car. SetBuyCarData stores the car and shows one of three price panels,
 * both buy buttons pass the car id and price with the callback name "PayResult", and a successful
 * result goes to MainScreenSelectCar before the dialog closes.
 */
using UnityEngine;

public class BuyCarPackage : DialogParent {
	public GameObject[] carPackageObj;
	private UserCarData userCarData;
	
	public GameObject[] otherPayWay;
	// Use this for initialization
	void Start () {
		GeneralUtil.isButtonClick=true;
		// otherPayWay needs three entries, one per price panel.
		if(ToolsUtil.isShowOtherPayButton()){
			otherPayWay[0].SetActive(true);
			otherPayWay[1].SetActive(true);
			otherPayWay[2].SetActive(true);
		}else{
			otherPayWay[0].SetActive(false);
			otherPayWay[1].SetActive(false);
			otherPayWay[2].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level==GeneralUtil.dialog_Level) {
			OnClickCloseButton ();
		}
	}

	/// <summary>
	/// 设置购车数据
	/// </summary>
	/// <param name="_userCarData">User car data.</param>
	public void SetBuyCarData(UserCarData _userCarData){
		userCarData=_userCarData;
		// The price divided by 100 and truncated picks the panel: 1950 gives 19 and shows
		// carPackageObj[1], while any result other than 10, 19 or 29 shows no panel.
		switch((int)(userCarData.getCarDataMessage().buyPrice/100)){
		case 10:
			carPackageObj[0].SetActive(true);
			break;
		case 19:
			carPackageObj[1].SetActive(true);
			break;
		case 29:
			carPackageObj[2].SetActive(true);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 购买按钮点击
	/// </summary>
	public void OnClickBuyButton(){
		ToolsUtil.Buy(userCarData.getCarDataMessage().id.ToString(),(int)userCarData.getCarDataMessage().buyPrice,gameObject.name,"PayResult");
	}
	/// <summary>
	/// 其他购买
	/// </summary>
	public void OnClickOtherButton(){
		JNI.showPayChooseSDK(userCarData.getCarDataMessage().id.ToString(),(int)userCarData.getCarDataMessage().buyPrice,gameObject.name,"PayResult");
	}

	/// <summary>
	/// 支付结果
	/// </summary>
	public void PayResult(string _code){
		string[] _getCode=_code.Split('|');
		// On success the whole code string is passed unchanged to MainScreenSelectCar's own
		// PayResult.
		if(_getCode[0].Equals("0")){
			MainScreenSelectCar.instance.PayResult(_code);
			OnClickCloseButton();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void OnClickCloseButton(){
		// Destroy takes effect after the current frame, so the road and the click flag are still
		// restored below.
		Destroy(gameObject);
		if(RoadInfo.g_currentRoad!=null){
			RoadInfo.g_currentRoad.RoadSetEnable(true);
		}
		GeneralUtil.isButtonClick=false;
	}
}
