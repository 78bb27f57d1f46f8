/*
 * Shows the cards drawn after a container opens and lets the player buy the same batch again.
 * SetLockCardContainerData clears earlier cards, requests one or ten ids from the container data,
 * and spawns one WharfLockCardSlot per id: a single card alone under forthObj, or several in the
 * grid. Each slot reaches back through the static instance to raise turnCardNum, and the slots
 * show buttonObj once every card is turned. OnClickBuyAgain charges the price shown and calls
 * SetLockCardContainerData again with the stored data and count.
 */
using UnityEngine;

public class WharfLockCard : MonoBehaviour {

	/// <summary>
	/// Set in Start, so slots can only reach this object after it has started.
	/// </summary>
	public static WharfLockCard instance;
	private GameObject luckCardobj;
	private GameObject luckCardobjClon;
	public UIGrid luckCardGrid;
	public GameObject forthObj;
	/// <summary>
	/// Raised by each WharfLockCardSlot on its first click and reset to 0 by every new batch.
	/// </summary>
	public int turnCardNum;
	public GameObject buttonObj;
	public UILabel priceLabel;
	public UISprite tokenSprite;

	private int openBoxNum;
	private ContainerData containerData;

	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void SetLockCardContainerData(ContainerData _containerData, int _openBoxNum){
		containerData = _containerData;
		// The same token value decides in OnClickBuyAgain whether goldNumber or diamondsNumber is
		// checked.
		if (containerData.containerPriceToken == 100003) {
			tokenSprite.spriteName = "car_xuanche_jinbi";
		} else {
			tokenSprite.spriteName = "car_xuanche_zuanshi";
		}
		turnCardNum = 0;
		openBoxNum = _openBoxNum;
		luckCardobj = Resources.Load("Wharf/WharfLockCard") as GameObject;
		// Destroy only takes effect at the end of the frame, so childCount does not shrink inside
		// the loop and indexing by i still reaches each old card.
		if (luckCardGrid.transform.childCount != 0) {
			for (int i = 0; i < luckCardGrid.transform.childCount; i++) {
				Destroy (luckCardGrid.transform.GetChild (i).gameObject);
			}
		}
		// The single-card clone takes the prefab's bare name, so it is found and removed by that
		// name before a new one is made.
		if (forthObj.transform.FindChild (luckCardobj.name) != null) {
			Destroy (forthObj.transform.FindChild (luckCardobj.name).gameObject);
		}
		// Only counts of 1 and 10 build cards; any other count leaves no cards and keeps the old
		// price text.
		if (_openBoxNum == 1) {
			priceLabel.text = _containerData.containerPrice.ToString (); 
			int[] containerId = ToolsUtil.getArrayByPow<int>(_containerData.containerIds, _containerData.containerPows, 1,_containerData.containerRewardTotalNum);
			luckCardobjClon = Instantiate(luckCardobj) as GameObject;
			luckCardobjClon.transform.parent = forthObj.transform;
			luckCardobjClon.transform.localScale = Vector3.one;
			luckCardobjClon.transform.localPosition = Vector3.zero;
			luckCardobjClon.name = luckCardobj.name;
			// Order 0 and total 1 mean this lone card alone fills turnCardNum and shows the
			// button.
			luckCardobjClon.GetComponent<WharfLockCardSlot>().OnSetContainData(containerId[0], 0, 1);
			// This card sits outside the scrolling grid, so its drag-to-scroll is turned off.
			luckCardobjClon.GetComponent<UIDragScrollView>().enabled = false;
		} else if(_openBoxNum == 10){
			int[] containerId = ToolsUtil.getArrayByPow<int>(_containerData.containerIds, _containerData.containerPows,10, _containerData.containerRewardTotalNum);
			for (int i = 0; i < containerId.Length; i++) {
				luckCardobjClon = Instantiate(luckCardobj) as GameObject;
				luckCardobjClon.transform.parent = luckCardGrid.transform;
				luckCardobjClon.transform.localPosition = Vector3.zero;
				luckCardobjClon.transform.localScale = Vector3.one;
				// An index suffix keeps the grid clones apart from the single-card name looked up
				// above.
				luckCardobjClon.name = luckCardobj.name + i;
				luckCardobjClon.GetComponent<WharfLockCardSlot>().OnSetContainData(containerId[i], i, containerId.Length);
			}
			priceLabel.text = _containerData.containerMorePrice.ToString (); 
			luckCardGrid.enabled = true;
		}
		// Hidden until the last card is turned. For example, with 10 cards the tenth first click
		// lifts turnCardNum to 10 and shows it again.
		buttonObj.SetActive (false);
	}

	public void OnClickBuyAgain(){
		if (containerData.containerPriceToken == 100003) {

			// The price is read back from priceLabel, which holds containerPrice for one card and
			// containerMorePrice for ten. So with 10 cards, a price of 900 and 1000 gold, 900 is
			// taken and ten new cards are drawn.
			if (MainScreenTopDataManager.instance.userHelper.goldNumber >= int.Parse (priceLabel.text)) {
				MainScreenTopDataManager.instance.UpDateCoinLabel (-int.Parse (priceLabel.text), true);
				SetLockCardContainerData (containerData, openBoxNum);
				SevenDayMissionData.updateMessionProgress (6, openBoxNum);
			} else {
				ToolsUtil.pushToast (MyLocalization.getMessageByKey ("NOENOUGHCOIN", Language.chinese));
			}
		} else {
			if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= int.Parse (priceLabel.text)) {
				MainScreenTopDataManager.instance.UpDateDiamonLabel (-int.Parse (priceLabel.text), 0);
				SetLockCardContainerData (containerData, openBoxNum);
				SevenDayMissionData.updateMessionProgress (6, openBoxNum);
			} else {
				ToolsUtil.pushToast (MyLocalization.getMessageByKey ("NOENOUGHDIAMON", Language.chinese));
			}
		}

	}
}
