/*
 * Fills the refit screen's detail panel for one car component and upgrades it.
 * OnSetSecondComponentData stores the component and draws its icon, power, level, stars,
 * next-level price and required materials. OnClickLevelUpButton checks currency, then materials,
 * against a freshly loaded user record. Only when both pass does it spend them through
 * MainScreenTopDataManager.instance, raise componentStrongLevel, save, and redraw this panel and
 * MainScreenRefitFirstObj.instance. A coroutine ends the upgrade spin after one second, and other
 * buttons open the replacement screen or unequip the part.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainscreenRefitSecondObj : MonoBehaviour
{
	public UISprite componentSprite;
	public UISprite[] starSprites;
	public UILabel nameLabel;
	public UILabel currentPowerLabel;
	public UILabel nextPowerLevel;
	public UILabel componentLevel;
	public UILabel currentLevel;
	public UILabel nextLevel;
	/// <summary>
	/// Slot i shows entry i of the current level's materialIds and materialNumbers, so each level's
	/// material arrays need at least as many entries as there are buttons.
	/// </summary>
	public UIButton [] partSpriteButton;
	/// <summary>
	/// Set by OnSetSecondComponentData; every other handler reads it, so that call must come first.
	/// </summary>
	private ComponentData componentData;
	public UILabel levelUpPrice;
	public UISprite tokenPrice;
	public UISprite levelUpSprite;
	public UISprite canEquipBestSprite;
	/// <summary>
	/// Spun by TweenRotation; after an upgrade, entry 0 is stopped and the rest slow down.
	/// </summary>
	public UISprite[] rotattionSprites;
	/// <summary>
	/// componentStrongLevel indexes the per-level arrays componentStrongTokenID,
	/// componentStrongConsume, materialIds and materialNumbers; at the top level, their length, the
	/// price and materials are not read.
	/// </summary>
	public void OnSetSecondComponentData (ComponentData _componentData)
	{
		componentData = _componentData;
        // Types 0 to 3 pick an icon; any other type leaves the previous sprite.
        switch (componentData.componentType)
        {
            case 0:
                componentSprite.spriteName = "car_gaizhuang_yinqing";
                break;
            case 1:
                componentSprite.spriteName = "car_gaizhuang_biansu";
                break;
            case 2:
                componentSprite.spriteName = "car_gaizhuang_luntai";
                break;
            case 3:
                componentSprite.spriteName = "car_gaizhuang_danqi";
                break;
        }


		nameLabel.text = componentData.componentName;
		currentPowerLabel.text = componentData.getComponentPower ().ToString ();

		currentLevel.text = "Lv." + componentData.componentStrongLevel.ToString ();


		// The next-level preview reads componentAttribute at level+1, so that array needs one more
		// entry than materialNumbers. Example: with 5 material levels, level 4 previews Lv.5, and
		// at level 5 the preview is hidden.
		if (componentData.componentStrongLevel < componentData.materialNumbers.Length) {
			nextPowerLevel.gameObject.SetActive (true);
			nextLevel.gameObject.SetActive (true);
			nextPowerLevel.text = componentData.componentAttribute [componentData.componentStrongLevel+1] [0].ToString ();
			nextLevel.text = "Lv." + (componentData.componentStrongLevel + 1).ToString (); 

		} else {
			nextPowerLevel.gameObject.SetActive (false);
			nextLevel.gameObject.SetActive (false);
		}

		// All stars are hidden first; the star level then decides which ones show.
		for (int i =0; i<starSprites.Length; i++) {

			starSprites [i].gameObject.SetActive (false);
		}

		string spriteName =string.Empty;
		// starLevel is truncated to int. With five sprites, levels 1 to 5 light 1 to 5 of them
		// (level 1 uses slot 2 only), levels 2 and 4 also tilt the parent by 4 degrees, and any
		// other value lights none.
		switch ((int)componentData.starLevel) {

		case 1:
			spriteName = "car_gaizhuang_xing1";
			starSprites [2].spriteName = spriteName;
			starSprites [2].gameObject.SetActive (true);
			break;
		case 2:
			spriteName = "car_gaizhuang_xing2";
			for (int i=1; i<3; i++) {
				starSprites [i].spriteName = spriteName;
				starSprites [i].gameObject.SetActive (true);
			}
			starSprites [1].transform.parent.localEulerAngles = new Vector3(0,0,4);
		    break;
		case 3:
			spriteName = "car_gaizhuang_xing3";
			for (int i=1; i<starSprites.Length-1; i++) {
				starSprites [i].spriteName = spriteName;
				starSprites [i].gameObject.SetActive (true);
			}
			break;
		case 4:
			spriteName = "car_gaizhuang_xing4";
			for (int i=0; i<starSprites.Length-1; i++) {
				starSprites [i].spriteName = spriteName;
				starSprites [i].gameObject.SetActive (true);
			}
			starSprites [1].transform.parent.localEulerAngles = new Vector3(0,0,4);
			break;
		case 5:
			spriteName = "car_gaizhuang_xing5";
			for (int i=0; i<starSprites.Length; i++) {
				starSprites [i].spriteName = spriteName;
				starSprites [i].gameObject.SetActive (true);
			}
			break;
		default:
			spriteName = "car_gaizhuang_xing1";
			break;
		}



		if (componentData.componentStrongLevel < componentData.materialNumbers.Length) {
		// Token 100003 shows the coin icon and 100002 the diamond icon; any other token leaves
		// icon and price as they were.
		switch(componentData.componentStrongTokenID[componentData.componentStrongLevel])
		{
			case 100003:
					tokenPrice.spriteName="car_xuanche_jinbi";
					levelUpPrice.text=componentData.componentStrongConsume[componentData.componentStrongLevel]+"";
			break;
					
			case 100002:
					tokenPrice.spriteName="car_xuanche_zuanshi";
					levelUpPrice.text=componentData.componentStrongConsume[componentData.componentStrongLevel]+"";

			break;
		}
				
		for (int i =0; i<partSpriteButton.Length; i++) {
			int partId=componentData.materialIds [componentData.componentStrongLevel] [i];
			int number=componentData.materialNumbers[componentData.componentStrongLevel][i];
			// Each slot gets the base part and the count needed for the current level.
			partSpriteButton [i].GetComponent<ComponentUpNeedPart> ().SetPartData (PartData.getBasePartDataById (partId),number);
			}
		}
		
			// The equip-best and level-up hints are recomputed on every redraw.
			if (GeneralUtil.isCanEquipBest (componentData.componentType, componentData)) {
				canEquipBestSprite.gameObject.SetActive (true);
			} else {
				canEquipBestSprite.gameObject.SetActive (false);
			}

		if (GeneralUtil.isCanLevelUp (componentData)) {
					levelUpSprite.gameObject.SetActive (true);
				} else {
					levelUpSprite.gameObject.SetActive (false);
				}
	}

	public void OnClickLevelUpButton ()
	{
		// At or past the last level a notice is shown and nothing is spent.
		if (componentData.componentStrongLevel >= componentData.materialNumbers.Length) {
			GeneralUtil.GeneralNotice (MyLocalization.getMessageByKey ("TOPADVENCE", Language.chinese), false);
		} else {
			
		


			// Loaded only to read balances; the spending goes through
			// MainScreenTopDataManager.instance, which keeps and saves its own copy.
			UserHelper userHelper = new UserHelper ();
			userHelper.initUserMessage ();

			bool flag = true;

			int levelUpNeed =componentData.componentStrongConsume[componentData.componentStrongLevel] ;

			// Too little gold or diamonds shows the matching purchase prompt and returns before
			// materials are checked.
			switch(componentData.componentStrongTokenID[componentData.componentStrongLevel])
			{
				case 100003:
							if (userHelper.goldNumber>=levelUpNeed) {

							}else
							{
								flag=false;
								GeneralUtil.generalNoCoinNotice(levelUpNeed);
								return ;
							}
					break;
				case 100002:
							if (userHelper.diamondsNumber>=levelUpNeed) {

							}else
							{
								flag=false;
								GeneralUtil.GetNoDiamonPackage();
								return ;
							}
					break;
			}





			// Each material must be owned in at least the required count; the first shortfall
			// shows one notice, only if no notice frame is already open, and returns, so nothing
			// is spent.
			for (int i = 0; i<componentData.materialIds[componentData.componentStrongLevel].Length; i++) {
				int partId = componentData.materialIds[componentData.componentStrongLevel] [i];
				int number = componentData.materialNumbers[componentData.componentStrongLevel] [i];

				if (PartData.getAllUserPartDataByBaseId (partId).Count >= number) {
								
				} else {
					flag = false;
					
					if(GameObject.Find("GeneralNoticeFrame(Clone)")==null)
					GeneralUtil.GeneralNotice (MyLocalization.getMessageByKey ("MATERIALNOENOUGH", Language.chinese),false);
					
					return ;
				}
			}

				if (flag) {
					// Spends the price as a negative delta; diamonds go through UpDateDiamonLabel,
					// which also advances seven-day mission progress.
					switch(componentData.componentStrongTokenID[componentData.componentStrongLevel])
					{
					
						case 100003:
										if (userHelper.goldNumber>=levelUpNeed) {
			
										MainScreenTopDataManager.instance.UpDateCoinLabel (-levelUpNeed);
			
										}
							break;
						case 100002:
										if (userHelper.diamondsNumber>=levelUpNeed) {
												MainScreenTopDataManager.instance.UpDateDiamonLabel (-levelUpNeed,0);
										}
							break;
					}
				
				
					//扣除物品
					for (int i =0; i<componentData.materialIds[componentData.componentStrongLevel].Length; i++) {
						int partId =componentData.materialIds[componentData.componentStrongLevel] [i];
						int number =componentData.materialNumbers [componentData.componentStrongLevel] [i];
						// Deletes owned parts one at a time, re-querying the list and taking its
						// first entry each pass, number times per material.
						for (int j =0; j< number; j++) {
							List<PartData> userPartList = PartData.getAllUserPartDataByBaseId (partId);
							if (userPartList.Count >0) {
							PartData.deleteUserPartDataMessageById (userPartList [0].id);
							}
						}
					
					}
					//旋转动画
					for(int i =0;i<rotattionSprites.Length;i++)
					{
						// Speeds the spin to one-second cycles for the upgrade effect.
						rotattionSprites[i].GetComponent<TweenRotation>().enabled=true;
						rotattionSprites[i].GetComponent<TweenRotation>().duration=1;

					}

					// Runs on its own one second later; the level change below does not wait for
					// it.
					StartCoroutine(WaitStopRotation());

					// Raised only after all spending: the component is saved, this panel redrawn
					// for the new level, and the car saved and redrawn on the first refit panel.
					componentData.componentStrongLevel++;
					componentData.updataComponentMessage (componentData);
					OnSetSecondComponentData (componentData);
					MainScreenRefitFirstObj.instance.userCarData.saveUserCarDataMessage ();
					MainScreenRefitFirstObj.instance.OnSetRefitCarData (MainScreenRefitFirstObj.instance.userCarData);
				}

			
		}
	}

	private IEnumerator WaitStopRotation()
	{
		// After one second the other sprites go back to seven-second cycles and sprite 0 stops.
		yield return new WaitForSeconds(1f);

		for(int i =1;i<rotattionSprites.Length;i++)
		{
			rotattionSprites[i].GetComponent<TweenRotation>().duration=7;
		}

		rotattionSprites[0].GetComponent<TweenRotation>().duration=1000;
		rotattionSprites[0].GetComponent<TweenRotation>().enabled=false;
	}
	public void OnClickComponent ()
	{
		// Opens the replacement screen for this type and registers it as panel 3 so the back
		// button can close it.
		MainScreenRefitManager.instance.singleComponentHouse.SetActive (true);
		MainScreenRefitManager.instance.singleComponentHouse.GetComponent<SingleComponentReplaceHouse> ().OnSetSingleComponent (componentData.componentType, componentData);
		MainScreenTopButtonManager.instance.panelNum = 3;
		MainScreenTopButtonManager.instance.panelObj [3] = MainScreenRefitManager.instance.singleComponentHouse;

	}
	public void OnStrikeButton ()
	{

				// Only when the first refit panel exists: marks the component unused, sets the
				// car's slot for this type to -1, saves both, redraws and goes back.
				if (MainScreenRefitFirstObj.instance != null) {
						componentData.isUsed = false;
						componentData.updataComponentMessage (componentData);
						MainScreenRefitFirstObj.instance.userCarData.componetIds [componentData.componentType] = -1;
						MainScreenRefitFirstObj.instance.userCarData.saveUserCarDataMessage ();
						MainScreenRefitFirstObj.instance.OnSetRefitCarData (MainScreenRefitFirstObj.instance.userCarData);
						OnClickCloseButton ();
				}


	}

	public void OnClickCloseButton ()
	{
		// Closing uses the top button manager's generic back action.
		MainScreenTopButtonManager.instance.OnClickBackButton ();
	}

}
