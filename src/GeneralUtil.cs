/*
 * Gathers static helpers for the game's UI and player checks. Many public methods load a prefab
 * from Resources, instantiate it under the scene object named "Container" (or "UI Root"), reset
 * its local scale and position, and pass it data through a component setter. Several prefabs and
 * live instances are cached in static fields, so one loaded asset or object is reused across
 * calls; the loading overlay's open and close methods share one instance and the isWlanLoading
 * flag. Other helpers read player state through UserHelper and the shop and component tables to
 * answer purchase, equip and upgrade questions, while saveTime and timePass store and compare
 * timestamps in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 通用工具类
/// </summary>
public class GeneralUtil : MonoBehaviour {
	
	/// 购买确认框层级，用于Back时关闭命名冲突
	/// 0  不存在 关卡失败 关卡暂停等购买确认框
	/// 1  解锁部件界面Tab3
	/// 2  改装厂Tag3
	/// 3  军械库
	/// 4  新手引导
	/// 5  跑图奖励界面
	/// 6  车辆改装界面
	/// 7  车库
	/// 8  主界面点击七日限时礼包
	/// 9  通关奖励领取界面
	/// 10  引导领钻石界面
	public static int dialog_Level;
	
	public static bool isButtonClick;
	
	public static int shopPayWay=0;
	
	/// <summary>
	/// Holds -1 as its initial value.
	/// </summary>
	public static int bigPackageFrameLimit=-1;
	
	public const bool isShowPart=true;
	
	public static bool isWlanLoading;
	
	public static DateTime beginLoadingTime;
	
	/// <summary>
	/// Ids of shop entries, compared against ShopData.id by the package loaders below.
	/// </summary>
	public const int TUHAOPACKAGEPRICE=12;
	public const int HAOHUAPACKAGEPRICE=13;
	public const int BUJIANPACKAGEPRICE=14;
	public const int RECHARGETWOBACK=15;
	public const int RECHARGETHREEBACK=16;
	public const int RECHARGEFOURBACK=17;
	public const int DIMEPACKAGEPRICE=18;
	public const int PACKAGEPRICE=10;
	
	private static GameObject _GeneralNoticeFrameGameObject;
	
	private static GameObject _generalClickNoticeGameObject;
	
	public static DateTime onLineTimeForSevenDay;
	public static DateTime onLineTimeForMission;
	
	public static bool isFailStrongCar;
	
	/// <summary>
	/// Evaluated once when the class is first used: true unless the app id equals the literal
	/// "9119". It selects which offer generalNoCoinNotice builds.
	/// </summary>
	public static bool isExchangeThousand=!ToolsUtil.getAppid().Equals("9119");
	
	/// <summary>
	/// Fixed offer used when isExchangeThousand is true: 1000 diamonds for 1000*1000 coins. The
	/// first constant is also the coins-per-diamond ratio in the other branch.
	/// </summary>
	private const int noCoinSumeDaimonNum=1000;
	private const int noCoinExchangeCoinNum=1000*1000;
	
	/// <summary>
	/// Shop ids collected by RechargeBackGift. Entries are kept in shop-list order, not in the
	/// order of this array.
	/// </summary>
	private static int[] rechargeBackId=new int[]{RECHARGETWOBACK,RECHARGETHREEBACK,RECHARGEFOURBACK};
	
	/// <summary>
	/// Creates a new notice from the cached frame prefab on each call. An active object named
	/// "Container" must exist, because a null Find result would throw on .transform.
	/// </summary>
	public static void GeneralNotice(string text, bool isCoinOrDaimon)
    {
		
		GameObject obj	=	GameObject.Instantiate(getGeneralNoticeGameObject()) as GameObject;
		
		obj.transform.parent = GameObject.Find("Container").transform;
		obj.transform.localScale=Vector3.one;
		obj.transform.localPosition=Vector3.zero;
		
		obj.GetComponent<GeneralNotice>().SetNoticeMessage(text, isCoinOrDaimon);
	}

	/// <summary>
	/// The argument is used only when isExchangeThousand is false. For example, if the chosen shop
	/// price is 6, the dialog offers 6 diamonds for 6*1000 = 6000 coins.
	/// </summary>
	public static void generalNoCoinNotice (int _noCoinExchangeCoinNum)
	{
		GameObject obj;
		GameObject prefabObj = null;
		if (prefabObj == null) {
			prefabObj = UnityEngine.Resources.Load ("GeneralObj/NoCoinGeneralButton") as GameObject;
		}
		obj = GameObject.Instantiate (prefabObj) as GameObject;
		obj.transform.parent = GameObject.Find ("Container").transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		
		if (isExchangeThousand) {
			obj.GetComponent<GeneralNoCoin> ().SetNoCoinData (noCoinSumeDaimonNum, noCoinExchangeCoinNum);
		} else {
			int daimonNum=exchangeCoinNeedDiamon(_noCoinExchangeCoinNum);
			obj.GetComponent<GeneralNoCoin>().SetNoCoinData(daimonNum, daimonNum*noCoinSumeDaimonNum);
		}
	}
	
	/// <summary>
	/// Computes the shortfall, needCoin minus current gold. Among entries with exactly one goods
	/// type equal to 100003, it picks the one with the smallest goodsNums[0] that still covers the
	/// shortfall. If none covers it, it falls back to the entry with the largest goodsNums[0] of
	/// any type. The result is that entry's goodsPrice. For example, needing 5000 with 2000 gold
	/// gives a shortfall of 3000; among packs of 2000, 5000 and 10000 coins, the 5000 pack's price
	/// is returned.
	/// </summary>
	public static int exchangeCoinNeedDiamon(int needCoin)
	{
		UserHelper userHepler=new UserHelper();
		userHepler.initUserMessage();
		int lackCoinNum=needCoin-userHepler.goldNumber;
		List<ShopData> list = ShopData.getAllShopDataList();
		ShopData minPriceNoCoinShop=null;
		ShopData maxPriceNoCoinShop=null;
		for (int i = 0; i < list.Count; i++) {
			ShopData shopData = list [i];
			if (maxPriceNoCoinShop == null) {
				maxPriceNoCoinShop = shopData;
			} else if (shopData.goodsNums[0] > maxPriceNoCoinShop.goodsNums[0]) {
				maxPriceNoCoinShop=shopData;
			}
			
			if (shopData.goodsType.Length == 1) {
				if (shopData.goodsType [0] == 100003) {
					if(lackCoinNum<=shopData.goodsNums[0]){
						// Strict greater-than, so among equal amounts the earliest entry in the
						// list is kept.
						if(minPriceNoCoinShop==null||(minPriceNoCoinShop!=null&&minPriceNoCoinShop.goodsNums[0]>shopData.goodsNums[0])){
							minPriceNoCoinShop=shopData;
						}
					}
				}
			}
		}
		
		return minPriceNoCoinShop!=null?minPriceNoCoinShop.goodsPrice:maxPriceNoCoinShop.goodsPrice;
	}
	
	/// <summary>
	/// Loads the prefab only on first use; later calls return the cached reference.
	/// </summary>
	private static GameObject getGeneralNoticeGameObject() {
		if (_GeneralNoticeFrameGameObject == null) {
			_GeneralNoticeFrameGameObject = UnityEngine.Resources.Load("GeneralObj/GeneralNoticeFrame") as GameObject;
		}
		return _GeneralNoticeFrameGameObject;
	}
	
	/// <summary>
	/// Parents under "UI Root" rather than "Container". buttonpath is passed through to the notice
	/// component.
	/// </summary>
	public static void GeneralButtonClickNotice(string text,string buttonpath)
    {
		GameObject obj	=	GameObject.Instantiate(getGeneralClickNoticeGameObject()) as GameObject;
		
		obj.transform.parent = GameObject.Find("UI Root").transform;
		obj.transform.localScale=Vector3.one;
		obj.transform.localPosition=Vector3.zero;
		
		obj.GetComponent<GeneralClickNotice>().SetNoticeMessage(text,buttonpath);
	}
	
	private static GameObject getGeneralClickNoticeGameObject() {
		if (_generalClickNoticeGameObject == null) {
			_generalClickNoticeGameObject = UnityEngine.Resources.Load("GeneralObj/GeneralButtonClick") as GameObject;
		}
		return _generalClickNoticeGameObject;
	}

	/// <summary>
	/// Returns the new instance so the caller can configure it; the prefab is loaded fresh on every
	/// call.
	/// </summary>
	public static GameObject GeneralNoticeButton(){
		GameObject obj	=	GameObject.Instantiate(UnityEngine.Resources.Load("GeneralObj/GeneralButton")) as GameObject;
		obj.transform.parent = GameObject.Find("Container").transform;
		obj.transform.localScale=Vector3.one;
		obj.transform.localPosition=Vector3.zero;
		return obj;
	}
	
	/// <summary>
	/// When JNI reports that the system quit dialog should not be shown, the in-game confirm dialog
	/// from ToolsUtil is used. Otherwise, element 7 of the main screen's object array is activated,
	/// so MainScreenTopDataManager.instance must exist.
	/// </summary>
	public static void QuitGameAppId()
	{
		if(!JNI.isShowSystemQuitDialog()){
			ToolsUtil.showQuitGameConfirmDialog();
		}else{
			MainScreenTopDataManager.instance.MainScreenObjs[7].SetActive(true);
		}
	}
	
	/// <summary>
	/// Single loading overlay shared by OpenLoading and CloseLoading.
	/// </summary>
	private static GameObject obj;
	/// <summary>
	/// Creates the overlay once and then only reactivates it, so repeated opens never stack copies.
	/// The flag is set before the instance check.
	/// </summary>
	public static void OpenLoading()
	{
		isWlanLoading=true;
		if(obj==null){
			obj=GameObject.Instantiate(Resources.Load("Loading/WlanLoading")) as GameObject;
			obj.transform.parent=GameObject.Find("Container").transform;
			obj.transform.localPosition=Vector3.zero;
			obj.transform.localScale=Vector3.one;
		}
		
		obj.SetActive(true);
	}
	
	/// <summary>
	/// The flag is cleared only when an overlay exists; closing before any open leaves
	/// isWlanLoading unchanged.
	/// </summary>
	public static void CloseLoading()
	{
		if(obj!=null){
			obj.SetActive(false);
			isWlanLoading=false;
		}
	}
	
	//奖励界面
	private static GameObject preferFrameInstance;
	/// <summary>
	/// Reuses one reward frame: each call reparents it, resets its transform, replaces its content
	/// and activates it. IntegralShopExchange passes 1 as preferType.
	/// </summary>
	public static void PreferFrame(List<ExchangeDataMessage> exchangeDataMessageList, int preferType)
	{
		if(preferFrameInstance == null) {
			preferFrameInstance = GameObject.Instantiate(Resources.Load("Prefer/ObjPrefer")) as GameObject;
		}
		GameObject _preferFrameInstance = preferFrameInstance;
		_preferFrameInstance.transform.parent = GameObject.Find("Container").transform;
		_preferFrameInstance.transform.localScale = Vector3.one;
		_preferFrameInstance.transform.localPosition = Vector3.zero;
		
		_preferFrameInstance.GetComponent<PreferManager>().SetPreferMessage(exchangeDataMessageList, preferType);
		_preferFrameInstance.SetActive(true);
	}
	
	/// <summary>
	/// 距离上次保存时间已经过去的时间
	/// </summary>
	public static TimeSpan timePass(int order)
	{
		string savedTime = string.Empty;
		switch (order) {
		case 0:
			savedTime = PlayerPrefs.GetString("WharfTime1", string.Empty);
			break;
		case 1:
			savedTime = PlayerPrefs.GetString("WharfTime2", string.Empty);
			break;
		case 2:
			savedTime = PlayerPrefs.GetString("WharfTime3", string.Empty);
			break;
		}
		TimeSpan passTime;
		if (savedTime.Equals(string.Empty)) {
			passTime = new TimeSpan(1, 1, 1, 1, 1);
			return passTime;
		}
		// Parses the text written by saveTime in the "yyyy-MM-dd HH:mm:ss" format; seconds are the
		// finest unit kept.
		DateTime lastTime = DateTime.Parse(savedTime);
		passTime = DateTime.Now - lastTime;
		return passTime;
	}
	
	/// <summary>
	/// 保存当前时间
	/// </summary>
	public static void saveTime(int order)
	{
		DateTime now = DateTime.Now;
		switch (order) {
		case 0:
			PlayerPrefs.SetString("WharfTime1", now.ToString("yyyy-MM-dd HH:mm:ss"));
			break;
		case 1:
			PlayerPrefs.SetString("WharfTime2", now.ToString("yyyy-MM-dd HH:mm:ss"));
			break;
		case 2:
			PlayerPrefs.SetString("WharfTime3", now.ToString("yyyy-MM-dd HH:mm:ss"));
			break;
		}
	}
	
	/// <summary>
	/// Expects at least four components in the 0 to 255 range. For example, {255,128,0,255} becomes
	/// (1, about 0.502, 0, 1).
	/// </summary>
	public static UnityEngine.Color ColorRgba(float[] strRgba)
	{
		UnityEngine.Color color;
		color = new UnityEngine.Color();
		float r=strRgba[0]/255f;
		float g=strRgba[1]/255f;
		float b=strRgba[2]/255f;
		float a=strRgba[3]/255f;
		color = new UnityEngine.Color(r,g,b,a);
		return color;
	}
	
	/// <summary>
	/// Detects loading by looking for an active scene object with the exact name
	/// "LoadingUIRoot(Clone)".
	/// </summary>
	public static bool isLoading()
	{
		bool isLoading = false;
		GameObject loadingObj = GameObject.Find("LoadingUIRoot(Clone)");
		if (loadingObj != null && loadingObj.activeSelf) {
			isLoading = true;
		}
		return isLoading;
	}
	
	private static GameObject objPackagePrefab;
	private static ShopData packageData;
	/// <summary>
	/// Handles only the three big-package ids; any other id does nothing. Each case shows the
	/// package only if its ParamsUtil gate allows it.
	/// </summary>
	public static void GetBigPackage(int packageId)
	{
		switch(packageId)
		{
		case TUHAOPACKAGEPRICE:
			if(ParamsUtil.gift_TuHaoIsCanShow()){
				// Pauses the current road only while a game is running and not over, so the
				// package opens over a frozen run.
				if (CameraController.g_pMainCamera!=null&&!CameraController.g_pMainCamera.isGameOver&&RoadInfo.g_currentRoad!=null) {
					RoadInfo.g_currentRoad.RoadSetEnable(false);
				}
				ToolsUtil.userEvent("13","buy_tuhao_gift_show","tuhaodalibaoShow", "0");
				LoadPackage(TUHAOPACKAGEPRICE);
			}
			break;
		case HAOHUAPACKAGEPRICE:
			if(ParamsUtil.gift_HaoHuIsCanShow()){
				if (CameraController.g_pMainCamera!=null&&!CameraController.g_pMainCamera.isGameOver&&RoadInfo.g_currentRoad!=null) {
					RoadInfo.g_currentRoad.RoadSetEnable(false);
				}
				ToolsUtil.userEvent("13","buy_haohua_gift_show","haohuadalibaoShow", "0");
				LoadPackage(HAOHUAPACKAGEPRICE);
			}
			break;
		case BUJIANPACKAGEPRICE:
			if(ParamsUtil.gift_BuJianIsCanShow()){
				if (CameraController.g_pMainCamera!=null&&!CameraController.g_pMainCamera.isGameOver&&RoadInfo.g_currentRoad!=null) {
					RoadInfo.g_currentRoad.RoadSetEnable(false);
				}
				ToolsUtil.userEvent("13","buy_bujian_gift_show","bujiandalibaoShow", "0");
				LoadPackage(BUJIANPACKAGEPRICE);
			}
			break;
		}
	}
	
	/// <summary>
	/// 加载礼包
	/// </summary>
	/// <param name="packageId">礼包id</param>
	private static void LoadPackage(int packageId)
	{
		// Takes the first shop entry whose id matches.
		List<ShopData> list = ShopData.getAllShopDataList();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].id == packageId)
			{
				packageData = list[i];
				break;
			}
		}
		
		if(packageData!=null){
			if(objPackagePrefab == null) {
				objPackagePrefab = Resources.Load("Shop/BigPackage") as GameObject;
			}
			GameObject obj=GameObject.Instantiate(objPackagePrefab) as GameObject;
			obj.transform.parent=GameObject.Find("Container").transform;
			obj.transform.localScale=Vector3.one;
			obj.transform.localPosition=Vector3.zero;
			// Appends the id to the clone's name; for example, id 12 yields a name ending in
			// "(Clone)12".
			obj.name+=packageId;
			obj.GetComponent<BigPackageManager>().SetPackageData(packageData,packageId);
		}
	}
	
	private static ShopData shopData;
	/// <summary>
	/// 钻石包
	/// </summary>
	public static void GetNoDiamonPackage()
	{
		// Looks up the PACKAGEPRICE entry (id 10) into the static shopData, then always opens the
		// diamond package frame with it, passing true as the second argument.
		List<ShopData> list = ShopData.getAllShopDataList();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].id == PACKAGEPRICE)
			{
				shopData = list[i];
				break;
			}
		}
		
		GameObject obj=(GameObject.Instantiate(Resources.Load("Shop/ShopDiamonPackage")) as GameObject);
		obj.transform.parent=GameObject.Find("Container").transform;
		obj.transform.localScale=Vector3.one;
		obj.transform.localPosition=Vector3.zero;
		obj.GetComponent<ShopBuyDiamonFrame>().SetShopFrameData(shopData,true);
	}
	
	/// <summary>
	/// Runs only while ParamsUtil reports the recharge activity as shown.
	/// </summary>
	public static void RechargeBackGift(){
		
		if(ParamsUtil.rechargeActivityIsShow()){
			GameObject obj;
			GameObject prefabObj =null;
			List<ShopData> list = new List<ShopData>();
			List<ShopData> needList = new List<ShopData>();
			list = ShopData.getAllShopDataList();
			for (int i = 0; i < list.Count; i++)
			{
				// Checks every recharge-back id for each shop entry, so a shop entry listed twice
				// is added twice.
				for(int j=0;j<rechargeBackId.Length;j++){
					if (list[i].id == rechargeBackId[j])
					{
						needList.Add(list[i]);
					}
				}
			}
			
			if (prefabObj == null) {
				prefabObj = UnityEngine.Resources.Load ("Shop/RechargeBackGift") as GameObject;
			}
			obj = GameObject.Instantiate (prefabObj) as GameObject;
			obj.transform.parent = GameObject.Find ("Container").transform;
			obj.transform.localScale = Vector3.one;
			obj.transform.localPosition = Vector3.zero;
			obj.GetComponent<RechargeBackGift>().SetBackGiftData(needList);
			
		}
		
	}

	public static void DimePackage(){
		
		// Fills the static dimeData with the first DIMEPACKAGEPRICE (id 18) entry and opens the
		// frame only when an entry has been found.
		if(ParamsUtil.gift_TeHuiIsCanShow()){
			GameObject obj;
			GameObject prefabObj =null;
			List<ShopData> list = ShopData.getAllShopDataList();
			for (int i = 0; i < list.Count; i++) {
				if (list [i].id == DIMEPACKAGEPRICE) {
					dimeData = list [i];
					break;
				}
			}
			
			if(dimeData!=null){
				if (prefabObj == null) {
					prefabObj = UnityEngine.Resources.Load ("Shop/DimePackage") as GameObject;
				}
				obj = GameObject.Instantiate (prefabObj) as GameObject;
				obj.transform.parent = GameObject.Find ("Container").transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.GetComponent<DimePackageManager> ().SetDimePackageData (dimeData);
			}
		}
	}
	
	public static void IntegralShopExchange()
	{//换红包消息派发
		// Reads the result of the latest exchange from ChampionShipsSeverData. int.Parse throws a
		// FormatException if exchangeExType is not numeric, and this happens before the success
		// check.
		ChampionShipsSeverData mData= ChampionShipsSeverData.getChampionShipsServerData();
	
		bool isSuccessConsumExtype=mData.serverResponseState;
		
		string extype=mData.exchangeExType;
		
		int curExchangeMypoint=mData.mypoint;
		
		IntegrationMallData mallData = IntegrationMallData.getIntegratiomMallDataById(int.Parse(extype));
		// On success, saves the reward through ToolsUtil, shows it in the reward frame and
		// refreshes the open integral shop, if any. On failure, it shows the localized failure
		// text as a notice.
		if(isSuccessConsumExtype)
			{
				if(mallData!=null){
					List<ExchangeDataMessage> exchangeDataMessageList=ToolsUtil.saveMessageById(mallData.typeId,mallData.exchangeNumber);
					PreferFrame(exchangeDataMessageList,1);
				}
				
				if(IntegralShop.instance!=null){
					IntegralShop.instance.UpdateIntegralShopData();
				}
			}else{
				GeneralNotice(MyLocalization.getMessageByKey("EXCHANGEFAILED",Language.chinese),false);
			}
	}
	
	/// <summary>
	/// 试跑界面
	/// </summary>
	private static GameObject tryDriveObj;
	private static GameObject tryDrivePrefab;
	/// <summary>
	/// 点击试跑
	/// </summary>
	public static void TryDrive(UserCarData _userCarData){
		if(tryDrivePrefab == null) {
			tryDrivePrefab = Resources.Load("TryDrive/TryDriveObj") as GameObject;
		}
		tryDriveObj=GameObject.Instantiate(tryDrivePrefab) as GameObject;
		tryDriveObj.transform.parent=GameObject.Find("Container").transform;
		tryDriveObj.transform.localPosition=Vector3.zero;
		tryDriveObj.transform.localScale=Vector3.one;
		tryDriveObj.GetComponent<TryDriveManager>().OnSetTryDriveCarData(_userCarData);
	}
	
	/// <summary>
	/// 购车礼包
	/// </summary>
	private static GameObject buyCarObj;
	private static GameObject buyCarObjPrefab;
	public static void BuyCarGiftPackage(UserCarData userCarData){
		if(buyCarObjPrefab == null) {
			buyCarObjPrefab = Resources.Load("Shop/BuyCarPackage") as GameObject;
		}
		buyCarObj=GameObject.Instantiate(buyCarObjPrefab) as GameObject;
		buyCarObj.transform.parent=GameObject.Find("Container").transform;
		buyCarObj.transform.localScale=Vector3.one;
		buyCarObj.transform.localPosition=Vector3.zero;
		buyCarObj.GetComponent<BuyCarPackage>().SetBuyCarData(userCarData);
	}
	
	private static GameObject powerObj;
	private static GameObject powerPrefab;
	/// <summary>
	/// The passed GameObject is handed to PowerPackage.SetBuyCarData along with the car data.
	/// </summary>
	public static void PowerBuyCarPackage(UserCarData _userCarData,GameObject obj){
		if(powerPrefab==null){
			powerPrefab=Resources.Load("Shop/PowerPackage")as GameObject;
		}
		buyCarObj=GameObject.Instantiate(powerPrefab) as GameObject;
		buyCarObj.transform.parent=GameObject.Find("Container").transform;
		buyCarObj.transform.localScale=Vector3.one;
		buyCarObj.transform.localPosition=Vector3.zero;
		buyCarObj.GetComponent<PowerPackage>().SetBuyCarData(_userCarData,obj);
	}

	/// <summary>
	/// Returns the color in the given row of a fixed table, with each component divided by 255;
	/// valid rows are 0 to 64. The table is rebuilt on every call.
	/// </summary>
	public static UnityEngine.Color ColorArr(int line)
	{
		UnityEngine.Color color;
		color = new UnityEngine.Color();
		float[,] bb = new float[,]{
			{0x61,0x61,0x61,255},//灰
			{25,0x49,0x1E,255},//绿
			{25,0x24,0x49,255},//蓝
			{0x1F, 0x06, 0x21, 255},//紫
			{0x49, 0x27, 25, 255},//橙
			{255,255,255,255},
			{173,255,0xA0,255},
			{130,242,244,255},
			{244,130,208,255},
			{245,194,112,255},
			{0xB8,0xB8,0xB8,255},
			{132,206,108,255},
			{102,121,255,255},
			{128,102,213,0xA0},
			{253,193,0x87,0xFF},
			{233,233,233,255},
			{72,207,173,255},
			{0,216,255,255},
			{255,155,252,0xA0},
			{248, 0x85, 48, 255},//橙
			{255, 255, 255, 0x78},
			{19, 255, 7, 120},
			{7, 170, 255, 120},
			{223, 7, 255, 120},
			{255, 71, 7, 120},
			{255,255,255,255},
			{34,150,19,255},
			{46,247,248,255},
			{222,131,219,0xDC},
			{0xF8, 0x84, 0x2E, 0xDC},
			{203,201,201,255},
			{0x3D, 0xAC, 0x34, 255},//绿
			{9,214,247,255},
			{246,97,242,206},
			{0xF7, 0xAB, 9, 0xC4},//橙
			{184,184,184,255},
			{177,253,0x87, 0xC4},
			{0x87, 0xA0, 253, 255},
			{139,123,193,255},
			{253,193,0x87, 0xDC},
			{0xB8, 0xB8, 0xB8, 230},
			{0xB1, 0xFD, 0x87, 0xC4},
			{120,146,228,255},
			{128,102,213,255},
			{0xFD, 0xC1, 0x87, 0xDC},
			{148,148,148,130},
			{0,255,24,120},
			{0,150,255,130},
			{139,123,193,120},
			{248,0x85,48,130},
			{0xE9, 0xE9, 0xE9, 0xDC},
			{0x84,0xCE,0x6C,0xDC},
			{0,216,255,0xDC},
			{0xFF, 0x9B, 0xFC, 0xC4},
			{0xFD, 0xC1, 0x87, 0xDC},
			{0xB8,0xB8,0xB8,230},
			{0x2A, 0xA0, 0x29, 0xE6},
			{0x45,0x8F,0xE7, 0xE6},
			{0x80,102,0xD5, 0xE6},
			{0xF8,0x90,0x42, 0xC4},
			{0xE9, 0xE9, 0xE9, 40},
			{41,255,13,60},
			{13,195,255,60},
			{255,91,0xE2, 60},
			{255,150,13,60}};
		float r=bb[line,0]/255;
		float g=bb[line,1]/255;
		float b=bb[line,2]/255;
		float a=bb[line,3]/255;
		color = new UnityEngine.Color(r,g,b,a);
		return color;
	}

	//是否能装备最佳部件
	public static bool isCanEquipBest(int componentType, ComponentData componentData)
	{
		bool isCanEquipBest = false;
		
		List<ComponentData> componentDatas = ComponentData.getAllUserComponentDataList();
		
		UserHelper userHelper = new UserHelper();
		userHelper.initUserMessage();
		
		if (componentData != null)
		{
			for (int i = 0; i < componentDatas.Count; i++)
			{
				if (componentDatas[i].componentType == componentData.componentType && !componentDatas[i].isUsed)
				{
					if(componentDatas[i].canEquipLevel > componentData.canEquipLevel)//更高的最佳
					{
						if (userHelper.playerLevel >= componentDatas[i].canEquipLevel)
						{
							isCanEquipBest = true;
							break;
						}
						else
						{
							// Assigning false here does not end the search; later components can
							// still set true.
							isCanEquipBest = false;
						}
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < componentDatas.Count; i++)
			{
				if (componentDatas[i].componentType == componentType && !componentDatas[i].isUsed)
				{
					if(userHelper.playerLevel >= componentDatas[i].canEquipLevel)
					{
						isCanEquipBest = true;
						break;
					}
					else
					{
						isCanEquipBest = false;
					}
				}
			}
		}
		return isCanEquipBest;
	}
	
	//是否能升级部件
	public static bool isCanLevelUp(ComponentData _componentData)
	{
		bool isCanLevelUp = false;
		
		UserHelper userHelper = new UserHelper();
		userHelper.initUserMessage();
		
		// Levels at or beyond the length of the materials table count as maxed.
		if (_componentData.componentStrongLevel < _componentData.materialNumbers.Length)
		{
			int costSum = _componentData.componentStrongConsume[_componentData.componentStrongLevel];
			switch(_componentData.componentStrongTokenID[_componentData.componentStrongLevel])
			{
			case 100003://金币
			{
				if (userHelper.goldNumber >= costSum)
				{
					isCanLevelUp = true;
				}
				else
				{
					isCanLevelUp = false;
					return isCanLevelUp;
				}
				break;
			}
			case 100002://钻石
			{
				if (userHelper.diamondsNumber >= costSum)
				{
					isCanLevelUp = true;
				}
				else
				{
					isCanLevelUp = false;
					return isCanLevelUp;
				}
				break;
			}
			}
			for (int i = 0; i < _componentData.materialIds[_componentData.componentStrongLevel].Length; i++)
			{
				int needPartId = _componentData.materialIds[_componentData.componentStrongLevel][i];
				int needSum = _componentData.materialNumbers[_componentData.componentStrongLevel][i];
				if (PartData.getAllUserPartDataByBaseId(needPartId).Count >= needSum)
				{
					isCanLevelUp = true;
				}
				else
				{
					isCanLevelUp = false;
					return isCanLevelUp;
				}
			}
		}
		else
		{
			isCanLevelUp = false;
		}
		return isCanLevelUp;
	}
	
	//当前装备的最佳
	public static bool equipIsBest(ComponentData componentdata, ComponentData componentEquipData)
	{
		bool tempBool = false;
		
		UserHelper userHelper = new UserHelper();
		userHelper.initUserMessage();
		
		List<ComponentData> componentDatas = ComponentData.getAllUserComponentDataList();
		if (userHelper.playerLevel >= componentdata.canEquipLevel)
		{
			if (componentEquipData != null)
			{
				if (componentdata.canEquipLevel > componentEquipData.canEquipLevel)
				{
					for (int i = 0; i < componentDatas.Count; i++)
					{
						if (componentDatas[i].componentType == componentdata.componentType && !componentDatas[i].isUsed && userHelper.playerLevel >= componentDatas[i].canEquipLevel)
						{
							if (componentdata.canEquipLevel >= componentDatas[i].canEquipLevel)
							{
								tempBool = true;
							}
							else
							{
								tempBool = false;
								break;
							}
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < componentDatas.Count; i++)
				{
					if (componentDatas[i].componentType == componentdata.componentType && !componentDatas[i].isUsed && userHelper.playerLevel >= componentDatas[i].canEquipLevel)
					{
						if (componentdata.canEquipLevel >= componentDatas[i].canEquipLevel)
						{
							tempBool = true;
						}
						else
						{
							tempBool = false;
							break;
						}
					}
				}
			}
		}
		else
		{
			tempBool = false;
		}
		return tempBool;
	}
	

	/// <summary>
	/// 部件类型名称
	/// </summary>
	/// <returns>The type name.</returns>
	/// <param name="partData">Part data.</param>
	public static string partTypeName(PartData partData)
	{
		string retName = string.Empty;
		switch (partData.partType) {
		case 1:
			retName = "car_gaizhuang_lingjian_tanhuang";
			break;
		case 2:
			retName = "car_gaizhuang_lingjian_chilun";
			break;
		case 3:
			retName = "car_gaizhuang_lingjian_xinpian";
			break;
		case 4:
			retName = "car_gaizhuang1_tushi" + partData.baseId.ToString ();
			break;
		case 5:
			retName = "car_gaizhuang1_tushi" + partData.baseId.ToString ();
			break;
		case 6:
			retName = "car_gaizhuang_mokuai_yingqing";
			break;
		case 7:
			retName = "car_gaizhuang_mokuai_chuandong";
			break;
		case 8:
			retName = "car_gaizhuang_mokuai_luntai";
			break;
		case 9:
			retName = "car_gaizhuang_mokuai_qiping";
			break;
		default:
			break;
		}

		return retName;
	}

	private static ShopData dimeData;
}
