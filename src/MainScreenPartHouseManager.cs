/*
 * Drives the garage screen that lists the player's owned parts and components in two NGUI grids,
 * with type filter toggles, a batch-sale panel and an animated equipment score. ShowHouseSlot
 * fills the grids from the user data lists by cloning slot prefabs that Start loads once into
 * static fields. The toggle handlers then only hide or show those clones. Batch sale copies the
 * selected, visible slots into a separate grid, and confirming it deletes the records, credits
 * coins and rebuilds the grids. EquipmentScore sums the equipped components' sale prices, and
 * Update counts a four-digit display toward that sum.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class MainScreenPartHouseManager : MonoBehaviour {
    /// <summary>
    /// Set to whichever instance was enabled last, so other screens reach the active manager
    /// through it.
    /// </summary>
    public static MainScreenPartHouseManager instance;
    private GameObject componentSlotClon;
    private GameObject partSlotClon;
    public GameObject batchSaleObj;
    private GameObject batchSaleSlot;
    private GameObject batchSaleSlotClon;

    public UIGrid partGrid;
    public UIGrid componentGrid;
    public UIGrid textureGrid;
    public UIGrid batchSaleGrid;
    public GameObject allTopToggles;

    //更换部件Label对象
    public UILabel totalNumLabel;
    /// <summary>
    /// Kept between calls so AddPackResult can rebuild the count label with the current count and a
    /// new capacity.
    /// </summary>
    string packSize;
    string currentNum;

    public UIToggle partToggle;
    public UIToggle componentToggle;


	//部件功能按钮
	public UIButton strongButton;
	public UILabel strongLabel;
	public UIButton advanceButton;
	public UIButton equipButton;
	public UIButton strikeButton;
	public UIButton equipScoreButton;

    //功能窗口对象
    public GameObject saleObj;
    public GameObject advanceObj;

    public static UserCarData userCarData;
    public GameObject[] equipmentObj;
    ComponentData[] carHaveComponentData;
    public bool isEquipmentHouse = false;


    /// <summary>
    /// Slot prefabs are cached statically: Start loads each from Resources only while it is still
    /// null, so later instances reuse them.
    /// </summary>
    public static GameObject _partSlot;
    public static GameObject _componentSlot;

    public UIToggle allToggle;
    public UIToggle engineToggle;
    public UIToggle changeSpeedToggle;
    public UIToggle tireToggle;
    public UIToggle nitroToggle;

    List<PartData> partDataList = new List<PartData>();
    List<ComponentData> componentDataList = new List<ComponentData>();

    /// <summary>
    /// When true, ShowHouseSlot rebuilds the component grid; Start clears it and
    /// EnsureBatchSaleResult sets it before rebuilding.
    /// </summary>
    public bool isRefresh = false;
    int componentNum;
    /// <summary>
    /// partNum starts at 0, so an empty part list on the first ShowHouseSlot call skips the part
    /// rebuild.
    /// </summary>
    int partNum;

    public UISprite[] equipmentScore;
    public GameObject equipmentScoreObj;
    /// <summary>
    /// _score is the value on display and score is the target set by EquipmentScore; time marks
    /// when the target was last set and drives the count-up in Update.
    /// </summary>
    int _score = 0;
    int score = 0;
    float time;
    int scorenum;
    void OnEnable() {
        instance = this;
    }
    /// <summary>
    /// Loads the three slot prefabs on first use, then computes the initial score so Update starts
    /// counting toward it.
    /// </summary>
    void Start() {
        isRefresh = false;
        if (MainScreenPartHouseManager._componentSlot == null) {
            MainScreenPartHouseManager._componentSlot = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentSlot") as GameObject;
        }

        if (MainScreenPartHouseManager._partSlot == null) {
            MainScreenPartHouseManager._partSlot = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/PartSlot") as GameObject;
        }

        if (batchSaleSlot == null) {
            batchSaleSlot = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/BatchComponentSlot") as GameObject;
        }

        EquipmentScore();
    }

    //设置用户装备数据
    public void SetUserCarData(UserCarData _userCarData) {
        userCarData = _userCarData;
        userCarData.initDataMessage();
        // Each entry in componetIds maps to the equipment slot with the same index, so
        // equipmentObj needs at least as many entries; -1 marks an empty slot, which receives
        // null.
        for(int i = 0; i < userCarData.componetIds.Length; i++) {
            ComponentData component = null;
            if(userCarData.componetIds[i] != -1) {
                component = userCarData.GetCarHaveComponentData()[i];
            }
            equipmentObj[i].GetComponent<MainScreenEquipMentSlot>().SetCarUserEquipmentData(component, i);
        }
    }

    /// <summary>
    /// Part clones are rebuilt only when the part count differs from the last build, and component
    /// clones only when isRefresh is set; either way the method ends on the component tab with its
    /// toggle selected.
    /// </summary>
    public void ShowHouseSlot() {
        DateTime timer = DateTime.Now; timer = DateTime.Now;
        partDataList = PartData.getAllUserPartDataList();
        if(this.partNum != partDataList.Count) {
            this.partNum = partDataList.Count;
            this.partGrid.gameObject.SetActive(true);
            DestroyAllGridPrefab(0);

            GameObject part = MainScreenPartHouseManager._partSlot;
            for(int i = 0; i < partDataList.Count; i++) {
                // Each clone is parented to the grid with zero position and unit scale, so the
                // grid does the layout; its name carries the list index.
                this.partSlotClon = (GameObject)GameObject.Instantiate(part);
                this.partSlotClon.transform.parent = this.partGrid.transform;
                this.partSlotClon.name = "partSlotClon" + i;
                this.partSlotClon.transform.localPosition = Vector3.zero;
                this.partSlotClon.transform.localScale = Vector3.one;
                this.partSlotClon.GetComponent<MainScreenPartHouseSlot>().SetPartData(partDataList[i]);
            }
        }


        if(this.isRefresh) {
            this.componentDataList = ComponentData.getAllUserComponentDataList();
            this.componentNum = componentDataList.Count;
            this.componentGrid.gameObject.SetActive(true);

            DestroyAllGridPrefab(1);

            GameObject component = MainScreenPartHouseManager._componentSlot;
            for(int i = 0; i < componentDataList.Count; i++) {
                this.componentSlotClon = (GameObject)GameObject.Instantiate(component);
                this.componentSlotClon.transform.parent = this.componentGrid.transform;
                this.componentSlotClon.name = "componentSlotClon" + i;
                this.componentSlotClon.transform.localPosition = Vector3.zero;
                this.componentSlotClon.transform.localScale = Vector3.one;
                this.componentSlotClon.GetComponent<MainScreenComponentHouseSlot>().SetComponentData(componentDataList[i], null);
            }
            this.componentGrid.enabled = true;
        }
        TimeSpan passTime = DateTime.Now - timer;
        ToolsUtil.debugLog("@#$ 1 ShowHouseSlot) passTime=" + passTime.TotalMilliseconds);
        // Switching to the component tab also refreshes the count label from componentDataList and
        // packComponentCapacity.
        OnClickComponentButton();
        componentToggle.value = true;
    }

    //清空grid
    void DestroyAllGridPrefab(int type) {
        if(this.partGrid.transform.childCount != 0 && type == 0) {
            for(int i = 0; i < this.partGrid.transform.childCount; i++) {
                Transform partTran = partGrid.GetChild(i);
                partTran.gameObject.SetActive(true);
                GameObject.Destroy(partTran.gameObject);
            }
        }
        if(this.componentGrid.transform.childCount != 0 && type == 1) {
            for(int i = 0; i < this.componentGrid.transform.childCount; i++) {
                Transform componentTran = componentGrid.transform.GetChild(i);
                componentTran.gameObject.SetActive(true);
                GameObject.Destroy(componentTran.gameObject);
            }
        }
    }

    /// <summary>
    /// Shows only the part grid and hides the type toggles. The label reports the part count
    /// against packMaterialCapacity, e.g. 12 parts and capacity 50 give "12/50".
    /// </summary>
    void OnClickPartButton() {
        this.componentGrid.gameObject.SetActive(false);
        this.textureGrid.gameObject.SetActive(false);
        this.allTopToggles.gameObject.SetActive(false);
        this.partGrid.gameObject.SetActive(true);
        this.partGrid.enabled = true;

        packSize = MainScreenTopDataManager.instance.userHelper.packMaterialCapacity.ToString();
        currentNum = partDataList.Count.ToString();
        totalNumLabel.text = currentNum + "/" + packSize;
    }

    //更换部件按钮
    public void OnClickComponentButton() {
        // Unlike the part tab, this leaves textureGrid as it is and shows the type toggles.
        this.partGrid.gameObject.SetActive(false);
        this.allTopToggles.gameObject.SetActive(true);

        packSize = MainScreenTopDataManager.instance.userHelper.packComponentCapacity.ToString();
        currentNum = componentDataList.Count.ToString();
        totalNumLabel.text = currentNum + "/" + packSize;

        this.componentGrid.gameObject.SetActive(true);

    }

    void OnClickTextureButton() {
        this.partGrid.gameObject.SetActive(false);
        this.componentGrid.gameObject.SetActive(false);

        this.allTopToggles.gameObject.SetActive(false);
        this.textureGrid.gameObject.SetActive(true);
        this.textureGrid.enabled = true;
    }

    /// <summary>
    /// Undoes any type filter from ActiveGrid by reactivating every component clone.
    /// </summary>
    public void OnClickAllToggle() {
        allToggle.value = true;
        for(int i = 0; i < this.componentGrid.transform.childCount; i++) {
            this.componentGrid.transform.GetChild(i).gameObject.SetActive(true);
        }
        this.componentGrid.gameObject.SetActive(true);
        this.componentGrid.enabled = true;
    }

    /// <summary>
    /// Keeps only component clones whose slot type equals _type and hides the rest. Nothing happens
    /// while the component grid is inactive. The handlers below pass 0 for engine, 1 for
    /// change-speed, 2 for tire and 3 for nitro.
    /// </summary>
    public void ActiveGrid(int _type) {
        //轮到誰類型就適當關閉誰
        if(componentGrid.gameObject.activeSelf) {
            for(int i = 0; i < this.componentGrid.transform.childCount; i++) {
                if(this.componentGrid.transform.GetChild(i).GetComponent<MainScreenComponentHouseSlot>().type == _type) {
                    this.componentGrid.transform.GetChild(i).gameObject.SetActive(true);
                } else {
                    this.componentGrid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            this.componentGrid.enabled = true;
        }
    }

    /// <summary>
    /// Shows or hides all five filter toggles; when showing, it lines them up at y 232 with x
    /// running from -444 to 153 in steps of about 150.
    /// </summary>
    public void ToggleIsenable(bool enable) {
        this.allToggle.gameObject.SetActive(enable);
        this.engineToggle.gameObject.SetActive(enable);
        this.changeSpeedToggle.gameObject.SetActive(enable);
        this.tireToggle.gameObject.SetActive(enable);
        this.nitroToggle.gameObject.SetActive(enable);
        if(enable == true) {
            this.allToggle.transform.localPosition = new Vector3(-444, 232, 0);
            this.engineToggle.transform.localPosition = new Vector3(-295, 232, 0);
            this.changeSpeedToggle.transform.localPosition = new Vector3(-145, 232, 0);
            this.tireToggle.transform.localPosition = new Vector3(4, 232, 0);
            this.nitroToggle.transform.localPosition = new Vector3(153, 232, 0);
        }
    }

    /// <summary>
    /// Leaves just one filter toggle visible, moved to the leftmost position and selected: 0
    /// engine, 1 change-speed, 2 tire, 3 nitro. Any other num leaves all five hidden.
    /// </summary>
    public void TogglePosition(int num) {
        ToggleIsenable(false);

        switch(num) {
            case 0:
                this.engineToggle.gameObject.SetActive(true);
                this.engineToggle.transform.localPosition = new Vector3(-444, 232, 0);
                this.engineToggle.value = true;
                break;
            case 1:
                this.changeSpeedToggle.gameObject.SetActive(true);
                this.changeSpeedToggle.transform.localPosition = new Vector3(-444, 232, 0);
                this.changeSpeedToggle.value = true;
                break;
            case 2:
                this.tireToggle.gameObject.SetActive(true);
                this.tireToggle.transform.localPosition = new Vector3(-444, 232, 0);
                this.tireToggle.value = true;
                break;
            case 3:
                this.nitroToggle.gameObject.SetActive(true);
                this.nitroToggle.transform.localPosition = new Vector3(-444, 232, 0);
                this.nitroToggle.value = true;
                break;
        }
    }

    /*发动机*/
    public void OnClickEngineToggle() {
        this.engineToggle.value = true;
        ActiveGrid(0);
    }

    /*传动*/
    public void ChangeSpeedToggle() {
        this.changeSpeedToggle.value = true;
        ActiveGrid(1);
    }

    /*轮胎*/
    public void TireToggle() {
        this.tireToggle.value = true;
        ActiveGrid(2);
    }

    /*氮气*/
    public void NitroToggle() {
        this.nitroToggle.value = true;
        ActiveGrid(3);
    }

    /*计算装备战斗力*/
    public void EquipmentScore() {
        // Sums componentSalePrice over equipped slots whose componentData is set. Resetting time
        // restarts the count-up in Update from the value now on display.
        this.score = 0;
        for(int i = 0; i < this.equipmentObj.Length; i++) {
            if(this.equipmentObj[i].GetComponent<MainScreenEquipMentSlot>().componentData != null) {
                this.score += this.equipmentObj[i].GetComponent<MainScreenEquipMentSlot>().componentData.componentSalePrice;
            }
        }
        time = Time.time;
    }

    /// <summary>
    /// Each frame _score moves toward score by Mathf.Lerp, whose factor is the seconds since
    /// EquipmentScore ran, clamped to 0..1. The display therefore eases in and lands on score once
    /// a second has passed. Example: _score 0, score 1000 and 0.1 s elapsed give 100, and the cast
    /// truncates toward zero.
    /// </summary>
    void Update() {
        if(this._score < this.score) {
            scorenum = (int)Mathf.Lerp(_score, score, Time.time - time);
            this._score = scorenum;
        }
        else
        if(this._score > this.score) {
            scorenum = (int)Mathf.Lerp(_score, score, Time.time - time);
            this._score = scorenum;
        }

        // The four sprites show scorenum as thousands, hundreds, tens and units digits, so 1234
        // gives digit suffixes 1, 2, 3 and 4; once the target is reached, scorenum keeps its last
        // value.
        this.equipmentScore[0].spriteName = "car_youxinei_zi_shu" + this.scorenum / 1000;
        this.equipmentScore[1].spriteName = "car_youxinei_zi_shu" + this.scorenum / 100 % 10;
        this.equipmentScore[2].spriteName = "car_youxinei_zi_shu" + this.scorenum / 10 % 10;
        this.equipmentScore[3].spriteName = "car_youxinei_zi_shu" + this.scorenum % 10;
    }

    //点击+随机背包按钮
    public void OnClickAddPackButton() {
		// Opens the general notice dialog and asks it to add a pack, passing this object's name
		// and the method name AddPackResult, which matches the handler below.
		GameObject conBtn = GeneralUtil.GeneralNoticeButton();
        
        conBtn.GetComponent<GeneralManager>().AddPack("pack", 2, this.gameObject.name, "AddPackResult");
    }

    //增加背包回应
    public void AddPackResult(string _code) {
        // _code is a '|'-separated reply whose first field is "0" on success; any other value
        // leaves capacity and label unchanged.
        string[] result = _code.Split('|');

        if(result[0].Equals("0")) {

			
            // The top bar's copy is saved again when the diamonds are taken, so the capacity goes into it.
            UserHelper u = MainScreenTopDataManager.instance.userHelper;
            // Each success adds 10 to the component capacity, e.g. 50 becomes 60 and the label
            // goes from "12/50" to "12/60".
            int packSizeInt = u.packComponentCapacity + 10;
            string label = string.Copy(totalNumLabel.text);
            packSize = packSizeInt.ToString();
            totalNumLabel.text = currentNum + "/" + packSize;
            u.packComponentCapacity = packSizeInt;
            u.saveUserMessage(false);
        }
    }

    /// <summary>
    /// Fills the batch-sale panel from whichever grid is active: the component grid if it is shown,
    /// otherwise the part grid. Only clones that are both active and selected are copied, so items
    /// hidden by a type filter are left out even when selected.
    /// </summary>
    public void OnClickBatchSale() {
        this.batchSaleObj.SetActive(true);
        ComponentData componentData;
        PartData partData;
        for(int i = 0; i < this.batchSaleGrid.transform.childCount; i++) {
            GameObject.Destroy(this.batchSaleGrid.GetChild(i).gameObject);
        }

        if(this.componentGrid.gameObject.activeSelf) {
            //选中的装备显示出来
            for(int i = 0; i < this.componentGrid.transform.childCount; i++) {
                if(this.componentGrid.transform.GetChild(i).gameObject.activeSelf && this.componentGrid.transform.GetChild(i).GetComponent<MainScreenComponentHouseSlot>().isSelect) {
                    componentData = this.componentGrid.transform.GetChild(i).GetComponent<MainScreenComponentHouseSlot>().componentData;
                    batchSaleSlotClon = (GameObject)GameObject.Instantiate(batchSaleSlot);
                    batchSaleSlotClon.transform.parent = this.batchSaleGrid.transform;
                    batchSaleSlotClon.transform.localPosition = Vector3.zero;
                    batchSaleSlotClon.transform.localScale = Vector3.one;
                    batchSaleSlotClon.GetComponent<MainScreenBatchSlot>().SetComponentData(componentData, null);
                    this.batchSaleGrid.enabled = true;
                }
            }
        }
        else {
            for(int i = 0; i < this.partGrid.transform.childCount; i++) {
                if(this.partGrid.transform.GetChild(i).gameObject.activeSelf && this.partGrid.transform.GetChild(i).GetComponent<MainScreenPartHouseSlot>().isSelect) {
                    partData = this.partGrid.transform.GetChild(i).GetComponent<MainScreenPartHouseSlot>().partSlotData;
                    batchSaleSlotClon = (GameObject)GameObject.Instantiate(batchSaleSlot);
                    batchSaleSlotClon.transform.parent = this.batchSaleGrid.transform;
                    batchSaleSlotClon.transform.localPosition = Vector3.zero;
                    batchSaleSlotClon.transform.localScale = Vector3.one;
                    batchSaleSlotClon.GetComponent<MainScreenBatchSlot>().SetComponentData(null, partData);
                    this.batchSaleGrid.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Takes the kind of sale from the first batch slot and applies it to all, since
    /// OnClickBatchSale builds from one grid; Transform.GetChild throws if the grid is empty. Each
    /// record is deleted and its sale price credited through UpDateCoinLabel. The panel then
    /// closes, and isRefresh makes ShowHouseSlot rebuild the component grid.
    /// </summary>
    public void EnsureBatchSaleResult() {
        ComponentData componentData;
        PartData partData;
        if(this.batchSaleGrid.transform.GetChild(0).GetComponent<MainScreenBatchSlot>().componentData != null) {
            for(int i = 0; i < batchSaleGrid.transform.childCount; i++) {
                componentData = this.batchSaleGrid.transform.GetChild(i).GetComponent<MainScreenBatchSlot>().componentData;
                componentData.deleteCompontMessage();
                MainScreenTopDataManager.instance.UpDateCoinLabel(componentData.componentSalePrice, true);
            }
        }
        else {
            for(int i = 0; i < batchSaleGrid.transform.childCount; i++) {
                partData = this.batchSaleGrid.transform.GetChild(i).GetComponent<MainScreenBatchSlot>().partData;
                PartData.deleteUserPartDataMessageById(partData.id);
                MainScreenTopDataManager.instance.UpDateCoinLabel(partData.partSalePrice, true);
            }
        }
        batchSaleObj.SetActive(false);
        isRefresh = true;
        ShowHouseSlot();
    }
    

    public void CloseBatchButton() {
        this.batchSaleObj.SetActive(false);
    }

    public void OnClickStrongButton() {
    }

    public void OnClickStrikeButton() {
    }

    public void OnClickEquipButton() {
    }
}
