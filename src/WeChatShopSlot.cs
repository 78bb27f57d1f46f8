/*
 * Drives one shop entry: SetShopData fills its labels and icons from a ShopData, and OnClick buys
 * it. Entries whose first goods type is 100003 are checked against diamondsNumber held by
 * MainScreenTopDataManager and settled in-game. All other entries go to an external payment call,
 * whose reply comes back to PayResult by this object's name. Both paths end in
 * DataBaseConnectionControl.PayResult with the stored ShopData, so SetShopData must run before any
 * click.
 */
using UnityEngine;
using Mono.Data.Sqlite;
public class WeChatShopSlot : MonoBehaviour {
    private ShopData shopData;
    public UILabel price;
    private int[] goodsNum;
    public UILabel goodsNumLabel;
    public UILabel doubleNumLabel;
    public UILabel giftNumlabel;
    public UILabel goodsName;
    public UISprite goodsTypeSprite;
    public UISprite goodsTokenIdType;
    public UILabel rmbLabel;

    public GameObject oneObj;
    public GameObject doubleObj;
    private GameObject obj;
    public void SetShopData(ShopData _shopData)
    {
        shopData = _shopData;
        goodsNum = shopData.goodsNums;
        // Package entries only get their name in the count label, and their icons and price stay
        // as the prefab has them.
        if (!shopData.isActivePackage)
        {
            if (shopData.goodsType[0] == 100003)
            {
                goodsTypeSprite.gameObject.SetActive(true);
                rmbLabel.gameObject.SetActive(false);
                goodsTokenIdType.gameObject.SetActive(true);
                goodsTokenIdType.spriteName = "car_xuanche_zuanshi";
                price.text = shopData.goodsPrice.ToString();
                // The icon is picked by price band. 50 and 100 give jin0, 200 to 1000 give jin1,
                // and 5000 to 50000 give jin2. 100000, 1000000 and any unlisted price give jin3.
                switch (shopData.goodsPrice)
                {
                    case (50):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin0";
                        break;
                    case (100):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin0";
                        break;
                    case (200):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin1";
                        break;
                    case (500):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin1";
                        break;
                    case (1000):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin1";
                        break;
                    case (5000):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin2";
                        break;
                    case (10000):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin2";
                        break;
                    case (50000):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin2";
                        break;
                    case (100000):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin3";
                        break;
                    case (1000000):
                        goodsTypeSprite.spriteName = "car_shangcheng_jin3";
                        break;
                    default:
                        goodsTypeSprite.spriteName = "car_shangcheng_jin3";
                        break;
                }
            }
            else if (shopData.goodsType[0] == 100002)
            {
                // A new UserHelper is loaded here only to read rechargeMoney for the doubling
                // check.
                UserHelper userhelper = new UserHelper();
                userhelper.initUserMessage();
                // The doubled layout shows only while first-charge doubling is on and the user has
                // never recharged. Its two labels both repeat the first goods count.
                if (ParamsUtil.firstChargeDoubled_State() && userhelper.rechargeMoney <= 0)
                {
                    doubleObj.SetActive(true);
                    oneObj.SetActive(false);
                    doubleNumLabel.text = "x" + goodsNum[0].ToString();
                    giftNumlabel.text = "赠" + goodsNum[0].ToString();
                }
                else
                {
                    doubleObj.SetActive(false);
                    oneObj.SetActive(true);
                }
                goodsTokenIdType.gameObject.SetActive(false);
                rmbLabel.gameObject.SetActive(true);
                // The price is shown after integer division by 100, e.g. 1900 shows as 19.
                rmbLabel.text = string.Format(MyLocalization.getMessageByKey("SHOPBUYDIAMON", Language.chinese), shopData.goodsPrice/100);
                // 200 and 600 give zuan0, 1000 gives zuan1, 1900 gives zuan2, and 2900 or any
                // unlisted price gives zuan3.
                switch (shopData.goodsPrice)
                {
                    case (200):
                        goodsTypeSprite.spriteName = "car_shangcheng_zuan0";
                        break;
                    case (600):
                        goodsTypeSprite.spriteName = "car_shangcheng_zuan0";
                        break;
                    case (1000):
                        goodsTypeSprite.spriteName = "car_shangcheng_zuan1";
                        break;
                    case (1900):
                        goodsTypeSprite.spriteName = "car_shangcheng_zuan2";
                        break;
                    case (2900):
                        goodsTypeSprite.spriteName = "car_shangcheng_zuan3";
                        break;
                    default:
                        goodsTypeSprite.spriteName = "car_shangcheng_zuan3";
                        break;
                }
            }
            // Goods types other than the two above still reach these lines, so they get a count
            // and name but no icon or price change.
            goodsNumLabel.text = "x" + goodsNum[0].ToString();
            goodsName.text = shopData.goodsName;
        }
        else
        {
            goodsNumLabel.text = shopData.goodsName;
        }
    }
    public void OnClick()
    {
        if (shopData.goodsType[0] == 100003)
        {
            if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= shopData.goodsPrice)
            {
                // With isPopup set, the purchase goes to a confirmation notice, which is given
                // this object's name and the PayResult method name. Otherwise the diamonds are
                // deducted and the purchase is applied at once.
                if (ToolsUtil.isPopup)
                {
                    obj = GeneralUtil.GeneralNoticeButton();
                    obj.GetComponent<GeneralManager>().SetBuyShopData(shopData, gameObject.name, "PayResult");
                }
                else
                {
                    MainScreenTopDataManager.instance.UpDateDiamonLabel(-shopData.goodsPrice, 0);
                    DataBaseConnectionControl.PayResult(shopData);
                }
            }
            else
            {
                GeneralUtil.GetNoDiamonPackage();
            }
        }
        else
        {
            // The reply is expected at PayResult on the object with this name.
            ToolsUtil.BuyUseXiaoMiWX(shopData.goodsKey, shopData.goodsPrice, gameObject.name, "PayResult");
        }
        // Set on every click, whichever branch ran, including the not-enough-diamonds branch.
        GeneralUtil.shopPayWay = 1;
    }
    /// <summary>
    /// The reply is split on '|' and only its first field is checked. "0" applies the purchase
    /// (e.g. "0|x"), and anything else shows a failure toast.
    /// </summary>
    public void PayResult(string _code)
    {
        string[] strings = _code.Split('|');
        if (strings[0].Equals("0"))
        {
            DataBaseConnectionControl.PayResult(shopData);
        }
        else
        {
            ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED", Language.chinese));
        }
    }
}
