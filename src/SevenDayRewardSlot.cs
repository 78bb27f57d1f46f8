/*
 * Shows one reward icon and count for a seven-day mission. Coins and diamonds use element 0, and
 * any other type id uses element 1 with an icon taken from a car, part or component lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SevenDayRewardSlot : MonoBehaviour {
	public UISprite[] sevenRewardSprite;
	public UILabel sevenRewardNum;
	public void SetSevenDayRewardSlotData(int rewardNum,int rewardType)
	{
		sevenRewardNum.text = "x" + rewardNum;
		switch(rewardType)
		{
			case 100003:
			sevenRewardSprite[0].gameObject.SetActive(true);
			sevenRewardSprite[0].spriteName = "car_xuanche_jinbi";
				break;
			case 100002:
			sevenRewardSprite[0].gameObject.SetActive(true);
			sevenRewardSprite[0].spriteName = "car_xuanche_zuanshi";
				break;
			// The car, part and component checks run in that order, so when several match, the
			// later one sets the sprite name: component wins over part, and part wins over car.
			default:
			PartData partDataTemp = PartData.getBasePartDataById(rewardType);
			ComponentData componentDataTemp = ComponentData.getBaseComponentDataById(rewardType);
			List<UserCarData> userCarDataList = UserCarData.getUserCarDataList();
			UserCarData userCarData = null;
			UserHelper userInfoData = new UserHelper();
			userInfoData.initUserMessage();
			for(int i = 0 ; i < userCarDataList.Count ; i++)
			{
				if(userCarDataList[i].baseId == rewardType)
				{
					userCarData = userCarDataList[i];
				}
			}
			if(userCarData != null)
			{
				sevenRewardSprite[1].gameObject.SetActive(true);
				sevenRewardSprite[1].spriteName = "car_gaizhuang1_tushi4";
			}
			if (partDataTemp != null)
			{
				sevenRewardSprite[1].gameObject.SetActive(true);
				sevenRewardSprite[1].spriteName = GeneralUtil.partTypeName(partDataTemp);
			}
			if(componentDataTemp != null)
			{
				sevenRewardSprite[1].gameObject.SetActive(true);
				// componentType 0 to 3 pick the icon; other types keep the previous sprite name.
				switch(componentDataTemp.componentType)
				{
				case 0:
					sevenRewardSprite[1].spriteName = "car_gaizhuang_yinqing";
					break;
				case 1:
					sevenRewardSprite[1].spriteName = "car_gaizhuang_biansu";
					break;
				case 2:
					sevenRewardSprite[1].spriteName = "car_gaizhuang_luntai";
					break;
				case 3:
					sevenRewardSprite[1].spriteName = "car_gaizhuang_danqi";
					break;
				default:
					break;
				}
			}
			break;
		}
	}
}
