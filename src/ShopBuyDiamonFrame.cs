/*
 * Two purchase dialogs and the shop item record they act on. A caller passes a ShopData to
 * SetShopFrameData, which picks sprites by goodsPrice. The buy buttons then start a payment
 * through ToolsUtil.Buy or JNI.showPayChooseSDK, passing this object's name and the handler name
 * "PayResult". PayResult records the purchase and closes the dialog when the result starts with
 * "0". Both dialogs set GeneralUtil.isButtonClick and hide the effect camera in Start, and restore
 * both only in OnClickCloseButton. ShopData keeps one static list of shop rows, loaded lazily from
 * the SQLite table ShopDataTable, which sortAllShopDataList reorders.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System;

/// <summary>
/// Purchase confirmation dialog for one ShopData item. SetShopFrameData must run before any button
/// handler, since every handler reads shopData.
/// </summary>
public class ShopBuyDiamonFrame : DialogParent {
	public UITexture[] 		typeTexture;
	public UISprite 		typeSprite;
	public UISprite 		typeNameSprite;
	public UISprite 		priceSprite;
	public UISprite 		numSprite;
	public UISprite 		rechargeBackSprite;

	private ShopData 			shopData;

	public GameObject otherPayWay;

	/// <summary>
	/// Sets the global click flag and hides the shared effect camera while the dialog is open;
	/// OnClickCloseButton reverses both. The other-payment button is shown only when
	/// ToolsUtil.isShowOtherPayButton returns true.
	/// </summary>
	void Start(){
		GeneralUtil.isButtonClick = true;
		
		if(MainScreenTopButtonManager.instance.effectCamera != null)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
		} 

		if(ToolsUtil.isShowOtherPayButton()){
			otherPayWay.SetActive(true);
		}else{
			otherPayWay.SetActive(false);
		}
	}


	void Update () {
		// The physical key closes the dialog only when its currentDialog_Level equals
		// GeneralUtil.dialog_Level, so dialogs at other levels ignore the key.
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}

	/// <summary>
	/// The refund banner is shown only while first-charge doubling is on and the user's
	/// rechargeMoney is exactly 0; in every other case it is hidden. isNoDiamon selects
	/// typeTexture[1] over typeTexture[0], so the array needs at least two entries.
	/// </summary>
	public void SetShopFrameData(ShopData _shopData,bool isNoDiamon){
		if(ParamsUtil.firstChargeDoubled_State()){
			UserHelper _userHelper = new UserHelper();
			_userHelper.initUserMessage();
			if(_userHelper.rechargeMoney == 0){
				rechargeBackSprite.gameObject.SetActive(true);
			}else{
				rechargeBackSprite.gameObject.SetActive(false);
			}
		}else{
			rechargeBackSprite.gameObject.SetActive(false);
		}

		if(isNoDiamon){
			typeTexture[1].gameObject.SetActive(true);
			typeTexture[0].gameObject.SetActive(false);
		}else{
			typeTexture[1].gameObject.SetActive(false);
			typeTexture[0].gameObject.SetActive(true);
		}
		
		shopData = _shopData;
		// Only the five listed prices change sprites; any other price keeps the sprite names
		// already set on the prefab. Prices 1900 and 2900 share the same type sprite.
		switch(shopData.goodsPrice)
		{
		case 200:
			typeSprite.spriteName = "car_shangcheng_zuan0";
			typeNameSprite.spriteName = "car_zuanshierci_yihe";
			priceSprite.spriteName = "car_zuanshierci_2";
			numSprite.spriteName = "car_zuanshierci_200";
			break;
		case 600:
			typeSprite.spriteName = "car_shangcheng_zuan1";
			typeNameSprite.spriteName = "car_zuanshierci_yidai";
			priceSprite.spriteName = "car_zuanshierci_6";
			numSprite.spriteName = "car_zuanshierci_660";
			break;
		case 1000:
			typeSprite.spriteName = "car_shangcheng_zuan2";
			typeNameSprite.spriteName = "car_zuanshierci_yidui";
			priceSprite.spriteName = "car_zuanshierci_10";
			numSprite.spriteName = "car_zuanshierci_2300";
			break;
		case 1900:
			typeSprite.spriteName = "car_shangcheng_zuan3";
			typeNameSprite.spriteName = "car_zuanshierci_yixiang";
			priceSprite.spriteName = "car_zuanshierci_19";
			numSprite.spriteName = "car_zuanshierci_3600";
			break;
		case 2900:
			typeSprite.spriteName = "car_shangcheng_zuan3";
			typeNameSprite.spriteName = "car_zuanshierci_yiche";
			priceSprite.spriteName = "car_zuanshierci_29";
			numSprite.spriteName = "car_zuanshierci_7500";
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Diamond goods start the external payment and pass this object's name and "PayResult", which
	/// matches the handler below. Silver goods are settled at once: goodsNums[0] coins are added
	/// and goodsPrice diamonds are subtracted on the top bar, then the dialog closes. Other token
	/// types do nothing.
	/// </summary>
	public void OnClickBuyButton(){
		if(shopData.goodsType[0] == Token.TOKENID_DIAMON){
			ToolsUtil.Buy(shopData.goodsKey,shopData.goodsPrice,this.gameObject.name,"PayResult");
		}else if(shopData.goodsType[0] == Token.TOKENID_SILVER){
			MainScreenTopDataManager.instance.UpDateCoinLabel(shopData.goodsNums[0],true);
			MainScreenTopDataManager.instance.UpDateDiamonLabel(-(shopData.goodsPrice),0);
			OnClickCloseButton();
		}

		// The event is logged as soon as the payment is started, so it is recorded whether or not
		// the payment later succeeds.
		if(shopData.goodsType[0] == Token.TOKENID_DIAMON){
			switch(shopData.goodsPrice)
			{
			case 200:
				ToolsUtil.userEvent("11","buy_200_stone_count","200Daimon","0");
				break;
			case 600:
				ToolsUtil.userEvent("11","buy_600_stone_count","600Daimon","0");
				break;
			case 1000:
				ToolsUtil.userEvent("11","buy_1000_stone_count","1000Daimon","0");
				break;
			case 1900:
				ToolsUtil.userEvent("11","buy_2000_stone_count","1900Daimon","0");
				break;
			case 2900:
				ToolsUtil.userEvent("11","buy_3000_stone_count","2900Daimon","0");
				break;
			default:
				break;
			}
		}
	}

	public void OnClickOtherButton(){
		// Makes the same payment request as the buy button, but through the platform's payment
		// chooser, and logs no analytics event.
		JNI.showPayChooseSDK(shopData.goodsKey,shopData.goodsPrice,this.gameObject.name,"PayResult");
	}

	/// <summary>
	/// Only the first '|'-separated field is read. For example, "0|x" records the purchase and
	/// closes the dialog. "1|x", or an empty string (which splits to [""]), shows the localized
	/// failure toast and leaves the dialog open.
	/// </summary>
	public void PayResult(string _code){
		string[] back = _code.Split('|');

		if(back[0].Equals("0")){
			DataBaseConnectionControl.PayResult(shopData);
			OnClickCloseButton();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}

	public void OnClickCloseButton(){
		// Destroy takes effect at the end of the frame, so the lines below still run on this
		// instance. The effect camera is turned back on only for a level-1 dialog.
		Destroy(this.gameObject);
		if(RoadInfo.g_currentRoad != null)
		{
			RoadInfo.g_currentRoad.RoadSetEnable(true);
		}

		if(MainScreenTopButtonManager.instance.effectCamera != null&& currentDialog_Level == 1)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
		} 
		GeneralUtil.isButtonClick = false;
	}

}

/// <summary>
/// One row of ShopDataTable. Index 0 of goodsNums and goodsType is the only element that the
/// dialogs and slots read.
/// </summary>
public class ShopData{
	public int id;
	public string goodsKey;
	public string goodsName;
	public int[] goodsNums;
	public int[] goodsType;
	public bool isActivePackage;
	/// <summary>
	/// This is the position assigned by sortAllShopDataList; rows not named in its ids keep their
	/// earlier value.
	/// </summary>
	public int orderSortValue;
	public int goodsPrice;
	public int goodsPriceTokenId;
	public int giveNums;
	public bool isBuy;

	/// <summary>
	/// Process-wide cache shared by every caller. It is filled once and then reused, so later
	/// database changes are not seen.
	/// </summary>
	private static List<ShopData> baseShopDataList;

	public override string ToString ()
	{
		return "id="+this.id+",goodsKey=" + this.goodsKey +",goodsName="+this.goodsName+",goodsNums="+ToolsUtil.paresObjectArrayToString(this.goodsNums)+",goodsType="
			+ToolsUtil.paresObjectArrayToString(this.goodsType)+",goodsPrice=" + this.goodsPrice+",goodsPriceTokenId="+this.goodsPriceTokenId+",giveNums="+this.giveNums;
	}

	/// <summary>
	/// Only the first call opens database.db, reads the whole ShopDataTable, converts it and closes
	/// the connection. Later calls return the same list instance, so changes a caller makes to
	/// entries are seen by everyone.
	/// </summary>
	public static List<ShopData> getAllShopDataList(){
		if(baseShopDataList == null){
			SQLiteHelper sqliteHelper = new SQLiteHelper ("database.db");
			baseShopDataList = ToolsUtil.parseDataTableToList<ShopData>(new ShopData(),ToolsUtil.paresSqliteDataReaderToDataTable(sqliteHelper.ReadFullTable ("ShopDataTable"),false));
			sqliteHelper.CloseConnection ();
		}
		return baseShopDataList;
	}

	/// <summary>
	/// Each row whose id appears in ids gets orderSortValue equal to that id's index. For example,
	/// ids {5,2} gives row 5 the value 0 and row 2 the value 1. Unknown ids are skipped, and a
	/// repeated id keeps its last index. The cache is then replaced with the list that
	/// SortShopDataList_Asc returns.
	/// </summary>
	public static void sortAllShopDataList(int[] ids){
		getAllShopDataList();
		for (int i = 0; i < ids.Length; i ++) {
			for(int j = 0; j < baseShopDataList.Count; j ++){
				ShopData _data = baseShopDataList[j];
				if(_data.id == ids[i])
				{
					_data.orderSortValue = i;
					// Ids are treated as unique, so the search stops at the first matching row.
					break;
				}
			}
		}
		baseShopDataList = ToolsUtil.SortShopDataList_Asc(baseShopDataList);
	}
}

/// <summary>
/// Purchase dialog that also shows a rate sprite. Its lifecycle and payment handling match
/// ShopBuyDiamonFrame, but it has no first-charge banner logic and no silver branch.
/// </summary>
public class ShopRatePackage : DialogParent {
	public UISprite 		typeSprite;
	public UISprite 		priceSprite;
	public UISprite 		rechargeBackSprite;
	public UISprite 		rateSprite;//折扣
	

	private ShopData 			shopData;

	public GameObject otherPayWay;
	public UISprite diamonNameSprite;

	void Start(){
		GeneralUtil.isButtonClick = true;
		
		if(MainScreenTopButtonManager.instance.effectCamera != null)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
		} 

		if(ToolsUtil.isShowOtherPayButton()){
			otherPayWay.SetActive(true);
		}else{
			otherPayWay.SetActive(false);
		}
	}
	
	
	void Update () {
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}
	
	public void SetShopFrameData(ShopData _shopData,bool isNoDiamon){
		shopData = _shopData;
		// Prices 200 and 600 set only the type and price sprites. Prices 1000, 1900 and 2900 also
		// set the refund, rate and name sprites. Other prices leave the prefab's sprites as they
		// are.
		switch(shopData.goodsPrice)
		{
		case 200:
			typeSprite.spriteName = "car_shangcheng_zuan0";
			priceSprite.spriteName = "car_zuanshierci_2";
			break;
		case 600:
			typeSprite.spriteName = "car_shangcheng_zuan1";
			priceSprite.spriteName = "car_zuanshierci_6";
			break;
		case 1000:
			typeSprite.spriteName = "car_shangcheng_zuan2";
			priceSprite.spriteName = "car_zuanshierci_10";
			rechargeBackSprite.spriteName = "car_zuanshierci_4600";
			rateSprite.spriteName = "car_zuanshierci_beishu_2";
			diamonNameSprite.spriteName = "car_zuanshierci_yidui";
			break;
		case 1900:
			typeSprite.spriteName = "car_shangcheng_zuan3";
			priceSprite.spriteName = "car_zuanshierci_19";
			rechargeBackSprite.spriteName = "car_zuanshierci_10800";
			rateSprite.spriteName = "car_zuanshierci_beishu_3";
			diamonNameSprite.spriteName = "car_zuanshierci_yixiang";
			break;
		case 2900:
			typeSprite.spriteName = "car_shangcheng_zuan3";
			priceSprite.spriteName = "car_zuanshierci_29";
			rechargeBackSprite.spriteName = "car_zuanshierci_30000";
			rateSprite.spriteName = "car_zuanshierci_beishu_4";
			diamonNameSprite.spriteName = "car_zuanshierci_yiche";
			break;
		default:
			break;
		}
	}
	
	public void OnClickBuyButton(){
		// Only diamond goods start a payment; other token types do nothing here.
		if(shopData.goodsType[0] == Token.TOKENID_DIAMON){
			ToolsUtil.Buy(shopData.goodsKey,shopData.goodsPrice,this.gameObject.name,"PayResult");
		}
		
		// Logged when the payment starts, regardless of its result, with the same event keys as
		// ShopBuyDiamonFrame.
		if(shopData.goodsType[0] == Token.TOKENID_DIAMON){
			switch(shopData.goodsPrice)
			{
			case 200:
				ToolsUtil.userEvent("11","buy_200_stone_count","200Daimon","0");
				break;
			case 600:
				ToolsUtil.userEvent("11","buy_600_stone_count","600Daimon","0");
				break;
			case 1000:
				ToolsUtil.userEvent("11","buy_1000_stone_count","1000Daimon","0");
				break;
			case 1900:
				ToolsUtil.userEvent("11","buy_2000_stone_count","1900Daimon","0");
				break;
			case 2900:
				ToolsUtil.userEvent("11","buy_3000_stone_count","2900Daimon","0");
				break;
			default:
				break;
			}
		}
	}
	
	public void OnClickOtherButton(){
		JNI.showPayChooseSDK(shopData.goodsKey,shopData.goodsPrice,this.gameObject.name,"PayResult");
	}
	
	public void PayResult(string _code){
		string[] back = _code.Split('|');
		
		// Same result format as ShopBuyDiamonFrame.PayResult: a first field of "0" records the
		// purchase and closes the dialog, and anything else shows the failure toast.
		if(back[0].Equals("0")){
			DataBaseConnectionControl.PayResult(shopData);
			OnClickCloseButton();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}
	
	public void OnClickCloseButton(){
		Destroy(this.gameObject);
		if(RoadInfo.g_currentRoad != null)
		{
			RoadInfo.g_currentRoad.RoadSetEnable(true);
		}
		
		if(MainScreenTopButtonManager.instance.effectCamera != null&& currentDialog_Level == 1)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
		} 
		GeneralUtil.isButtonClick = false;
	}

}
