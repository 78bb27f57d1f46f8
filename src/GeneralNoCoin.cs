/*
 * Offers to exchange an amount of one balance for coins. SetNoCoinData stores both amounts and
 * fills the labels. OnClickEnsureButton checks a freshly loaded UserHelper, then either applies
 * the exchange or opens GetNoDiamonPackage, and closes the dialog in every case.
 */
using Mono.Data.Sqlite;
using SmartLocalization;
using UnityEngine;

public class GeneralNoCoin : DialogParent
{
	public UILabel title;

	public UILabel descriptLabel;

	private int SumeDaimonNum;

	private int ExchangeCoinNum;

	private void Start()
	{
		GeneralUtil.isButtonClick = true;
	}

	private void Update()
	{
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickCloseButton();
		}
	}

	public void SetNoCoinData(int noCoinSumeDaimonNum, int noCoinExchangeCoinNum)
	{
		SumeDaimonNum = noCoinSumeDaimonNum;
		ExchangeCoinNum = noCoinExchangeCoinNum;
		title.text = MyLocalization.getMessageByKey("NOENOUGHCOIN", Language.chinese);
		descriptLabel.text = string.Format(MyLocalization.getMessageByKey("NOCOINEXCHANGECOIN", Language.chinese), noCoinSumeDaimonNum, noCoinExchangeCoinNum);
	}

	public void OnClickEnsureButton()
	{
		// A new UserHelper is loaded here, so the check uses stored data rather than
		// MainScreenTopDataManager's copy.
		UserHelper userHelper = new UserHelper();
		userHelper.initUserMessage();
		// With isExchangeThousand set, the check is against a fixed 1000 rather than
		// SumeDaimonNum, so a cost of 200 with a balance of 500 is refused.
		if (GeneralUtil.isExchangeThousand)
		{
			if (userHelper.diamondsNumber >= 1000)
			{
				MainScreenTopDataManager.instance.UpDateCoinLabel(ExchangeCoinNum, isUpdate: true);
				MainScreenTopDataManager.instance.UpDateDiamonLabel(-SumeDaimonNum, 0);
			}
			else
			{
				GeneralUtil.GetNoDiamonPackage();
			}
		}
		else if (userHelper.diamondsNumber >= SumeDaimonNum)
		{
			MainScreenTopDataManager.instance.UpDateCoinLabel(ExchangeCoinNum, isUpdate: true);
			MainScreenTopDataManager.instance.UpDateDiamonLabel(-SumeDaimonNum, 0);
		}
		else
		{
			GeneralUtil.GetNoDiamonPackage();
		}
		OnClickCloseButton();
	}

	public void OnClickCloseButton()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		GeneralUtil.isButtonClick = false;
	}
}
