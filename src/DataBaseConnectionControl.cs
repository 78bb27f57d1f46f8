/*
 * Keeps one persistent scene object that sends form-encoded POST requests to the game server and
 * hands the reply text to ToolsUtil.serverMessageControl. It also gathers static handlers for the
 * Escape key, payment results and the login callback. Awake publishes the instance and Start keeps
 * its GameObject alive across scene loads, so requestServerMessage works from any scene once the
 * object has awoken. Several paths end by calling GeneralUtil.CloseLoading to dismiss the loading
 * state. On quit, the online-time stamps are set and the helper for database.db is torn down.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DataBaseConnectionControl : MonoBehaviour {
#region 单例对象
	/// <summary>
	/// Instance控制单例对象自己
	/// </summary>
	public static DataBaseConnectionControl _instance = null;
	#endregion

	private void Awake() {
		_instance = this;
	}

	private void Start() {
		DontDestroyOnLoad(this.gameObject);
	}
	
	private void OnApplicationQuit() {
		// Both online-time markers get the same quit moment before the helper for database.db is
		// created and then destroyed.
		GeneralUtil.onLineTimeForMission = System.DateTime.Now;
		GeneralUtil.onLineTimeForSevenDay = System.DateTime.Now;
		SQLiteHelper sqliteHelper = new SQLiteHelper("database.db");
		sqliteHelper.destroy();
	}
	
	public void requestServerMessage(Dictionary<string,string> urlParams) {
		StartCoroutine(getServerMessage(urlParams));
	}
	
	/// <summary>
	/// Static, so it reads no instance state; it runs only through StartCoroutine on the live
	/// instance. Each pair becomes a POST form field, and messageParams mirrors them as
	/// key=value&amp; text used only in the log.
	/// </summary>
	static IEnumerator getServerMessage(Dictionary<string,string> urlParams) {
		urlParams = ToolsUtil.getConnectionServerParams(urlParams);
		
		string requesturl = "http://gameserver.example:1286/GameServer/newclient/index.jsp";
		ToolsUtil.debugLog("@#$ beginRequestServerMessage requesturl="+requesturl+",urlParams="+urlParams);
		
		WWWForm form = new WWWForm();
		StringBuilder messageParams = new StringBuilder();
		foreach(KeyValuePair<string,string> kv in urlParams) {
			form.AddField(kv.Key, kv.Value);
			messageParams.Append(kv.Key);
			messageParams.Append("=");
			messageParams.Append(kv.Value);
			messageParams.Append("&");
		}
		
		ToolsUtil.debugLog("@#$  form="+form+",messageParams="+messageParams);
		WWW loadfile = new WWW(requesturl,form);
		
		// Yields the WWW object until it completes. Loading is then closed before the raw text
		// reaches serverMessageControl, so the handler runs with the loading state already gone.
		while(!loadfile.isDone){
			yield return loadfile;
		}
		
		ToolsUtil.debugLog("@#$ loadfile="+loadfile.text+",messageParams="+messageParams);
		GeneralUtil.CloseLoading();
		ToolsUtil.serverMessageControl(loadfile.text);
	}
	#region 按键控制
	/// <summary>
	/// True only on the frame Escape goes down while no network loading is shown. If loading is up,
	/// that press closes it and reports false, so one Escape never both dismisses the loader and
	/// triggers the caller's action.
	/// </summary>
	public static bool isPhyicsKeyDown() {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(!GeneralUtil.isWlanLoading){
				return true;
			}else{
				GeneralUtil.CloseLoading();
				return false;
			}
		}else{
			return false;
		}
	}	
	#endregion
	
	public void quitGame(){
		Application.Quit();
		if(ToolsUtil.getTalkingDataState()){
			TalkingDataGA.OnEnd();
		}
	}
	
	public void onGamePause(){
		if(GameInUI.instance!=null){
			GameInUI.instance.OnClickPause();
		}
	}
		
	#region 支付码返回控制
	/// <summary>
	/// Reloads user data first so rechargeMoney reflects the stored total. A single item reads only
	/// index 0 of goodsType and goodsNums, while a package walks every index of goodsType against
	/// the same index of goodsNums. The success toast is shown on every path.
	/// </summary>
	public static void PayResult(ShopData shopData){
		UserHelper userHelper = new UserHelper();
		userHelper.initUserMessage();
		if(!shopData.isActivePackage){
			if(shopData.goodsType[0] == 100003){
				MainScreenTopDataManager.instance.UpDateCoinLabel(shopData.goodsNums[0],true);
			}else if(shopData.goodsType[0] == 100002){
				//当活动开启,且未首冲双倍时
				if(ParamsUtil.rechargeActivityIsShow() && !ParamsUtil.firstChargeDoubled_State()){
					// Ids below 8 get the plain amount; higher ids add giveNums, e.g.
					// goodsNums[0]=300 with giveNums=30 credits 330.
					if(shopData.id < 8){
						MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0],shopData.goodsPrice);
					}
					else{
						MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0]+shopData.giveNums,shopData.goodsPrice);
					}
				}else if(!ParamsUtil.rechargeActivityIsShow() && ParamsUtil.firstChargeDoubled_State()){
					// Doubled only while rechargeMoney is zero or less: a 60-diamond pack with
					// rechargeMoney 0 credits 120, and the same pack after any recharge credits
					// 60.
					if(userHelper.rechargeMoney <= 0){
						MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0]*2,shopData.goodsPrice);
					}else{
						MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0],shopData.goodsPrice);
					}
				}else if(ParamsUtil.rechargeActivityIsShow() && ParamsUtil.firstChargeDoubled_State()){
					// With both flags on, ids below 8 follow the doubling rule and higher ids
					// follow the giveNums bonus rule.
					if(shopData.id < 8){
						if(userHelper.rechargeMoney <= 0){
							MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0]*2,shopData.goodsPrice);
						}else{
							MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0],shopData.goodsPrice);
						}
					}else{
						MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0]+shopData.giveNums,shopData.goodsPrice);
					}
				}else{
					MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[0],shopData.goodsPrice);
				}
				// Refreshes shop slot 0, plus slot 1 when the pay-state flag checked here is true,
				// so the shop reflects the changed first-charge state.
				if(MainScreenShopManager.instance != null){
					if(ParamsUtil.isShowXiaoMiWXPay_State()){
						MainScreenShopManager.instance.LoadingShopSlotMessage(0);
						MainScreenShopManager.instance.LoadingShopSlotMessage(1);
					}else{
						MainScreenShopManager.instance.LoadingShopSlotMessage(0);
					}
				}
			}
		}
		else{
			// Package diamonds are credited with price 0, unlike single purchases, which pass
			// goodsPrice. Type 100009 and the listed ranges fall through with no update.
			for(int i = 0;i < shopData.goodsType.Length;i++){
				if(shopData.goodsType[i] == 100003)
					MainScreenTopDataManager.instance.UpDateCoinLabel(shopData.goodsNums[i],true);
				else if(shopData.goodsType[i] == 100002)
					MainScreenTopDataManager.instance.UpDateDiamonLabel(shopData.goodsNums[i],0);
				else if(shopData.goodsType[i] == 100009){
					//活力值不处理
				}else if(shopData.goodsType[i] >= 100101 && shopData.goodsType[i] <= 101005){
					//材料不处理
				}else if(shopData.goodsType[i] >= 200101 && shopData.goodsType[i] <= 201604){
					//装备不处理
				}else if(shopData.goodsType[i] >= 300101 && shopData.goodsType[i] <= 302105){
					//装备不处理
				}
			}
		}
		
		ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYSUCCESS",Language.chinese));
	}
	#endregion
	
	#region 测试代码
	public void loginAutoThinkCallBack(string loadingJson){
		UnityEngine.Debug.Log("@#$ loadingJson="+loadingJson);
		// An empty payload skips parsing, but the player ID label is still refreshed and loading
		// is still closed. The usercode is stored as the node's ToString text.
		if(!loadingJson.Equals(string.Empty)){
			ToolsUtil.debugLog("DataBaseConnectionControl loginAutoThinkCallBack() loadingJson="+loadingJson);
			Dictionary<string,JSONNode> loadingMessageList = JsonManagerHelper.parseStringToDictionary(loadingJson);
			if(loadingMessageList.ContainsKey("usercode")){
				JSONNode usercode_Node = loadingMessageList["usercode"];
				ParamsUtil.setUserServerId(usercode_Node.ToString());
			}
		}
		if(MainScreenPlayerMessage.instance != null){
			MainScreenPlayerMessage.instance.UpdatePlayerID();
		}
		GeneralUtil.CloseLoading();
	}
	#endregion
}
