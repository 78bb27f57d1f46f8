/*
 * Shows one car equipment slot on the refit screen as locked, empty or holding a component.
 * SetCarUserEquipmentData stores the index and component, runs the lock check, then draws the
 * slot. The check must come first, because drawing an empty slot reads isShowLockMessage.
 * OnClickEquip opens the strengthening panel or the replace panel and records it in
 * MainScreenTopButtonManager's panel stack.
 */
using UnityEngine;

public class MainScreenEquipMentSlot : MonoBehaviour {
	
	public UISprite textureSprite;
	public UILabel strongLevelLabel;
	public UISprite[] starSprite;
	public ComponentData componentData;
	public UILabel lockUIlabel;
	public UISprite lockUISprite;
	public int _componentInArrayIndex;
	public GameObject lockEffect;
	public UISprite addSprite;
	public UISprite[] componentStarColorSprite;
	public UISprite equipTipSprite;

	/// <summary>
	/// True only while the slot is empty and still locked by player level. It is set in
	/// initLockMessageState.
	/// </summary>
	private bool isShowLockMessage;

	/// <summary>
	/// This needs both lock widgets. Without them, it only hides whichever widget exists and leaves
	/// isShowLockMessage as it was.
	/// </summary>
	private void initLockMessageState(){
		if (lockUIlabel != null && lockUISprite != null){
			isShowLockMessage = false;		
			
			bool state = EquipMentControl.getEquipMentStateById(_componentInArrayIndex);
			UserHelper userHelper = new UserHelper ();
			userHelper.initUserMessage ();
			// The lock text shows only when the slot isn't unlocked yet, the player is below this
			// index's unlock level, and the slot holds no component.
			if (!state && userHelper.playerLevel < EquipMentControl.UNEQUIPMENTLOCK_LEVEL [_componentInArrayIndex] && componentData == null) {
				lockUIlabel.text = string.Format( MyLocalization.getMessageByKey("NEEDEXPLEVELNUMBER", Language.chinese),EquipMentControl.UNEQUIPMENTLOCK_LEVEL [_componentInArrayIndex]);
				isShowLockMessage = true;
			} else if(!state){
				EquipMentControl.unLockEqupMentStateById(_componentInArrayIndex);
				lockEffect.gameObject.SetActive(!isShowLockMessage);
			}else{
				lockEffect.gameObject.SetActive(false);
				addSprite.gameObject.SetActive(true);
			}
			
			lockUIlabel.gameObject.SetActive(isShowLockMessage);
			lockUISprite.gameObject.SetActive(isShowLockMessage);
		}else{
			if (lockUIlabel != null) {
				lockUIlabel.gameObject.SetActive(false);
			}
			if (lockUISprite != null) {
				lockUISprite.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Removing the alpha and scale tweens from the effect's first three children stops them
	/// playing again. lockEffect needs at least three children.
	/// </summary>
	public void TweenFinish(){
		Destroy (lockEffect.transform.GetChild (0).GetComponent<TweenAlpha> ());
		Destroy (lockEffect.transform.GetChild (0).GetComponent<TweenScale> ());
		Destroy (lockEffect.transform.GetChild (1).GetComponent<TweenAlpha> ());
		Destroy (lockEffect.transform.GetChild (1).GetComponent<TweenScale> ());
		Destroy (lockEffect.transform.GetChild (2).GetComponent<TweenAlpha> ());
		Destroy (lockEffect.transform.GetChild (2).GetComponent<TweenScale> ());
	}
	
	public void updateShowComponentsMessage(ComponentData _componentData){
		componentData = _componentData;
		System.Collections.Generic.List<ComponentData> allComponentDataList = ComponentData.getAllUserComponentDataList ();
		UserHelper userHelper = new UserHelper ();
		userHelper.initUserMessage ();
		if (componentData != null) {
			strongLevelLabel.text = "等级." + componentData.componentStrongLevel.ToString ();
			// Child 1 is shown for a filled slot and child 0 for an empty one.
			gameObject.transform.GetChild(0).gameObject.SetActive(false);
			gameObject.transform.GetChild(1).gameObject.SetActive(true);
			string starColorStr = string.Empty;
			// For star level s, colour sprite i gets ColorArr(i*5 + s - 1), and sprites 11 and 12
			// get ColorArr(60 + s - 1). For s = 3, sprite 2 gets entry 12 and sprites 11 and 12
			// get entry 62. The array needs at least 13 entries.
			switch ((int)componentData.starLevel) {
			case 1:
				starColorStr = "car_gaizhuang_xing1";
				for(int i = 0; i < componentStarColorSprite.Length-2; i++){
					componentStarColorSprite[i].color = GeneralUtil.ColorArr(i*5);
				}
				componentStarColorSprite[11].color = GeneralUtil.ColorArr(60);
				componentStarColorSprite[12].color = GeneralUtil.ColorArr(60);
				break;
			case 2:
				starColorStr = "car_gaizhuang_xing2";
				for(int i = 0; i < componentStarColorSprite.Length-2; i++){
					componentStarColorSprite[i].color = GeneralUtil.ColorArr(i*5+1);
				}
				componentStarColorSprite[11].color = GeneralUtil.ColorArr(61);
				componentStarColorSprite[12].color = GeneralUtil.ColorArr(61);
				break;
			case 3:
				starColorStr = "car_gaizhuang_xing3";
				for(int i = 0; i < componentStarColorSprite.Length-2; i++){
					componentStarColorSprite[i].color = GeneralUtil.ColorArr(i*5+2);
				}
				componentStarColorSprite[11].color = GeneralUtil.ColorArr(62);
				componentStarColorSprite[12].color = GeneralUtil.ColorArr(62);
				break;
			case 4:
				starColorStr = "car_gaizhuang_xing4";
				for(int i = 0; i < componentStarColorSprite.Length-2; i++){
					componentStarColorSprite[i].color = GeneralUtil.ColorArr(i*5+3);
				}
				componentStarColorSprite[11].color = GeneralUtil.ColorArr(63);
				componentStarColorSprite[12].color = GeneralUtil.ColorArr(63);
				break;
			case 5:
				starColorStr = "car_gaizhuang_xing5";
				for(int i = 0; i < componentStarColorSprite.Length-2; i++){
					componentStarColorSprite[i].color = GeneralUtil.ColorArr(i*5+4);
				}
				componentStarColorSprite[11].color = GeneralUtil.ColorArr(64);
				componentStarColorSprite[12].color = GeneralUtil.ColorArr(64);
				break;
			// Other levels use the level-1 sprite. This loop colours the whole array, then sprites
			// 11 and 12 get entry 60.
			default:
				starColorStr = "car_gaizhuang_xing1";
				for(int i = 0; i < componentStarColorSprite.Length; i++){
					componentStarColorSprite[i].color = GeneralUtil.ColorArr(i*5);
				}
				componentStarColorSprite[11].color = GeneralUtil.ColorArr(60);
				componentStarColorSprite[12].color = GeneralUtil.ColorArr(60);
				break;
			}
			switch (componentData.componentType) {
			case (int)ComponentType.engine:
				textureSprite.spriteName = "car_gaizhuang_yinqing";
				break;
			case (int)ComponentType.gas:
				textureSprite.spriteName = "car_gaizhuang_biansu";
				break;
			case (int)ComponentType.tire:
				textureSprite.spriteName = "car_gaizhuang_luntai";
				break;
			case (int)ComponentType.electric:
				textureSprite.spriteName = "car_gaizhuang_danqi";
				break;
			default:
				break;
			}
			for (int i = 0; i < starSprite.Length; i++) {
				starSprite[i].spriteName = starColorStr;
				if (i < componentData.starLevel) {
					starSprite[i].gameObject.SetActive(true);
				} else {
					starSprite[i].gameObject.SetActive(false);
				}
			}
			equipTipSprite.gameObject.SetActive(false);

			// The hint shows when GeneralUtil.isCanEquipBest or GeneralUtil.isCanLevelUp returns
			// true for this component.
			if(GeneralUtil.isCanEquipBest(componentData.componentType,componentData) || GeneralUtil.isCanLevelUp(componentData)){
				equipTipSprite.gameObject.SetActive(true);
			}else{
				equipTipSprite.gameObject.SetActive(false);
			}
		} else {
			// An empty slot shows the hint only while it isn't locked and isCanEquipBest returns
			// true for this slot index with no component.
			if(!isShowLockMessage){
				if(GeneralUtil.isCanEquipBest(_componentInArrayIndex,null)){
					equipTipSprite.gameObject.SetActive(true);
				}else{
					equipTipSprite.gameObject.SetActive(false);
				}
			}else{
				equipTipSprite.gameObject.SetActive(false);	
			}

			gameObject.transform.GetChild(0).gameObject.SetActive(true);
			gameObject.transform.GetChild(1).gameObject.SetActive(false);
		}
	}

	public void SetCarUserEquipmentData(ComponentData _componentdata,int index){
		_componentInArrayIndex = index;
		componentData = _componentdata;
		initLockMessageState ();
		updateShowComponentsMessage(componentData);
	}

	public void OnClickEquip(){
		// A component below its last strengthening step (componentStrongLevel under
		// materialIds.Length) opens the second refit panel. Empty or fully strengthened slots take
		// the other path.
		if (componentData != null && componentData.componentStrongLevel < componentData.materialIds.Length) {
			MainScreenRefitManager.instance.refitSecondObj.SetActive (true);
			MainScreenRefitManager.instance.refitFirstObj.SetActive (false);
			// The current panel is stored at panelNum, then panelNum advances and the new panel
			// goes on top. Starting from 2, the first panel sits at 2 and the second at 3.
			MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum] = MainScreenRefitManager.instance.refitFirstObj;
			MainScreenTopButtonManager.instance.panelNum++;
			MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum] = MainScreenRefitManager.instance.refitSecondObj;
			gameObject.GetComponent<UIPlayTween>().enabled = true;
			gameObject.GetComponent<UIPlayTween>().tweenTarget = MainScreenRefitManager.instance.refitSecondObj.transform.GetChild (0).gameObject;
			MainScreenRefitManager.instance.refitSecondObj.GetComponent<MainscreenRefitSecondObj>().OnSetSecondComponentData(componentData);
		} else {
			bool state = EquipMentControl.getEquipMentStateById(_componentInArrayIndex);
			if(!state){
				GeneralUtil.GeneralNotice(string.Format( MyLocalization.getMessageByKey("NEEDEXPLEVELNUMBER_NOTICE", Language.chinese),EquipMentControl.UNEQUIPMENTLOCK_LEVEL [_componentInArrayIndex]),false);				
			}else{
				gameObject.GetComponent<UIPlayTween>().enabled = true;
				MainScreenRefitManager.instance.singleComponentHouse.SetActive (true);
				MainScreenRefitManager.instance.singleComponentHouse.GetComponent<SingleComponentReplaceHouse>().OnSetSingleComponent (_componentInArrayIndex,componentData);
				// The replace panel is pushed by incrementing panelNum before storing it.
				// MainScreenComponentHouseSlot decrements it again after equipping.
				MainScreenTopButtonManager.instance.panelNum++;
				MainScreenTopButtonManager.instance.panelObj[MainScreenTopButtonManager.instance.panelNum]= MainScreenRefitManager.instance.singleComponentHouse;
				gameObject.GetComponent<UIPlayTween>().tweenTarget = MainScreenRefitManager.instance.singleComponentHouse;
			}
		}
	}
}
