/*
 * Fills a reusable VIP reward dialog. OnSetVipGiftData clears the grid and adds one VipGift slot
 * per reward. Closing only deactivates the object, so the dialog can be filled again later.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class VipGiftManager : DialogParent {

	public UIGrid 				vipGiftGrid;
	private GameObject giftObj;

	public void OnSetVipGiftData(int[] rewardTokenId,int[] rewardNum){
		if(giftObj == null){
			giftObj = (GameObject)Resources.Load("Shop/VipGift");
		}

		// Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
		// runs.
		for(int i = 0; i < vipGiftGrid.transform.childCount;i ++){
			Destroy(vipGiftGrid.GetChild(i).gameObject);
		}

		// rewardNum must be at least as long as rewardTokenId. Each slot is named with the prefab
		// name plus its index.
		for(int i = 0; i < rewardTokenId.Length;i ++){
			GameObject obj = (GameObject)Instantiate(giftObj);
			obj.transform.parent = vipGiftGrid.transform;
			obj.name = giftObj.name + i ;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;
			obj.GetComponent<VipGiftSlot>().SetGiftData(rewardTokenId[i],rewardNum[i]);
		}
		vipGiftGrid.enabled = true;
	}

	void Update () {
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}

	public void OnClickCloseButton(){
		this.gameObject.SetActive(false);
	}
}
