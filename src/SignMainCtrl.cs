/*
 * Receives parsed sign-in data and forwards it to the live SignBtnMgr. It shows the sign-in view,
 * logging a user event, on any request that is not a server push, and on a push only while today
 * is still unsigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignMainCtrl : MonoBehaviour {

	public static SignMainCtrl pMainCtrl;

	void Awake()
	{
		pMainCtrl = this;
	}

	void OnDestroy()
	{
		pMainCtrl = null;
	}

	public void onSignMsgParsed(List<SignInfo> lstSignInfo, int signIndex, bool todayIsSign, bool bSrvPush)
	{
		// Drops the data while no panel exists.
		if (SignBtnMgr.g_instace == null) {
			return;
		}

		SignBtnMgr.g_instace.onSignMsgParsed (lstSignInfo, signIndex, todayIsSign);

		if (!bSrvPush) {
			ToolsUtil.userEvent("4", "open_signin_count", "showSignInView", "0");
			SignBtnMgr.g_instace.singinObj.SetActive(true);
		} else if (!todayIsSign) {
			SignBtnMgr.g_instace.singinObj.SetActive(true);
			ToolsUtil.userEvent("4", "open_signin_count", "showSignInView", "0");
		}
	}

	public void OnClick()
	{
		SignInControl.getSignInfoFromServer("2");
	}
}
