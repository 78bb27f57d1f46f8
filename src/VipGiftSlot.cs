/*
 * Shows one reward. Silver and diamond token ids get their icon and a localized name followed by
 * "x" and the count, so 500 ends in "x500". Any other id leaves the slot unchanged.
 */
using Mono.Data.Sqlite;
using UnityEngine;

public class VipGiftSlot : MonoBehaviour {

	public UISprite  tokenSprite;
	public UILabel	numLabel;


	public void SetGiftData(int rewardTokenId,int rewardNum){
		switch(rewardTokenId){
		case Token.TOKENID_SILVER:
			tokenSprite.spriteName = "car_xuanche_jinbi";
			numLabel.text = MyLocalization.getMessageByKey("GOLD_NAME",Language.chinese) + "x" + rewardNum.ToString();
			break;
		case Token.TOKENID_DIAMON:
			tokenSprite.spriteName = "car_xuanche_zuanshi";
			numLabel.text = MyLocalization.getMessageByKey("DIAMON_NAME",Language.chinese) + "x" + rewardNum.ToString();
			break;
		default:
			break;
		}

	}
}
