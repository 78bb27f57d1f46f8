/*
 * Shows one reward icon for a reward id. The id's numeric range decides whether a part, a
 * component or a currency sprite is shown and which sprite name is used.
 */
using UnityEngine;

public class RewardSlot : MonoBehaviour {
	public UISprite rewardSprite;
	public UISprite rewardCoinDaimonSprite;
	public UISprite bgSprite;
	public UILabel rewardLabel;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void SetRewardData(int rewardID)
	{
		// The ranges are: 300101 and up are looked up as parts, 200101 to 300100 as components,
		// and anything lower uses the currency sprite. For example, 250000 takes the component
		// branch.
		if(rewardID >= 300101)
		{
			rewardCoinDaimonSprite.gameObject.SetActive(false);
			rewardSprite.gameObject.SetActive(true);
			PartData partDateTemp = PartData.getBasePartDataById(rewardID);
			rewardSprite.spriteName = GeneralUtil.partTypeName(partDateTemp);
		}
		else if(rewardID >= 200101 && rewardID < 300101)
		{
			rewardCoinDaimonSprite.gameObject.SetActive(false);
			rewardSprite.gameObject.SetActive(true);
			ComponentData componentDateTemp = ComponentData.getBaseComponentDataById(rewardID);
			// componentType 1 to 4 map to icons here; other types leave the sprite name unchanged.
			switch(componentDateTemp.componentType)
			{
			case 1:
				rewardSprite.spriteName = "car_gaizhuang_yinqing";
				break;
			case 2:
				rewardSprite.spriteName = "car_gaizhuang_biansu";
				break;
			case 3:
				rewardSprite.spriteName = "car_gaizhuang_luntai";
				break;
			case 4:
				rewardSprite.spriteName = "car_gaizhuang_danqi";
				break;
			default:
				break;
			}
		}else{
			rewardCoinDaimonSprite.gameObject.SetActive(true);
			rewardSprite.gameObject.SetActive(false);
			// Ids below 200101 other than these two show the currency sprite with the prefab's
			// default name.
			if(rewardID == 100002)
			{
				rewardCoinDaimonSprite.spriteName = "car_xuanche_zuanshi";
			}else if(rewardID == 100003)
			{
				rewardCoinDaimonSprite.spriteName = "car_xuanche_jinbi";
			}
		}
	}
}
