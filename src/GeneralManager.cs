/*
 * One confirmation dialog shared by several purchases, sales and unlocks. A caller invokes one
 * Set* method, which stores its data and callback target, raises a matching is* flag and writes
 * the prompt into descriptLabel. OnClickEnsureButton then destroys the dialog and carries out the
 * action for the first raised flag. That action changes balances through MainScreenTopDataManager,
 * starts a purchase with ToolsUtil.Buy, or broadcasts the stored method name with "0|" to the
 * GameObject found by the stored name.
 */
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using SmartLocalization;
using UnityEngine;

public class GeneralManager : DialogParent
{
	private GameObject loadingObj;

	private int saleNum;

	public UILabel descriptLabel;

	/// <summary>
	/// Each Set* method raises one is* flag, and OnClickEnsureButton checks them in a fixed order,
	/// so if several are raised only the first in that order runs.
	/// </summary>
	private bool isComponentData;

	private ComponentData componentData;

	private GameObject sellObj;

	private GameObject objGrid;

	private bool isMaterial;

	private int chapter;

	private int smallLevel;

	private bool isBuyCar;

	private UserCarData userCarData;

	private GameObject mainScreenSelectCar;

	private float buyCarPrice;

	private int type;

	private bool isSalePart;

	private PartData partData;

	private bool isShop;

	private ShopData shopData;

	private string className;

	private string method;

	private string key;

	private int money;

	private bool isAddPack;

	private LevelData careerData;

	private int mode;

	private List<LevelData> careerModeDataList = new List<LevelData>();

	private List<LevelData> careerExpertDataList = new List<LevelData>();

	private bool isChapter;

	private bool isUnlockLevel;

	private bool isBuyPart;

	private int buyPartNum;

	private GameObject obj;

	private void Start()
	{
		GeneralUtil.isButtonClick = true;
	}

	private void Update()
	{
		// The physics key closes the dialog only while its level equals GeneralUtil.dialog_Level.
		if (DataBaseConnectionControl.isPhyicsKeyDown() && currentDialog_Level == GeneralUtil.dialog_Level)
		{
			OnCloseButton();
		}
	}

