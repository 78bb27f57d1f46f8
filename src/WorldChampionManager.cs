/*
 * Switches the championship screen between the hall and its rank, points shop and rule panels, and
 * exposes itself through the static instance set in Start. The rank and points shop buttons only
 * send server requests; RankMessage and IntegralShopData are the calls that show those panels.
 */
using UnityEngine;

public class WorldChampionManager : MonoBehaviour {

    public static WorldChampionManager instance;
    public GameObject rankObj, integralShopObj, ruleObj, championHall;
	// Use this for initialization
	void Start () {
        instance = this;
        championHall.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Hides the three side panels and leaves championHall as it is.
    /// </summary>
    void CloseAllObj()
    {
        rankObj.SetActive(false);
        integralShopObj.SetActive(false);
        ruleObj.SetActive(false);
    }

    public void OnClickRankButton()
    {
        ToolsUtil.userEvent("15", "openRankingView", string.Empty, "0");
        ServerMidRequestControl.getChampionShipsRankingListFromServer();
    }

    public void RankMessage()
    {
        instance.CloseAllObj();
        instance.rankObj.SetActive(true);
    }

    public void OnClickIntegralShopButton()
    {
        ToolsUtil.userEvent("15", "openIntegralView", string.Empty, "0");
        // The points request is sent only while the activity is running; otherwise a closed notice
        // is shown.
        if (ParamsUtil.championshipsActivity_State())
        {
            ServerMidRequestControl.getMyPointFromServer();
        }
        else
        {
            GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("ACTIVITYNOOPEN", Language.chinese), false);
        }
    }

    public void IntegralShopData()
    {
        CloseAllObj();
        integralShopObj.SetActive(true);
    }

    public void OnClickRuleButton()
    {
        CloseAllObj();
        ruleObj.SetActive(true);
    }
}
