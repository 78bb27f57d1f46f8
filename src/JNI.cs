/*
 * Bridges game code to the Android host activity. Each public method checks Application.platform;
 * on Android it calls Init, which fetches UnityPlayer.currentActivity once and caches it, and then
 * calls a Java method by name on that activity. Off Android, the methods return fixed defaults or
 * do nothing, except the three purchase methods, which send "0|" plus the product id straight back
 * to the named GameObject. Every Android path calls Init before touching unityAndroidActivity.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class JNI
{
	[DllImport ("__Internal")]
	private static extern string GetIphoneADID ();
	
	/// <summary>
	/// Set together with unityAndroidActivity on the first Android Init and reused afterwards; both
	/// stay null on other platforms.
	/// </summary>
	private static AndroidJavaClass unityAndroidJavaClass;
	
	private static AndroidJavaObject unityAndroidActivity;
	
	private static void Init ()
	{
		// Returns early off Android, so no Java objects are created there. The null test makes
		// every later call reuse the cached activity.
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		
		if (null == unityAndroidJavaClass) {
			
			unityAndroidJavaClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			
			unityAndroidActivity = unityAndroidJavaClass.GetStatic<AndroidJavaObject> ("currentActivity");
			
			ToolsUtil.debugLog ("unityAndroidJavaClass....." + "=" + unityAndroidJavaClass);
			
			ToolsUtil.debugLog ("unityAndroidActivity......" + "=" + unityAndroidActivity);
		}
	}
	/// <summary>
	/// Pushs the toast.
	/// </summary>
	/// <param name='msg'>
	/// Message.
	/// </param>
	public static void pushToast (string msg)
	{
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		ToolsUtil.debugLog ("@#$ pushToast msg=" + msg);
		Init ();
		// Call<int> expects the Java method to return an int, and the value is discarded.
		unityAndroidActivity.Call<int> ("pushToast", msg);
	}
	/// <summary>
	/// Gets the game package name.
	/// </summary>
	/// <returns>
	/// The game package name.
	/// </returns>
	public static string getGamePackageName ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return string.Empty;
		}
		ToolsUtil.debugLog ("@#$ getGamePackageName");
		string getString = string.Empty;
		Init ();
		getString = unityAndroidActivity.Call<string> ("getGamePackageName");
		return getString;
	}
	/// <summary>
	/// More this instance.
	/// </summary>
	public static void showMore ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		ToolsUtil.debugLog ("@#$ showMore");
		Init ();
		unityAndroidActivity.Call("showMore");
	}

	public static void showQuitGameConfirmDialog ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		ToolsUtil.debugLog ("@#$ showQuitGameConfirmDialog");
		Init ();
		// The two string arguments are passed to the Java dialog method unchanged.
		unityAndroidActivity.Call ("showQuitGameConfirmDialog", "dataBaseConnectionControl", "quitGame");
	}

	/// <summary>
	/// Gets the vserion name.
	/// </summary>
	/// <returns>
	/// The vserion name.
	/// </returns>
	public static string getVserionName ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			// Off Android, the version name is fixed at "1.0" and getVserionCode returns 0.
			return "1.0";
		}
		ToolsUtil.debugLog ("@#$ getVserionName");
		string getString = string.Empty;
		Init ();
		getString = unityAndroidActivity.Call<string> ("getVserionName");
		return getString;
	}
	
	public static int getVserionCode ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return 0;
		}
		ToolsUtil.debugLog ("@#$ getVserionCode");
		int getInt = 0;
		Init ();
		getInt = unityAndroidActivity.Call<int> ("getVserionCode");
		return getInt;
	}

	/// <summary>
	/// Gets the appid.
	/// </summary>
	/// <returns>
	/// The appid.
	/// </returns>
	public static string getAppid ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return "1000";
		}
		string getString = string.Empty;
		Init ();
		getString = unityAndroidActivity.Call<string> ("getAppid");
		return getString;
	}
	
	public static string getGameId ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return "1070";
		}
		ToolsUtil.debugLog ("@#$ getGameId");
		string getString = string.Empty;
		Init ();
		getString = unityAndroidActivity.Call<string> ("getGameId");
		return getString;
	}
	
	public static int getImsi ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return 0;
		}
		ToolsUtil.debugLog ("@#$ getImsi");
		int getInt = 0;
		Init ();
		getInt = unityAndroidActivity.Call<int> ("getImsi");
		return getInt;
	}
	
	public static string getImei ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return "0";
		}
		ToolsUtil.debugLog ("@#$ getImei");
		string getString = string.Empty;
		Init ();
		getString = unityAndroidActivity.Call<string> ("getImei");
		return getString;
	}

	/// <summary>
	/// 代表该参数逻辑功能已经实现，但是该功能不操作
	/// false默认是不操作的状态  如果设置为true实现系统的相关操作
	/// 如果系统的推出对话框渠道需要自己进行实现该参数需要设置为false
	/// </summary>
	/// <returns>
	/// The show system quit dialog.
	/// </returns>
	public static bool isShowSystemQuitDialog ()
	{
		// Defaults to true off Android; on Android, the Java answer replaces the initial true.
		if (RuntimePlatform.Android != Application.platform) {
			return true;
		}
		ToolsUtil.debugLog ("@#$ isShowSystemQuitDialog");
		bool getBoolean = true;
		Init ();
		getBoolean = unityAndroidActivity.Call<bool> ("isShowSystemQuitDialog");
		return getBoolean;
	}

	/// <summary>
	/// 是否可以跳出maingame主界面
	/// </summary>
	public static bool isCanGoToMainView ()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return true;
		}
		ToolsUtil.debugLog ("@#$ isCanGoToMainView");
		bool getBoolean = true;
		Init ();
		// The Java method called is named isCanGoToNextView, which differs from this wrapper's
		// name.
		getBoolean = unityAndroidActivity.Call<bool> ("isCanGoToNextView");

		return getBoolean;
	}

	/// <summary>
	/// 做个event 时间
	/// </summary>
	public static void userEvent(string eventNum,string subevent,string param,string sucflag)
	{
		if (RuntimePlatform.Android != Application.platform) {
			return ;
		}
		ToolsUtil.debugLog ("@#$ userEvent");

		Init ();
		// The four strings go to the Java onEvent method in the same order.
		unityAndroidActivity.Call<int> ("onEvent",eventNum,subevent,param,sucflag);

	}

	public static bool getTalkingDataState(){
		if (RuntimePlatform.Android != Application.platform) {
			return false;
		}
		ToolsUtil.debugLog ("@#$ getTalkingDataState");
		Init ();
		// The Java method name is spelled differently from this wrapper's name, so the two must be
		// matched by hand.
		bool getBoolean = unityAndroidActivity.Call<bool> ("getTaklingDataState");
		return getBoolean;
	}

	/// <summary>
	/// 购买调起支付宝 rmb money that is important
	/// </summary>
	/// <param name='productID'>
	/// product identifier.
	/// </param>
	public static void Buy (string productID, int rmb, string className, string classNameMathod)
	{
		ToolsUtil.debugLog ("@#$ Buy");

		// On Android, showPaySDK receives the reply target (className, classNameMathod), an empty
		// trade number, the amount, the product id and a flag from ParamsUtil, and its int result
		// is ignored. Elsewhere the reply is sent at once by broadcasting "0|" plus productID, so
		// a GameObject named className must exist or GameObject.Find returns null.
		if(RuntimePlatform.Android == Application.platform)
		{
			Init ();
			//调用构造发送充值请求
			string tradeNo="";
			int getInt = unityAndroidActivity.Call<int> ("showPaySDK",className,classNameMathod,tradeNo,rmb,productID,ParamsUtil.isPayFailedPushOtherPaySDKActivity_State());
		}
		else
		{ 
			GameObject.Find(className).BroadcastMessage (classNameMathod, "0|" + productID);
		}
		
	}

	public static void BuyXiaoMiWX (string productID, int rmb, string className, string classNameMathod)
	{
		ToolsUtil.debugLog ("@#$ BuyXiaoMiWX");
		
		// Works like Buy, but calls a different Java pay method and passes no ParamsUtil flag.
		if(RuntimePlatform.Android == Application.platform)
		{
			Init ();
			//调用构造发送充值请求
			string tradeNo="";
			int getInt = unityAndroidActivity.Call<int> ("showXiaoMiWXPaySDK",className,classNameMathod,tradeNo,rmb,productID);
		}
		else
		{ 
			GameObject.Find(className).BroadcastMessage (classNameMathod, "0|" + productID);
		}
		
	}

	/// <summary>
	/// 打开充值选择sdk
	/// 专门提供支付选择
	/// </summary>
	/// <param name='productID'>
	/// product identifier.
	/// </param>
	public static void showPayChooseSDK (string productID, int rmb, string className, string classNameMathod)
	{
		ToolsUtil.debugLog ("@#$ Buy");
		
		// Same argument order as the other pay methods, without the ParamsUtil flag; off Android
		// it sends the same immediate "0|" reply.
		if(RuntimePlatform.Android == Application.platform)
		{
			Init ();
			//调用构造发送充值请求
			string tradeNo="";
			int getInt = unityAndroidActivity.Call<int> ("showPayChooseSDK",className,classNameMathod,tradeNo,rmb,productID);
		}
		else
		{ 
			GameObject.Find(className).BroadcastMessage (classNameMathod, "0|" + productID);
		}
		
	}



	public static void showWebView ()
	{
		if (RuntimePlatform.Android == Application.platform) {
			Init ();
			unityAndroidActivity.Call<int> ("showWebView");
		} else {
		}
	}


	public static void phoneShake(long shakeDuration=1000)
	{
		// shakeDuration defaults to 1000 and reaches Java as a long.
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI phoneShake");
			Init ();
			unityAndroidActivity.Call ("phoneShake",shakeDuration);
		} else {
		}
	}

	public static void loginAUTOTHINK(string className,string classNameMathod,bool isOpenAutoThink)
	{
		// The network check runs before the platform check, so with no connection the toast is
		// attempted on every platform, although pushToast itself does nothing off Android.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			pushToast (MyLocalization.getMessageByKey ("NETWORKISUNREACHABLE", Language.chinese));
			return ;
		}
		
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI loginAUTOTHINK");
			Init ();
			unityAndroidActivity.Call ("loginAUTOTHINK",className,classNameMathod,isOpenAutoThink);
		} else {
		}
	}

	public static void initProblemSdk(){
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI initProblemSdk");
			Init ();
			unityAndroidActivity.Call ("initProblemSdk");
		} else {
		}
	}

	public static void TCAgentOnEvent(string eventNumber,string eventid,string param,string flag){
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI TCAgentOnEvent");
			Init ();
			unityAndroidActivity.Call ("TCAgentOnEvent",eventNumber,eventid,param,flag);
		} else {
		}
	}

	public static bool isShowCustomView(){
		bool state = true;
		// Like isShowAboutQQMessage and isShowOtherPayButton, this flag stays true off Android; on
		// Android, the Java method decides.
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI isShowCustomView");
			Init ();
			state = unityAndroidActivity.Call<bool> ("isShowCustomView");
		} else {
		}
		return state;
	}

	public static bool isShowAboutQQMessage(){
		bool state = true;
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI isShowAboutQQMessage");
			Init ();
			state = unityAndroidActivity.Call<bool> ("isShowAboutQQMessage");
		} else {
		}
		return state;
	}

	public static bool isShowOtherPayButton(){
		bool state = true;
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI isShowOtherPayButton");
			Init ();
			state = unityAndroidActivity.Call<bool> ("isShowOtherPayButton");
		} else {
		}
		return state;
	}

	public static void RealName()
	{
		// These three account-check calls do nothing off Android and return no result.
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		Init ();
		unityAndroidActivity.Call ("realName");
	}
	
	public static void UserAgreement()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		Init ();
		unityAndroidActivity.Call ("userAgreement");
	}
	
	public static void UnderAgeCheckProject()
	{
		if (RuntimePlatform.Android != Application.platform) {
			return;
		}
		Init ();
		unityAndroidActivity.Call ("underAgeCheckProject");
	}

	/// <summary>
	/// 判断渠道是是否开启实名认证   
	/// say渠道 参数默认为true 开启实名认证 特殊渠道为不开启强制实名调用实名认证代码 设置参数为false 关闭实名验证
	/// </summary>
	public static bool isOpenRealName ()
	{
		// True off Android; on Android, the Java method decides whether real-name verification is
		// on.
		bool getBoolean = true;
		if (RuntimePlatform.Android == Application.platform) {
			Init ();
			getBoolean = unityAndroidActivity.Call<bool> ("isOpenRealName");
		} else {
		}
		return getBoolean;
	}

	public static void exitGame()
	{
		if (RuntimePlatform.Android == Application.platform) {
			ToolsUtil.debugLog ("@#$ JNI exitGame");
			Init ();
			unityAndroidActivity.Call ("exitGame");
		} else {
		}
	}

	public static bool isOpenNewGuide ()
	{
		// True off Android, so the new-player guide is treated as enabled there.
		bool getBoolean = true;
		if (RuntimePlatform.Android == Application.platform) {
			Init ();
			getBoolean = unityAndroidActivity.Call<bool> ("isOpenNewGuide");
		} else {
		}
		return getBoolean;
	}
}
