using System;
using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// Shop, VIP, level gift as dialogs under the container, all inactive at first;
	/// the top bar's shop and VIP buttons; and the layout of the shop's dialog prefabs,
	/// whose buttons and indexed arrays the scripts use.
	/// </summary>
	static partial void BuildShopScreens(GameObject container) {
		MainScreenTopDataManager top = container.transform.Find("TopData").GetComponent<MainScreenTopDataManager>();
		// the VIP page opens over the shop; made after it, it updates after it, so Back closes the VIP page first
		top.shopObj = BuildShopDialog(container);
		GameObject vip = BuildVipDialog(container);
		top.shopObj.GetComponent<MainScreenShopManager>().VIPObj = vip;
		// VIPButton opens MainScreenObjs[9] (SevenDayButton [10], the rest 0-8 belong to the other screens)
		GameObject[] objs = top.MainScreenObjs;
		if (objs == null || objs.Length < 11) {
			Array.Resize(ref objs, 11);
			top.MainScreenObjs = objs;
		}
		objs[9] = vip;
		MessageButton(container, "ShopButton", top.gameObject, "ShopButton");
		MessageButton(container, "VipButton", top.gameObject, "VIPButton");
		// the top bar's "+" beside the coins and the diamonds: the shop on that tab
		MessageButton(top.gameObject, "CoinShopButton", top.gameObject, "CoinShopButton");
		MessageButton(top.gameObject, "DaimonShopButton", top.gameObject, "DaimonShopButton");
		BuildLevelGiftDialog(container);
		BuildShopPrefabs();
	}

	/// <summary>The shop: coin, diamond and gift-pack grids filled from ShopDataTable, tabs, pay-way toggles.</summary>
	static GameObject BuildShopDialog(GameObject container) {
		GameObject shop = Child(container, "Shop", false);
		MainScreenShopManager manager = shop.AddComponent<MainScreenShopManager>();
		manager.coinGrid = Child(shop, "CoinGrid").AddComponent<UIGrid>();
		manager.daimonGrid = Child(shop, "DiamonGrid", false).AddComponent<UIGrid>();
		manager.activeGrid = Child(shop, "ActiveGrid", false).AddComponent<UIGrid>();
		manager.coinToggle = Tab(shop, "CoinTab", 1, "OnClickCoinButton");
		manager.coinToggle.value = true;
		manager.daimonToggle = Tab(shop, "DiamonTab", 1, "OnClickDaimonButton");
		Tab(shop, "ActiveTab", 1, "OnClickActicveButton");
		manager.VIPToggle = Tab(shop, "VipTab", 1, "OnClickVipButton");
		manager.shortMessageToggle = Tab(shop, "ShortMessageTab", 2, "OnClickShortMessage");
		manager.weChatToggle = Tab(shop, "WeChatTab", 2, "OnClickWeChatButton");
		MessageButton(shop, "CloseButton", shop, "OnClickCloseButton");
		return shop;
	}

	/// <summary>VIP: level from the recharge total, the three level pages, the gift claim and its dialog.</summary>
	static GameObject BuildVipDialog(GameObject container) {
		GameObject vip = Child(container, "Vip", false);
		VipManager manager = vip.AddComponent<VipManager>();
		manager.vipLevelSprites = new UISprite[] {
			Child(vip, "VipLevelTens").AddComponent<UISprite>(),
			Child(vip, "VipLevelOnes").AddComponent<UISprite>(),
		};
		manager.currentVipAddLabels = new UILabel[4];
		for (int i = 0; i < manager.currentVipAddLabels.Length; i++) {
			manager.currentVipAddLabels[i] = Child(vip, "VipAdd" + i).AddComponent<UILabel>();
			Child(manager.currentVipAddLabels[i].gameObject, "Value").AddComponent<UILabel>();
		}
		GameObject scrollView = Child(vip, "PackScrollView");
		scrollView.AddComponent<UIScrollView>();
		manager.currentVipPackGrid = Child(scrollView, "PackGrid").AddComponent<UIGrid>();
		GameObject gift = Child(vip, "VipGift", false);
		gift.AddComponent<VipGiftManager>().vipGiftGrid = Child(gift, "GiftGrid").AddComponent<UIGrid>();
		MessageButton(gift, "CloseButton", gift, "OnClickCloseButton");
		manager.vipGiftObj = gift;
		MessageButton(vip, "CurrentLevelTab", vip, "OnClickFirstToggleButton");
		MessageButton(vip, "NextLevelTab", vip, "OnClickSecondToggleButton");
		MessageButton(vip, "SecondLevelTab", vip, "OnClickThirdToggleButton");
		MessageButton(vip, "GetGiftButton", vip, "OnClickGetedVipGift");
		MessageButton(vip, "CloseButton", vip, "OnClickCloseButton");
		return vip;
	}

	/// <summary>
	/// The level-gift dialog that the warehouse's gift boxes open, and the warehouse's level-gift tab
	/// (the warehouse itself is built with the house screens).
	/// </summary>
	static void BuildLevelGiftDialog(GameObject container) {
		GameObject gift = Child(container, "LevelGift", false);
		LevelGiftManager manager = gift.AddComponent<LevelGiftManager>();
		manager.giftParent = Child(gift, "GiftParent");
		MessageButton(gift, "GetRewardButton", gift, "OnGetRewardButton");
		WareHouseManager[] houses = container.GetComponentsInChildren<WareHouseManager>(true);
		if (houses.Length == 0) {
			return;
		}
		WareHouseManager house = houses[0];
		if (house.levelGiftObj == null) {
			house.levelGiftObj = gift;
		}
		if (DirectChild(house.gameObject, "LevelGiftTab") == null) {
			MessageButton(house.gameObject, "LevelGiftTab", house.gameObject, "OnClickLevelGiftButton");
		}
	}

	/// <summary>
	/// The prefabs that the shop flows instantiate: their buttons (a child calling the root's handler)
	/// and the arrays the scripts index. Loaded prefabs stay cached, so each is laid out once.
	/// </summary>
	static void BuildShopPrefabs() {
		GameObject prefab = Resources.Load("Shop/ShopDiamonPackage") as GameObject;
		ShopBuyDiamonFrame diamonFrame = prefab.GetComponent<ShopBuyDiamonFrame>();
		if (diamonFrame.typeTexture == null) {
			diamonFrame.typeTexture = new UITexture[] {
				Child(prefab, "DiamonTexture").AddComponent<UITexture>(),
				Child(prefab, "NoDiamonTexture").AddComponent<UITexture>(),
			};
		}
		ShopPrefabButtons(prefab, "BuyButton", "OnClickBuyButton", "OtherButton", "OnClickOtherButton", "CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("Shop/RateGiftDiamonPackage") as GameObject;
		prefab.GetComponent<ShopRatePackage>();
		ShopPrefabButtons(prefab, "BuyButton", "OnClickBuyButton", "OtherButton", "OnClickOtherButton", "CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("Shop/BigPackage") as GameObject;
		BigPackageManager bigPackage = prefab.GetComponent<BigPackageManager>();
		if (bigPackage.packageTwoFrameObj == null) {
			bigPackage.packageTwoFrameObj = new GameObject[3];
			bigPackage.twoFrameOtherPayWay = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				bigPackage.packageTwoFrameObj[i] = Child(prefab, "TwoFrame" + i, false);
				bigPackage.twoFrameOtherPayWay[i] = Child(bigPackage.packageTwoFrameObj[i], "OtherPayWay");
			}
			bigPackage.keFuObj = HelpServicePanel(prefab);
		}
		ShopPrefabButtons(prefab, "BuyButton", "OnClickTwoFrameBuyButton", "EnsureButton", "OnClickBuyButton", "OtherButton", "OnClickOtherButton",
			"KeFuButton", "OnClickKeFuButton", "CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("Shop/DimePackage") as GameObject;
		DimePackageManager dimePackage = prefab.GetComponent<DimePackageManager>();
		if (dimePackage.otherPayWay == null) {
			dimePackage.otherPayWay = new GameObject[] { Child(prefab, "OtherPayWay0"), Child(prefab, "OtherPayWay1") };
			dimePackage.keFuObj = HelpServicePanel(prefab);
		}
		ShopPrefabButtons(prefab, "BuyButton", "OnClickTwoFrameBuyButton", "EnsureButton", "OnClickBuyButton", "OtherButton", "OnClickOtherBuyWay",
			"KeFuButton", "OnClickKeFuButton", "CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("Shop/RechargeBackGift") as GameObject;
		prefab.GetComponent<RechargeBackGift>();
		ShopPrefabButtons(prefab, "BuyTwoButton", "OnClickBuyTwoButton", "BuyThreeButton", "OnClickBuyThreeButton", "BuyFourButton", "OnClickBuyFourButton",
			"CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("Shop/PowerPackage") as GameObject;
		prefab.GetComponent<PowerPackage>();
		ShopPrefabButtons(prefab, "BuyButton", "OnClickBuyButton", "OtherButton", "OnClickOtherButton", "ChallengeButton", "OnClickChallenge",
			"CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("GeneralObj/GeneralButton") as GameObject;
		prefab.GetComponent<GeneralManager>();
		ShopPrefabButtons(prefab, "EnsureButton", "OnClickEnsureButton", "CloseButton", "OnCloseButton");

		prefab = Resources.Load("GeneralObj/NoCoinGeneralButton") as GameObject;
		prefab.GetComponent<GeneralNoCoin>();
		ShopPrefabButtons(prefab, "EnsureButton", "OnClickEnsureButton", "CloseButton", "OnClickCloseButton");

		prefab = Resources.Load("LevelGift/LevelGiftReward") as GameObject;
		LevelGiftSlot reward = prefab.GetComponent<LevelGiftSlot>();
		if (reward.rewardSprite == null) {
			reward.rewardSprite = new UISprite[4];
			string[] names = { "CoinSprite", "DiamonSprite", "PartSprite", "NextLevelSprite" };
			for (int i = 0; i < names.Length; i++) {
				reward.rewardSprite[i] = Child(prefab, names[i], false).AddComponent<UISprite>();
			}
		}
	}

	/// <summary>A pack's customer-service panel, hidden at first; its wording is the layout's.</summary>
	static GameObject HelpServicePanel(GameObject pack) {
		GameObject keFu = Child(pack, "KeFu", false);
		HelpService help = keFu.AddComponent<HelpService>();
		help.qqLabel = Widget<UILabel>(keFu, "QQLabel");
		help.messageLabel = Widget<UILabel>(keFu, "MessageLabel");
		MessageButton(keFu, "CloseButton", keFu, "OnClickCloseButton");
		return keFu;
	}

	/// <summary>Pairs of (button name, root handler) on a prefab, each added once.</summary>
	static void ShopPrefabButtons(GameObject prefab, params string[] namesAndHandlers) {
		for (int i = 0; i + 1 < namesAndHandlers.Length; i += 2) {
			if (DirectChild(prefab, namesAndHandlers[i]) == null) {
				MessageButton(prefab, namesAndHandlers[i], prefab, namesAndHandlers[i + 1]);
			}
		}
	}
}