	public void SetSaleComponentData(ComponentData _componentData)
	{
		componentData = _componentData;
		isComponentData = true;
		saleNum = componentData.componentSalePrice;
		// Token id 100003 selects the COINSALE wording and, on confirm, the UpDateCoinLabel
		// credit; any other id uses DAIMONSALE and UpDateDiamonLabel.
		if (componentData.componentSaleTokenID == 100003)
		{
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("COINSALE", Language.chinese), saleNum);
		}
		else
		{
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("DAIMONSALE", Language.chinese), saleNum);
		}
	}

	public void SetSalePartData(PartData _partData)
	{
		// Part sales always use the COINSALE wording and are credited through UpDateCoinLabel on
		// confirm.
		isSalePart = true;
		partData = _partData;
		saleNum = partData.partSalePrice;
		descriptLabel.text = string.Format(MyLocalization.getMessageByKey("COINSALE", Language.chinese), saleNum);
	}

	public void SetMaterialData(PartData _partData, int _chapter, int _smallLevel)
	{
		isMaterial = true;
		partData = _partData;
		chapter = _chapter;
		smallLevel = _smallLevel;
		// Shown as chapter-dash-level; for example, chapter 3, level 2 gives "3-2".
		string levelName = chapter + "-" + smallLevel;
		descriptLabel.text = string.Format(MyLocalization.getMessageByKey("ISGOTO", Language.chinese), levelName);
	}

	public void SetBuyCarData(UserCarData _userCarData, string _className, string _method, bool isChampionBuyCar)
	{
		isBuyCar = true;
		userCarData = _userCarData;
		className = _className;
		method = _method;
		// The price comes from the car's definition. The token id picks one of three wordings, and
		// isChampionBuyCar only puts the WRONGCARTYPE line in front of the third.
		buyCarPrice = userCarData.getCarDataMessage().buyPrice;
		if (userCarData.getCarDataMessage().buyTokenId == 100003)
		{
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("COINBUYCAR", Language.chinese), buyCarPrice);
		}
		else if (userCarData.getCarDataMessage().buyTokenId == 100002)
		{
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("DAIMONBUYCAR", Language.chinese), buyCarPrice);
		}
		else if (!isChampionBuyCar)
		{
			// This wording divides the stored price by 100, so 600 shows as 6.
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("RMBBUYCAR", Language.chinese), buyCarPrice / 100f, userCarData.getCarDataMessage().carChargeName);
		}
		else
		{
			descriptLabel.text = MyLocalization.getMessageByKey("WRONGCARTYPE", Language.chinese) + Environment.NewLine + string.Format(MyLocalization.getMessageByKey("RMBBUYCAR", Language.chinese), buyCarPrice / 100f, userCarData.getCarDataMessage().carChargeName);
		}
	}

	public void SetBuyShopData(ShopData _shopData, string _className, string _method)
	{
		isShop = true;
		shopData = _shopData;
		className = _className;
		method = _method;
		// A shop with anything other than exactly one goods type leaves the label unchanged,
		// though isShop and the callback are still set.
		if (shopData.goodsType.Length != 1)
		{
			return;
		}
		else if (shopData.goodsType[0] == 100003)
		{
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("DAIMONBUYCOIN", Language.chinese), shopData.goodsPrice, shopData.goodsName);
		}
		else
		{
			// This is integer division, so a goodsPrice of 650 shows as 6.
			descriptLabel.text = string.Format(MyLocalization.getMessageByKey("RMBBUYDAIMON", Language.chinese), shopData.goodsPrice / 100, shopData.goodsName);
		}
	}

	public void AddPack(string _key, int _money, string _className, string _method)
	{
		isAddPack = true;
		key = _key;
		money = _money;
		className = _className;
		method = _method;
		descriptLabel.text = string.Format(MyLocalization.getMessageByKey("ADDPACK", Language.chinese), money);
	}

	public void SetUnLockLevelData(LevelData _careerData, int _levelType, int _mode, string _className, string _method)
	{
		// Hides the effect camera while this prompt is open; OnCloseButton turns it back on only
		// when currentDialog_Level is 1.
		if (MainScreenTopButtonManager.instance.effectCamera != null)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(false);
		}
		isUnlockLevel = true;
		careerData = _careerData;
		chapter = careerData.LevelChapter;
		mode = _mode;
		className = _className;
		method = _method;
		careerModeDataList = CareerDataManager.careerModeDataList;
		careerExpertDataList = CareerDataManager.careerExpertDataList;
		string diamondName = MyLocalization.getMessageByKey("DIAMON_NAME", Language.chinese);
		// For any mode other than 0 and 1 the label is left as it is, and confirming does nothing
		// beyond closing.
		switch (mode)
		{
		case 0:
			// There are six entries per chapter, so chapter 2, small level 3 reads index 8. A
			// LevelState of 0 there offers the 200 chapter unlock, and any other value offers the
			// 50 single-level unlock. OnClickEnsureButton charges the same amounts.
			if (careerModeDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].LevelState == 0)
			{
				descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKCHAPTERLEVEL", Language.chinese), 200, diamondName);
				isChapter = true;
				ToolsUtil.userEvent("16", "show_UnlockLevel", "200", "0");
			}
			else
			{
				descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKNOWLEVEL", Language.chinese), 50, diamondName);
				isChapter = false;
				ToolsUtil.userEvent("16", "show_UnlockLevel", "50", "0");
			}
			break;
		case 1:
			// Expert mode reads careerExpertDataList; level 1-1 has no level before it, so it buys
			// the chapter. OnClickEnsureButton charges the 10 and 2 shown here.
			if ((chapter - 1) * 6 + careerData.levelSmallNum == 0 || careerExpertDataList[(chapter - 1) * 6 + careerData.levelSmallNum - 1].ExpertLevelState == 0)
			{
				descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKCHAPTERLEVEL", Language.chinese), 10, diamondName);
				isChapter = true;
			}
			else
			{
				descriptLabel.text = string.Format(MyLocalization.getMessageByKey("UNLOCKNOWLEVEL", Language.chinese), 2, diamondName);
				isChapter = false;
			}
			break;
		}
	}

	public void SetBuyPartData(PartData _partData, int _num, string _className, string _method)
	{
		isBuyPart = true;
		partData = _partData;
		buyPartNum = _num;
		className = _className;
		method = _method;
		// The total is count times unit price; for example, 3 parts at 40 each reads 120.
		descriptLabel.text = string.Format(MyLocalization.getMessageByKey("BUYNEEDPART", Language.chinese), buyPartNum * partData.buyPrice, buyPartNum, partData.partName);
	}

	public void OnClickEnsureButton()
	{
		// Destroy takes effect after the current frame, so the rest of this method still runs on
		// the stored fields.
		OnCloseButton();
		if (isComponentData)
		{
			// A component flagged as used is not sold, and the player gets a notice instead.
			if (!componentData.isUsed)
			{
				componentData.deleteCompontMessage();
				if (componentData.componentSaleTokenID == 100003)
				{
					MainScreenTopDataManager.instance.UpDateCoinLabel(saleNum, isUpdate: true);
				}
				else
				{
					MainScreenTopDataManager.instance.UpDateDiamonLabel(saleNum, 0);
				}
				// The warehouse view is redrawn only if it exists.
				if (WareHouseManager.instance != null)
				{
					WareHouseManager.instance.ShowHouseSlot();
				}
			}
			else
			{
				GeneralUtil.GeneralNotice(MyLocalization.getMessageByKey("ISUSEDNOTICE", Language.chinese), false);
			}
		}
		else if (isMaterial)
		{
			// Stores the target chapter and level in PlayerPrefs and switches the main screen from
			// car selection to level selection before opening career mode.
			PlayerPrefs.SetInt("isSign", 0);
			PlayerPrefs.SetInt("LevelChapter", chapter);
			PlayerPrefs.SetInt("SmallLevel", smallLevel);
			PlayerPrefs.SetInt("SceneOrder", 1);
			MainScreenObjManager.instance.sceneOrder = 1;
			MainScreenObjManager.instance.selectCarObj.SetActive(value: false);
			MainScreenObjManager.instance.gameLevelSelectObj.SetActive(value: true);
			MainScreenObjManager.instance.carsObj.SetActive(value: false);
			GameModeSelectManager.instance.OnClickCareerButton();
		}
		else if (isBuyCar)
		{
			// The analytics event is sent before the purchase path is chosen, so it fires for
			// every token type.
			ToolsUtil.userEvent("6", "unlocked_car_count", userCarData.getCarDataMessage().id.ToString(), "0");
			if (userCarData.getCarDataMessage().buyTokenId == 100003)
			{
				// For token ids 100003 and 100002 the callback gets "0|" at once, and no balance
				// is read here.
				GameObject.Find(className).BroadcastMessage(method, "0|");
			}
			else if (userCarData.getCarDataMessage().buyTokenId == 100002)
			{
				GameObject.Find(className).BroadcastMessage(method, "0|");
			}
			else
			{
				// Other token ids go to ToolsUtil.Buy with the price cast to int, passing the
				// callback names along.
				ToolsUtil.Buy(userCarData.getCarDataMessage().id.ToString(), (int)buyCarPrice, className, method);
			}
		}
		else if (isSalePart)
		{
			// Credits the sale price, then removes the part by its id.
			MainScreenTopDataManager.instance.UpDateCoinLabel(saleNum, isUpdate: true);
			PartData.deleteUserPartDataMessageById(partData.id);
			if (WareHouseManager.instance != null)
			{
				WareHouseManager.instance.ShowHouseSlot();
			}
		}
		else if (isShop)
		{
			// For non-package goods, type 100002 goes through ToolsUtil.Buy. Type 100003 adds
			// goodsNums[0] coins and passes the negated price to UpDateDiamonLabel, with no
			// balance check here.
			if (!shopData.isActivePackage)
			{
				if (shopData.goodsType[0] == 100002)
				{
					ToolsUtil.Buy(shopData.goodsKey, shopData.goodsPrice, className, method);
				}
				else if (shopData.goodsType[0] == 100003)
				{
					MainScreenTopDataManager.instance.UpDateCoinLabel(shopData.goodsNums[0], isUpdate: true);
					MainScreenTopDataManager.instance.UpDateDiamonLabel(-shopData.goodsPrice, 0);
				}
				// Analytics are sent only for type 100002 at the five listed prices; other prices
				// send no event.
				if (shopData.goodsType[0] == 100002)
				{
					switch (shopData.goodsPrice)
					{
					case 200:
						ToolsUtil.userEvent("11", "buy_200_stone_count", "200Daimon", "0");
						break;
					case 600:
						ToolsUtil.userEvent("11", "buy_600_stone_count", "600Daimon", "0");
						break;
					case 1000:
						ToolsUtil.userEvent("11", "buy_1000_stone_count", "1000Daimon", "0");
						break;
					case 1900:
						ToolsUtil.userEvent("11", "buy_2000_stone_count", "1900Daimon", "0");
						break;
					case 2900:
						ToolsUtil.userEvent("11", "buy_3000_stone_count", "2900Daimon", "0");
						break;
					}
				}
			}
			else
			{
				// Packages always go through ToolsUtil.Buy, whatever their goods type.
				ToolsUtil.Buy(shopData.goodsKey, shopData.goodsPrice, className, method);
			}
		}
		else if (isAddPack)
		{
			// The callback runs before the deduction. If diamondsNumber is below money,
			// GetNoDiamonPackage is shown and nothing is charged.
			if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= money)
			{
				GameObject.Find(className).BroadcastMessage(method, "0|");
				MainScreenTopDataManager.instance.UpDateDiamonLabel(-money, 0);
			}
			else
			{
				GeneralUtil.GetNoDiamonPackage();
			}
		}
		else if (isUnlockLevel)
		{
			// Mode 0 charges 200 for a chapter or 50 for one level, matching the prompt, and mode
			// 1 charges 10 or 2. Each first checks diamondsNumber and opens GetNoDiamonPackage
			// when it is too low.
			if (mode == 0)
			{
				if (isChapter)
				{
					if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= 200)
					{
						GameObject.Find(className).BroadcastMessage(method, "0|");
						MainScreenTopDataManager.instance.UpDateDiamonLabel(-200, 0);
						ToolsUtil.userEvent("16", "buy_UnlockLevel", "200", "0");
					}
					else
					{
						GeneralUtil.GetNoDiamonPackage();
					}
				}
				else if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= 50)
				{
					GameObject.Find(className).BroadcastMessage(method, "0|");
					MainScreenTopDataManager.instance.UpDateDiamonLabel(-50, 0);
					ToolsUtil.userEvent("16", "buy_UnlockLevel", "50", "0");
				}
				else
				{
					GeneralUtil.GetNoDiamonPackage();
				}
			}
			else if (mode == 1)
			{
				int cost = isChapter ? 10 : 2;
				if (MainScreenTopDataManager.instance.userHelper.diamondsNumber >= cost)
				{
					GameObject.Find(className).BroadcastMessage(method, "0|");
					MainScreenTopDataManager.instance.UpDateDiamonLabel(-cost, 0);
				}
				else
				{
					GeneralUtil.GetNoDiamonPackage();
				}
			}
		}
		else if (isBuyPart)
		{
			// Broadcasts straight away without reading any balance.
			GameObject.Find(className).BroadcastMessage(method, "0|");
		}
	}

	public void OnCloseButton()
	{
		// Undoes the GeneralUtil.isButtonClick that Start set.
		GeneralUtil.isButtonClick = false;
		UnityEngine.Object.Destroy(base.gameObject);
		// Only a level-1 dialog restores the effect camera.
		if (MainScreenTopButtonManager.instance.effectCamera != null && currentDialog_Level == 1)
		{
			MainScreenTopButtonManager.instance.effectCamera.SetActive(true);
		}
	}
}
