/*
 * Keeps the main screen's top bar (gold, diamonds, level and experience bar) in step with the
 * saved user record, and opens the main screen's panels. OnEnable loads a fresh UserHelper,
 * publishes this component as the static instance and draws the balances and the bar. The UpDate
 * methods change the helper's fields, redraw a label and save, and other screens call them through
 * instance, so OnEnable must have run first. UpDatePlayerCurrentExp derives the level from the
 * grade table and pays level rewards through those same methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainScreenTopDataManager : MonoBehaviour
{


	/// <summary>
	/// Set in OnEnable, so it points at the most recently enabled copy; other screens such as the
	/// refit panel spend currency through it.
	/// </summary>
	public static MainScreenTopDataManager instance;
	/// <summary>
	/// Button handlers below open panels by fixed index from 0 to 10 (QuitGame closes index 7), so
	/// the array needs at least eleven entries in that order.
	/// </summary>
	public GameObject[] MainScreenObjs;
	public UILabel coinLabel;
	public UILabel diamonLabel;
	[HideInInspector]
	public int ticketNum;
	[HideInInspector]
	public int playerLevel;
	public UILabel playerLevelLabel;
	public UILabel playerName;
	public GameObject shopObj;
	/// <summary>
	/// Experience bar: 180 units wide at full progress, and its scale is set to zero when progress
	/// within the level is exactly zero.
	/// </summary>
	public UISprite currentExpSprite ;
	public UserHelper userHelper;

	public UILabel aboutLabel;
	public UILabel preferLabel;
	public UIInput exchangeCodeInput;
	/// <summary>
	/// Three buttons laid out in Start: entry 1 is shown only for app id "9119", and entries 0 and
	/// 2 move to fill the row either way.
	/// </summary>
	public GameObject [] aboutAndMoreAndAcode;
	

	/// <summary>
	/// Lines shown by AboutButton; the entry containing 版本号 is replaced at run time by the version
	/// text with no newline after it, so it has to stay last.
	/// </summary>
	protected string[] aboutString = new string[]{"游戏发行商 ：示例科技有限公司","游戏名称：终极狂飙5", "游戏类型：竞速类", "客服QQ ：10000000", "客服电话：4000000000", "客服邮箱：support@mail.example", "版本号"};
	/// <summary>
	/// Used instead when JNI.isShowAboutQQMessage returns false.
	/// </summary>
	protected string[] aboutStringNoQQ = new string[]{"游戏发行商 ：示例科技有限公司","游戏名称：终极狂飙5", "游戏类型：竞速类", "客服电话：4000000000", "版本号"};

	public int playerExp {get ; set ;}


	void Start()
	{
		// With the middle button visible the outer ones sit at x -107 and 368; without it they
		// move inward to -74 and 335.
		if(ToolsUtil.getAppid().Equals("9119"))
		{
			aboutAndMoreAndAcode[0].SetActive(true);
			aboutAndMoreAndAcode[0].transform.localPosition=new Vector3(-107,-190,0);
			aboutAndMoreAndAcode[1].SetActive(true);
			aboutAndMoreAndAcode[2].SetActive(true);
			aboutAndMoreAndAcode[2].transform.localPosition=new Vector3(368,-190,0);
	
		}
		else
		{
			aboutAndMoreAndAcode[0].SetActive(true);
			aboutAndMoreAndAcode[0].transform.localPosition=new Vector3(-74,-190,0);
			aboutAndMoreAndAcode[1].SetActive(false);
			aboutAndMoreAndAcode[2].SetActive(true);
			aboutAndMoreAndAcode[2].transform.localPosition=new Vector3(335,-190,0);
		}
		
	}
	void OnEnable ()
	{
		
		// Reloads the saved user each time the panel is enabled, so values changed while it was
		// hidden are picked up.
		userHelper = new UserHelper ();
		userHelper.initUserMessage ();

		instance = this;
		// First enable only: gives the team a random name, saves it, then sets the flag so later
		// enables keep the saved name.
		if (PlayerPrefs.GetInt ("teamNameCreate", 0) == 0) {
			userHelper.carTeamName = TeamNameCreater.getRandomTeamName ();
			userHelper.saveUserMessage (false);
			PlayerPrefs.SetInt ("teamNameCreate", 1); 
		}
		ticketNum = userHelper.ticketNumber;
		playerLevel = userHelper.playerLevel;
		playerExp = userHelper.currentExp;

		coinLabel.text = userHelper.goldNumber.ToString ();
		diamonLabel.text = userHelper.diamondsNumber.ToString ();
		playerName.text = userHelper.carTeamName;


		// Level 100 and above shows a full bar; below that, progress runs from this level's
		// needGrade to the next level's. Example: needGrade 1000 and 1500 with 1200 experience
		// gives 200/500, a width of 180*200/500 = 72.
		if (playerLevel >= 100) {
			currentExpSprite.transform.localScale = Vector3.one;
			currentExpSprite.SetDimensions (180, 26);
		} else {
			int currentExp = playerExp - CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).needGrade;
			int totalExp = CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel + 1).needGrade - CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).needGrade;
			if (currentExp == 0) {
				currentExpSprite.transform.localScale = Vector3.zero;
			} else {
				currentExpSprite.transform.localScale = Vector3.one;
				currentExpSprite.SetDimensions (180 * currentExp / totalExp, 26);
			}

		}
		// SceneOrder 1 reruns the full level derivation, which can pay level rewards, but its
		// reward popup only shows on SceneOrder 0.
		if (PlayerPrefs.GetInt ("SceneOrder", 0) == 1) {
			UpDatePlayerCurrentExp (playerExp);

		}


	}
	//更新城币数据 带城币数量
	public void UpDateCoinLabel (int _coinNum, bool isUpdate = true)
	{
		// Adds a signed delta (negative to spend) to the saved gold, redraws and saves; isUpdate
		// goes straight to saveUserMessage.
		userHelper.goldNumber += _coinNum;
		coinLabel.Set (userHelper.goldNumber);
		userHelper.saveUserMessage (isUpdate);
	}
	//更新城币数据 城币数
	public void UpDateCoinLabelText (int _coinNum, bool isUpdate = true)
	{
		// Replaces the gold total instead of adding to it.
		userHelper.goldNumber = _coinNum;
		coinLabel.Set (userHelper.goldNumber);
		userHelper.saveUserMessage (isUpdate);
	}
	//更新钻石数据 具体数量
	public void UpDateDiamonLabel (int _diamonNum, int rechargemoney = 0)
	{
		// Adds the signed diamond delta and any recharge amount; a negative delta also advances
		// seven-day mission 12 by the amount spent.
		userHelper.rechargeMoney += rechargemoney;
		userHelper.diamondsNumber += _diamonNum;
		diamonLabel.Set (userHelper.diamondsNumber);

		if (_diamonNum < 0) {
			SevenDayMissionData.updateMessionProgress (12, -_diamonNum);
		}
		userHelper.saveUserMessage (true);
	}

	//store user vipgift level 
	public void UpdateVipGetedLevel (int vipGetlevel)
	{
		userHelper.getedVipGiftLevel = vipGetlevel;
		userHelper.saveUserMessage (true);
	}
	//更新钻石数据 钻石数量
	public void UpDateDiamonLabelText (int _diamonNum)
	{
		// Sets the diamond total outright; the mission branch below runs only if the new total
		// itself is negative.
		userHelper.diamondsNumber = _diamonNum;
		diamonLabel.Set (userHelper.diamondsNumber);
		if (_diamonNum < 0) {
			SevenDayMissionData.updateMessionProgress (12, -_diamonNum);
		}
		userHelper.saveUserMessage (true);
	}
	//更新通行券数据 具体数量
	public void UpDateTicketLabel (int _ticketNum)
	{
		// Adds to the local copy, writes it into userHelper and saves with false.
		ticketNum += _ticketNum;
		userHelper.ticketNumber = ticketNum;
		userHelper.saveUserMessage (false);
	}
	//更新车手等级文字
	public void UpDateplayerLevelSprite (int _playerLevel)
	{
		// Sets only the label; the experience bar is drawn by UpDatePlayerCurrentExp.
		playerLevelLabel.text = _playerLevel.ToString ();
	}
	//更新车手等级 和 经验条目
	public void UpDatePlayerCurrentExp (int _currentExp)
	{
		// Kept so a level gain can be detected once the level is recomputed.
		int lastLevel = playerLevel;

		playerExp = _currentExp;

		// Reaching the last entry's needGrade gives the top level and a full bar; otherwise the
		// level is entry i-1 when experience falls in [needGrade(i-1), needGrade(i)). Example:
		// thresholds 0, 100 and 300 with 150 experience match i = 2, giving list[1].level and a
		// width of 180*50/200 = 45.
		List<CarTeamGradeData> list = CarTeamGradeData.getAllCarTeamGradeDataList ();
		for (int i = 0; i < list.Count; i++) {

			
			if (playerExp >= list [list.Count - 1].needGrade) {
				playerLevel = list [list.Count - 1].level;
				currentExpSprite.transform.localScale = Vector3.one;
				currentExpSprite.SetDimensions (180, 26);
			} else if (playerExp < list [i].needGrade && playerExp >= list [i - 1].needGrade) {
				playerLevel = list [i - 1].level;
				int currentExp = playerExp - list [i - 1].needGrade;
				int totalExp = list [i].needGrade - list [i - 1].needGrade;
				if (currentExp == 0) {
					currentExpSprite.transform.localScale = Vector3.zero;
				} else {
					currentExpSprite.transform.localScale = Vector3.one;
					currentExpSprite.SetDimensions (180 * currentExp / totalExp, 26);
				}
				
			}


		}
		// Level and experience are written back and saved before any reward is paid.
		userHelper.playerLevel = playerLevel;
		UpDateplayerLevelSprite (playerLevel);
		userHelper.currentExp = playerExp;
		userHelper.saveUserMessage (false);
		// Runs once per call even if several levels were gained, and uses only the new level's
		// reward values.
		if (lastLevel < playerLevel) {
			// All reward handling is skipped while needGuidDayInvaitationId is not -1.
			if (DayilyInvitationUnlockControl.needGuidDayInvaitationId==-1) {
				List<ExchangeDataMessage> giftDataManagerList = new List<ExchangeDataMessage> ();
				giftDataManagerList.Add (new ExchangeDataMessage (6, MyLocalization.getMessageByKey ("CARTEAMLEVEL", Language.chinese) + playerLevel.ToString (), -1));
				giftDataManagerList.Add (new ExchangeDataMessage (1, MyLocalization.getMessageByKey ("REWARDGOLD", Language.chinese) + CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).rewardGold, 100003));
				if (CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).rewardDiamond > 0) {
					giftDataManagerList.Add (new ExchangeDataMessage (0, MyLocalization.getMessageByKey ("REWARDDIAMON", Language.chinese) + CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).rewardDiamond, 100002));
				}
		
				// The popup shows only on SceneOrder 0 with no new-player guide open, but the gold
				// and diamonds below are paid either way.
				if (PlayerPrefs.GetInt ("SceneOrder", 0) == 0 && !NewPlayerGuideFunc.isGuideViewShow ()) {
	
					GeneralUtil.PreferFrame (giftDataManagerList, 0);
				}
		
				// Paid through the update methods, which add and save; a zero diamond reward still
				// calls UpDateDiamonLabel and saves.
				UpDateCoinLabel (CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).rewardGold, true);
				UpDateDiamonLabel (CarTeamGradeData.getCarTeamGradeDataByLevelNumber (playerLevel).rewardDiamond);
			}
		}

	}

	void Update ()
	{
		// The back key acts only with no guide, button action, loading screen or dialog active and
		// scene order 0; during a network load it closes that load instead of going back.
		if (DataBaseConnectionControl.isPhyicsKeyDown () 
			&& !NewPlayerGuideFunc.isGuideViewShow () 
			&& MainScreenObjManager.instance.sceneOrder == 0 
			&& !GeneralUtil.isButtonClick 
			&& !GeneralUtil.isLoading () 
			&& GeneralUtil.dialog_Level == 0) {

			if (GeneralUtil.isWlanLoading) {
				GeneralUtil.CloseLoading ();
			} else {

				MainScreenTopButtonManager.instance.OnClickBackButton ();
			}
			
		}


	}
	public void AllObjInActive ()
	{
		for (int i = 0; i < MainScreenObjs.Length; i++) {

			MainScreenObjs [i].SetActive (false);
		}
	}

	public void OnClickSetButton ()
	{
		MainScreenObjs [0].SetActive (true);
		// Panels 0 and 1 and the shop also hide the effect camera when one exists.
		if (MainScreenTopButtonManager.instance.effectCamera != null) {
			MainScreenTopButtonManager.instance.effectCamera.SetActive (false);
		}
	}

	public void PlayerLevelButton ()
	{
		MainScreenObjs [1].SetActive (true);
		if (MainScreenTopButtonManager.instance.effectCamera != null) {
			MainScreenTopButtonManager.instance.effectCamera.SetActive (false);
		}
	}

	public void WlanNetButton ()
	{
		MainScreenObjs [2].SetActive (true);
	}

	public void MissionButton ()
	{
		MainScreenObjs [3].SetActive (true);
	}

	public void CarTeamButton ()
	{
		MainScreenObjs [4].SetActive (true);
	}

	public void UserAboutButton ()
	{
		MainScreenObjs [5].SetActive (true);
	}

	public void ActiveCodeButton ()
	{
		MainScreenObjs [6].SetActive (true);
		// Clears the code input and resets its placeholder each time the panel opens; the child
		// paths must match the panel's hierarchy.
		UIInput input = MainScreenObjs [6].transform.FindChild ("jihuoma/shurukuang/Input").GetComponent<UIInput> ();
		input.value = string.Empty;
		UILabel label =MainScreenObjs [6].transform.FindChild ("jihuoma/shurukuang/Input/Label").GetComponent<UILabel> ();
		label.text="请输入兑换码....";
	}
	public void MoreButton ()
	{
		ToolsUtil.showMore ();

	}
	public void AboutButton ()
	{
		MainScreenObjs [8].SetActive (true);

		string about = string.Empty;
		string[] theString = aboutString;
		// Switches to the variant without the QQ line when the platform says not to show it.
		if (!JNI.isShowAboutQQMessage ()) {
			theString = aboutStringNoQQ;
		}
		for (int i =0; i<theString.Length; i++) {
			// Every other line gets a newline; the version entry becomes a label plus
			// ToolsUtil.getVserionName().
			if (!theString [i].Contains ("版本号")) {
						about += theString [i] + System.Environment.NewLine;
			} else {
				about += "版本号：" + ToolsUtil.getVserionName ();
			}
        }
		aboutLabel.text = about;
		// Same app id check as Start, here toggling preferLabel.
		if(ToolsUtil.getAppid().Equals("9119"))
		{
			preferLabel.gameObject.SetActive(true);
		}else
		{
			preferLabel.gameObject.SetActive(false);
		}

	}
	public void QuitGame ()
	{

		ToolsUtil.exitGame ();
		instance.MainScreenObjs [7].SetActive (false);
	}

	public void onClickExchangeButton()
	{
		string exchangeCode = exchangeCodeInput.value;
		// An empty code gets a toast; any other text goes to the server unchanged.
		if (exchangeCode.Length ==0) {
			ToolsUtil.pushToast (MyLocalization.getMessageByKey ("PLEASEINPUTCODE", Language.chinese));
		} else {
			ToolsUtil.exchangeCodeToServer (exchangeCode);
		}

	}

	public void ShopButton ()
	{
		// Records a shop-open event, then makes the top bar show the back sprite instead of the
		// car port sprite.
		ToolsUtil.userEvent ("10", "open_shop_count", "Shop", "0");
		shopObj.SetActive (true);

		MainScreenTopButtonManager.instance.MainScreenCarPortButton.isEnabled = true;
		MainScreenTopButtonManager.instance.carPortSprite.gameObject.SetActive (false);
		MainScreenTopButtonManager.instance.backSprite.gameObject.SetActive (true);
		
		if (MainScreenTopButtonManager.instance.effectCamera != null) {
			MainScreenTopButtonManager.instance.effectCamera.SetActive (false);
		}
	}

	public void GameModeSelectCoinShopButton ()
	{
		// Opens the shop on its coin tab; the Daimon variants open the diamond tab, and the
		// GameModeSelect and plain versions behave the same.
		ShopButton ();
		shopObj.GetComponent<MainScreenShopManager> ().OnClickCoinButton ();
		shopObj.GetComponent<MainScreenShopManager> ().coinToggle.value = true;
	}

	public void GameModeSelectDaimonShopButton ()
	{
		ShopButton ();
		shopObj.GetComponent<MainScreenShopManager> ().OnClickDaimonButton ();
		shopObj.GetComponent<MainScreenShopManager> ().daimonToggle.value = true;
	}

	
	public void CoinShopButton ()
	{
		ShopButton ();
		shopObj.GetComponent<MainScreenShopManager> ().OnClickCoinButton ();
		shopObj.GetComponent<MainScreenShopManager> ().coinToggle.value = true;
	}

	public void DaimonShopButton ()
	{
		ShopButton ();
		shopObj.GetComponent<MainScreenShopManager> ().OnClickDaimonButton ();
		shopObj.GetComponent<MainScreenShopManager> ().daimonToggle.value = true;
	}

	public void VIPButton ()
	{
		MainScreenObjs [9].SetActive (true);
	}

	public void SevenDayButton ()
	{
		MainScreenObjs [10].SetActive (true);
	}

	public bool closeSevenDay ()
	{
		// Returns true only if the seven-day panel was open and has now been closed, so a caller
		// can tell whether the action was used.
		if (MainScreenObjs [10].activeSelf) {
			MainScreenObjs [10].SetActive (false);

			return true;
		}
		return false;
	}

	public void OnChangeText (UIInput input)
	{
		// Replaces the text with its sensitive-word filtered form on every change.
		input.value = SensitiveWordControl.getSensitiveWordHashTableControlWord (input.value);
	}
}
