using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The car models, the car carousel with its buy and refit buttons, the refit screen (car star
	/// upgrade, equipment slots, component upgrade and replace) and where to get a part; the fields
	/// of the main-screen managers that these screens go through.
	/// </summary>
	static partial void BuildCarScreens(GameObject container) {
		// The car models, one per car of the game, named as the database names them; MainScreenSelectCar
		// copies them into the carousel (and untags the copies) and the race takes them along as
		// GameInAllCars. A model's layout (lights, wheels, body) is a blank one the engine would load.
		GameObject allCars = Root("AllCars");
		foreach (string carName in LevelEnsure.carNameString) {
			GameObject model = (GameObject)Object.Instantiate(Resources.Load("AllCars/" + carName));
			model.name = carName;
			model.tag = "Player";
			model.transform.parent = allCars.transform;
		}
		GameObject carBarn = Root("CarBarn");
		carBarn.AddComponent<TweenRotation>();
		carBarn.AddComponent<UIPlayTween>();
		GameObject cameraRoot = Root("CarCameraRoot");
		cameraRoot.AddComponent<TweenRotation>();
		GameObject carCamera = Child(cameraRoot, "CarCamera");
		carCamera.AddComponent<Camera>();
		carCamera.AddComponent<TweenRotation>();
		carCamera.AddComponent<UIPlayTween>();
		carCamera.AddComponent<CarRotateCamera>().enabled = false;

		MainScreenSelectCar select = BuildCarousel(container);
		GameObject topButtons = container.transform.FindChild("TopButtons").gameObject;
		MainScreenRefitManager refit = BuildRefit(container, topButtons);

		MainScreenObjManager objManager = container.GetComponent<MainScreenObjManager>();
		objManager.selectCarObj = select.carNameLabel.transform.parent.gameObject;
		objManager.carsObj = select.gameObject;
		objManager.carBarn = carBarn;

		MainScreenTopButtonManager top = topButtons.GetComponent<MainScreenTopButtonManager>();
		top.DownButtons = container.transform.FindChild("DownButtons").gameObject;
		top.rifitGameObj = refit.gameObject;
		top.carCamera = carCamera;
		top.MainScreenCarPortButton = Button(topButtons, "BackButton", topButtons, "OnClickBackButton");
		top.MainScreenCarPortButton.gameObject.AddComponent<UIPlayTween>();
		top.carPortSprite = Widget<UISprite>(top.MainScreenCarPortButton.gameObject, "CarPortSprite");
		top.backSprite = Widget<UISprite>(top.MainScreenCarPortButton.gameObject, "BackSprite", false);
		// the column of buttons at the left, placed one under the other by ShowLeftButtonList
		top.activeButtonObj = Button(topButtons, "ActiveButton", topButtons, "OnClickActiveButton").gameObject;
		top.sevenDayButton = Widget<UIButton>(topButtons, "SevenDayButton", false);
		top.chatButton = Button(topButtons, "ChatButton", topButtons, "ChatPeopleButton");
		top.leftObjList = new GameObject[] { top.activeButtonObj, top.sevenDayButton.gameObject, top.chatButton.gameObject };

		// the confirm dialog's buttons (buy a car, buy parts, go to a level)
		DialogButton("GeneralObj/GeneralButton", "EnsureButton", "OnClickEnsureButton");
		DialogButton("GeneralObj/GeneralButton", "CloseButton", "OnCloseButton");
		DialogButton("Shop/BuyCarPackage", "BuyButton", "OnClickBuyButton");
		DialogButton("Shop/BuyCarPackage", "CloseButton", "OnClickCloseButton");
		BuyCarPackage carPackage = ((GameObject)Resources.Load("Shop/BuyCarPackage")).GetComponent<BuyCarPackage>();
		if (carPackage.carPackageObj == null) {
			carPackage.carPackageObj = Blanks<GameObject>(carPackage.gameObject, "CarPackage", 3);
			// the price tiers start hidden: SetBuyCarData shows the car's own
			foreach (GameObject tier in carPackage.carPackageObj) {
				tier.SetActive(false);
			}
			carPackage.otherPayWay = Blanks<GameObject>(carPackage.gameObject, "OtherPayWay", 3);
		}
	}

	/// <summary>The carousel: the copies of the car models, the car's name, class and stars, price, buy and refit.</summary>
	static MainScreenSelectCar BuildCarousel(GameObject container) {
		GameObject panel = Child(container, "SelectCar");
		GameObject cars = Root("Cars");
		MainScreenSelectCar select = cars.AddComponent<MainScreenSelectCar>();
		select.carNameLabel = Widget<UILabel>(panel, "CarNameLabel");
		select._carType = Widget<UISprite>(panel, "CarType");
		select.carTypeAddSprite = Widgets<UISprite>(panel, "CarTypeAdd", 2);
		select.carStarNumSprites = Widgets<UISprite>(panel, "CarStar", 5);
		select.leftButton = Button(panel, "LeftButton", cars, "OnClickLeftButton");
		select.leftButton.gameObject.AddComponent<UIPlayTween>();
		select.rightButton = Button(panel, "RightButton", cars, "OnClickRightButton");
		select.rightButton.gameObject.AddComponent<UIPlayTween>();
		select.carNumPointsParent = Child(panel, "CarNumPoints");
		select.carNumPointsParent.AddComponent<UIGrid>();
		select.yellowPointSprite = Widget<UISprite>(panel, "YellowPoint");
		select.lockCarSprite = Widget<UISprite>(panel, "LockCarSprite");
		select.buyCarButton = Button(panel, "BuyCarButton", cars, "OnClickBuyButton");
		// the price is shown on the buy button
		select.carBuyPrice = Widgets<UILabel>(select.buyCarButton.gameObject, "CarBuyPrice", 2);
		select.carPriceTokenSprite = Widgets<UISprite>(select.buyCarButton.gameObject, "CarPriceToken", 2);
		select.refitButton = Button(panel, "RefitButton", container.transform.FindChild("TopButtons").gameObject, "OnClickRifitButton");
		select.startButton = Button(panel, "StartGameButton", cars, "OnClickStartButton").gameObject;
		select.startButton.AddComponent<UIPlayTween>();
		return select;
	}

	/// <summary>
	/// The refit screen: the car's star upgrade and its equipment slots (first), one component's
	/// upgrade, unequip and needed parts (second), the components that fit a slot, where to get a part.
	/// </summary>
	static MainScreenRefitManager BuildRefit(GameObject container, GameObject topButtons) {
		GameObject refitObj = Child(container, "Refit", false);
		MainScreenRefitManager refit = refitObj.AddComponent<MainScreenRefitManager>();
		refit.leftButton = Button(refitObj, "RefitLeftButton", refitObj, "OnClickLeftButton");
		refit.rightButton = Button(refitObj, "RefitRightButton", refitObj, "OnClickRightButton");

		GameObject firstObj = Child(refitObj, "RefitFirst");
		refit.refitFirstObj = firstObj;
		MainScreenRefitFirstObj first = firstObj.AddComponent<MainScreenRefitFirstObj>();
		first.starSprite = Widgets<UISprite>(firstObj, "Star", 5);
		first.carTypeAddSprite = Widgets<UISprite>(firstObj, "CarTypeAdd", 2);
		first.carNameLabel = Widget<UILabel>(firstObj, "CarNameLabel");
		first.totalScore = Widget<UILabel>(firstObj, "TotalScore");
		// the next star's name, total score and stars, hidden at the top star
		first.nextCarMessageObj = Child(firstObj, "NextCarMessageObj");
		first.nextCarNameLabel = Widget<UILabel>(first.nextCarMessageObj, "NextCarNameLabel");
		first.nextTotalScore = Widget<UILabel>(first.nextCarMessageObj, "NextTotalScore");
		first.nextStarSprite = Widgets<UISprite>(first.nextCarMessageObj, "NextStar", 5);
		// the star-up cost (part count, name and sprite, price and its token), hidden at the top star
		first.blueTextureObj = Child(firstObj, "BlueTextureObj");
		first.blueTextureNum = Widget<UILabel>(first.blueTextureObj, "BlueTextureNum");
		first.blueName = Widget<UILabel>(first.blueTextureObj, "BlueName");
		first.blueTexture = Widget<UISprite>(first.blueTextureObj, "BlueTexture");
		first.carStrongPrice = Widget<UILabel>(first.blueTextureObj, "CarStrongPrice");
		first.priceToken = Widget<UISprite>(first.blueTextureObj, "PriceToken");
		Button(firstObj, "CarStrongButton", firstObj, "CarStrong");
		first.oneButtonStrongMax = Button(firstObj, "StrongMaxButton", firstObj, "StrongMax");
		first.getBlueTxture = Button(firstObj, "GetBlueTextureButton", firstObj, "CarStrong").gameObject.AddComponent<UISprite>();
		// one slot per component type (engine, gearbox, tyres, electrics)
		first.equipmentSlot = new GameObject[EquipMentControl.UNEQUIPMENTLOCK_LEVEL.Length];
		for (int i = 0; i < first.equipmentSlot.Length; i++) {
			GameObject slotObj = Button(firstObj, "EquipmentSlot" + i, null, "OnClickEquip").gameObject;
			slotObj.AddComponent<UIPlayTween>();
			// child 0 shows the empty slot, child 1 the equipped component
			Child(slotObj, "Empty");
			GameObject equipped = Child(slotObj, "Equipped");
			MainScreenEquipMentSlot slot = slotObj.AddComponent<MainScreenEquipMentSlot>();
			slot.textureSprite = Widget<UISprite>(equipped, "Texture");
			slot.starSprite = Widgets<UISprite>(equipped, "Star", 5);
			slot.componentStarColorSprite = Widgets<UISprite>(equipped, "StarColor", 13);
			slot.strongLevelLabel = Widget<UILabel>(equipped, "StrongLevel");
			first.equipmentSlot[i] = slotObj;
		}

		GameObject secondObj = Child(refitObj, "RefitSecond", false);
		refit.refitSecondObj = secondObj;
		Child(secondObj, "Panel");
		MainscreenRefitSecondObj second = secondObj.AddComponent<MainscreenRefitSecondObj>();
		second.starSprites = Widgets<UISprite>(secondObj, "Star", 5);
		second.rotattionSprites = Widgets<UISprite>(secondObj, "Rotation", 2);
		foreach (UISprite sprite in second.rotattionSprites) {
			sprite.gameObject.AddComponent<TweenRotation>().enabled = false;
		}
		second.currentLevel = Widget<UILabel>(secondObj, "CurrentLevel");
		second.levelUpPrice = Widget<UILabel>(secondObj, "LevelUpPrice");
		// one button per part that a level-up needs; a tap opens where to get it
		second.partSpriteButton = new UIButton[2];
		for (int i = 0; i < second.partSpriteButton.Length; i++) {
			GameObject partObj = Child(secondObj, "NeedPart" + i);
			second.partSpriteButton[i] = partObj.AddComponent<UIButton>();
			ComponentUpNeedPart needPart = partObj.AddComponent<ComponentUpNeedPart>();
			needPart.starSprites = Widgets<UISprite>(partObj, "Star", 5);
			needPart.partNums = Widget<UILabel>(partObj, "PartNums");
		}
		Button(secondObj, "LevelUpButton", secondObj, "OnClickLevelUpButton");
		Button(secondObj, "StrikeButton", secondObj, "OnStrikeButton");
		Button(secondObj, "ReplaceButton", secondObj, "OnClickComponent");
		Button(secondObj, "SecondCloseButton", secondObj, "OnClickCloseButton");

		GameObject houseObj = Child(refitObj, "SingleComponentHouse", false);
		refit.singleComponentHouse = houseObj;
		houseObj.AddComponent<SingleComponentReplaceHouse>().singleComponentGrid = Widget<UIGrid>(houseObj, "Grid");
		Button(houseObj, "HouseCloseButton", houseObj, "OnClickCloseButton");
		GameObject slotPrefab = (GameObject)Resources.Load("MainScreenPrefabs/MainScreenCarPartPrefab/ComponentSlot");
		MainScreenComponentHouseSlot houseSlot = slotPrefab.GetComponent<MainScreenComponentHouseSlot>();
		if (houseSlot.starSprites == null) {
			houseSlot.starSprites = Blanks<UISprite>(slotPrefab, "Star", 5);
			// a tap equips the component into the open slot (or, outside the refit screen, offers to sell it)
			slotPrefab.AddComponent<UIButtonMessage>().functionName = "OnClickComponent";
		}

		GameObject getWayObj = Child(refitObj, "PartGetWay", false);
		refit.partGetWayObj = getWayObj;
		PartGetWay getWay = getWayObj.AddComponent<PartGetWay>();
		getWay.starSprites = Widgets<UISprite>(getWayObj, "Star", 5);
		getWay.partNameLabel = Widget<UILabel>(getWayObj, "PartNameLabel");
		getWay.gerWayGrid = Widget<UIGrid>(getWayObj, "GetWayGrid");
		getWay.getBlueTextureButton = Button(getWayObj, "BuyPartButton", getWayObj, "OnClickGetBlueTexture");
		Button(getWayObj, "GetWayCloseButton", getWayObj, "OnClickCloseButton");
		Button(getWayObj, "TradingHallButton", getWayObj, "OnClickTradingHall");
		// the daily component gift: the parts pack (BigPackage 14) while the server has activity 22 open
		Button(getWayObj, "ComponentGiftButton", getWayObj, "ComponentGiftButton");
		return refit;
	}
}
