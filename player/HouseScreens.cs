using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The warehouse (parts, components, level gift boxes, capacity), the part house of the refit
	/// (component and part lists, filters, batch sale, capacity) and the trading hall's chests
	/// (pick a chest, buy one or ten, open the box, flip the cards); the buttons that open them and
	/// the slot layouts that their lists are made from.
	/// </summary>
	static partial void BuildHouseScreens(GameObject container) {
		MainScreenTopButtonManager top = container.transform.Find("TopButtons").GetComponent<MainScreenTopButtonManager>();
		top.wareHouse = BuildWareHouse(container);
		HouseButton(top.gameObject, "WareHouseButton", top.gameObject, "OnClickWareHouse");
		top.tradingHall = BuildTradingHall(container);
		HouseButton(container.transform.Find("DownButtons").gameObject, "TradingHallButton", top.gameObject, "OnClickTradingHall");
		BuildPartHouse(container);
		HouseSlotLayouts();
	}

	/// <summary>The warehouse dialog: part and component grids with background cells up to the capacity, the level gift boxes.</summary>
	static GameObject BuildWareHouse(GameObject container) {
		GameObject wareHouse = Child(container, "WareHouse", false);
		WareHouseManager manager = wareHouse.AddComponent<WareHouseManager>();
		manager.partGrid = HouseWidget<UIGrid>(wareHouse, "PartGrid");
		manager.componentGrid = HouseWidget<UIGrid>(wareHouse, "ComponentGrid");
		manager.levelGiftGrid = HouseWidget<UIGrid>(wareHouse, "LevelGiftGrid");
		manager.totalNumLabel = HouseWidget<UILabel>(wareHouse, "TotalNumLabel");
		manager.allTopToggles = Child(wareHouse, "TopToggles");
		manager.allToggle = HouseToggle(manager.allTopToggles, "AllToggle", wareHouse, "OnClickAllToggle");
		manager.engineToggle = HouseToggle(manager.allTopToggles, "EngineToggle", wareHouse, "OnClickEngineToggle");
		manager.changeSpeedToggle = HouseToggle(manager.allTopToggles, "ChangeSpeedToggle", wareHouse, "ChangeSpeedToggle");
		manager.tireToggle = HouseToggle(manager.allTopToggles, "TireToggle", wareHouse, "TireToggle");
		manager.nitroToggle = HouseToggle(manager.allTopToggles, "NitroToggle", wareHouse, "NitroToggle");
		manager.componentToggle = HouseToggle(wareHouse, "ComponentTab", wareHouse, "OnClickComponentButton");
		HouseToggle(wareHouse, "PartTab", wareHouse, "OnClickPartButton");
		HouseToggle(wareHouse, "LevelGiftTab", wareHouse, "OnClickLevelGiftButton");
		HouseButton(wareHouse, "AddPackButton", wareHouse, "OnClickAddPackButton");
		HouseButton(wareHouse, "CloseButton", wareHouse, "OnClickCloseButton");
		// levelGiftObj, the dialog that a level gift box opens, is the shop screens' level gift
		manager.boxEffect = Child(wareHouse, "BoxEffect");
		return wareHouse;
	}

	/// <summary>
	/// The part house of the refit screen: the car's equipment slots with the equipment score
	/// (PartRefit, opened from the refit), and the storehouse of components and parts with its
	/// filters, batch sale and capacity (PartHouse, opened from PartRefit).
	/// </summary>
	static void BuildPartHouse(GameObject container) {
		Transform refitTransform = container.transform.Find("Refit");
		MainScreenRefitManager refit = refitTransform == null ? null : refitTransform.GetComponent<MainScreenRefitManager>();
		GameObject parent = refit == null ? container : refit.gameObject;

		GameObject partRefit = Child(parent, "PartRefit", false);
		MainScreenPartHouseManager manager = partRefit.AddComponent<MainScreenPartHouseManager>();
		// one slot per component type; child 0 shows the empty slot, child 1 the fitted component
		manager.equipmentObj = new GameObject[EquipMentControl.UNEQUIPMENTLOCK_LEVEL.Length];
		for (int i = 0; i < manager.equipmentObj.Length; i++) {
			GameObject slotObj = Child(partRefit, "PartEquipmentSlot" + i);
			Child(slotObj, "Empty");
			Child(slotObj, "Equipped");
			MainScreenEquipMentSlot slot = slotObj.AddComponent<MainScreenEquipMentSlot>();
			slot.starSprite = HouseWidgets<UISprite>(slotObj, "Star", 5);
			slot.componentStarColorSprite = HouseWidgets<UISprite>(slotObj, "StarColor", 13);
			manager.equipmentObj[i] = slotObj;
		}
		// the score is drawn as four digits
		manager.equipmentScoreObj = Child(partRefit, "EquipmentScore");
		manager.equipmentScore = HouseWidgets<UISprite>(manager.equipmentScoreObj, "Digit", 4);

		GameObject partHouse = Child(parent, "PartHouse", false);
		partHouse.AddComponent<ComponentHourseObj>();
		manager.partGrid = HouseWidget<UIGrid>(partHouse, "HousePartGrid");
		manager.componentGrid = HouseWidget<UIGrid>(partHouse, "HouseComponentGrid");
		manager.textureGrid = HouseWidget<UIGrid>(partHouse, "HouseTextureGrid");
		manager.totalNumLabel = HouseWidget<UILabel>(partHouse, "HouseTotalNumLabel");
		manager.allTopToggles = Child(partHouse, "HouseTopToggles");
		manager.allToggle = HouseToggle(manager.allTopToggles, "HouseAllToggle", partRefit, "OnClickAllToggle");
		manager.engineToggle = HouseToggle(manager.allTopToggles, "HouseEngineToggle", partRefit, "OnClickEngineToggle");
		manager.changeSpeedToggle = HouseToggle(manager.allTopToggles, "HouseChangeSpeedToggle", partRefit, "ChangeSpeedToggle");
		manager.tireToggle = HouseToggle(manager.allTopToggles, "HouseTireToggle", partRefit, "TireToggle");
		manager.nitroToggle = HouseToggle(manager.allTopToggles, "HouseNitroToggle", partRefit, "NitroToggle");
		manager.componentToggle = HouseToggle(partHouse, "HouseComponentTab", partRefit, "OnClickComponentButton");
		manager.partToggle = HouseToggle(partHouse, "HousePartTab", partRefit, "OnClickPartButton");
		HouseButton(partHouse, "HouseAddPackButton", partRefit, "OnClickAddPackButton");
		HouseButton(partHouse, "BatchSaleButton", partRefit, "OnClickBatchSale");
		manager.batchSaleObj = Child(partHouse, "BatchSale", false);
		manager.batchSaleGrid = HouseWidget<UIGrid>(manager.batchSaleObj, "BatchSaleGrid");
		HouseButton(manager.batchSaleObj, "BatchEnsureButton", partRefit, "EnsureBatchSaleResult");
		HouseButton(manager.batchSaleObj, "BatchCloseButton", partRefit, "CloseBatchButton");

		if (refit != null) {
			refit.partRefitObj = partRefit;
			refit.partHouseObj = partHouse;
			HouseButton(refit.gameObject, "PartRefitButton", refit.gameObject, "OnClickPartRefitButton");
			HouseButton(partRefit, "PartHouseButton", refit.gameObject, "OnClickPartHouseButton");
		}
	}

	/// <summary>
	/// The trading hall with its chests: the three chests with prices and daily draws left (first),
	/// the chosen chest's rewards and buy one or ten (second), the closed box (third), the cards (fourth).
	/// </summary>
	static GameObject BuildTradingHall(GameObject container) {
		GameObject tradingHall = Child(container, "TradingHall", false);
		GameObject wharfObj = Child(tradingHall, "Wharf");
		WharfManager wharf = wharfObj.AddComponent<WharfManager>();

		GameObject first = Child(wharfObj, "WharfFirstObject");
		wharf.wharfFirstObj = first;
		HouseButton(first, "NormalContainerButton", wharfObj, "OnClickNormalContainer");
		HouseButton(first, "HighContainerButton", wharfObj, "OnClickHighContainer");
		HouseButton(first, "TimeContainerButton", wharfObj, "OnClickTimeContainer");
		// one of each per chest, in the order of the chest table
		wharf.buyOneContainerPriceLabel = HouseWidgets<UILabel>(first, "BuyOnePrice", 3);
		wharf.buyTenContainerPriceLabel = HouseWidgets<UILabel>(first, "BuyTenPrice", 3);
		wharf.buyOneTokenId = HouseWidgets<UISprite>(first, "BuyOneToken", 3);
		wharf.buyTenTokenId = HouseWidgets<UISprite>(first, "BuyTenToken", 3);
		wharf.tokenSprite = HouseWidgets<UISprite>(first, "Token", 3);
		wharf.useLimiteLabel = HouseWidgets<UILabel>(first, "UseLimite", 3);

		GameObject second = Child(wharfObj, "WharfSecondObject", false);
		wharf.wharfSecondObj = second;
		WharfRewardCard rewardCard = second.AddComponent<WharfRewardCard>();
		GameObject rewardPanel = Child(second, "RewardPanel");
		rewardPanel.AddComponent<UIPanel>();
		rewardCard.wharfGrid = HouseWidget<UIGrid>(rewardPanel, "RewardGrid");
		rewardCard.tokenSprite = HouseWidgets<UISprite>(second, "Token", 2);
		rewardCard.priceLabel = HouseWidgets<UILabel>(second, "Price", 2);
		HouseButton(second, "BuyOneButton", wharfObj, "OnClickBuyOneContainer");
		HouseButton(second, "BuyTenButton", wharfObj, "OnClickBuyTenContainer");
		HouseButton(second, "SecondCloseButton", wharfObj, "OnClickCloseSecondButton");

		GameObject third = Child(wharfObj, "WharfThirdObject", false);
		wharf.wharfThirdObj = third;
		wharf.boxParent = Child(third, "BoxParent");
		wharf.openBoxButton = HouseButton(third, "OpenBoxButton", wharfObj, "OpenContainer");
		wharf.openBoxButton.gameObject.AddComponent<BoxCollider>();

		GameObject fourth = Child(wharfObj, "WharfFourthObject", false);
		wharf.wharfFourthObj = fourth;
		WharfLockCard lockCard = fourth.AddComponent<WharfLockCard>();
		lockCard.luckCardGrid = HouseWidget<UIGrid>(fourth, "LuckCardGrid");
		lockCard.forthObj = Child(fourth, "SingleCard");
		lockCard.buttonObj = Child(fourth, "CardButtons");
		lockCard.priceLabel = HouseWidget<UILabel>(lockCard.buttonObj, "AgainPrice");
		lockCard.tokenSprite = HouseWidget<UISprite>(lockCard.buttonObj, "AgainToken");
		HouseButton(lockCard.buttonObj, "BuyAgainButton", fourth, "OnClickBuyAgain");
		HouseButton(lockCard.buttonObj, "ContinueButton", wharfObj, "OnClickContinue");
		return tradingHall;
	}

	/// <summary>
	/// The slot layouts (prefabs the engine would load) that the lists copy: the stars they index,
	/// the select button and the tap on the slot; a card's back has the two materials it swaps.
	/// </summary>
	static void HouseSlotLayouts() {
		GameObject partSlot = (GameObject)Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/PartSlot");
		MainScreenPartHouseSlot part = partSlot.GetComponent<MainScreenPartHouseSlot>();
		if (part.starSprites == null) {
			part.starSprites = HouseBlanks<UISprite>(partSlot, "Star", 5);
		}
		HouseLayoutButton(partSlot, "SelectButton", "OnClickSelect");
		GameObject componentSlot = (GameObject)Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentSlot");
		MainScreenComponentHouseSlot component = componentSlot.GetComponent<MainScreenComponentHouseSlot>();
		if (component.starSprites == null) {
			component.starSprites = HouseBlanks<UISprite>(componentSlot, "Star", 5);
		}
		if (componentSlot.GetComponent<UIButtonMessage>().functionName == null) {
			componentSlot.GetComponent<UIButtonMessage>().functionName = "OnClickComponent";
		}
		HouseLayoutButton(componentSlot, "SelectButton", "OnClickSelect");
		GameObject batchSlot = (GameObject)Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/BatchComponentSlot");
		MainScreenBatchSlot batch = batchSlot.GetComponent<MainScreenBatchSlot>();
		if (batch.starSprites == null) {
			batch.starSprites = HouseBlanks<UISprite>(batchSlot, "Star", 5);
		}
		GameObject card = (GameObject)Resources.Load("Wharf/WharfLockCard");
		MeshRenderer cardBack = card.GetComponent<WharfLockCardSlot>().bgCardSprite.GetComponent<MeshRenderer>();
		if (cardBack.materials.Length < 2) {
			cardBack.materials = new Material[2];
		}
	}

	static T HouseWidget<T>(GameObject parent, string name) where T : Component {
		return Child(parent, name).AddComponent<T>();
	}

	static T[] HouseWidgets<T>(GameObject parent, string name, int count) where T : Component {
		T[] widgets = new T[count];
		for (int i = 0; i < count; i++) {
			widgets[i] = HouseWidget<T>(parent, name + i);
		}
		return widgets;
	}

	/// <summary>A button whose tap calls function on target.</summary>
	static UIButton HouseButton(GameObject parent, string name, GameObject target, string function) {
		GameObject go = Child(parent, name);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = function;
		return go.AddComponent<UIButton>();
	}

	/// <summary>A toggle whose tap calls function on target.</summary>
	static UIToggle HouseToggle(GameObject parent, string name, GameObject target, string function) {
		return HouseButton(parent, name, target, function).gameObject.AddComponent<UIToggle>();
	}

	/// <summary>Blank objects under a layout, for an array its script indexes.</summary>
	static T[] HouseBlanks<T>(GameObject layout, string name, int count) where T : Component {
		T[] blanks = new T[count];
		for (int i = 0; i < count; i++) {
			blanks[i] = layout.transform.FindChild(name + i).GetComponent<T>();
		}
		return blanks;
	}

	/// <summary>A button on a layout whose tap calls function on the layout's own script.</summary>
	static void HouseLayoutButton(GameObject layout, string name, string function) {
		foreach (Transform child in layout.transform) {
			if (child.name == name) {
				return;
			}
		}
		UIButtonMessage message = layout.transform.FindChild(name).gameObject.AddComponent<UIButtonMessage>();
		message.target = layout;
		message.functionName = function;
	}
}
