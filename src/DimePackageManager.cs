/*
 * Shows a purchase dialog for a package described by a ShopData. The buttons start a payment
 * through ToolsUtil.Buy or the JNI pay chooser. PayResult then grants each listed good: coins and
 * diamonds go through the top bar when it exists and otherwise into saved user data, and other ids
 * become a car unlock, a component or a part.
 */
using UnityEngine;
using System.Collections.Generic;

public class DimePackageManager : DialogParent {

	private ShopData dimePackageData;

	public GameObject twoFrameObj;

	public GameObject[] otherPayWay;

	public GameObject keFuObj;

	public GameObject firstObj;

	// Use this for initialization
	void Start () {
		GeneralUtil.isButtonClick = true;
		if(ToolsUtil.isShowOtherPayButton()){
			otherPayWay[0].SetActive (true);
			otherPayWay[1].SetActive (true);
		}else{
			otherPayWay[0].SetActive (false);
			otherPayWay[1].SetActive (false);
		}
	}

	public void SetDimePackageData(ShopData _shopData){
		dimePackageData = _shopData;
	}

	void Update(){
		// The back key closes only the dialog whose level matches the current
		// GeneralUtil.dialog_Level, so stacked dialogs close one at a time.
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}

	public void OnClickTwoFrameBuyButton(){
		// With isPopup set, the first click only swaps to the confirmation frame; without it the
		// purchase starts at once.
		if(ToolsUtil.isPopup){
			firstObj.SetActive (false);
			twoFrameObj.SetActive (true);
		}else{
			OnClickBuyButton ();
		}
	}

	public void OnClickBuyButton(){
		// Passes this object's name and "PayResult" as the callback target for the payment result.
		ToolsUtil.Buy (dimePackageData.goodsKey, dimePackageData.goodsPrice, gameObject.name, "PayResult");
	}

	public void OnClickOtherBuyWay(){
		JNI.showPayChooseSDK (dimePackageData.goodsKey, dimePackageData.goodsPrice, gameObject.name, "PayResult");
	}

	public void OnClickKeFuButton(){
		keFuObj.SetActive (true);
	}

	public void PayResult(string _code){
		// A first field of "0" counts as success; any other code only shows the failure toast.
		string[] str = _code.Split (new char[]{'|'});
		if(str[0].Equals("0")){
			UserHelper userHelper = new UserHelper();
			userHelper.initUserMessage();
			for(int i = 0;i < dimePackageData.goodsType.Length;i++){
				switch(dimePackageData.goodsType[i]){
				case 100003:
					if(MainScreenTopDataManager.instance != null){
						MainScreenTopDataManager.instance.UpDateCoinLabel(dimePackageData.goodsNums[i],true);
					}else{
						userHelper.goldNumber += dimePackageData.goodsNums[i];
						userHelper.saveUserMessage(true);
					}
					break;
				case 100002:
					if(MainScreenTopDataManager.instance != null){
						MainScreenTopDataManager.instance.UpDateDiamonLabel(dimePackageData.goodsNums[i],0);
					}else{
						userHelper.diamondsNumber += dimePackageData.goodsNums[i];
						userHelper.saveUserMessage(true);
					}
					break;
				default:
					ComponentData componentData = ComponentData.getBaseComponentDataById(dimePackageData.goodsType[i]);
					PartData partData = PartData.getBasePartDataById(dimePackageData.goodsType[i]);
					List<UserCarData> userCarDataList = UserCarData.getUserCarDataList();
					UserCarData userCarData = null;
					// There is no break, so if several cars share the baseId the last one found is
					// kept.
					for(int j = 0;j < userCarDataList.Count;j++){
						if(userCarDataList[j].baseId == dimePackageData.goodsType[i]){
							userCarData = userCarDataList[j];
						}
					}
					// A matching car takes priority over component and part data for the same id.
					if(userCarData != null){
						if(!userCarData.isLocked){
							if(MainScreenTopDataManager.instance != null){
								// An already unlocked car is paid out as coins from the last
								// goodsNums entry, not entry i; with goodsNums {500, 1, 2000} that
								// is 2000 coins.
								MainScreenTopDataManager.instance.UpDateCoinLabel(dimePackageData.goodsNums[dimePackageData.goodsNums.Length - 1],true);
							}else{
								userHelper.goldNumber += dimePackageData.goodsNums[dimePackageData.goodsNums.Length - 1];
								userHelper.saveUserMessage(true);
							}
						}else{
							userCarData.isLocked = false;
							userCarData.saveUserCarDataMessage();
							// The car select list is refreshed only when sceneOrder is 0.
							if(MainScreenObjManager.instance.sceneOrder == 0){
								MainScreenSelectCar.instance.SetCarIsLock();
							}
						}
					}else if(componentData != null){
						ComponentData.addComponentMessage(componentData,dimePackageData.goodsNums[i],true);
					}else if(partData != null){
						PartData.addPartDataMessage(partData,dimePackageData.goodsNums[i],true);
					}
					break;
				}
			}
			PlayerPrefs.SetInt("Package_Dime",1);
			OnClickCloseButton();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}

	public void OnClickCloseButton(){
		GeneralUtil.isButtonClick = false;
		Destroy(gameObject);
	}
}
