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
		Button(top.gameObject, "WareHouseButton", top.gameObject, "OnClickWareHouse");
		top.tradingHall = BuildTradingHall(container);
		Button(container.transform.Find("DownButtons").gameObject, "TradingHallButton", top.gameObject, "OnClickTradingHall");
		BuildPartHouse(container);
		HouseSlotLayouts();
	}

	/// <summary>The warehouse dialog: part and component grids with background cells up to the capacity, the level gift boxes.</summary>
	static GameObject BuildWareHouse(GameObject container) {
		GameObject wareHouse = Child(container, "WareHouse", false);
		WareHouseManager manager = wareHouse.AddComponent<WareHouseManager>();
		manager.partGrid = Widget<UIGrid>(wareHouse, "PartGrid");
		manager.componentGrid = Widget<UIGrid>(wareHouse, "ComponentGrid");
		manager.levelGiftGrid = Widget<UIGrid>(wareHouse, "LevelGiftGrid");
		manager.totalNumLabel = Widget<UILabel>(wareHouse, "TotalNumLabel");
		manager.allTopToggles = Child(wareHouse, "TopToggles");
		manager.allToggle = HouseToggle(manager.allTopToggles, "AllToggle", wareHouse, "OnClickAllToggle");
		manager.engineToggle = HouseToggle(manager.allTopToggles, "EngineToggle", wareHouse, "OnClickEngineToggle");
		manager.changeSpeedToggle = HouseToggle(manager.allTopToggles, "ChangeSpeedToggle", wareHouse, "ChangeSpeedToggle");
		manager.tireToggle = HouseToggle(manager.allTopToggles, "TireToggle", wareHouse, "TireToggle");
		manager.nitroToggle = HouseToggle(manager.allTopToggles, "NitroToggle", wareHouse, "NitroToggle");
		manager.componentToggle = HouseToggle(wareHouse, "ComponentTab", wareHouse, "OnClickComponentButton");
		HouseToggle(wareHouse, "PartTab", wareHouse, "OnClickPartButton");
		HouseToggle(wareHouse, "LevelGiftTab", wareHouse, "OnClickLevelGiftButton");
		Button(wareHouse, "AddPackButton", wareHouse, "OnClickAddPackButton");
		Button(wareHouse, "CloseButton", wareHouse, "OnClickCloseButton");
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
			slot.starSprite = Widgets<UISprite>(slotObj, "Star", 5);
			slot.componentStarColorSprite = Widgets<UISprite>(slotObj, "StarColor", 13);
			manager.equipmentObj[i] = slotObj;
		}
		// the score is drawn as four digits
		manager.equipmentScoreObj = Child(partRefit, "EquipmentScore");
		manager.equipmentScore = Widgets<UISprite>(manager.equipmentScoreObj, "Digit", 4);

		GameObject partHouse = Child(parent, "PartHouse", false);
		partHouse.AddComponent<ComponentHourseObj>();
		manager.partGrid = Widget<UIGrid>(partHouse, "HousePartGrid");
		manager.componentGrid = Widget<UIGrid>(partHouse, "HouseComponentGrid");
		manager.textureGrid = Widget<UIGrid>(partHouse, "HouseTextureGrid");
		manager.totalNumLabel = Widget<UILabel>(partHouse, "HouseTotalNumLabel");
		manager.allTopToggles = Child(partHouse, "HouseTopToggles");
		manager.allToggle = HouseToggle(manager.allTopToggles, "HouseAllToggle", partRefit, "OnClickAllToggle");
		manager.engineToggle = HouseToggle(manager.allTopToggles, "HouseEngineToggle", partRefit, "OnClickEngineToggle");
		manager.changeSpeedToggle = HouseToggle(manager.allTopToggles, "HouseChangeSpeedToggle", partRefit, "ChangeSpeedToggle");
		manager.tireToggle = HouseToggle(manager.allTopToggles, "HouseTireToggle", partRefit, "TireToggle");
		manager.nitroToggle = HouseToggle(manager.allTopToggles, "HouseNitroToggle", partRefit, "NitroToggle");
		manager.componentToggle = HouseToggle(partHouse, "HouseComponentTab", partRefit, "OnClickComponentButton");
		manager.partToggle = HouseToggle(partHouse, "HousePartTab", partRefit, "OnClickPartButton");
		Button(partHouse, "HouseAddPackButton", partRefit, "OnClickAddPackButton");
		Button(partHouse, "BatchSaleButton", partRefit, "OnClickBatchSale");
		manager.batchSaleObj = Child(partHouse, "BatchSale", false);
		manager.batchSaleGrid = Widget<UIGrid>(manager.batchSaleObj, "BatchSaleGrid");
		Button(manager.batchSaleObj, "BatchEnsureButton", partRefit, "EnsureBatchSaleResult");
		Button(manager.batchSaleObj, "BatchCloseButton", partRefit, "CloseBatchButton");

		if (refit != null) {
			refit.partRefitObj = partRefit;
			refit.partHouseObj = partHouse;
			Button(refit.gameObject, "PartRefitButton", refit.gameObject, "OnClickPartRefitButton");
			Button(partRefit, "PartHouseButton", refit.gameObject, "OnClickPartHouseButton");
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
		Button(first, "NormalContainerButton", wharfObj, "OnClickNormalContainer");
		Button(first, "HighContainerButton", wharfObj, "OnClickHighContainer");
		Button(first, "TimeContainerButton", wharfObj, "OnClickTimeContainer");
		// one of each per chest, in the order of the chest table
		wharf.buyOneContainerPriceLabel = Widgets<UILabel>(first, "BuyOnePrice", 3);
		wharf.buyTenContainerPriceLabel = Widgets<UILabel>(first, "BuyTenPrice", 3);
		wharf.buyOneTokenId = Widgets<UISprite>(first, "BuyOneToken", 3);
		wharf.buyTenTokenId = Widgets<UISprite>(first, "BuyTenToken", 3);
		wharf.tokenSprite = Widgets<UISprite>(first, "Token", 3);
		wharf.useLimiteLabel = Widgets<UILabel>(first, "UseLimite", 3);

		GameObject second = Child(wharfObj, "WharfSecondObject", false);
		wharf.wharfSecondObj = second;
		WharfRewardCard rewardCard = second.AddComponent<WharfRewardCard>();
		GameObject rewardPanel = Child(second, "RewardPanel");
		rewardPanel.AddComponent<UIPanel>();
		rewardCard.wharfGrid = Widget<UIGrid>(rewardPanel, "RewardGrid");
		rewardCard.tokenSprite = Widgets<UISprite>(second, "Token", 2);
		rewardCard.priceLabel = Widgets<UILabel>(second, "Price", 2);
		Button(second, "BuyOneButton", wharfObj, "OnClickBuyOneContainer");
		Button(second, "BuyTenButton", wharfObj, "OnClickBuyTenContainer");
		Button(second, "SecondCloseButton", wharfObj, "OnClickCloseSecondButton");

		GameObject third = Child(wharfObj, "WharfThirdObject", false);
		wharf.wharfThirdObj = third;
		wharf.boxParent = Child(third, "BoxParent");
		wharf.openBoxButton = Button(third, "OpenBoxButton", wharfObj, "OpenContainer");
		wharf.openBoxButton.gameObject.AddComponent<BoxCollider>();

		GameObject fourth = Child(wharfObj, "WharfFourthObject", false);
		wharf.wharfFourthObj = fourth;
		WharfLockCard lockCard = fourth.AddComponent<WharfLockCard>();
		lockCard.luckCardGrid = Widget<UIGrid>(fourth, "LuckCardGrid");
		lockCard.forthObj = Child(fourth, "SingleCard");
		lockCard.buttonObj = Child(fourth, "CardButtons");
		lockCard.priceLabel = Widget<UILabel>(lockCard.buttonObj, "AgainPrice");
		lockCard.tokenSprite = Widget<UISprite>(lockCard.buttonObj, "AgainToken");
		Button(lockCard.buttonObj, "BuyAgainButton", fourth, "OnClickBuyAgain");
		Button(lockCard.buttonObj, "ContinueButton", wharfObj, "OnClickContinue");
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
			part.starSprites = Blanks<UISprite>(partSlot, "Star", 5);
		}
		LayoutButton(partSlot, "SelectButton", "OnClickSelect");
		GameObject componentSlot = (GameObject)Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentSlot");
		MainScreenComponentHouseSlot component = componentSlot.GetComponent<MainScreenComponentHouseSlot>();
		if (component.starSprites == null) {
			component.starSprites = Blanks<UISprite>(componentSlot, "Star", 5);
		}
		if (componentSlot.GetComponent<UIButtonMessage>().functionName == null) {
			componentSlot.GetComponent<UIButtonMessage>().functionName = "OnClickComponent";
		}
		LayoutButton(componentSlot, "SelectButton", "OnClickSelect");
		GameObject batchSlot = (GameObject)Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/BatchComponentSlot");
		MainScreenBatchSlot batch = batchSlot.GetComponent<MainScreenBatchSlot>();
		if (batch.starSprites == null) {
			batch.starSprites = Blanks<UISprite>(batchSlot, "Star", 5);
		}
		GameObject card = (GameObject)Resources.Load("Wharf/WharfLockCard");
		MeshRenderer cardBack = card.GetComponent<WharfLockCardSlot>().bgCardSprite.GetComponent<MeshRenderer>();
		if (cardBack.materials.Length < 2) {
			cardBack.materials = new Material[2];
		}
	}

	/// <summary>A toggle that is also an NGUI UIButton, whose tap calls function on target.</summary>
	static UIToggle HouseToggle(GameObject parent, string name, GameObject target, string function) {
		return Button(parent, name, target, function).gameObject.AddComponent<UIToggle>();
	}
}
