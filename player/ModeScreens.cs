using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// The game-mode selection inside the main screen (MainScreenObjManager.gameLevelSelectObj): the
	/// mode menu, the career chapters and levels, the level confirm, the recommended cars and the
	/// daily invitations. The world championship panel is only made here; its insides are
	/// the championship screens' (BuildChampionScreens).
	/// </summary>
	static partial void BuildModeScreens(GameObject container) {
		GameModeSelectManager manager = BuildModeSelection(container, false);
		MainScreenObjManager objManager = container.GetComponent<MainScreenObjManager>();
		objManager.gameLevelSelectObj = manager.modeSelectObj.transform.parent.gameObject;
		// the invitation-unlocked notice (GeneralUtil.GeneralButtonClickNotice): its sure button sends this
		// button's message, which opens the invitations; the button stands with the car screen, where the notice shows
		ButtonMessage(Child(objManager.selectCarObj, "DayilyInvitationUnLockGuideButton"), manager.gameObject, "goToDayilyInvitationView");
		DialogButton("GeneralObj/GeneralButtonClick", "SureButton", "onSureButtonClick");
		DialogButton("GeneralObj/GeneralButtonClick", "CloseButton", "OnClickCloseButton");
	}

	/// <summary>
	/// The mode-selection objects under parent, shown at once when active (the GameModeSelect scene)
	/// or opened later by the main screen's start button. The manager stays active above them, so a
	/// message reaches it while they are hidden.
	/// </summary>
	static GameModeSelectManager BuildModeSelection(GameObject parent, bool active) {
		GameObject root = Child(parent, "GameModeSelect");
		GameModeSelectManager manager = root.AddComponent<GameModeSelectManager>();
		GameObject levelSelect = Child(root, "GameLevelSelect", active);
		// depth 1 to 4 of the mode menu (ModeNum - 1 indexes it)
		manager.gameModeObjs = new GameObject[4];
		manager.backButton = Button(levelSelect, "ModeBackButton", root, "OnClickBackButton");
		manager.backButton.gameObject.AddComponent<UIPlayTween>();

		GameObject modeSelect = Child(levelSelect, "ModeSelect", active);
		manager.modeSelectObj = modeSelect;
		Button(modeSelect, "CareerButton", root, "OnClickCareerButton");
		Button(modeSelect, "CoinChallengeButton", root, "OnClickCoinChallengeButton");
		Button(modeSelect, "WorldChampionButton", root, "OnClickWorldChampionButton");

		manager.careerObj = BuildCareer(levelSelect);
		manager.CoinChallengeObj = BuildDayInvite(levelSelect);
		manager.worldChampionObj = Child(levelSelect, "WorldChampion", false);
		manager.RewardObj = Child(levelSelect, "Reward", false);
		manager.selectCarObj = Child(levelSelect, "SelectCar", false);
		manager.levelEnsureObj = Child(levelSelect, "LevelEnsure", false);
		BuildLevelEnsure(manager);
		BuildSelectCar(manager);

		// the confirm dialog that unlocking a level opens (GeneralUtil.GeneralNoticeButton)
		DialogButton("GeneralObj/GeneralButton", "EnsureButton", "OnClickEnsureButton");
		DialogButton("GeneralObj/GeneralButton", "CloseButton", "OnCloseButton");
		// the one-button notice (GeneralUtil.GeneralNotice) of the screens of both scenes
		DialogButton("GeneralObj/GeneralNoticeFrame", "OkButton", "OnClickEnsureButton");
		// the try-drive offer that closing the luxury pack opens during a race
		DialogButton("TryDrive/TryDriveObj", "TryDriveButton", "OnClickTryDrive");
		DialogButton("TryDrive/TryDriveObj", "TryDriveCloseButton", "OnClickCloseButton");
		return manager;
	}

	/// <summary>
	/// The career: a spring panel over the grid of chapter pages, each with its six level slots
	/// followed by the five other page objects that CareerDataList leaves out of its slots.
	/// </summary>
	static GameObject BuildCareer(GameObject root) {
		GameObject career = Child(root, "Career", false);
		CareerDataManager data = career.AddComponent<CareerDataManager>();
		GameObject panel = Child(career, "CareerPanel");
		data.careerPanel = panel.AddComponent<UIPanel>();
		panel.AddComponent<SpringPanel>();
		GameObject grid = Child(panel, "CareerGrid");
		data.careerGrid = grid.AddComponent<UIGrid>();
		const int chapters = 3, levels = 6;
		data.signObj = new GameObject[chapters];
		for (int c = 1; c <= chapters; c++) {
			GameObject chapter = Child(grid, "Chapter" + c);
			CareerDataList list = chapter.AddComponent<CareerDataList>();
			list.ChapterNum = c;
			for (int l = 1; l <= levels; l++) {
				GameObject slot = Child(chapter, "Level" + l);
				slot.transform.localPosition = new Vector3(150 * l, 0, 0);
				slot.AddComponent<CareerDataSlot>();
				ButtonMessage(slot, null, "OnClickSlot");
			}
			list.lockChapterObj = Child(chapter, "LockChapter");
			GameObject modes = Child(chapter, "ModeToggle");
			list.expertToggle = modes.AddComponent<UIToggle>();
			Button(modes, "NormalModeButton", chapter, "OnClickNormalModeButton");
			Button(modes, "ExpertModeButton", chapter, "OnClickExpertModeButton");
			list.normalPoint = Child(chapter, "NormalPoint");
			list.expertPoint = Child(chapter, "ExpertPoint");
			list.effectObj = Child(chapter, "Effect");
			data.signObj[c - 1] = Child(career, "Sign" + c);
		}
		data.leftButton = Button(career, "CareerLeftButton", career, "OnClickLeftButton");
		data.leftButton.gameObject.AddComponent<BoxCollider>();
		data.rightButton = Button(career, "CareerRightButton", career, "OnClickRightButton");
		data.rightButton.gameObject.AddComponent<BoxCollider>();
		GameObject unLock = Child(career, "UnLockLevel", false);
		data.unLockObj = unLock;
		UnLockLevel unLockLevel = unLock.AddComponent<UnLockLevel>();
		unLockLevel.careerGrid = data.careerGrid;
		Button(unLock, "UnLockEnsureButton", unLock, "OnEnsureButton");
		Button(unLock, "UnLockCloseButton", unLock, "OnCloseButton");
		return career;
	}

	/// <summary>The daily invitations: child 0 the list of invitation cards, child 1 the difficulty page.</summary>
	static GameObject BuildDayInvite(GameObject root) {
		GameObject invite = Child(root, "CoinChallenge", false);
		DayInviteDataManager data = invite.AddComponent<DayInviteDataManager>();
		data.DayInviteListObj = Child(invite, "DayInviteList");
		data.dayInviteGrid = Widget<UIGrid>(data.DayInviteListObj, "DayInviteGrid");
		data.DayInviteDifficultObj = Child(invite, "DayInviteDifficult", false);
		Button(data.DayInviteDifficultObj, "DifficultButton", invite, "OnClickDifficultButton");
		Button(data.DayInviteDifficultObj, "DifficultBackButton", invite, "OnClickBackButton");

		// the invitation card that DayInviteDataManager makes per level: tries pips, the art of modes 1-3
		GameObject slotPrefab = (GameObject)Resources.Load("GameModeSelect/YaoQingSaiSlot");
		DayInviteSlot slot = slotPrefab.GetComponent<DayInviteSlot>();
		if (slot.canUseNum == null) {
			slot.canUseNum = Blanks<UISprite>(slotPrefab, "CanUseNum", 5);
			slot.textures = new Texture[] { new Texture { name = "ShangJin" }, new Texture { name = "CheShang" }, new Texture { name = "ZhiZaoShang" } };
			ButtonMessage(slotPrefab, null, "OnClickButton");
		}
		return invite;
	}

	/// <summary>The level confirm: track, mode, rules, tries, rewards, the car, start and back.</summary>
	static void BuildLevelEnsure(GameModeSelectManager manager) {
		GameObject ensureObj = manager.levelEnsureObj;
		LevelEnsure ensure = ensureObj.AddComponent<LevelEnsure>();
		// [2] is the team championship's rank (level type 2), which BuildChampTeam puts there
		ensure.gameModeObj = new GameObject[] { manager.careerObj, manager.CoinChallengeObj, null };
		ensure.selectCarObj = manager.selectCarObj;
		ensure.levelEnsureBackButton = Button(ensureObj, "LevelEnsureBackButton", ensureObj, "OnClickBackButton");
		ensure.levelEnsureBackButton.gameObject.AddComponent<UIPlayTween>();
		ensure.sureButton = Button(ensureObj, "SureButton", ensureObj, "OnClickEnsure").gameObject;
		ensure.sureButton.AddComponent<BoxCollider>();
		Button(ensureObj, "SelectCarButton", ensureObj, "SelectCar");
		Button(ensureObj, "DifficultButton", ensureObj, "OnClickDifficultButton");
		ensure.leaveNumObj = Child(ensureObj, "LeaveNum");
		ensure.leaveNum = Widgets<UISprite>(ensure.leaveNumObj, "LeaveNum", 5);
		ensure.gameModeSprite = Widgets<UISprite>(ensureObj, "GameModeSprite", 2);
		ensure.rewardGrid = Widget<UIGrid>(ensureObj, "RewardGrid");
		ensure.trackNameLabel = Widget<UILabel>(ensureObj, "TrackNameLabel");
		ensure.gameModeLabel = Widget<UILabel>(ensureObj, "GameModeLabel");
		ensure.levelDescriptLabel = Widget<UILabel>(ensureObj, "LevelDescriptLabel");
		ensure.mapNameLabel = Widget<UILabel>(ensureObj, "MapNameLabel");
	}

	/// <summary>The recommended cars of a level; a card (GameModeSelect/CarIconSprite) per car.</summary>
	static void BuildSelectCar(GameModeSelectManager manager) {
		GameObject selectObj = manager.selectCarObj;
		GameModeSelectCar select = selectObj.AddComponent<GameModeSelectCar>();
		select.levelEnsureObj = manager.levelEnsureObj;
		select.carIconGrid = Widget<UIGrid>(selectObj, "CarIconGrid");
		Button(selectObj, "SelectCarBackButton", selectObj, "OnClickBackButton");
		GameObject cardPrefab = (GameObject)Resources.Load("GameModeSelect/CarIconSprite");
		GameModeSelectCarSlot card = cardPrefab.GetComponent<GameModeSelectCarSlot>();
		if (card.starSprites == null) {
			card.starSprites = Blanks<UISprite>(cardPrefab, "Star", 5);
		}
	}
}
