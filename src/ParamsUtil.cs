/*
 * Holds process-wide static switches for gift icons, activities, the notice button and the
 * player's server id. It also keeps daily chest-use counters in PlayerPrefs. Each flag is written
 * by a setter and read back by a matching getter. The notice-button and push-notice setters both
 * go through canShowWebView. initChestUseLimiteMessage must run before the counters are read, or
 * they still hold their initial values of 5.
 */
using UnityEngine;

public class ParamsUtil{
	//特定充值活动图标的显示状态
	private static bool[] giftsIsCanShow=new bool[4];
	private static bool rechargeActivity=false;
	private static bool championshipsActivity=false;
	private static bool championshipsRankListActivity=false;
	private static bool firstChargeDoubledActivity=false;
	private static bool isPayFailedPushOtherPaySDKActivity=false;

	//宝箱免员使用限制    专家宝箱 扭蛋仓  英雄卡宝箱
	public static bool isChestUseLimite=true;
	public const int CHESTUSELIMITE_MAX_NUM = 5;
	/// <summary>
	/// One remaining-use counter per chest kind, in three slots. Indexes 0..2 match the PlayerPrefs
	/// keys chestUseLimite0, chestUseLimite1 and chestUseLimite2.
	/// </summary>
	public static int[] chestUseLimiteNumbers=new int[]{5,5,5};

	//公告按钮的可见状态
	private static bool isShowNoticeButton=false;
	private static bool isPushNoticeView=false;

	private static bool isShowXiaoMiWXPay=false;

	/// <summary>
	/// Empty until setUserServerId is called. getUserServerId returns the value unchanged.
	/// </summary>
	private static string userServerId=string.Empty;

	/// <summary>
	/// Compares today's local date, formatted as yyyyMMdd, with the stored chestUseLimiteTime. On
	/// the same day, each counter is read back from PlayerPrefs, defaulting to
	/// CHESTUSELIMITE_MAX_NUM. On a different or first day, the stored date is replaced and every
	/// stored counter is reset to CHESTUSELIMITE_MAX_NUM.
	/// </summary>
	public static void initChestUseLimiteMessage(){
		string userSaveTime=System.DateTime.Now.ToString("yyyyMMdd");
		bool isSameTime=userSaveTime.Equals(PlayerPrefs.GetString("chestUseLimiteTime",string.Empty));
		if(!isSameTime){
			PlayerPrefs.SetString("chestUseLimiteTime",userSaveTime);
		}
		for(int i=0;i<chestUseLimiteNumbers.Length;i++){
			if(isSameTime){
				chestUseLimiteNumbers[i]=PlayerPrefs.GetInt("chestUseLimite"+i,CHESTUSELIMITE_MAX_NUM);
			}else{
				PlayerPrefs.SetInt("chestUseLimite"+i,CHESTUSELIMITE_MAX_NUM);
			}
		}
	}
	/// <summary>
	/// Persists a single counter. order must be 0..2 or the array index throws. Call it after
	/// changing chestUseLimiteNumbers[order] so the value survives a restart on the same day.
	/// </summary>
	public static void saveChestUseLimiteMessage(int order){
		PlayerPrefs.SetInt("chestUseLimite"+order,chestUseLimiteNumbers[order]);
	}
	public static bool gift_TuHaoIsCanShow(){
		return giftsIsCanShow[0];
	}
	public static bool gift_HaoHuIsCanShow(){
		return giftsIsCanShow[1];
	}
	public static bool gift_BuJianIsCanShow(){
		return giftsIsCanShow[2];
	}
	public static bool gift_TeHuiIsCanShow(){
		return giftsIsCanShow[3];
	}
	public static void gift_Set_TuHaoIsCanShow(bool isShow){
		giftsIsCanShow[0]=isShow;
	}
	public static void gift_Set_HaoHuIsCanShow(bool isShow){
		giftsIsCanShow[1]=isShow;
	}
	public static void gift_Set_BuJianIsCanShow(bool isShow){
		giftsIsCanShow[2]=isShow;
	}
	public static void gift_Set_TeHuiIsCanShow(bool isShow){
		giftsIsCanShow[3]=isShow;
	}
	public static void rechargeActivity_Set_IsShow(bool isshow){
		rechargeActivity=isshow;
	}
	public static bool rechargeActivityIsShow(){
		return rechargeActivity;
	}
	public static void championshipsActivity_Set_State(bool isActivity){
		championshipsActivity=isActivity;
	}
	public static void championshipsRankListActivity_Set_State(bool isActivity){
		championshipsRankListActivity=isActivity;
	}
	public static bool championshipsActivity_State(){
		return championshipsActivity;
	}
	public static bool championshipsRankListActivity_State(){
		return championshipsRankListActivity;
	}
	public static void firstChargeDoubled_Set_State(bool isActivity){
		firstChargeDoubledActivity=isActivity;
	}
	public static bool firstChargeDoubled_State(){
		return firstChargeDoubledActivity;
	}
	public static void isPayFailedPushOtherPaySDKActivity_Set_State(bool isActivity){
		isPayFailedPushOtherPaySDKActivity=isActivity;
	}
	public static bool isPayFailedPushOtherPaySDKActivity_State(){
		return isPayFailedPushOtherPaySDKActivity;
	}
	public static bool isShowNoticeButton_State(){
		return isShowNoticeButton;
	}
	//按钮是否推送的状态处理两种情况：
	//    先web，后公告         两者都为true时，mobInteractive调用"ShowNoticeButton"
	//    先公告，后web         两者都为true时，调用ToolsUtil.showWebView(); 
	//      此处最终调用的showNoticeButton需要获得服务器信息后才会调用，否则会崩溃
	public static void set_ShowNotictButton_State(bool state){
		isShowNoticeButton=state;
		canShowWebView();
	}
	public static void set_PushNoticeView_State(bool state){
		isPushNoticeView=state;
		canShowWebView();
	}
	/// <summary>
	/// Opens the web view only when both flags are true, so whichever setter turns on the second
	/// flag triggers it. Setting either flag to true again while the other is still true opens the
	/// view again.
	/// </summary>
	private static void canShowWebView(){
		if(isPushNoticeView && isShowNoticeButton){
			ToolsUtil.showWebView();
		}
	}

	public static bool isShowXiaoMiWXPay_State(){
		return ToolsUtil.getAppid().Equals("9242");  //小米平台的id是 9242
	}

	public static string getUserServerId(){
		return userServerId;
	}
	public static void setUserServerId(string id){
		userServerId=id;
	}
}
