/*
 * Shows one owned component in a storage list and handles clicks on it. SetComponentData copies
 * the name, level, stars, background and type icon into the widgets. While the single-component
 * replace panel is open, it also sets a hint from GeneralUtil.equipIsBest. OnClickSelect toggles a
 * selection mark. OnClickComponent either opens a sale notice or equips the component on the car
 * held by MainScreenRefitFirstObj, then saves and refreshes the refit panels.
 */
using UnityEngine;

public class MainScreenComponentHouseSlot : MonoBehaviour {
	public UISprite componentSlotTexture;
	public UILabel componentName;
	public UISprite[] starSprites;
	public UILabel componentLevel;
	public ComponentData componentData;
	public int type;
	public bool isSelect;
	public UISprite selectSprite;
	private bool isUsed;
	public UISprite usedSprite;
	public UISprite bgSprite;

	public UISprite canEquipSprite;

	// Use this for initialization
	void Start () {
		isSelect = false;
		selectSprite.gameObject.SetActive (isSelect);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickSelect(){
		// Components that are in use can't be selected, so the click does nothing for them.
		if (!componentData.isUsed) {
			isSelect = !isSelect;
			selectSprite.gameObject.SetActive(isSelect);
		}
	}

	/// <summary>
	/// componentDataEquip is only passed on to GeneralUtil.equipIsBest, and it defaults to null.
	/// </summary>
	public void SetComponentData(ComponentData _componentData,ComponentData componentDataEquip = null){
		componentData = _componentData;
		isUsed = componentData.isUsed;
		usedSprite.gameObject.SetActive (isUsed);
		componentName.text = componentData.componentName;
		componentLevel.text = "等级." + componentData.componentStrongLevel.ToString ();
		type = componentData.componentType;
		string starColorStr = string.Empty;
		// Levels 1 to 5 pick a matching background and star sprite. Any other level falls back to
		// the level-1 pair.
		switch ((int)componentData.starLevel) {
		case 1:
			bgSprite.spriteName = "car_gaizhuang_daojudi1";
			starColorStr = "car_gaizhuang_xing1";
			break;
		case 2:
			bgSprite.spriteName = "car_gaizhuang_daojudi2";
			starColorStr = "car_gaizhuang_xing2";
			break;
		case 3:
			bgSprite.spriteName = "car_gaizhuang_daojudi3";
			starColorStr = "car_gaizhuang_xing3";
			break;
		case 4:
			bgSprite.spriteName = "car_gaizhuang_daojudi4";
			starColorStr = "car_gaizhuang_xing4";
			break;
		case 5:
			bgSprite.spriteName = "car_gaizhuang_daojudi5";
			starColorStr = "car_gaizhuang_xing5";
			break;
		default:
			bgSprite.spriteName = "car_gaizhuang_daojudi1";
			starColorStr = "car_gaizhuang_xing1";
			break;
		}
		for (int i = 0; i < starSprites.Length; i++) {
			starSprites[i].spriteName = starColorStr;
			if (i < componentData.starLevel) {
				starSprites[i].gameObject.SetActive(true);
			} else {
				starSprites[i].gameObject.SetActive(false);
			}
		}
		switch (componentData.componentType) {
		case (int)ComponentType.engine:
			componentSlotTexture.spriteName = "car_gaizhuang_yinqing";
			break;
		case (int)ComponentType.gas:
			componentSlotTexture.spriteName = "car_gaizhuang_biansu";
			break;
		case (int)ComponentType.tire:
			componentSlotTexture.spriteName = "car_gaizhuang_luntai";
			break;
		case (int)ComponentType.electric:
			componentSlotTexture.spriteName = "car_gaizhuang_danqi";
			break;
		default:
			break;
		}
		// Outside the replace panel, the hint sprite keeps whatever state it had.
		if (MainScreenRefitManager.instance != null && MainScreenRefitManager.instance.singleComponentHouse.activeSelf) {
			if (GeneralUtil.equipIsBest(componentData, componentDataEquip)) {
				canEquipSprite.gameObject.SetActive (true);
			} else {
				canEquipSprite.gameObject.SetActive (false);
			}
		}


	}
	
	private void OnClickComponent(){
		// With no refit manager, or with the replace panel closed, the click opens a general
		// notice carrying this component's sale data.
		if (MainScreenRefitManager.instance == null || MainScreenRefitManager.instance.singleComponentHouse.activeSelf == false) {
			GameObject noticeObj = GeneralUtil.GeneralNoticeButton ();
			noticeObj.GetComponent<GeneralManager>().SetSaleComponentData(componentData);
		} else {
			if (MainScreenRefitFirstObj.instance.userCarData != null){
				UserHelper userHelper = new UserHelper();
				userHelper.initUserMessage();
				// Equipping requires the player level to reach canEquipLevel. Below it, a
				// localized notice shows the required level.
				if(userHelper.playerLevel >= componentData.canEquipLevel){
					MainScreenRefitManager.instance.singleComponentHouse.SetActive(false);
					// Closing the replace panel pops one level off the panel counter, undoing the
					// increment MainScreenEquipMentSlot.OnClickEquip made when opening it.
					MainScreenTopButtonManager.instance.panelNum--;
					// componentType indexes the car's per-slot arrays, and -1 marks an empty slot.
					// The old component is released only when one is there.
					if(MainScreenRefitFirstObj.instance.userCarData.componetIds[componentData.componentType] != -1){
						ComponentData componentOriginalData = MainScreenRefitFirstObj.instance.userCarData.componentDataArray[componentData.componentType];
						componentOriginalData.isUsed = false;
						componentOriginalData.updataComponentMessage(componentOriginalData);   
					}
					componentData.isUsed = true;
					componentData.updataComponentMessage(componentData);
					MainScreenRefitFirstObj.instance.equipmentSlot[componentData.componentType].GetComponent<MainScreenEquipMentSlot>().updateShowComponentsMessage(componentData);
					// The slot id is written before the save and reload, so both steps see the new
					// component.
					MainScreenRefitFirstObj.instance.userCarData.componetIds[componentData.componentType] = componentData.id;
					MainScreenRefitFirstObj.instance.userCarData.saveUserCarDataMessage();
					MainScreenRefitFirstObj.instance.userCarData.initDataMessage();
					MainScreenRefitFirstObj.instance.OnSetRefitCarData(MainScreenRefitFirstObj.instance.userCarData);
					if(MainScreenRefitManager.instance.refitSecondObj.activeSelf){
						MainScreenRefitManager.instance.refitSecondObj.GetComponent<MainscreenRefitSecondObj>().OnSetSecondComponentData(componentData);
					}
				}else{
					GeneralUtil.GeneralNotice(string.Format( MyLocalization.getMessageByKey("LEVELNOENOUGH", Language.chinese),componentData.canEquipLevel),false);
				}
			}
		}
	}
}
