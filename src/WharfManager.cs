/*
 * Drives a four-panel container shop. The player picks a container on the first panel, previews it
 * on the second (WharfRewardCard), opens a spawned chest on the third, and sees the drawn cards on
 * the fourth (WharfLockCard). order records the chosen container and indexes containerDataList,
 * the label arrays and ParamsUtil.chestUseLimiteNumbers alike. Each step also adjusts
 * MainScreenTopButtonManager.panelNum: +1 from FirstObj and +1 from a purchase, which
 * OnClickContinue undoes with -2 and OnClickCloseSecondButton undoes with -1 when the player backs
 * out before buying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WharfManager : MonoBehaviour {
	public static WharfManager instance;
	public GameObject wharfFirstObj;
	public GameObject wharfSecondObj;
	public GameObject wharfThirdObj;
	public GameObject wharfFourthObj;
	public GameObject rightButtonObj;
	public UILabel[] buyOneContainerPriceLabel;
	public UILabel[] buyTenContainerPriceLabel;
	public UISprite[] buyOneTokenId;
	public UISprite[] buyTenTokenId;
	public UISprite[] tokenSprite;
	public GameObject boxParent;
	public UILabel[] useLimiteLabel;

	private GameObject openBox;
	private GameObject boxPrefab;
	private int openBoxNum;
	/// <summary>
	/// Index i of this list lines up with index i of every price, token and limit array below, so
	/// those arrays must be at least as long as the list.
	/// </summary>
	private List<ContainerData> containerDataList = new List<ContainerData> ();
	/// <summary>
	/// Copied from the chosen entry when a container is picked, and passed to WharfLockCard once
	/// the chest opens.
	/// </summary>
	private ContainerData containData = new ContainerData ();
	private int order;
	private UserHelper userhelper = new UserHelper ();
	public UIButton openBoxButton;
	// Use this for initialization
	void Start () {
		instance = this;
		openBox = Resources.Load ("Effect/c5_baoxiang") as GameObject;
		containerDataList = ContainerData.getAllContainerDataList ();
		for (int i = 0; i < containerDataList.Count; i++) {
			// Only tokens 100003 and 100002 fill the labels; an entry with any other token keeps
			// its labels unset.
			switch (containerDataList[i].containerPriceToken) {
			case 100003:
				buyOneContainerPriceLabel [i].text = containerDataList [i].containerPrice.ToString ();
				buyTenContainerPriceLabel [i].text = containerDataList [i].containerMorePrice.ToString ();
				buyOneTokenId[i].spriteName = "car_xuanche_jinbi";
				buyTenTokenId[i].spriteName = "car_xuanche_jinbi";
				break;
			case 100002:
				buyOneContainerPriceLabel [i].text = containerDataList [i].containerPrice.ToString ();
				buyTenContainerPriceLabel [i].text = containerDataList [i].containerMorePrice.ToString ();
				buyOneTokenId[i].spriteName = "car_xuanche_zuanshi";
				buyTenTokenId[i].spriteName = "car_xuanche_zuanshi";
				break;
			}

		}

		// Null entries are skipped. With the limit off each label is hidden; with it on, it shows
		// the remaining count for its index.
		for (int i = 0; i < useLimiteLabel.Length; i++) {
			if (useLimiteLabel [i] != null) {
				useLimiteLabel [i].gameObject.SetActive (ParamsUtil.isChestUseLimite);

				if (ParamsUtil.isChestUseLimite) {
					useLimiteLabel [i].text = string.Format ("今日剩余{0}次抽奖机会", ParamsUtil.chestUseLimiteNumbers [i]);
				}
			}
		}


	}

	/// <summary>
	/// Records the panels for back navigation. With panelNum 0, first goes to slot 0, panelNum
	/// becomes 1, and second goes to slot 1 without a further increment.
	/// </summary>
	public void FirstObj(){
		wharfFirstObj.SetActive (false);
		wharfSecondObj.SetActive (true);
		MainScreenTopButtonManager.instance.panelObj [MainScreenTopButtonManager.instance.panelNum] = wharfFirstObj;
		MainScreenTopButtonManager.instance.panelNum ++;

		MainScreenTopButtonManager.instance.panelObj [MainScreenTopButtonManager.instance.panelNum] = wharfSecondObj;
		rightButtonObj.SetActive (false);
	}
	public void OnClickNormalContainer(){
		// The limit check runs before FirstObj, so a refused click changes neither the panels nor
		// panelNum.
		if (ParamsUtil.isChestUseLimite && ParamsUtil.chestUseLimiteNumbers [0] <= 0) {
			ToolsUtil.pushToast ("今日抽奖次数已经用完!");
			return;
		}

		FirstObj ();
		order = 0;
		// WharfRewardCard rebuilds its preview only when the order differs from its last call.
		wharfSecondObj.GetComponent<WharfRewardCard> ().SetContainerOrder (containerDataList [order], order);
		containData = containerDataList [0];
	}
	public void OnClickHighContainer(){
		if (ParamsUtil.isChestUseLimite && ParamsUtil.chestUseLimiteNumbers [1] <= 0) {
			ToolsUtil.pushToast ("今日抽奖次数已经用完!");
			return;
		}

		FirstObj ();
		order = 1;
		wharfSecondObj.GetComponent<WharfRewardCard> ().SetContainerOrder (containerDataList [order], order);
		containData = containerDataList [1];
	}
	public void OnClickTimeContainer(){
		if (ParamsUtil.isChestUseLimite && ParamsUtil.chestUseLimiteNumbers [2] <= 0) {
			ToolsUtil.pushToast ("今日抽奖次数已经用完!");
			return;
		}
		
		FirstObj ();
		order = 2;
		wharfSecondObj.GetComponent<WharfRewardCard> ().SetContainerOrder (containerDataList [order], order);
		containData = containerDataList [2];
	}

	/// <summary>
	/// Re-enables the open button that OpenContainer disables, then replaces any earlier chest with
	/// a fresh one scaled 100 times.
	/// </summary>
	private void ClonBox(){
		openBoxButton.GetComponent<BoxCollider> ().enabled =true;
		for (int i = 0; i < boxParent.transform.childCount; i++) {
			Destroy (boxParent.transform.GetChild(i).gameObject);
		}
		boxPrefab = Instantiate (openBox) as GameObject;
		boxPrefab.transform.parent = boxParent.transform;
		boxPrefab.transform.localScale = Vector3.one * 100;
		boxPrefab.transform.localPosition = Vector3.zero;
		boxPrefab.transform.localEulerAngles = new Vector3 (0, 0, 0);

		// The remaining count for this container drops and is saved even when the limit is off;
		// only the label display depends on the flag.
		ParamsUtil.chestUseLimiteNumbers [order]--;
		ParamsUtil.saveChestUseLimiteMessage (order);

		if (useLimiteLabel [order] != null) {
			useLimiteLabel [order].gameObject.SetActive (ParamsUtil.isChestUseLimite);
			
			if (ParamsUtil.isChestUseLimite) {
				useLimiteLabel [order].text = string.Format ("今日剩余{0}次抽奖机会", ParamsUtil.chestUseLimiteNumbers [order]);
			}
		}

	}
	/// <summary>
	/// A free preview skips payment, clears isFree and saves a time for this order. A paid purchase
	/// needs enough of the token the container uses.
	/// </summary>
	public void OnClickBuyOneContainer(){
		userhelper.initUserMessage ();
		if (wharfSecondObj.GetComponent<WharfRewardCard> ().isFree) {
			wharfSecondObj.SetActive (false);
			wharfThirdObj.SetActive (true);
			ClonBox ();
			openBoxNum = 1;
			wharfSecondObj.GetComponent<WharfRewardCard> ().isFree = false;
			GeneralUtil.saveTime (order);
			MainScreenTopButtonManager.instance.panelNum += 1;
		} else {
			switch (containerDataList [order].containerPriceToken) {
			case 100003:
				// Gold is compared with this class's own userhelper, refreshed above, while
				// diamonds use MainScreenTopDataManager's helper. With price 200 and 150 gold,
				// only the no-coin notice appears and the panels stay put.
				if (userhelper.goldNumber >= containerDataList [order].containerPrice) {
					switch (order){
					case 0:
						ToolsUtil.userEvent("7","normal_case_count", "1", "0");
						break;
					case 1:
						ToolsUtil.userEvent("7","best_case_count", "1", "0");
						break;
					case 2:
						ToolsUtil.userEvent("7","time_case_count", "1", "0");
						break;
					}
					wharfSecondObj.SetActive (false);
					wharfThirdObj.SetActive (true);
					ClonBox ();
					openBoxNum = 1;
					MainScreenTopDataManager.instance.UpDateCoinLabel (-containerDataList [order].containerPrice, true);
					MainScreenTopButtonManager.instance.panelNum += 1;
				} else {
					GeneralUtil.generalNoCoinNotice(containerDataList [order].containerPrice);
				}
				break;
			case 100002:
				if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= containerDataList [order].containerPrice) {
					switch (order){
					case 0:
						ToolsUtil.userEvent("7","normal_case_count", "1", "0");
						break;
					case 1:
						ToolsUtil.userEvent("7","best_case_count", "1", "0");
						break;
					case 2:
						ToolsUtil.userEvent("7","time_case_count", "1", "0");
						break;
					}
					wharfSecondObj.SetActive (false);
					wharfThirdObj.SetActive (true);
					ClonBox ();
					openBoxNum = 1;
					MainScreenTopDataManager.instance.UpDateDiamonLabel (-containerDataList [order].containerPrice, 0);
					MainScreenTopButtonManager.instance.panelNum += 1;
				} else {
					GeneralUtil.GetNoDiamonPackage();
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Follows the same path as the single purchase but uses containerMorePrice, sets openBoxNum to
	/// 10, and has no free path.
	/// </summary>
	public void OnClickBuyTenContainer(){
		userhelper.initUserMessage ();
		switch (containerDataList [order].containerPriceToken){
		case 100003:
			if (userhelper.goldNumber >= containerDataList [order].containerMorePrice) {
				switch (order){
				case 0:
					ToolsUtil.userEvent("7","normal_case_count", "1", "0");
					break;
				case 1:
					ToolsUtil.userEvent("7","best_case_count", "1", "0");
					break;
				case 2:
					ToolsUtil.userEvent("7","time_case_count", "1", "0");
					break;
				}
				wharfSecondObj.SetActive (false);
				wharfThirdObj.SetActive (true);
				ClonBox ();
				openBoxNum = 10;
				MainScreenTopDataManager.instance.UpDateCoinLabel (-containerDataList [order].containerMorePrice, true);
				MainScreenTopButtonManager.instance.panelNum += 1;
			} else {
				GeneralUtil.generalNoCoinNotice(containerDataList [order].containerMorePrice);
			}
			break;
		case 100002:
			if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= containerDataList [order].containerMorePrice) {
				switch (order){
				case 0:
					ToolsUtil.userEvent("7","normal_case_count", "1", "0");
					break;
				case 1:
					ToolsUtil.userEvent("7","best_case_count", "1", "0");
					break;
				case 2:
					ToolsUtil.userEvent("7","time_case_count", "1", "0");
					break;
				}
				wharfSecondObj.SetActive (false);
				wharfThirdObj.SetActive (true);
				ClonBox ();
				openBoxNum = 10;
				MainScreenTopDataManager.instance.UpDateDiamonLabel (-containerDataList [order].containerMorePrice, 0);
				MainScreenTopButtonManager.instance.panelNum += 1;
			} else {
				GeneralUtil.GetNoDiamonPackage();
			}
			break;
		}
	}

	/// <summary>
	/// Disabling the collider stops repeat taps from restarting the opening while the coroutine is
	/// pending. ClonBox turns it on again for the next chest.
	/// </summary>
	public void OpenContainer(){
		openBoxButton.GetComponent<BoxCollider> ().enabled = false;
		// Started by name; the coroutine switches panels after one second, while the lines below
		// start the chest animation at once.
		StartCoroutine ("WaitOpenContain");
		boxPrefab.transform.FindChild("chest/Open").GetComponent<Animator>().enabled = true;
		boxPrefab.transform.FindChild("chest/c5_bx1").gameObject.SetActive(true);
		// Progress grows by the batch size, 1 or 10.
		SevenDayMissionData.updateMessionProgress (6, openBoxNum);
	}
	IEnumerator WaitOpenContain(){
		yield return new WaitForSeconds(1);
		wharfThirdObj.SetActive (false);
		wharfFourthObj.SetActive (true);
		wharfFourthObj.GetComponent<WharfLockCard> ().SetLockCardContainerData (containData, openBoxNum);
	}
	/// <summary>
	/// The -2 undoes the +1 from FirstObj and the +1 from the purchase.
	/// </summary>
	public void OnClickContinue(){
		wharfFourthObj.SetActive (false);
		wharfFirstObj.SetActive (true);

		MainScreenTopButtonManager.instance.panelNum -= 2;

	}
	/// <summary>
	/// Returns to the preview panel without changing panelNum, so the later purchase and continue
	/// still balance. The limit check uses the current order.
	/// </summary>
	public void OnClickBuyAgain(){
		if (ParamsUtil.isChestUseLimite && ParamsUtil.chestUseLimiteNumbers [order] <= 0) {
			ToolsUtil.pushToast ("今日抽奖次数已经用完!");
			return;
		}
		wharfFourthObj.SetActive (false);
		wharfSecondObj.SetActive (true);
		SevenDayMissionData.updateMessionProgress (6, 1);
	}
	public void OnClickCloseSecondButton(){
		wharfSecondObj.SetActive (false);
		wharfFirstObj.SetActive (true);
		// Undoes the single increment made by FirstObj when the player leaves without buying.
		MainScreenTopButtonManager.instance.panelNum --;
	}

	public void OnClickOpenBox(){

	}
}
