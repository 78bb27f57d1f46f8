/*
 * Shows one reward in a VipManager reward grid: it keeps the token id, displays the count and
 * picks an icon for two known ids.
 */
using UnityEngine;

public class VipRewardSlot : MonoBehaviour {
    public UISprite rewardType;
    public UISprite getedSprite;
    public UILabel rewardNum;
    private int tokenID;
	void Start () {
	}

    public void SetVipRewardData(int _tokenID, int _num)
    {
        tokenID = _tokenID;
        rewardNum.text = _num.ToString();
        switch (tokenID)
        {
            case (100003):
                rewardType.spriteName = "car_xuanche_jinbi";
                break;
            case (100002):
                rewardType.spriteName = "car_xuanche_zuanshi";
                break;
            // Any other id keeps whatever sprite the prefab already had.
            default:

                break;
        }
    }
}
