/*
 * One shop list entry. SetShopData fills labels and sprites for a ShopData row. OnClick either
 * settles a silver purchase with the user's diamonds or starts a diamond purchase, going through a
 * confirmation dialog when ToolsUtil.isPopup is set. Diamond rows choose between a single and a
 * doubled display using two ParamsUtil flags, the user's rechargeMoney and the row id. PayResult
 * records a purchase when the result starts with "0" but, unlike the dialogs, leaves the slot in
 * place.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;

public class ShopSlot : MonoBehaviour {
	private ShopData 			shopData;
	public UILabel				price;
	private int[]				goodsNum;
	public UILabel				goodsNumLabel;
	public UILabel 				doubleNumLabel;
	public UILabel 				giftNumlabel;

	public UILabel 				goodsName;
	public UISprite 			goodsTypeSprite;
	public UISprite 			goodsTokenIdType;
	public UILabel				rmbLabel;

	public GameObject			oneObj;
	public GameObject 			doubleObj;

	public UISprite				rateSprite;
	private GameObject 			obj;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Rows flagged isActivePackage only store the data; none of the labels or sprites below are
	/// touched.
	/// </summary>
	public void SetShopData(ShopData _shopData){
		shopData = _shopData;
		goodsNum = shopData.goodsNums;
		//补充宝石
		if(!shopData.isActivePackage)
		{
			if(shopData.goodsType[0] == Token.TOKENID_SILVER){
				doubleObj.SetActive(false);
				oneObj.SetActive(true);
				goodsTypeSprite.gameObject.SetActive(true);
				rmbLabel.gameObject.SetActive(false);
				goodsTokenIdType.gameObject.SetActive(true);
				goodsTokenIdType.spriteName = "car_xuanche_zuanshi";
				// Silver goods are priced in diamonds, so the price label shows the raw goodsPrice
				// next to the diamond icon.
				price.text = shopData.goodsPrice.ToString();

				// Price tiers map to four sprites: 50 and 100 use the first, 200, 500 and 1000 the
				// second, and 5000, 10000 and 50000 the third. 100000, 1000000 and any unlisted
				// price use the last.
				switch(shopData.goodsPrice)
				{
				case 50:
					goodsTypeSprite.spriteName = "car_shangcheng_jin0";
					break;
				case 100:
					goodsTypeSprite.spriteName = "car_shangcheng_jin0";
					break;
				case 200:
					goodsTypeSprite.spriteName = "car_shangcheng_jin1";
					break;
				case 500:
					goodsTypeSprite.spriteName = "car_shangcheng_jin1";
					break;
				case 1000:
					goodsTypeSprite.spriteName = "car_shangcheng_jin1";
					break;
				case 5000:
					goodsTypeSprite.spriteName = "car_shangcheng_jin2";
					break;
				case 10000:
					goodsTypeSprite.spriteName = "car_shangcheng_jin2";
					break;
				case 50000:
					goodsTypeSprite.spriteName = "car_shangcheng_jin2";
					break;
				case 100000:
					goodsTypeSprite.spriteName = "car_shangcheng_jin3";
					break;
				case 1000000:
					goodsTypeSprite.spriteName = "car_shangcheng_jin3";
					break;
				default:
					goodsTypeSprite.spriteName = "car_shangcheng_jin3";
					break;

					
				}
			}else if(shopData.goodsType[0] == Token.TOKENID_DIAMON){
				UserHelper _userHelper = new UserHelper();
				_userHelper.initUserMessage();

				//充值活动过还可以双倍
				if(ParamsUtil.rechargeActivityIsShow() && !ParamsUtil.firstChargeDoubled_State()){
					// When only the recharge activity is on, ids 8 and above show the doubled
					// panel, with giveNums as the gift and a rate sprite for ids 8, 9 and 10.
					// Lower ids show the single panel.
					if(shopData.id < 8){
						doubleObj.SetActive(false);
						oneObj.SetActive(true);
					}else{
						doubleObj.SetActive(true);
						oneObj.SetActive(false);
						doubleNumLabel.text = "x" + goodsNum[0].ToString();
						giftNumlabel.text = "赠" + shopData.giveNums.ToString();
						switch(shopData.id)
						{
						case 8:
							rateSprite.spriteName = "car_shangcheng_beishu_2";
							break;
							
						case 9:
							rateSprite.spriteName = "car_shangcheng_beishu_3";
							break;
							
						case 10:
							rateSprite.spriteName = "car_shangcheng_beishu_4";
							break;
							
						default:
							break;
						}
					}
				}
				//只有首冲双倍
				else if(!ParamsUtil.rechargeActivityIsShow() && ParamsUtil.firstChargeDoubled_State()){
					//第一次
					if(_userHelper.rechargeMoney <= 0){
						// The first-charge double applies only while rechargeMoney is zero or
						// negative. The gift label then repeats goodsNum[0], so 600 shows "x600"
						// on both labels.
						doubleObj.SetActive(true);
						oneObj.SetActive(false);
						doubleNumLabel.text = "x" + goodsNum[0].ToString();
						giftNumlabel.text = "赠" + goodsNum[0].ToString();
					}else{
						doubleObj.SetActive(false);
						oneObj.SetActive(true);
					}
				}//首冲双倍和充值双倍都有
				else if(ParamsUtil.rechargeActivityIsShow() && ParamsUtil.firstChargeDoubled_State()){
					if(shopData.id < 8){
						if(_userHelper.rechargeMoney <= 0){
							doubleObj.SetActive(true);
							oneObj.SetActive(false);
							doubleNumLabel.text = "x" + goodsNum[0].ToString();
							giftNumlabel.text = "赠" + goodsNum[0].ToString();
						}else{
							doubleObj.SetActive(false);
							oneObj.SetActive(true);
						}
					}else{
						doubleObj.SetActive(true);
						oneObj.SetActive(false);
						doubleNumLabel.text = "x" + goodsNum[0].ToString();
						giftNumlabel.text = "赠" + shopData.giveNums.ToString();
						switch(shopData.id)
						{
						case 8:
							rateSprite.spriteName = "car_shangcheng_beishu_2";
							break;
							
						case 9:
							rateSprite.spriteName = "car_shangcheng_beishu_3";
							break;
							
						case 10:
							rateSprite.spriteName = "car_shangcheng_beishu_4";
							break;
							
						default:
							break;
						}
					}
				}else{
					// When neither flag is on, the single panel is always shown.
					doubleObj.SetActive(false);
					oneObj.SetActive(true);
				}

				goodsTokenIdType.gameObject.SetActive(false);
				rmbLabel.gameObject.SetActive(true);
				// goodsPrice is divided by 100 with integer division, so 1900 formats as 19 and a
				// price of 250 would show 2.
				rmbLabel.text = String.Format(MyLocalization.getMessageByKey("SHOPBUYDIAMON",Language.chinese),shopData.goodsPrice / 100);

				// Unlike ShopBuyDiamonFrame, prices 200 and 600 share the first sprite here;
				// unlisted prices use the last sprite.
				switch(shopData.goodsPrice)
				{
				case 200:
					goodsTypeSprite.spriteName = "car_shangcheng_zuan0";
					break;
				case 600:
					goodsTypeSprite.spriteName = "car_shangcheng_zuan0";
					break;
				case 1000:
					goodsTypeSprite.spriteName = "car_shangcheng_zuan1";
					break;
				case 1900:
					goodsTypeSprite.spriteName = "car_shangcheng_zuan2";
					break;
				case 2900:
					goodsTypeSprite.spriteName = "car_shangcheng_zuan3";
					break;
				default:
					goodsTypeSprite.spriteName = "car_shangcheng_zuan3";
					break;
				}
				
			}
			// Runs for every non-package row, including token types other than silver and diamond,
			// so goodsNums needs at least one element.
			goodsNumLabel.text = "x" + goodsNum[0].ToString();
			goodsName.text = shopData.goodsName;
		}
	}
	
	public void OnClick(){

		if(shopData.goodsType[0] == Token.TOKENID_SILVER){
			// A silver purchase needs at least goodsPrice diamonds on hand; otherwise the
			// no-diamond package is offered instead.
			if(MainScreenTopDataManager.instance.userHelper.diamondsNumber >= shopData.goodsPrice)
			{
				// In popup mode the confirmation goes through a general notice that is given this
				// object's name and "PayResult". Otherwise diamonds are deducted and the purchase
				// is recorded immediately.
				if(ToolsUtil.isPopup){
					obj = GeneralUtil.GeneralNoticeButton();
					obj.GetComponent<GeneralManager>().SetBuyShopData(shopData,this.gameObject.name, "PayResult");
				}else{
					MainScreenTopDataManager.instance.UpDateDiamonLabel(-(shopData.goodsPrice),0);
					DataBaseConnectionControl.PayResult(shopData);
				}
			}else{
				GeneralUtil.GetNoDiamonPackage();
			}
		}else{	//购买宝石
			if(ToolsUtil.isPopup){
				//有充值双倍的活动
				if(ParamsUtil.rechargeActivityIsShow() && shopData.goodsPrice > 600){
				   // While the recharge activity is shown, prices above 600 open the rate dialog;
				   // lower prices, or no activity, use the plain diamond dialog. Both dialogs are
				   // placed at the origin of the Container object at unit scale.
				   obj = (GameObject)Instantiate(Resources.Load("Shop/RateGiftDiamonPackage"));
				   obj.transform.parent = GameObject.Find("Container").transform;
				   obj.transform.localScale = Vector3.one;
				   obj.transform.localPosition = Vector3.zero;
				   obj.GetComponent<ShopRatePackage>().SetShopFrameData(shopData,false);
				}else{
					obj = (GameObject)Instantiate(Resources.Load("Shop/ShopDiamonPackage"));
					obj.transform.parent = GameObject.Find("Container").transform;
					obj.transform.localScale = Vector3.one;
					obj.transform.localPosition = Vector3.zero;
					obj.GetComponent<ShopBuyDiamonFrame>().SetShopFrameData(shopData,false);
				}
			}else{
				ToolsUtil.Buy(shopData.goodsKey,shopData.goodsPrice,this.gameObject.name,"PayResult");
			}
		}

		// Reset after every click, whichever branch ran.
		GeneralUtil.shopPayWay = 0; 
	}

	public void PayResult(string _code){
		string[] back = _code.Split('|');

		// A first field of "0" records the purchase; anything else shows the failure toast. The
		// slot stays open in both cases.
		if(back[0].Equals("0")){
			DataBaseConnectionControl.PayResult(shopData);
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}
}
