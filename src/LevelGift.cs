/*
 * Represents one level gift entry. OnSetLevelGiftData stores the package, loads the player's level
 * and shows a red marker once that level reaches the required one. If the gift can be claimed, a
 * click plays a box-opening effect for two seconds and then opens the shared LevelGiftManager
 * dialog; otherwise the click opens the dialog at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelGift : MonoBehaviour {

	private LevelPackageData levelPackageData;

	public UILabel giftLabel;

	private UserHelper userhelper = new UserHelper();

	private GameObject effectObj;

	private GameObject effectObjClon;

	public GameObject redSprite;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnSetLevelGiftData(LevelPackageData _levelPackageData){
		levelPackageData = _levelPackageData;
		userhelper.initUserMessage();
		if(userhelper.playerLevel >= levelPackageData.needLevel){
			redSprite.gameObject.SetActive(true);
		}else{
			redSprite.gameObject.SetActive(false);
		}
		giftLabel.text = string.Format (MyLocalization.getMessageByKey("LEVELPACKAGE",Language.chinese),levelPackageData.needLevel);
	}

	/// <summary>
	/// Relies on userhelper having been loaded by OnSetLevelGiftData; the level is not read again
	/// here.
	/// </summary>
	public void OnClick(){
		if(userhelper.playerLevel >= levelPackageData.needLevel){
			effectObjClon = Resources.Load("LevelGift/EffectGameObject") as GameObject;
			effectObj = Instantiate (effectObjClon) as GameObject;
			effectObj.transform.parent = WareHouseManager.instance.boxEffect.transform;
			effectObj.transform.localPosition = Vector3.zero;
			effectObj.transform.localScale = Vector3.one;
			StartCoroutine(waitOpenBox ());
		}else{
			WareHouseManager.instance.levelGiftObj.SetActive(true);
			WareHouseManager.instance.levelGiftObj.GetComponent<LevelGiftManager>().OnSetLevelGiftData(levelPackageData);
		}
	}

	IEnumerator waitOpenBox(){
		yield return new WaitForSeconds(2);
		// Runs two seconds after the click and removes the effect instance before showing the
		// reward dialog.
		Destroy (effectObj);
		WareHouseManager.instance.levelGiftObj.SetActive(true);
		WareHouseManager.instance.levelGiftObj.GetComponent<LevelGiftManager>().OnSetLevelGiftData(levelPackageData);
	}
}
