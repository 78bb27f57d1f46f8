/*
 * Fills one row of the exchange list. It shows the entry text, shades every other row and turns on
 * one icon sprite chosen by the entry's _id, refining the icon for component and part entries by
 * looking up typeId.
 */
using UnityEngine;

public class PreferSlot : MonoBehaviour 
{
	public UILabel descriptLabel;
	public UISprite[] slotSprite;
	public UISprite blackSprite;
	public void SetData(ExchangeDataMessage exchangeData,int order)
	{
		int typeID = exchangeData._id;
		descriptLabel.text = exchangeData._infoMessage;
		// Even rows (0, 2, 4…) get the dark backdrop, giving alternating stripes.
		if(order % 2 == 0)
		{
			blackSprite.gameObject.SetActive(true);
		}else{
			blackSprite.gameObject.SetActive(false);
		}
		// _id 0 to 6 selects the matching slotSprite element; any other id falls back to element
		// 0.
		switch(typeID)//第一层区分奖励类型
		{
			case 0:
					slotSprite[0].gameObject.SetActive(true);
				break;
			case 1:
					slotSprite[1].gameObject.SetActive(true);
				break;
			case 2:
					slotSprite[2].gameObject.SetActive(true);
				break;
			case 3:
					slotSprite[3].gameObject.SetActive(true);
				break;
			case 4:
				slotSprite[4].gameObject.SetActive(true);
				ComponentData componentData = ComponentData.getBaseComponentDataById(exchangeData.typeId);
				if(componentData != null)
				{
					// componentType 0 to 3 picks the icon; other types keep the prefab's sprite
					// name.
					switch(componentData.componentType)//第二层区分器件类型
					{
					case 0:						
						slotSprite[4].spriteName = "car_gaizhuang_yinqing";
						break;
					case 1:
						slotSprite[4].spriteName = "car_gaizhuang_biansu";
						break;
					case 2:
						slotSprite[4].spriteName = "car_gaizhuang_luntai";
						break;
					case 3:
						slotSprite[4].spriteName = "car_gaizhuang_danqi";
						break;
					default:
						break;
					}
				}else{
					slotSprite[4].gameObject.SetActive(true);
				}
				break;
			case 5:
				slotSprite[5].gameObject.SetActive(true);
				// A part not found by typeId leaves slot 5 visible with its default sprite.
				PartData partData = PartData.getBasePartDataById(exchangeData.typeId);
				if(partData != null)
				{
					slotSprite[5].spriteName = GeneralUtil.partTypeName(partData);
				}
				break;
			case 6:
				slotSprite[6].gameObject.SetActive(true);
				break;
			default:
					slotSprite[0].gameObject.SetActive(true);
				break;
		}
	}
}
