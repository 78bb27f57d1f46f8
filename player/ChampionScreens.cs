using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The server screens of the main screen: daily sign-in, the world championship with its ranking
	/// and points shop and the team championship. The exchange-code panel is the profile's.
	/// </summary>
	static partial void BuildChampionScreens(GameObject container) {
		BuildChampSignIn(container);
		BuildChampWorld(container);
		BuildChampTeam(container);
	}

	/// <summary>The sign-in button (SignMainCtrl) and the month panel (SignBtnMgr) with one SigninBtn a day.</summary>
	static void BuildChampSignIn(GameObject container) {
		Child(container, "SignButton").AddComponent<SignMainCtrl>();
		GameObject panel = Child(container, "SignIn");
		SignBtnMgr manager = panel.AddComponent<SignBtnMgr>();
		// SignBtnMgr.Awake hides singinObj and OnClickCloseButton hides the manager's own object: one panel.
		manager.singinObj = panel;
		manager.pScrollBar = Child(panel, "ScrollBar").AddComponent<UIScrollBar>();
		MessageButton(panel, "SignCloseButton", panel, "OnClickCloseButton");
		for (int day = 1; day <= 31; day++) {
			GameObject dayObj = Child(panel, "SignDay" + day);
			SigninBtn button = dayObj.AddComponent<SigninBtn>();
			button.signObjsState = new GameObject[] { Child(dayObj, "Signed"), Child(dayObj, "Signing"), Child(dayObj, "ToSign") };
			Child(dayObj, "label_name").AddComponent<UILabel>();
			Child(dayObj, "label_cnt").AddComponent<UILabel>();
		}
	}

	/// <summary>
	/// The world championship in GameModeSelectManager.worldChampionObj: the hall with its three tiers, the
	/// ranking, the points shop and the rules, and the rank and shop slot prefabs the screens instantiate.
	/// </summary>
	static void BuildChampWorld(GameObject container) {
		// The mode screen (BuildModeScreens) makes the panel; its insides are built here.
		GameObject world = container.GetComponentsInChildren<GameModeSelectManager>(true)[0].worldChampionObj;
		WorldChampionManager manager = world.AddComponent<WorldChampionManager>();

		GameObject hallObj = Child(world, "ChampionHall");
		manager.championHall = hallObj;
		WorldChampionHall hall = hallObj.AddComponent<WorldChampionHall>();
		string[] tiers = { "Low", "Mid", "High" };
		string[] handlers = { "OnClickLowButton", "OnClickLMidButton", "OnClickHeighButton" };
		hall.onLinePlayerNum = new UILabel[3];
		hall.canUseNum = new UILabel[3];
		hall.activityNoOpen = new UISprite[3];
		hall.joinSprite = new UISprite[3];
		for (int i = 0; i < 3; i++) {
			GameObject tier = Child(hallObj, tiers[i]);
			hall.onLinePlayerNum[i] = Child(Child(tier, "Online"), "OnlineNum").AddComponent<UILabel>();
			hall.canUseNum[i] = Child(tier, "CanUseNum").AddComponent<UILabel>();
			hall.activityNoOpen[i] = Child(tier, "NoOpen").AddComponent<UISprite>();
			hall.joinSprite[i] = MessageButton(tier, tiers[i] + "Button", hallObj, handlers[i]).AddComponent<UISprite>();
		}
		MessageButton(world, "RankButton", world, "OnClickRankButton");
		MessageButton(world, "IntegralShopButton", world, "OnClickIntegralShopButton");
		MessageButton(world, "RuleButton", world, "OnClickRuleButton");

		manager.rankObj = Child(world, "Rank", false);
		WorldChampionRank rank = manager.rankObj.AddComponent<WorldChampionRank>();
		rank.rankGrid = Child(manager.rankObj, "RankGrid").AddComponent<UIGrid>();
		MessageButton(manager.rankObj, "CloseButton", manager.rankObj, "OnClickCloseButton");
		GameObject rankSlot = Resources.Load("GameModeSelect/RankSlot") as GameObject;
		// The slot's reward button (the loaded layout's blank child) sends OnClickGetReward to its slot.
		GameObject rewardButton = rankSlot.GetComponent<WorldChampionRankSlot>().myRewardButton.gameObject;
		rewardButton.name = "RewardButton";
		UIButtonMessage reward = rewardButton.GetComponent<UIButtonMessage>();
		reward.target = rankSlot;
		reward.functionName = "OnClickGetReward";

		manager.integralShopObj = Child(world, "IntegralShop", false);
		IntegralShop shop = manager.integralShopObj.AddComponent<IntegralShop>();
		shop.integralGrid = Child(manager.integralShopObj, "IntegralGrid").AddComponent<UIGrid>();
		shop.haveIntegral = Child(manager.integralShopObj, "HaveIntegral").AddComponent<UILabel>();
		MessageButton(manager.integralShopObj, "CloseButton", manager.integralShopObj, "OnClickCloseButton");
		IntegralShopSlot shopSlot = (Resources.Load("Shop/IntegralShopSlot") as GameObject).GetComponent<IntegralShopSlot>();
		if (shopSlot.interalGoodsSprite == null) {
			shopSlot.interalGoodsSprite = new UISprite[] {
				Child(shopSlot.gameObject, "TokenSprite").AddComponent<UISprite>(),
				Child(shopSlot.gameObject, "GoodsSprite").AddComponent<UISprite>()
			};
		}

		manager.ruleObj = Child(world, "Rule", false);
		manager.ruleObj.AddComponent<WorldChampionRule>();
	}

	/// <summary>
	/// The team championship beside the mode menu (it and its slots set GameModeSelectManager's depth): the
	/// list (CarTeamChampionshipManager fills its grid from the CarTeamObject prefab) and the rank screen that
	/// a running or finished event opens. The mode menu's button sends OnClickCompetitiveSlot to both scripts
	/// of the championship's object, which stays active: Competitive hides the mode menu and shows the list.
	/// </summary>
	static void BuildChampTeam(GameObject container) {
		GameModeSelectManager mode = container.GetComponentsInChildren<GameModeSelectManager>(true)[0];
		GameObject team = Child(mode.modeSelectObj.transform.parent.gameObject, "CarTeamChampionship");
		CarTeamChampionshipManager manager = team.AddComponent<CarTeamChampionshipManager>();
		manager.carTeamChampionObj = Child(team, "CarTeamList", false);
		Competitive competitive = team.AddComponent<Competitive>();
		competitive.CompetitiveObj = mode.modeSelectObj;
		competitive.ComprtitiveObjSlot = manager.carTeamChampionObj;
		Button(mode.modeSelectObj, "CarTeamChampionButton", team, "OnClickCompetitiveSlot");
		manager.carTeamGrid = Child(manager.carTeamChampionObj, "CarTeamGrid").AddComponent<UIGrid>();

		manager.carTeamChampionRankObj = Child(team, "CarTeamRank", false);
		CarTeamChampionRank rank = manager.carTeamChampionRankObj.AddComponent<CarTeamChampionRank>();
		rank.dialog = new string[] { string.Empty };
		mode.levelEnsureObj.GetComponent<LevelEnsure>().gameModeObj[2] = rank.gameObject;
		rank.timeObj = Child(rank.gameObject, "TimeObj");
		rank.timeSprites = Widgets<UISprite>(rank.timeObj, "Time", 6);
		rank.endSprite = Widget<UISprite>(rank.gameObject, "EndSprite", false);
		rank.currentDanSprite = Widgets<UISprite>(rank.gameObject, "Dan", 3);
		rank.joinChampionButton = Button(rank.gameObject, "JoinButton", rank.gameObject, "JoinChampion");
		MessageButton(rank.gameObject, "CloseButton", rank.gameObject, "OnClickCloseButton");
		MessageButton(rank.gameObject, "IntegralButton", rank.gameObject, "OnClickIntegralButton");

		GameObject slotPrefab = Resources.Load("GameModeSelect/CarTeamObject") as GameObject;
		CarTeamChampionshipSlot slot = slotPrefab.GetComponent<CarTeamChampionshipSlot>();
		if (slot.timeSprites == null) {
			slot.timeSprites = Widgets<UISprite>(slotPrefab, "Time", 6);
			slot.canUseCarName = Widgets<UISprite>(slotPrefab, "CarName", 2);
		}
	}
}
