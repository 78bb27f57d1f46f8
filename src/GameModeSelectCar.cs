using UnityEngine;

public class GameModeSelectCar : MonoBehaviour {

    public GameObject levelEnsureObj;
    /// <summary>
    /// 卡片部分
    /// </summary>
    public UIGrid carIconGrid;
    private GameObject carIconSlot;
    private GameObject carIconSlotLoad;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 外部赋值最新关卡选车数据
    /// </summary>
    /// <param name="_levelData"></param>
    public void SetData(LevelData _levelData, LevelEnsure levelEnsure)
    {
		if (carIconGrid.transform.childCount > 0)
        {
			for (int i = 0; i < carIconGrid.transform.childCount; i++) {
				// Destroy only takes effect at the end of the frame, so childCount and the indices
				// stay fixed while this loop runs and every old card is removed.
				Destroy(carIconGrid.GetChild (i).gameObject);
			}
		}

		// 加载预设
        if (carIconSlotLoad == null)
        {
            // The prefab is loaded once and cached, so later calls only instantiate from it.
            carIconSlotLoad = Resources.Load("GameModeSelect/CarIconSprite") as GameObject;
        }
        // One card is made per recommended car id; an empty array leaves the grid empty.
        for (int i = 0; i < _levelData.recommendCarId.Length; i++)
        {
            carIconSlot = GameObject.Instantiate(carIconSlotLoad);
            // A purchase calls back the card by name, so each card gets its own.
            carIconSlot.name = "CarIconSprite" + i;
            // 必须这样处理
		
            carIconSlot.transform.parent = carIconGrid.transform;
			// After reparenting, position and scale are reset so the card sits on the grid's own
			// origin at unit size.
			carIconSlot.transform.localPosition = Vector3.zero;
			carIconSlot.transform.localScale = Vector3.one;
            // Car ids are turned into the name form that the slot compares against the player's
            // car list.
            carIconSlot.GetComponent<GameModeSelectCarSlot>().SetData(ToolsUtil.CARIDTONAME(_levelData.recommendCarId[i]), levelEnsure);
            // The grid is enabled after cards are added so it lays them out again.
            carIconGrid.enabled = true;
        }
    }

    /// <summary>
    /// 点击返回回到关卡选择界面
    /// </summary>
    public void OnClickBackButton()
    {
        // Going back hides car selection and shows the level confirm panel again.
        this.gameObject.SetActive(false);
        levelEnsureObj.SetActive(true);
    }
}
