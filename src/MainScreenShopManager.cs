/*
 * Builds the shop's three grids of slots from ShopData.getAllShopDataList each time the dialog is
 * enabled, using the pay way stored in GeneralUtil.shopPayWay. Way 0 gives every entry a ShopSlot
 * in the coin, diamond or activity grid; way 1 leaves activity packages out and uses
 * WeChatShopSlot for diamond entries. The pay-way toggles appear only when
 * ParamsUtil.isShowXiaoMiWXPay_State allows them; otherwise the way is forced back to 0. Closing
 * hides the dialog instead of destroying it, so the next open rebuilds the grids.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScreenShopManager : DialogParent {

	public static MainScreenShopManager instance;

	public UIGrid coinGrid;

	public UIGrid daimonGrid;

	public UIGrid activeGrid;

	public UIToggle coinToggle;

	public UIToggle daimonToggle;

	public UIToggle VIPToggle;

	public GameObject VIPObj;

	private GameObject shopSlotObj;

	private GameObject shopSlotObjClon;

	private GameObject weChatShopSlot;

	private GameObject weChatShopSlotClon;

	public List<ShopData> shopDataList = new List<ShopData>();

	public UIToggle weChatToggle;

	public UIToggle shortMessageToggle;

	// Use this for initialization
	void Start () {
		// instance is set in Start, so it stays null until the dialog has been enabled and started
		// once.
		instance = this;
	}

	void OnEnable(){
		// Runs the DialogParent enable logic before the slots are built.
		base.OnEnable();
		if(shopSlotObj == null){
			shopSlotObj = Resources.Load("Shop/ShopSlot") as GameObject;
		}
		if(weChatShopSlot == null){
			weChatShopSlot = Resources.Load("Shop/WeChatShopSlot") as GameObject;
		}
		if(ParamsUtil.isShowXiaoMiWXPay_State()){
			weChatToggle.gameObject.SetActive(true);
			shortMessageToggle.gameObject.SetActive(true);
			// Restores the toggles from the stored way: 0 checks the short message toggle, and any
			// other value checks the WeChat one.
			if(GeneralUtil.shopPayWay == 0){
				weChatToggle.value = false;
				shortMessageToggle.value = true;
			}else{
				weChatToggle.value = true;
				shortMessageToggle.value = false;
			}
		}else{
			weChatToggle.gameObject.SetActive(false);
			shortMessageToggle.gameObject.SetActive(false);
			GeneralUtil.shopPayWay = 0;
		}
		LoadingShopSlotMessage(GeneralUtil.shopPayWay);
	}

	public void LoadingShopSlotMessage(int shopSlotType){
		// Each call rebuilds from a fresh list instead of reusing the slots already shown.
		shopDataList = ShopData.getAllShopDataList();
		if(coinGrid.transform.childCount != 0){
			// Destroy is deferred to the end of the frame, so childCount does not shrink while
			// looping.
			for(int i = 0;i < coinGrid.transform.childCount;i++){
				Destroy (coinGrid.transform.GetChild(i).gameObject);
			}
		}
		if(daimonGrid.transform.childCount != 0){
			for(int i = 0;i < daimonGrid.transform.childCount;i++){
				Destroy (daimonGrid.transform.GetChild(i).gameObject);
			}
		}
		if(activeGrid.transform.childCount != 0){
			for(int i = 0;i < activeGrid.transform.childCount;i++){
				Destroy (activeGrid.transform.GetChild(i).gameObject);
			}
		}
		if(shopSlotType == 0){
			for(int i = 0;i < shopDataList.Count;i++){
				shopSlotObjClon = Instantiate(shopSlotObj) as GameObject;
				// Activity packages go to activeGrid whatever their goods type; other entries are
				// sorted by goodsType[0] only.
				if(!shopDataList[i].isActivePackage){
					if(shopDataList[i].goodsType[0] == 100003){
						shopSlotObjClon.transform.parent = coinGrid.transform;
						// The index suffix gives every slot a distinct name, e.g. ShopSlot3 for
						// the entry at index 3.
						shopSlotObjClon.name = shopSlotObj.name + i;
					}else if(shopDataList[i].goodsType[0] == 100002){
						shopSlotObjClon.transform.parent = daimonGrid.transform;
						shopSlotObjClon.name = shopSlotObj.name + i;
					}
				}else{
					shopSlotObjClon.transform.parent = activeGrid.transform;
					shopSlotObjClon.name = shopSlotObj.name + i;
				}
				shopSlotObjClon.transform.localPosition = Vector3.zero;
				shopSlotObjClon.transform.localScale = Vector3.one;
				shopSlotObjClon.GetComponent<ShopSlot>().SetShopData(shopDataList[i]);
				// Enabling a UIGrid lets it lay out the new children on its next update.
				coinGrid.enabled = true;
				daimonGrid.enabled = true;
				activeGrid.enabled = true;
			}
		}else{
			for(int i = 0;i < shopDataList.Count;i++){
				if(!shopDataList[i].isActivePackage){
					if(shopDataList[i].goodsType[0] == 100003){
						// In this way only coin entries keep the regular ShopSlot.
						shopSlotObjClon = Instantiate(shopSlotObj) as GameObject;
						shopSlotObjClon.transform.parent = coinGrid.transform;
						shopSlotObjClon.name = shopSlotObj.name + i;
						shopSlotObjClon.transform.localPosition = Vector3.zero;
						shopSlotObjClon.transform.localScale = Vector3.one;
						shopSlotObjClon.GetComponent<ShopSlot>().SetShopData(shopDataList[i]);
					}else if(shopDataList[i].goodsType[0] == 100002){
						weChatShopSlotClon = Instantiate(weChatShopSlot) as GameObject;
						weChatShopSlotClon.transform.parent = daimonGrid.transform;
						weChatShopSlotClon.name = weChatShopSlot.name + i;
						weChatShopSlotClon.transform.localPosition = Vector3.zero;
						weChatShopSlotClon.transform.localScale = Vector3.one;
						weChatShopSlotClon.GetComponent<WeChatShopSlot>().SetShopData(shopDataList[i]);
					}
					coinGrid.enabled = true;
					daimonGrid.enabled = true;
					activeGrid.enabled = true;
				}
			}
		}
	}

	void Update(){
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}

	void CloseAllGrid(){
		coinGrid.gameObject.SetActive(false);
		daimonGrid.gameObject.SetActive(false);
		activeGrid.gameObject.SetActive(false);
	}

	public void OnClickCoinButton(){
		CloseAllGrid();
		coinGrid.gameObject.SetActive(true);
		coinGrid.enabled = true;
		// The coin tab always hides the pay-way toggles; the diamond tab shows them again when
		// they are allowed.
		weChatToggle.gameObject.SetActive(false);
		shortMessageToggle.gameObject.SetActive(false);
	}

	public void OnClickDaimonButton(){
		CloseAllGrid();
		daimonGrid.gameObject.SetActive(true);
		daimonGrid.enabled = true;
		if(ParamsUtil.isShowXiaoMiWXPay_State()){
			weChatToggle.gameObject.SetActive(true);
			shortMessageToggle.gameObject.SetActive(true);
		}
	}

	public void OnClickActicveButton(){
		CloseAllGrid();
		activeGrid.gameObject.SetActive(true);
		activeGrid.enabled = true;
	}

	public void OnClickVipButton(){
		CloseAllGrid();
		VIPObj.SetActive(true);
	}

	public void OnClickShortMessage(){
		LoadingShopSlotMessage (0);
		GeneralUtil.shopPayWay = 0;
	}

	public void OnClickWeChatButton(){
		// LoadingShopSlotMessage takes the way as a parameter, so storing it afterwards still
		// keeps the choice for the next OnEnable.
		LoadingShopSlotMessage (1);
		GeneralUtil.shopPayWay = 1;
	}

	public void OnClickCloseButton(){
		// Turns the top-button effect camera back on, if it is set, before hiding the shop.
		if(MainScreenTopButtonManager.instance.effectCamera != null){
			MainScreenTopButtonManager.instance.effectCamera.SetActive (true);
		}
		gameObject.SetActive(false);
	}
}
