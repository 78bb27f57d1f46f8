/*
 * Shows a reward or exchange list dialog. SetPreferMessage sets the title sprite from the type,
 * loads the ExchangeObj prefab once and fills grid with one PreferSlot per entry, passing its
 * index. Closing, by button or by physical key when this dialog is on top, destroys it, re-enables
 * road input and clears the shared isButtonClick flag. For type 0, closing also notifies the
 * player about a newly reachable equipment unlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreferManager : DialogParent
{
	public UIGrid grid;

	private GameObject obj;
	private GameObject preferObj;

	public UISprite titleSprite;
	private int preferType;

	void Start()
	{
		GeneralUtil.isButtonClick = true;
	}
	public  void SetPreferMessage(List<ExchangeDataMessage> exchangeDataMessageList,int _preferType)
	{
		preferType = _preferType;
		// Types other than 0 and 1 keep the prefab's title sprite.
		switch(_preferType)
		{
			case 0:titleSprite.spriteName = "c5_sjs_ziti3";
			break;
			case 1:titleSprite.spriteName = "c5_sjs_ziti2";
			break;
			default:
			break;
		}
		if(obj == null)
		{
			obj = Resources.Load("Prefer/ExchangeObj") as GameObject;
			
		}
		for(int i = 0 ;i < exchangeDataMessageList.Count ; i++ )
		{
			preferObj = Instantiate(obj) as GameObject;
			preferObj.transform.parent = grid.transform;
			preferObj.transform.localPosition = Vector3.zero;
			preferObj.transform.localScale = Vector3.one;
			preferObj.GetComponent<PreferSlot>().SetData(exchangeDataMessageList[i],i);
			// Re-enabling the grid makes it lay out the newly added children.
			grid.enabled = true;
		}
	}
	void Update()
	{
		// Only the topmost dialog, whose level matches the global dialog_Level, reacts to the key.
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickCloseButton();
		}
	}
	public void OnClickCloseButton()
	{
		Destroy(gameObject);
		if(RoadInfo.g_currentRoad != null)
		{
			RoadInfo.g_currentRoad.RoadSetEnable(true);
		}
		GeneralUtil.isButtonClick = false;
		if(preferType == 0 && MainScreenTopDataManager.instance != null)
		{
			// The scan starts at index 1 and stops at the first slot whose unlock level is reached
			// but is still locked, so at most one notice is shown.
			for(int i = 1 ;i < EquipMentControl.UNEQUIPMENTLOCK_LEVEL.Length; i++)
			{
				if(MainScreenTopDataManager.instance.playerLevel >= EquipMentControl.UNEQUIPMENTLOCK_LEVEL[i] && !EquipMentControl.getEquipMentStateById(i))
				{
					GeneralUtil.GeneralButtonClickNotice(MyLocalization.getMessageByKey("UNLOCK_EQUIPMENT_NOTICE" + i,Language.chinese),
					                                     "ComponentUnLockGuideButton");
					break;
				}
			}
		}
	}
}
