/*
 * Offers three recharge packages, found by shop id 15, 16 or 17 in the list given to
 * SetBackGiftData. Each button remembers the chosen entry in rechargeBackData and starts
 * ToolsUtil.Buy. PayResult then pays out coins or diamonds for that entry through the top bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class RechargeBackGift : DialogParent {

	private ShopData rechargeBackData;

	private List<ShopData> shopdatalist = new List<ShopData>();

	// Use this for initialization
	void Start () {
		// Cleared again in OnClickCloseButton when the dialog is destroyed.
		GeneralUtil.isButtonClick = true;
	}
	void Update(){
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level){
			OnClickCloseButton();
		}
	}

	public void SetBackGiftData(List<ShopData> _shopdatalist){
		shopdatalist = _shopdatalist;
	}
	
	public void OnClickBuyTwoButton(){
		// If no entry has the id, nothing is bought and rechargeBackData keeps its previous value.
		for(int i = 0;i < shopdatalist.Count;i++){
			if(shopdatalist[i].id == 15){
				rechargeBackData = shopdatalist[i];
				ToolsUtil.Buy (rechargeBackData.goodsKey, rechargeBackData.goodsPrice, gameObject.name, "PayResult");
				break;
			}
		}
	}
	
	public void OnClickBuyThreeButton(){
		for(int i = 0;i < shopdatalist.Count;i++){
			if(shopdatalist[i].id == 16){
				rechargeBackData = shopdatalist[i];
				ToolsUtil.Buy(rechargeBackData.goodsKey, rechargeBackData.goodsPrice, gameObject.name, "PayResult");
				break;
			}
		}
	}
	
	public void OnClickBuyFourButton(){
		for(int i = 0;i < shopdatalist.Count;i++){
			if(shopdatalist[i].id == 17){
				rechargeBackData = shopdatalist[i];
				ToolsUtil.Buy(rechargeBackData.goodsKey, rechargeBackData.goodsPrice, gameObject.name, "PayResult");
				break;
			}
		}
	}
	
	public void PayResult(string _code){
		string[] str = _code.Split (new char[]{'|'});
		// rechargeBackData is read here, so PayResult relies on a buy button having run first.
		if(str[0].Equals("0")){
			for(int i = 0;i < rechargeBackData.goodsType.Length;i++){
				switch(rechargeBackData.goodsType[i]){
				case 100003:
					// Each coin or diamond good pays its own amount plus giveNums, e.g. 100 + 20
					// gives 120; other goods types are ignored.
					MainScreenTopDataManager.instance.UpDateCoinLabel(rechargeBackData.goodsNums[i] + rechargeBackData.giveNums,true);
					break;
				case 100002:
					MainScreenTopDataManager.instance.UpDateDiamonLabel(rechargeBackData.goodsNums[i] + rechargeBackData.giveNums,0);
					break;
				default:
					break;
				}
			}
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYSUCCESS",Language.chinese));
			OnClickCloseButton();
		}else{
			ToolsUtil.pushToast(MyLocalization.getMessageByKey("PAYFAILED",Language.chinese));
		}
	}
	
	public void OnClickCloseButton(){
		GeneralUtil.isButtonClick = false;
		Destroy(gameObject);
	}
}
