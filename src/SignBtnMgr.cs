/*
 * Drives the sign-in panel. onSignMsgParsed receives the list of SignInfo entries, the sign count
 * and today's flag, and runs three steps: initSignBtn sets up every SigninBtn child, updateSignCnt
 * shows the count as digit sprites, and the month of the first entry's date is shown the same way.
 * The static g_instace points at this instance from Awake until OnDestroy, so SignMainCtrl and
 * SigninBtn can reach it. Showing the panel hides the top-bar effect camera, and
 * OnClickCloseButton shows it again; Update calls OnClickCloseButton when a physical key is
 * pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SignBtnMgr : DialogParent {
	public static SignBtnMgr g_instace = null;
	public GameObject singinObj;

	/// <summary>
	/// Maps a digit to its sprite name by array index, so every index passed in must be 0 to 9.
	/// </summary>
	public static readonly string[] g_strSignNum2Name = {
		"car_qiandao_zi0",
		"car_qiandao_zi1",
		"car_qiandao_zi2",
		"car_qiandao_zi3",
		"car_qiandao_zi4",
		"car_qiandao_zi5",
		"car_qiandao_zi6",
		"car_qiandao_zi7",
		"car_qiandao_zi8",
		"car_qiandao_zi9",
	};
	public UISprite pBkgSignMonth1;
	public UISprite pBkgSignMonth2;
	public UISprite pBkgSignDay1;
	public UISprite pBkgSignDay2;
	public UISprite pBkgSignDay3;
	public UIScrollBar pScrollBar = null;

	/// <summary>
	/// Scroll position to restore when the panel is shown again; -1 means none, and only positive
	/// values are ever applied.
	/// </summary>
	protected float m_fScrollValue;

	void OnEnable() 
	{
		base.OnEnable ();
		// isButtonClick stays true while the panel is open, and OnClickCloseButton resets it.
		GeneralUtil.isButtonClick = true;
		if(MainScreenTopButtonManager.instance!=null && MainScreenTopButtonManager.instance.effectCamera!=null)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
		}
        
		// Restores a position chosen earlier by updateSignCnt, because the scroll bar may have
		// moved while the panel was hidden.
		if (pScrollBar != null && m_fScrollValue > 0) {
			pScrollBar.value = m_fScrollValue;
		}
	}
	void Awake()
	{
		m_fScrollValue = -1.0f;
		g_instace = this;
		// Starts hidden; SignMainCtrl decides when to show it.
		singinObj.SetActive(false);
	}
	void OnDestroy()
	{
		m_fScrollValue = -1.0f;
		g_instace = null;
	}

	/// <summary>
	/// Counts of 10 or more use two sprites, e.g. 15 gives Day1 "1" and Day2 "5" with Day3 hidden;
	/// smaller counts use Day3 alone, so signIndex must be 0 to 99.
	/// </summary>
	public void updateSignCnt(int signIndex, bool bTodaySigned)
	{
		if (signIndex > 9) {
			pBkgSignDay3.gameObject.SetActive(false);
			pBkgSignDay1.gameObject.SetActive(true);
			pBkgSignDay2.gameObject.SetActive(true);

			pBkgSignDay1.spriteName = g_strSignNum2Name[signIndex / 10];
			pBkgSignDay2.spriteName = g_strSignNum2Name[signIndex % 10];
		} else {
			pBkgSignDay3.gameObject.SetActive(true);
			pBkgSignDay1.gameObject.SetActive(false);
			pBkgSignDay2.gameObject.SetActive(false);

			pBkgSignDay3.spriteName = g_strSignNum2Name[signIndex];
		}

		// Scrolls only while today is unsigned: counts of 24 or more go to the end (1.0), counts
		// of 13 to 23 go to the middle (0.5), and lower counts keep the stored value.
		if (!bTodaySigned) {
			if (signIndex >= 24) {
				m_fScrollValue = 1.0f;
			} else if (signIndex >= 13) {
				m_fScrollValue = 0.5f;
			}
			
			if (m_fScrollValue > 0 && pScrollBar != null) {				
				pScrollBar.value = m_fScrollValue;	
			}
		}
	}

	/// <summary>
	/// Buttons are set up first, then the day count, then the month.
	/// </summary>
	public void onSignMsgParsed(List<SignInfo> lstSignInfo, int signIndex, bool todayIsSign)
	{
		initSignBtn (signIndex, todayIsSign, lstSignInfo);
		updateSignCnt(signIndex, todayIsSign);

		// Month 11 sets both month sprites to "1"; month 7 has tens digit 0, so Month1 is hidden
		// and Month2 shows "7".
		if (lstSignInfo.Count > 0) {
			SignInfo signInfo = lstSignInfo[0];

			DateTime mDate = new DateTime();
			if (DateTime.TryParse(signInfo.date, out mDate)) {
				pBkgSignMonth2.gameObject.SetActive(true);

				int nDigitSpriteIndex = mDate.Month / 10;				
				if (nDigitSpriteIndex > 0) {
					pBkgSignMonth1.gameObject.SetActive(true);
					pBkgSignMonth1.spriteName = g_strSignNum2Name[nDigitSpriteIndex];
				} else {
					pBkgSignMonth1.gameObject.SetActive(false);
				}
				nDigitSpriteIndex = mDate.Month % 10;
				pBkgSignMonth2.spriteName = g_strSignNum2Name[nDigitSpriteIndex];
			} else {
				pBkgSignMonth1.gameObject.SetActive(false);
				pBkgSignMonth2.gameObject.SetActive(false);
			}
		} else {
			pBkgSignMonth1.gameObject.SetActive(false);
			pBkgSignMonth2.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// nSignedCnt counts today when bTodaySigned, so it is decreased to make it point at today's
	/// slot. With 3 and signed, buttons 0 to 2 are Signed and 3 onward are ToSign. With 3 and
	/// unsigned, buttons 0 to 2 are Signed, 3 is Signing, and the rest are ToSign.
	/// </summary>
	public void initSignBtn(int nSignedCnt, bool bTodaySigned, List<SignInfo> lstSignInfo)
	{
		List<SigninBtn> lstSigninBtn = new List<SigninBtn> ();
		// Passing true includes inactive buttons, so buttons hidden on an earlier call are still
		// found.
		GetComponentsInChildren<SigninBtn> (true, lstSigninBtn);

		if (bTodaySigned) {
			nSignedCnt--;
		}

		if (nSignedCnt < 0) {
			nSignedCnt = 0;
		}

		int nSignInfoCnt = lstSignInfo.Count;
		for (int i = 0, iNum = lstSigninBtn.Count; i < iNum; ++i) {
			SigninBtn signBtn = lstSigninBtn [i];
			if (i < nSignInfoCnt) {

				int nItemID = lstSignInfo[i].giftId;
				int nItemCnt = lstSignInfo[i].value;

				if (i < nSignedCnt) {
					signBtn.Initialize (i, SigninBtn.State.Signed, nItemID, nItemCnt);
				} else if (i > nSignedCnt) {
					signBtn.Initialize (i, SigninBtn.State.ToSign, nItemID, nItemCnt);
				} else {
					signBtn.Initialize (i, bTodaySigned ? SigninBtn.State.Signed : SigninBtn.State.Signing, nItemID, nItemCnt);
				}
			} else {
				// Buttons beyond the list get index -i and no item; Initialize hides any button
				// given a negative index.
				signBtn.Initialize(-i, SigninBtn.State.Signed, 0, 0);
			}
		}
	}

	void Update()
	{
		// Responds only when this dialog's level matches the global dialog level, so the key does
		// not close it while another dialog is on top.
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level) {
			OnClickCloseButton();
		}
	}

	/// <summary>
	/// Hides the panel, which lets OnEnable run again the next time it is shown.
	/// </summary>
	public void OnClickCloseButton() {
		gameObject.SetActive(false);
		GeneralUtil.isButtonClick = false;
		if (MainScreenTopButtonManager.instance.effectCamera != null) {
			MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
		}
	}
}
