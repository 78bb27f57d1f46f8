/*
 * Shows the points mall as a dialog. Start builds one slot per mall entry under integralGrid and
 * sets GeneralUtil.isButtonClick. OnEnable refreshes the player's points each time the dialog
 * appears, and closing hides the dialog and clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class IntegralShop : DialogParent {
    /// <summary>
    /// 单例
    /// </summary>
    public static IntegralShop instance;

    GameObject integralSlot;
    GameObject integralSlotClon;

    /// <summary>
    /// 商品列表
    /// </summary>
    public UIGrid integralGrid;


    /// <summary>
    /// 拥有积分
    /// </summary>
    public UILabel haveIntegral;

    /// <summary>
    /// 奖励列表
    /// </summary>
    List<IntegrationMallData> integralList = new List<IntegrationMallData>();
	// Use this for initialization
	void Start () {
        instance = this;
        // This button flag is cleared only in OnClickCloseButton.
        GeneralUtil.isButtonClick = true;
        if (integralSlot == null)
        {
            integralSlot = Resources.Load("Shop/IntegralShopSlot") as GameObject;
        }

        integralList = IntegrationMallData.getAllIntegrationMallDataList();
        for (int i = 0; i < integralList.Count; i++)
        {
            integralSlotClon = GameObject.Instantiate(integralSlot);
            // Slots are named with the prefab name plus their index, so each name is distinct.
            integralSlotClon.name = integralSlot.name + i;
            integralSlotClon.transform.parent = integralGrid.transform;

            //重要：修改缩放和坐标，否者图片会变形和偏移
            integralSlotClon.transform.localPosition = new Vector3(0, 0, 0);
            integralSlotClon.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            integralSlotClon.GetComponent<IntegralShopSlot>().SetIntegralShopData(integralList[i]);
            integralGrid.Reposition();
        }
	}

    /// <summary>
    /// Declared with new to hide DialogParent.OnEnable, so the base version is called explicitly
    /// before the points label is refreshed.
    /// </summary>
    new void OnEnable()
    {
        base.OnEnable();
        UpdateIntegralShopData();
    }

    public void UpdateIntegralShopData()
    {
        ChampionShipsSeverData _championShipsData = ChampionShipsSeverData.getChampionShipsServerData();
        if(_championShipsData != null)
        {
            // Points below 10000 are shown as they are; from 10000 up they are shown in 万. For
            // example, 15000 gives "1.50万", and 20000, an exact multiple, gives "2万". Without
            // server data the label is left unchanged.
            if(_championShipsData.mypoint < 10000)
            {
                haveIntegral.text = _championShipsData.mypoint.ToString();
            }
            else
            {
                if(_championShipsData.mypoint % 10000 != 0)
                {
                    haveIntegral.text = (_championShipsData.mypoint / 10000f).ToString("0.00") + "万";
                }
                else
                {
                    haveIntegral.text = (_championShipsData.mypoint / 10000).ToString() + "万";
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
        // The hardware back key closes the dialog only while its level equals
        // GeneralUtil.dialog_Level.
        if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
        {
            OnClickCloseButton();
        }
	}


    public void OnClickCloseButton()
    {
        this.gameObject.SetActive(false);
        GeneralUtil.isButtonClick = false;
    }
}
