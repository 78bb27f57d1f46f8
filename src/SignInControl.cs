/*
 * Requests sign-in data from the server and routes the parsed reply to the sign-in UI by signFlag.
 * Flag 1 reports a sign-in attempt through the g_fnSignToday callback. Flag 2 delivers the sign-in
 * list, sorted by serial, to SignMainCtrl.pMainCtrl.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class SignInControl {

	//现在在url的情况下没使用，可以用作以后通过http下载底板的时候使用
	public delegate void pfnOnSignMsgParsed(List<SignInfo> lstSignInfo, int signIndex, bool todayIsSign);
	public delegate void pfnOnSignToday(int nState);   //在游戏内点击签到按钮返回的结果

	/// <summary>
	/// The sign-in UI must assign this before a flag-1 reply arrives; while it is null the result
	/// is dropped.
	/// </summary>
	public static SignInControl.pfnOnSignToday g_fnSignToday = null;
	
	//从服务器获取签到信息
	public static void getSignInfoFromServer(string signflag="2"){
		if(ToolsUtil.haveIntent()){
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("NETWORKISUNREACHABLE",Language.chinese));
			return;
		}
		GeneralUtil.OpenLoading();
		Dictionary<string,string> parameter=new Dictionary<string, string>();
		parameter.Add("mid",(int)Mid_Definition.SignIn_5+"");
		parameter.Add("signflag",signflag);
		DataBaseConnectionControl._instance.requestServerMessage(parameter);
	}

	//解析服务器推送的签到结果
	public static void serverMessageControl(string signListJson,int signFlag,int stat,int signIndex,bool todayIsSign,bool isServerPush   ){
		// Any other signFlag is ignored. For flag 1, the result is also dropped when
		// SignMainCtrl.pMainCtrl is null.
		switch(signFlag){
		case 1:
			if(SignMainCtrl.pMainCtrl!=null && g_fnSignToday!=null){
				g_fnSignToday(stat);
			}
			break;
			
		case 2:
			// The list is sorted ascending by serial, so entries with serials 3, 1, 2 reach the UI
			// as 1, 2, 3. If pMainCtrl is null, the parsed list is discarded.
			List<SignInfo> lstSign=ToolsUtil.parseDataTableToList<SignInfo>(new SignInfo(),JsonManagerHelper.parseStringToDataTable(signListJson));
			lstSign.Sort(delegate (SignInfo s1,SignInfo s2){
				return s1.serial.CompareTo(s2.serial);
			});
			if(SignMainCtrl.pMainCtrl!=null){
				SignMainCtrl.pMainCtrl.onSignMsgParsed(lstSign,signIndex,todayIsSign,isServerPush);
			}
			break;
		default:
			break;
		}
	}
}

public class SignInfo
{
	public int id;
	public int serial;
	public int giftId;
	public int value;
	public string date;
	/// <summary>
	/// Formats all five fields on one line, for example "id=1,serial=2,giftId=3,value=4,date="
	/// followed by the date text.
	/// </summary>
	public string ToString()
	{
		return "id=" + id + ",serial=" + serial + ",giftId=" + giftId + ",value=" + value + ",date=" + date;
	}

}
