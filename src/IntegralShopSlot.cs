/*
 * Fills one points-mall slot from an IntegrationMallData entry and sends an exchange request when
 * it is clicked. SetIntegralShopData writes the price, then picks the name and icon by typeId.
 * OnClick compares the player's championship points with the price before calling the server.
 */
using UnityEngine;
using System.Collections.Generic;
public class IntegralShopSlot : MonoBehaviour {
    public UILabel nameLabel;
    public UISprite[] interalGoodsSprite;
    public UILabel integralGoodsPrice;

    private IntegrationMallData integralData;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetIntegralShopData(IntegrationMallData _integralData)
    {
        integralData = _integralData;

        // The price is always shown in 万, even below 10000. 15000 gives "1.5万" and 5000 gives
        // "0.5万", while 20000 gives "2万" through integer division.
        if (integralData.consumNumber % 10000 != 0)
        {
            integralGoodsPrice.text = MyLocalization.getMessageByKey("CONSUMINTEGRAL", Language.chinese) + (integralData.consumNumber / 10000f).ToString("0.0") + "万";
        }
        else
        {
            integralGoodsPrice.text = MyLocalization.getMessageByKey("CONSUMINTEGRAL", Language.chinese) + (integralData.consumNumber / 10000).ToString() + "万";
        }

        switch (integralData.typeId)
        {
            // Ids 100003 and 100002 use the first sprite with a fixed icon and an amount from
            // exchangeNumber. Any other id is looked up as a car, a part and a component, and uses
            // the second sprite.
            case 100003:
                interalGoodsSprite[0].gameObject.SetActive(true);
                interalGoodsSprite[0].spriteName = "car_shangcheng_jin0";
                nameLabel.text = MyLocalization.getMessageByKey("REWARDGOLD", Language.chinese) + integralData.exchangeNumber.ToString();
                break;

            case 100002:
                interalGoodsSprite[0].gameObject.SetActive(true);
                interalGoodsSprite[0].spriteName = "car_shangcheng_zuan2";
                nameLabel.text = MyLocalization.getMessageByKey("REWARDDIAMON", Language.chinese) + integralData.exchangeNumber.ToString();
                break;

            default:
                PartData _partData = PartData.getBasePartDataById(integralData.typeId);
                ComponentData _componentData = ComponentData.getBaseComponentDataById(integralData.typeId);
                List<UserCarData> _currentUserCar = UserCarData.getUserCarDataList();
                UserCarData _tmpUserCar = null;
                UserHelper _userHelper = new UserHelper();
                _userHelper.initUserMessage();
                // The loop has no break, so when several cars share this baseId the last one
                // supplies the name.
                for (int i = 0; i < _currentUserCar.Count; i++)
                {
                    if (_currentUserCar[i].baseId == integralData.typeId)
                    {
                        _tmpUserCar = _currentUserCar[i];
                    }
                }

                if (_tmpUserCar != null)
                {
                    interalGoodsSprite[1].gameObject.SetActive(true);
                    interalGoodsSprite[1].spriteName = "car_gaizhuang1_tushi4";
                    nameLabel.text = _tmpUserCar.getCarDataMessage().carShowName;
                }

                // The lookups apply in the order car, part, component, and each match overwrites
                // the name and sprite. A component match therefore wins over a part or car match.
                if (_partData != null)
                {
                    interalGoodsSprite[1].gameObject.SetActive(true);
                    nameLabel.text = _partData.partName;
                    interalGoodsSprite[1].spriteName = GeneralUtil.partTypeName(_partData);
                }

                if (_componentData != null)
                {
                    nameLabel.text = _componentData.componentName;
                    interalGoodsSprite[1].gameObject.SetActive(true);
                    // componentType values 0 to 3 each choose an icon. Other values leave the
                    // sprite name unchanged.
                    switch (_componentData.componentType)
                    {
                        case 0:
                            interalGoodsSprite[1].spriteName = "car_gaizhuang_yinqing";
                            break;
                        case 1:
                            interalGoodsSprite[1].spriteName = "car_gaizhuang_biansu";
                            break;
                        case 2:
                            interalGoodsSprite[1].spriteName = "car_gaizhuang_luntai";
                            break;
                        case 3:
                            interalGoodsSprite[1].spriteName = "car_gaizhuang_danqi";
                            break;
                        default:
                            break;
                    }
                }
                break;
        }
    }

    public void OnClick()
    {
       ChampionShipsSeverData _championShipsData = ChampionShipsSeverData.getChampionShipsServerData();
        // Without championship server data the click does nothing. Otherwise the event is logged
        // before the point check, so clicks that fail the check are logged too.
        if (_championShipsData == null)
        {
            return;
        }
        ToolsUtil.userEvent("15", "clickIntegralExchange", "id_" + integralData.id, "0");
        if (_championShipsData.mypoint >= integralData.consumNumber)
        {
            // Sends the cost and the entry id as a string. The points shown are not changed here.
            ServerMidRequestControl.useIntegralExchange(integralData.consumNumber, integralData.id.ToString());
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("NOENOUGHINTEGRAL", Language.chinese), false);
        }
    }
}
