/*
 * One-button notice that shows the given text, sets GeneralUtil.isButtonClick while open, and
 * destroys itself on confirm or on the physics key.
 */
using Mono.Data.Sqlite;
using SmartLocalization;
using UnityEngine;

public class GeneralNotice : DialogParent
{
	public UILabel noticeLabel;

	private bool _isShowCoinOrDaimonNotEnough;

	public void SetNoticeMessage(string noticeStr, bool isCoinOrDaimon)
	{
		GeneralUtil.isButtonClick = true;
		_isShowCoinOrDaimonNotEnough = isCoinOrDaimon;
		// Only coin-or-diamond notices send the token_unenough_count event.
		if (isCoinOrDaimon)
		{
			ToolsUtil.userEvent("10", "token_unenough_count", "CoinOrDiamon", "0");
		}
		noticeLabel.text = noticeStr;
	}

	private void Update()
	{
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickEnsureButton();
		}
	}

	public void OnClickEnsureButton()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		GeneralUtil.isButtonClick = false;
	}
}
