/*
 * Shows a buyable gift package dialog whose background, confirm frame, analytics events and saved
 * purchase flag all depend on a package type of 12, 13 or 14. A caller must run SetPackageData
 * first, because every buy path and PayResult read packageShopData and packageType. Purchases go
 * through ToolsUtil.Buy or JNI.showPayChooseSDK with this object's name and "PayResult", and on a
 * "0" code PayResult grants each item in the package. Start and OnClickCloseButton bracket the
 * dialog: Start sets GeneralUtil.isButtonClick and hides the in-game nitro effect, and closing
 * clears the flag, may restore race state and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigPackageManager : DialogParent {
	public UILabel titleLabel;
	public UITexture bgTexture;
	/// <summary>
	/// Holds 12, 13 or 14; any other value leaves the visuals unchanged and skips every
	/// type-specific branch.
	/// </summary>
	private int packageType;
	/// <summary>
	/// Supplies the title, goods key and price, plus the parallel goodsType and goodsNums arrays
	/// that PayResult walks.
	/// </summary>
	private ShopData packageShopData;
	
	public GameObject firstObj;
	public GameObject package_Six;
	/// <summary>
	/// Indexed 0, 1 and 2 for types 12, 13 and 14, so CloseAllTwoFrame needs at least three
	/// entries.
	/// </summary>
	public GameObject[] packageTwoFrameObj;
	public GameObject keFuObj;
	
	public GameObject otherPayWay;
	public GameObject[] twoFrameOtherPayWay;
	private bool isShowPackageConfirmDialog;
	
	// Use this for initialization
	void Start () {
		// Stays set while the dialog is open; OnClickCloseButton resets it to false.
		GeneralUtil.isButtonClick=true;
		if(ToolsUtil.isShowOtherPayButton()){
			otherPayWay.SetActive(true);
		}else{
			otherPayWay.SetActive(false);
		}
		// Hidden so it does not show over the dialog; the close path for types other than 12 turns
		// it back on when the player still has nitro.
		if(GameInUI.instance!=null && GameInUI.instance.maxNitroAccEffect.gameObject.activeSelf){
			GameInUI.instance.maxNitroAccEffect.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only the dialog whose level equals GeneralUtil.dialog_Level reacts to the key, so
		// stacked dialogs close one at a time.
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level==GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}
	/// <summary>
	/// 设置礼包数据
	/// </summary>
	/// <param name="_packageShopData">Package shop data.</param>
	/// <param name="_packageType">Package type.</param>
	public void SetPackageData(ShopData _packageShopData, int _packageType){
		packageShopData = _packageShopData;
		titleLabel.text = packageShopData.goodsName;
		packageType = _packageType;
		switch(packageType){
			case 12:
			//土豪
			bgTexture.gameObject.SetActive(true);
			package_Six.SetActive(false);
			// The as-cast gives null for a missing resource, and the next line would then throw.
			GameObject _tuHaoPackageTexture = Resources.Load("Shop/PackageTexture_29") as GameObject;
			bgTexture.mainTexture=_tuHaoPackageTexture.GetComponent<UITexture>().mainTexture;
			break;
		case 13:
			//豪华
			bgTexture.gameObject.SetActive(true);
			package_Six.SetActive(false);
			GameObject _haoHuaPackageTexture = Resources.Load("Shop/PackageTexture_19") as GameObject;
			bgTexture.mainTexture=_haoHuaPackageTexture.GetComponent<UITexture>().mainTexture;
			break;
		case 14:
			//部件
			bgTexture.gameObject.SetActive(false);
			// Type 14 hides the background texture and shows package_Six in its place.
			package_Six.SetActive(true);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 关闭所有二级框
	/// </summary>
	private void CloseAllTwoFrame(){
		packageTwoFrameObj[0].SetActive(false);
		packageTwoFrameObj[1].SetActive(false);
		packageTwoFrameObj[2].SetActive(false);
	}
	/// <summary>
	/// 第一次点击时弹出二级框
	/// </summary>
	public void OnClickTwoFrameBuyButton(){
		// Both flags must hold for the second-level confirm frame to appear; otherwise the click
		// buys at once through OnClickBuyButton.
		if(ToolsUtil.isPopup && isShowPackageConfirmDialog){
			firstObj.SetActive(false);
			switch(packageType){
			case 12:
				//土豪
				CloseAllTwoFrame();
				packageTwoFrameObj[0].SetActive(true);
				// The other-pay button inside each frame follows the same isShowOtherPayButton
				// check as the one on the first panel.
				if(ToolsUtil.isShowOtherPayButton()){
					twoFrameOtherPayWay[0].SetActive(true);
				}else{
					twoFrameOtherPayWay[0].SetActive(false);
				}
				break;
			case 13:
				//豪华
				CloseAllTwoFrame();
				packageTwoFrameObj[1].SetActive(true);
				if(ToolsUtil.isShowOtherPayButton()){
					twoFrameOtherPayWay[1].SetActive(true);
				}else{
					twoFrameOtherPayWay[1].SetActive(false);
				}
				break;
			case 14:
				//部件
				CloseAllTwoFrame();
				packageTwoFrameObj[2].SetActive(true);
				if(ToolsUtil.isShowOtherPayButton()){
					twoFrameOtherPayWay[2].SetActive(true);
				}else{
					twoFrameOtherPayWay[2].SetActive(false);
				}
				break;
			default:
				break;
			}
		}else{
			OnClickBuyButton();
		}
	}
	/// <summary>
	/// 确认购买
	/// </summary>
	public void OnClickBuyButton(){
		// Passes this object's name and the method name "PayResult" so the result can be sent back
		// to PayResult below; the analytics event after it fires on the click, before any result
		// arrives.
		ToolsUtil.Buy(packageShopData.goodsKey,packageShopData.goodsPrice,gameObject.name,"PayResult");
		switch(packageType){
		case 12:
			//土豪
			ToolsUtil.userEvent("13","buy_tuhao_gift","tuhaodalibao","0");
			break;
		case 13:
			//豪华
			ToolsUtil.userEvent("13","buy_haohua_gift","haohuadalibao","0");
			break;
		case 14:
			//部件
			ToolsUtil.userEvent("13","buy_bujian_gift","bujiandalibao","0");
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 其他渠道点击
	/// </summary>
	public void OnClickOtherButton(){
		// Same flow as OnClickBuyButton, but through the payment-choice call and with event names
		// ending in "_other".
		JNI.showPayChooseSDK(packageShopData.goodsKey,packageShopData.goodsPrice,gameObject.name,"PayResult");
		switch(packageType){
		case 12:
			//土豪
			ToolsUtil.userEvent("13","buy_tuhao_gift_other","tuhaodalibao_Other","0");
			break;
		case 13:
			//豪华
			ToolsUtil.userEvent("13","buy_haohua_gift_other","haohuadalibao_Other","0");
			break;
		case 14:
			//部件
			ToolsUtil.userEvent("13","buy_bujian_gift_other","bujiandalibao_Other","0");
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// 客服按钮
	/// </summary>
	public void OnClickKeFuButton(){
		keFuObj.SetActive(true);
	}

	/// <summary>
	/// 支付结果
	/// </summary>
	public void PayResult(string _code){
		// Only the first '|'-separated field is checked: "0" means success, and any other value
		// shows the failure toast and leaves the dialog open.
		string[] _getCode=_code.Split('|');
		if(_getCode[0].Equals("0")){
			// Loaded before the loop so that the branches bypassing MainScreenTopDataManager add
			// to the current saved totals.
			UserHelper userHelper=new UserHelper();
			userHelper.initUserMessage();
			// goodsType[i] pairs with goodsNums[i]; for example, goodsType {100003, 100002} with
			// goodsNums {500, 20} adds 500 coins and 20 diamonds.
			for(int i=0;i<packageShopData.goodsType.Length;i++){
				switch(packageShopData.goodsType[i]){
				case 100003:
					//金币
					if(MainScreenTopDataManager.instance!=null){
						MainScreenTopDataManager.instance.UpDateCoinLabel(packageShopData.goodsNums[i],true);
					}else{
						userHelper.goldNumber=userHelper.goldNumber+packageShopData.goodsNums[i];
						userHelper.saveUserMessage(true);
					}
					break;
				case 100002:
					//钻石
					if(MainScreenTopDataManager.instance!=null){
						MainScreenTopDataManager.instance.UpDateDiamonLabel(packageShopData.goodsNums[i],0);
					}else{
						userHelper.diamondsNumber=userHelper.diamondsNumber+packageShopData.goodsNums[i];
						userHelper.saveUserMessage(true);
					}
					break;
				default:
					ComponentData componentData = ComponentData.getBaseComponentDataById(packageShopData.goodsType[i]);
					PartData partData = PartData.getBasePartDataById(packageShopData.goodsType[i]);
					
					List<UserCarData> userCarDatas=UserCarData.getUserCarDataList();
					UserCarData userCarData=null;
					// Scans every owned car and keeps the last one whose baseId matches the item
					// id.
					for(int j=0;j<userCarDatas.Count;j++){
						if(userCarDatas[j].baseId==packageShopData.goodsType[i]){
							userCarData=userCarDatas[j];
						}
					}
					// A matching car takes priority over the component and part lookups. A car
					// that is already unlocked pays out coins from the last goodsNums entry
					// instead, so goodsNums {1, 30000} gives 30000 coins.
					if(userCarData!=null ){
						if(userCarData.isLocked==false){
							if(MainScreenTopDataManager.instance!=null){
								MainScreenTopDataManager.instance.UpDateCoinLabel(packageShopData.goodsNums[packageShopData.goodsNums.Length-1],true);
							}else{
								userHelper.goldNumber=userHelper.goldNumber+packageShopData.goodsNums[packageShopData.goodsNums.Length-1];
								userHelper.saveUserMessage(true);
							}
						}else{
							userCarData.isLocked=false;
							userCarData.saveUserCarDataMessage();
							// The car selection screen is refreshed only while sceneOrder is 0.
							if(MainScreenObjManager.instance!=null && MainScreenObjManager.instance.sceneOrder==0){
								//改变选择界面的车辆
								MainScreenSelectCar.instance.SetCarIsLock();
							}
						}
					}else if(componentData!=null){
						ComponentData.addComponentMessage(componentData,packageShopData.goodsNums[i],true);
					}else if(partData!=null){
						PartData.addPartDataMessage(partData,packageShopData.goodsNums[i],true);
					}else{
						// An id that matches no car, component or part also falls back to coins
						// from the last goodsNums entry.
						if(MainScreenTopDataManager.instance!=null){
							MainScreenTopDataManager.instance.UpDateCoinLabel(packageShopData.goodsNums[packageShopData.goodsNums.Length-1],true);
						}else{
							userHelper.goldNumber=userHelper.goldNumber+packageShopData.goodsNums[packageShopData.goodsNums.Length-1];
							userHelper.saveUserMessage(true);
						}
					}
					break;
				}
			}
			// Saves the purchase of this package type in PlayerPrefs before the dialog closes.
			switch(packageType){
				case 12:
					//土豪
					PlayerPrefs.SetInt("Package_TuHao",1);
					break;
				case 13:
					//豪华
					PlayerPrefs.SetInt("Package_HaoHua",1);
					break;
				case 14:
					//部件
					PlayerPrefs.SetInt("Package_BuJian",1);
					break;
				default:
					break;
			}
			OnClickCloseButton();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void OnClickCloseButton(){
		// Type 12 ends with a trial drive only when the "TryDrive" pref is still 0 and the in-game
		// UI exists. The car passed is the last owned car matching any goods id, or null if none
		// matches.
		if(packageType==12){
			if(PlayerPrefs.GetInt("TryDrive",0)==0 && GameInUI.instance!=null){
				List<UserCarData> userCarDatas=UserCarData.getUserCarDataList();
				UserCarData getUserCarData=null;
				for(int i=0;i<packageShopData.goodsType.Length;i++){
					for(int j=0;j<userCarDatas.Count;j++){
						if(userCarDatas[j].baseId==packageShopData.goodsType[i]){
							getUserCarData=userCarDatas[j];
						}
					}
				}
				GeneralUtil.TryDrive(getUserCarData);
			}
		}else{
			// For other types, the nitro effect comes back only if it is off, the player has at
			// least one nitro and the game-over panel is hidden.
			if(GameInUI.instance!=null && !GameInUI.instance.maxNitroAccEffect.gameObject.activeSelf 
			   && RoadInfo.g_currentRoad.GetPlayerNitroCnt()>=1 && !GameInUI.instance.gameOverObj.activeSelf){
				GameInUI.instance.maxNitroAccEffect.gameObject.SetActive(true);
			}
			// Re-enables the road unless the main camera reports game over.
			if(CameraController.g_pMainCamera!=null && !CameraController.g_pMainCamera.isGameOver && RoadInfo.g_currentRoad!=null) {
				RoadInfo.g_currentRoad.RoadSetEnable(true); 
			}
		}
		// Cleared before Destroy so that other buttons respond again once the dialog is gone.
		GeneralUtil.isButtonClick=false;
		Destroy(gameObject);
	}
}
