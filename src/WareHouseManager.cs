/*
 * Builds and controls the warehouse dialog, which has three views: a materials grid, a component
 * grid with type filters, and a level gift grid. Each OnEnable loads the slot prefabs into static
 * fields if they are not loaded yet, then ShowHouseSlot rebuilds the material and component grids
 * from the user's lists and shows whichever view is active. Capacities come from
 * MainScreenTopDataManager.instance.userHelper, which AddPackResult also raises and saves.
 * componentType holds the current filter, with 4 meaning no filter, and ActiveGrid applies it to
 * the component slots.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

//仓库背包管理器
public class WareHouseManager : DialogParent
{
	public static WareHouseManager instance;

	GameObject componentSlotClon;						//配件格子克隆体
	GameObject partSlotClon;							//材料格子克隆体
	static GameObject _partSlot;				//材料格子预制件
	static GameObject _componentSlot;					//配件格子预制件
	static GameObject bgPackage;			

	public UIGrid partGrid;								//材料格子集合
	public UIGrid componentGrid;						//配件格子集合
	public UIGrid levelGiftGrid;						//等级特惠箱子集合
	public GameObject allTopToggles;					//最顶部标签集合
	public UILabel totalNumLabel;						//仓库总容量显示
	public UIToggle allToggle;							//全部
	public UIToggle engineToggle;						//引擎
	public UIToggle changeSpeedToggle;					//变速器
	public UIToggle tireToggle;							//后轮胎
	public UIToggle nitroToggle;						//氮气瓶
	public UIToggle componentToggle;					
	
	int componentNum = 0;								//配件数量
	int partNum = 0;									//材料数量
	/// <summary>
	/// Filter chosen by the toggles: 0 to 3 select one slot type and 4 shows all. It is 0 until a
	/// toggle sets it.
	/// </summary>
	int componentType;									//配件类型

	List<PartData> partDataList = new List<PartData>();					//初始化单机材料列表
	List<ComponentData> componentDataList = new List<ComponentData>();	//初始化单机配件列表
	List<LevelPackageData> levelPackageList = new List<LevelPackageData> ();          //相加ID的箱子
	
	GameObject levelGiftSlot;
	GameObject levelGiftSlotClon;
	public GameObject levelGiftObj;
	public GameObject boxEffect;


	void Start()
	{
		
	}

	void OnEnable()
	{
		// Reassigned on each enable, so it points at the most recently enabled dialog.
		instance = this;

		//配件格子预制件初始化
		if (_componentSlot == null)
		{
			_componentSlot = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentSlot") as GameObject;
		}
		//材料格子预制件初始化
		if (_partSlot == null)
		{
			_partSlot = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/PartSlot") as GameObject;
		}
		if(bgPackage == null)
		{
			bgPackage = Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentBgSprite")as GameObject;
		}
		
		ShowHouseSlot();
	}

	
	//根据优先级显示仓库内材料和配件格子
	public void ShowHouseSlot()
	{
		//配件格子初始化
		componentNum = 0;

		//初始化材料数据列表
		partDataList = PartData.getAllUserPartDataList();
		
		//销毁克隆体
		DestroyAllGridPrefab(0);
		
		// If the user holds more materials than capacity, every item gets a slot and no filler is
		// added; otherwise the grid has exactly capacity cells, padded with bgPackage. Example:
		// capacity 20 and 5 materials give 5 part slots and 15 background cells.
		GameObject partSlot = _partSlot;
		//生成材料按钮
		if(partDataList.Count > MainScreenTopDataManager.instance.userHelper.packMaterialCapacity)
		{
			for (int i = 0; i < partDataList.Count; i++)
			{
				partSlotClon = Instantiate(partSlot)as GameObject;
				partSlotClon.transform.parent = partGrid.transform;
				partSlotClon.name = "partSlotClon" + i;
				partSlotClon.transform.localPosition = Vector3.zero;
				partSlotClon.transform.localScale = Vector3.one;
				partSlotClon.GetComponent<MainScreenPartHouseSlot>().SetPartData(partDataList[i]);
				
			}
		}
		else
		{ 
			for (int i = 0; i < MainScreenTopDataManager.instance.userHelper.packMaterialCapacity; i++)
			{
				if(i < partDataList.Count)
				{	
					partSlotClon = Instantiate(partSlot)as GameObject;
					partSlotClon.transform.parent = partGrid.transform;
					partSlotClon.name = "partSlotClon" + i;
					partSlotClon.transform.localPosition = Vector3.zero;
					partSlotClon.transform.localScale = Vector3.one;
					partSlotClon.GetComponent<MainScreenPartHouseSlot>().SetPartData(partDataList[i]);
				}
				else
				{
					partSlotClon = Instantiate(bgPackage)as GameObject;
					partSlotClon.transform.parent = partGrid.transform;
					partSlotClon.name = "BgMaterialPackage" + i;
					partSlotClon.transform.localPosition = Vector3.zero;
					partSlotClon.transform.localScale = Vector3.one;
				}
			}
		}
		
		partGrid.enabled = true;
		
		//初始化配件数据列表
		componentDataList = ComponentData.getAllUserComponentDataList();

		//销毁克隆体
		DestroyAllGridPrefab (1);

		// Used components are skipped in both branches, so only unused ones get slots and count
		// toward componentNum. Within capacity the padding still starts at
		// componentDataList.Count, e.g. capacity 20 with 5 components of which 2 are used gives 3
		// slots, 15 background cells and componentNum 3.
		GameObject componentSlot = _componentSlot;
		//生成配件按钮
		if(componentDataList.Count > MainScreenTopDataManager.instance.userHelper.packComponentCapacity)
		{
			for (int i = 0; i < componentDataList.Count; i++)
			{
				if(!componentDataList[i].isUsed)
				{
					componentSlotClon = Instantiate(componentSlot)as GameObject;
					componentSlotClon.transform.parent = componentGrid.transform;
					componentSlotClon.name = "componentSlotClon" + i;
					componentSlotClon.transform.localPosition = Vector3.zero;
					componentSlotClon.transform.localScale = Vector3.one;
					componentSlotClon.GetComponent<MainScreenComponentHouseSlot>().SetComponentData(componentDataList[i],null);
					componentNum++;
				}
				
			}
		}
		else
		{  
			for (int i = 0; i < MainScreenTopDataManager.instance.userHelper.packComponentCapacity; i++)
			{
				if(i < componentDataList.Count)
				{
					if(!componentDataList[i].isUsed)
					{
						componentSlotClon = Instantiate(componentSlot)as GameObject;
						componentSlotClon.transform.parent = componentGrid.transform;
						componentSlotClon.name = "componentSlotClon" + i;
						componentSlotClon.transform.localPosition = Vector3.zero;
						componentSlotClon.transform.localScale = Vector3.one;
						componentSlotClon.GetComponent<MainScreenComponentHouseSlot>().SetComponentData(componentDataList[i],null);
						componentNum++;
					}
				}
				else
				{
					componentSlotClon = Instantiate(bgPackage)as GameObject;
					componentSlotClon.transform.parent = componentGrid.transform;
					componentSlotClon.name = "BgComponentPackage" + i;
					componentSlotClon.transform.localPosition = Vector3.zero;
					componentSlotClon.transform.localScale = Vector3.one;
				}
			}
		}
		componentGrid.enabled = true;

		//进入仓库默认显示材料
		if(partGrid.gameObject.activeSelf)
		{
			// Whichever grid is still active decides the view shown; for the component view the
			// filter is then reset to all, and if neither grid is active the level gift view
			// opens.
			OnClickPartButton();
		}
		else if(componentGrid.gameObject.activeSelf)
		{
			OnClickComponentButton();
			
			OnClickAllToggle();
		}
		else
		{
			OnClickLevelGiftButton();
		}
	}

	/// <summary>
	/// 销毁grid面板的克隆预制体
	/// </summary>
	/// <param name="type">Type.</param>
	void DestroyAllGridPrefab(int type)
	{
		// Destroy is deferred to the end of the frame, so childCount stays fixed while the loop
		// runs and index i reaches every child. Type 0 clears the material grid and type 1 the
		// component grid.
		if(partGrid.transform.childCount != 0 && type == 0)
		{
			for (int i = 0; i < partGrid.transform.childCount; i++)
			{
				Transform childTransform = partGrid.transform.GetChild(i); 
				childTransform.gameObject.SetActive(true);
				Destroy(childTransform.gameObject);
			}
			
		}
		
		if(componentGrid.transform.childCount != 0 && type == 1)
		{
			for (int i = 0; i < componentGrid.transform.childCount; i++)
			{
				Transform childTransform = componentGrid.transform.GetChild(i); 
				childTransform.gameObject.SetActive(true);
				Destroy(childTransform.gameObject);
			}
			
		}
	}


	//配件控制
	public void OnClickComponentButton()
	{
		partGrid.gameObject.SetActive(false);
		levelGiftGrid.gameObject.SetActive (false);
		allTopToggles.gameObject.SetActive(true);
		componentGrid.gameObject.SetActive(true);
		// componentNum counts only unused components, so the label shows those against component
		// capacity.
		totalNumLabel.text = componentNum.ToString() + "/" + MainScreenTopDataManager.instance.userHelper.packComponentCapacity .ToString();
		// Reapplies the last chosen filter; with componentType 4, ActiveGrid changes nothing and
		// all slots stay visible.
		ActiveGrid(componentType);
	}
	//材料控制
	public void OnClickPartButton()
	{
		componentGrid.gameObject.SetActive(false);
		levelGiftGrid.gameObject.SetActive (false);
		allTopToggles.gameObject.SetActive(false);
		partGrid.gameObject.SetActive(true);
		partGrid.enabled = true;
		totalNumLabel.text = partDataList.Count.ToString() + "/" + MainScreenTopDataManager.instance.userHelper.packMaterialCapacity .ToString();
	}


	public void OnClickLevelGiftButton(){

		componentGrid.gameObject.SetActive(false);
		partGrid.gameObject.SetActive(false);
		allTopToggles.gameObject.SetActive(false);
		levelGiftGrid.gameObject.SetActive (true);

		// The gift prefab is loaded once into an instance field, while the grid is cleared and
		// rebuilt from LevelPackageData on every call.
		if(levelGiftSlot == null){
			levelGiftSlot = Resources.Load("LevelGift/LevelGiftButton") as GameObject;
		}
		levelPackageList = LevelPackageData.getUserLevelPacageDataList ();
		if (levelGiftGrid.transform.childCount > 0) {
			for (int i = 0; i < levelGiftGrid.transform.childCount; i++) {
				Destroy(levelGiftGrid.transform.GetChild(i).gameObject);
			}
		}
		for(int i = 0; i < levelPackageList.Count; i++){

			levelGiftSlotClon = Instantiate(levelGiftSlot)as GameObject;
			levelGiftSlotClon.transform.parent = levelGiftGrid.transform;
			levelGiftSlotClon.transform.localPosition = Vector3.zero;
			levelGiftSlotClon.transform.localScale = Vector3.one;
			levelGiftSlotClon.GetComponent<LevelGift>().OnSetLevelGiftData(levelPackageList[i]);
		}

	}


	//全部按钮
	public void OnClickAllToggle()
	{
		allToggle.value = true;
		// Shows every child, background cells included, and records 4 so later ActiveGrid calls
		// skip filtering.
		for (int i = 0; i < componentGrid.transform.childCount; i++)
		{
			componentGrid.transform.GetChild(i).gameObject.SetActive(true);
		}
		componentGrid.gameObject.SetActive(true);
		componentGrid.enabled = true;
		componentType = 4;
	}
	
	//引擎按钮
	public void OnClickEngineToggle()
	{
		engineToggle.value = true;
		componentType = 0;
		ActiveGrid(componentType);
	}
	
	//变速器按钮
	public void ChangeSpeedToggle()
	{
		changeSpeedToggle.value = true;
		componentType = 1;
		ActiveGrid(componentType);
	}
	
	//轮胎按钮
	public void TireToggle()
	{
		tireToggle.value = true;
		componentType = 2;
		ActiveGrid(componentType);
	}
	
	//氮气瓶按钮
	public void NitroToggle()
	{
		nitroToggle.value = true;
		componentType = 3;
		ActiveGrid(componentType);
	}

	//根据配件类型显示对应格子
	public void ActiveGrid(int _type)
	{
		// Children without a MainScreenComponentHouseSlot, such as background cells, are left
		// unchanged by the filter.
		if(componentGrid.gameObject.activeSelf && componentGrid.transform.childCount > 0 && componentType < 4)
		{
			for (int i = 0; i < componentGrid.transform.childCount; i++)
			{

				if(componentGrid.transform.GetChild(i).GetComponent<MainScreenComponentHouseSlot>() != null)
				{
					MainScreenComponentHouseSlot slot = componentGrid.transform.GetChild (i).GetComponent<MainScreenComponentHouseSlot> ();
					if (slot.type == _type)
					{
						componentGrid.transform.GetChild (i).gameObject.SetActive (true);
					}
					else
					{
						componentGrid.transform.GetChild (i).gameObject.SetActive (false);
					}
				}
			}
			componentGrid.enabled = true;
		}
	}


	public void OnClickAddPackButton()
	{
		GameObject go = GeneralUtil.GeneralNoticeButton ();
		// Passes this object's name and the method name AddPackResult along with the key pack and
		// 20; AddPackResult takes the result string.
		go.GetComponent<GeneralManager> ().AddPack ("pack", 20, name, "AddPackResult");
	}

	public void AddPackResult(string _code)
	{
		// The result is pipe-separated, and a first field of "0" is the case that enlarges a pack.
		// The visible grid decides which capacity grows by 10, with the level gift view counting
		// as the component case; e.g. material capacity 20 becomes 30, the label shows count/30,
		// and the value is then saved.
		string[] _result = _code.Split ('|');
		if(_result[0].Equals("0"))
		{
			if(partGrid.gameObject.activeSelf)
			{
				int capacity = MainScreenTopDataManager.instance.userHelper.packMaterialCapacity + 10;
				totalNumLabel.text = partDataList.Count.ToString() + "/" + capacity .ToString();
				MainScreenTopDataManager.instance.userHelper.packMaterialCapacity = capacity;
			}
			else
			{
				int capacity = MainScreenTopDataManager.instance.userHelper.packComponentCapacity + 10;
				totalNumLabel.text = componentNum.ToString() + "/" + capacity .ToString();
				MainScreenTopDataManager.instance.userHelper.packComponentCapacity = capacity;
			}
			
			MainScreenTopDataManager.instance.userHelper.saveUserMessage (false);
			
		}
	}

	void Update()
	{
		// Closes only when this dialog's currentDialog_Level equals GeneralUtil.dialog_Level, so a
		// physical key press acts on one dialog level at a time.
		if(DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnClickCloseButton();
		}
	}
	
	public void OnClickCloseButton()
	{
		// effectCamera is switched back on before the dialog hides; the null check skips this when
		// it is not assigned.
		if(MainScreenTopButtonManager.instance.effectCamera != null)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive (true);
		}
		gameObject.SetActive (false);
	}
}
