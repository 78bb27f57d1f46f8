/*
 * Fills the level-gift dialog. OnSetLevelGiftData clears the reward slots under giftParent and
 * creates one LevelGiftSlot per package id. OnGetRewardButton grants the rewards, asks
 * LevelPackageData for the next package, and refreshes both this dialog and the warehouse. A null
 * package shows the confirm sprite, and the button then only closes the dialog.
 */
using UnityEngine;

public class LevelGiftManager : DialogParent {

	public GameObject giftParent;

	private GameObject levelGiftSlot;

	private GameObject levelGiftSlotClon;

	private LevelPackageData levelPackageData;

	public UISprite buttonSprite;

	private UserHelper userHelper = new UserHelper();

	public void OnSetLevelGiftData(LevelPackageData _levelPackageData){
		levelPackageData = _levelPackageData;
		if(levelPackageData == null){
			buttonSprite.spriteName = "car_dengjilibao_queren";
			return;
		}
		userHelper.initUserMessage();
		if(userHelper.playerLevel >= levelPackageData.needLevel){
			buttonSprite.spriteName = "car_dengjilibao_lingqu";
		}else{
			buttonSprite.spriteName = "car_dengjilibao_queren";
		}
		if(levelGiftSlot == null){
			levelGiftSlot = Resources.Load("LevelGift/LevelGiftReward") as GameObject;
		}
		if(giftParent.transform.childCount > 0){
			// Destroy takes effect only at the end of the frame, so childCount stays fixed while
			// this loop runs.
			for(int i = 0;i < giftParent.transform.childCount;i++){
				Destroy (giftParent.transform.GetChild(i).gameObject);
			}
		}
		for(int i = 0;i < _levelPackageData.packageIds.Length;i++){
			levelGiftSlotClon = Instantiate (levelGiftSlot) as GameObject;
			levelGiftSlotClon.transform.parent = giftParent.transform;
			// Slots are spaced 200 units apart starting at -300, so the first three sit at -300,
			// -100 and 100.
			levelGiftSlotClon.transform.localPosition = new Vector3(-300 + 200 * i,0,0);
			levelGiftSlotClon.transform.localScale = Vector3.one;
			// packageNums must be at least as long as packageIds, since both are read at index i.
			levelGiftSlotClon.GetComponent<LevelGiftSlot>().OnSetLevelGiftData(_levelPackageData.packageIds[i],_levelPackageData.packageNums[i],_levelPackageData.nextId);
		}
	}
	
	void Update(){
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			gameObject.SetActive(false);
		}
	}

	public void OnGetRewardButton(){
		if(levelPackageData != null){
			// Uses the level loaded by the last OnSetLevelGiftData call.
			if(userHelper.playerLevel >= levelPackageData.needLevel){
				for(int i = 0;i < levelPackageData.packageIds.Length;i++){
					switch(levelPackageData.packageIds[i]){
					case 100003:
						if(MainScreenTopDataManager.instance != null){
							MainScreenTopDataManager.instance.UpDateCoinLabel(levelPackageData.packageNums[i],true);
						}
						break;
					case 100002:
						if(MainScreenTopDataManager.instance != null){
							MainScreenTopDataManager.instance.UpDateDiamonLabel(levelPackageData.packageNums[i],0);
						}
						break;
					default:
						PartData partData = PartData.getBasePartDataById(levelPackageData.packageIds[i]);
						if(partData != null){
							PartData.addPartDataMessage(partData,levelPackageData.packageNums[i],true);
						}
						break;
					}
				}
				// The returned package feeds straight back into OnSetLevelGiftData, which handles
				// a null result.
				LevelPackageData _levelPackageData = LevelPackageData.reciveLevelPackageData(levelPackageData);
				OnSetLevelGiftData(_levelPackageData);
				WareHouseManager.instance.OnClickLevelGiftButton();
			}else{
				gameObject.SetActive(false);
			}
		}else{
			gameObject.SetActive(false);
		}
	}
}
