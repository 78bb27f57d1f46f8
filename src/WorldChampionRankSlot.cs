/*
 * Fills one ranking row from a RankingData. For the player's own row it also shows a reward button
 * whose state follows isReward. That row is kept in the static myselfRankSlot so
 * SetGetedRewardState can update it after a claim, while OnClickGetReward sends the claim request.
 */
using UnityEngine;

public class WorldChampionRankSlot : MonoBehaviour {

    public UILabel rankOrder, nameLabel, arealabel, integralLabel;
    public UISprite mycurrentSprite;
    public UILabel rewardLabel;
    public UIButton myRewardButton;
    public UISprite rewardSprite;
    RankingData rankData;

    /// <summary>
    /// Set by the last row built with isMe true; other rows never change it.
    /// </summary>
    public static WorldChampionRankSlot myselfRankSlot;
	// Use this for initialization
	void Start () {
	
	}

    public void SetRankData(RankingData _rankData,int order)
    {
        rankData = _rankData;
        // order is zero-based, so index 0 is shown as rank 1.
        rankOrder.text = string.Format(MyLocalization.getMessageByKey("WORLDRANKORDER", Language.chinese), order + 1);
        nameLabel.text = rankData.nickName;
        arealabel.text = rankData.regionName;
        integralLabel.text = rankData.point.ToString();
        if (rankData.isMe)
        {
            myselfRankSlot = this;
            mycurrentSprite.spriteName = "c5_sjs_tiao1";
            myRewardButton.gameObject.SetActive(true);
            // Values 0 and 2 show "not yet earned" and "already claimed", both with the button
            // collider disabled; only 1 enables the collider for claiming. Other values leave the
            // button as the prefab had it.
            switch (rankData.isReward)
            {
                case 0:
                    rewardLabel.text = MyLocalization.getMessageByKey("NOGETREWARD", Language.chinese);
                    rewardSprite.spriteName = "car_gaizhuang3_nanniudi";
                    myRewardButton.GetComponent<Collider>().enabled = false;
                    break;
                case 1:
                    rewardLabel.text = MyLocalization.getMessageByKey("CANGETREWARD", Language.chinese);
                    rewardSprite.spriteName = "car_gaizhuang3_nanniudi1";
                    myRewardButton.GetComponent<Collider>().enabled = true;
                    break;
                case 2:
                    rewardLabel.text = MyLocalization.getMessageByKey("GETEDREWARD", Language.chinese);
                    rewardSprite.spriteName = "car_gaizhuang3_nanniudi";
                    myRewardButton.GetComponent<Collider>().enabled = false;
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Rows belonging to other players hide the reward button entirely.
            mycurrentSprite.spriteName = "c5_sjs_tiao2";
            myRewardButton.gameObject.SetActive(false);
        }
    }

    public void OnClickGetReward()
    {
        ServerMidRequestControl.receiveChampionShipsRewardFromServer();
    }

    public void SetGetedRewardState()
    {
        // Matches the state that SetRankData sets for isReward 2.
        rewardLabel.text = MyLocalization.getMessageByKey("GETEDREWARD", Language.chinese);
        rewardSprite.spriteName = "car_gaizhuang3_nanniudi";
        myRewardButton.GetComponent<Collider>().enabled = false;
    }
}
