using UnityEngine;

public static partial class Scenes {
	// The prefabs wired below; Resources.Load caches them until Engine.Reset, so each is laid out once.
	static GameObject msMissionSlotPrefab, msSevenDayTaskPrefab, msSevenRewardPrefab;

	/// <summary>
	/// Missions, seven-day event, settings, the quit dialog, tips ticker and banner (J10, J11, J16, J28, J29).
	/// The dialogs start inactive and open through MainScreenTopDataManager.MainScreenObjs: [0] settings,
	/// [3] missions, [7] quit, [10] seven-day.
	/// </summary>
	static partial void BuildMissionScreens(GameObject container) {
		// The music prefab is found again by its tag (settings turn it off, scenes keep one copy).
		(Resources.Load("Music/BgMusic") as GameObject).tag = "BgMusic";
		MainScreenTopDataManager top = container.transform.Find("TopData").GetComponent<MainScreenTopDataManager>();
		MainScreenTopButtonManager topButtons = container.transform.Find("TopButtons").GetComponent<MainScreenTopButtonManager>();
		GameObject mission = MsBuildMissionDialog(container);
		GameObject sevenDay = MsBuildSevenDayDialog(container);
		GameObject set = MsBuildSetDialog(container);
		GameObject quit = Child(container, "Quit", false);
		quit.AddComponent<QuitGame>();
		MsButton(quit, "QuitEnsureButton", top.gameObject, "QuitGame");
		MsButton(quit, "QuitCancelButton", quit, "OnClickCloseButton");
		MsDialogAt(top, 0, set);
		MsDialogAt(top, 3, mission);
		MsDialogAt(top, 7, quit);
		MsDialogAt(top, 10, sevenDay);
		GameObject missionButton = MsButton(top.gameObject, "MissionButton", top.gameObject, "MissionButton");
		// lit while a mission's reward waits to be claimed
		container.GetComponent<MainScreenObjManager>().missionRedSprite = Child(missionButton, "RedPoint").AddComponent<UISprite>();
		// Shown by MainScreenTopButtonManager while the server has the event open.
		if (topButtons.sevenDayButton == null) {
			topButtons.sevenDayButton = Child(topButtons.gameObject, "SevenDayButton", false).AddComponent<UIButton>();
		}
		UIButtonMessage sevenDayMessage = topButtons.sevenDayButton.gameObject.AddComponent<UIButtonMessage>();
		sevenDayMessage.target = top.gameObject;
		sevenDayMessage.functionName = "SevenDayButton";
		if (topButtons.leftObjList == null) {
			topButtons.leftObjList = new GameObject[] { topButtons.sevenDayButton.gameObject };
		}

		// Tips ticker and banner: the label starts just past the left edge, so the first frame brings in a tip.
		MainScreenDownButtonManager down = container.transform.Find("DownButtons").GetComponent<MainScreenDownButtonManager>();
		down.noticeLabel = Child(down.gameObject, "NoticeLabel").AddComponent<UILabel>();
		down.noticeLabel.transform.localPosition = new Vector3(-721, 6, 0);
		GameObject banner = MsButton(down.gameObject, "AdvertisementButton", down.gameObject, "OnClickAdvertisementButton");
		banner.AddComponent<UISprite>().spriteName = "car_xuanche_tuiguang0";
		down.advertisementButton = banner.AddComponent<UIButton>();
	}

	static GameObject MsBuildMissionDialog(GameObject container) {
		GameObject dialog = Child(container, "Mission", false);
		MainScreenMissionManager manager = dialog.AddComponent<MainScreenMissionManager>();
		manager.missionGrid = Child(dialog, "MissionGrid").AddComponent<UIGrid>();
		manager.missionDayToggle = MsTab(dialog, "DayMissionTab", "OnClickDayMission");
		manager.achievementToggle = MsTab(dialog, "AchieveMissionTab", "OnClickAchieveMission");
		manager.activeToggle = MsTab(dialog, "ActiveMissionTab", "OnClickActiveMission");
		manager.getRewardSprite = new UISprite[] {
			Child(manager.missionDayToggle.gameObject, "RedPoint").AddComponent<UISprite>(),
			Child(manager.achievementToggle.gameObject, "RedPoint").AddComponent<UISprite>(),
		};
		MsButton(dialog, "MissionCloseButton", dialog, "OnClickCloseButton");

		GameObject slot = Resources.Load("MainScreenPrefabs/MainScreenMissionPrefab/MissionPrefab") as GameObject;
		if (slot != msMissionSlotPrefab) {
			msMissionSlotPrefab = slot;
			MainScreenMissionSlot s = slot.AddComponent<MainScreenMissionSlot>();
			s.missionDescript = Child(slot, "Descript").AddComponent<UILabel>();
			s.missionLengthLabel = Child(slot, "Length").AddComponent<UILabel>();
			s.missionCurrentSprite = Child(slot, "Current").AddComponent<UISprite>();
			// Doing, done (the claim button), finished.
			s.missionStateSprites = new GameObject[] {
				Child(slot, "Doing"),
				MsButton(slot, "GetMissionButton", slot, "OnClickGetMissionButton"),
				Child(slot, "Finished"),
			};
			s.rewardTypeSprites = new UISprite[2];
			for (int i = 0; i < 2; i++) {
				s.rewardTypeSprites[i] = Child(slot, "Reward" + i).AddComponent<UISprite>();
			}
			s.rewardCoinNumSprites = MsDigits(s.rewardTypeSprites[0].gameObject);
			s.rewardDiamonNumSprites = MsDigits(s.rewardTypeSprites[1].gameObject);
		}
		return dialog;
	}

	static GameObject MsBuildSevenDayDialog(GameObject container) {
		GameObject dialog = Child(container, "SevenDay", false);
		SevenDayManager manager = dialog.AddComponent<SevenDayManager>();
		manager.timeLabel = Child(dialog, "TimeLabel").AddComponent<UILabel>();
		manager.sevenDayGrid = Child(dialog, "DayGrid").AddComponent<UIGrid>();
		manager.sevenMissionGrid = Child(dialog, "SevenMissionGrid").AddComponent<UIGrid>();
		string[] days = { "One", "Two", "Three", "Four", "Five", "Six", "Seven" };
		for (int i = 0; i < days.Length; i++) {
			GameObject tab = MsButton(manager.sevenDayGrid.gameObject, "Day" + (i + 1), dialog, "OnClickDay" + days[i] + "Button");
			tab.AddComponent<SevenDaySlot>().dayNum = i;
		}
		MsButton(dialog, "SevenDayCloseButton", dialog, "OnClickCloseButton");

		GameObject task = Resources.Load("SevenDayMission/SevenDayTaskSlot") as GameObject;
		if (task != msSevenDayTaskPrefab) {
			msSevenDayTaskPrefab = task;
			SevenDayMissionSlot s = task.AddComponent<SevenDayMissionSlot>();
			s.missionDescript = Child(task, "Descript").AddComponent<UILabel>();
			s.missionLength = Child(task, "Length").AddComponent<UILabel>();
			s.rewardGrid = Child(task, "RewardGrid").AddComponent<UIGrid>();
			// One per SevenDayMissionState: not started, going, claimable (the claim button), received, passed.
			s.missionStateObj = new GameObject[] {
				Child(task, "NotStart"),
				Child(task, "OnGoing"),
				MsButton(task, "GetButton", task, "OnClickGetButton"),
				Child(task, "Received"),
				Child(task, "Passed"),
			};
		}
		GameObject reward = Resources.Load("SevenDayMission/SevenReward") as GameObject;
		if (reward != msSevenRewardPrefab) {
			msSevenRewardPrefab = reward;
			SevenDayRewardSlot r = reward.AddComponent<SevenDayRewardSlot>();
			r.sevenRewardSprite = new UISprite[] {
				Child(reward, "MoneyIcon").AddComponent<UISprite>(),
				Child(reward, "ItemIcon").AddComponent<UISprite>(),
			};
			r.sevenRewardNum = Child(reward, "Num").AddComponent<UILabel>();
		}
		// A row of the reward popup that a claim opens (GeneralUtil.PreferFrame): an icon per reward kind 0-6.
		PreferSlot row = (Resources.Load("Prefer/ExchangeObj") as GameObject).GetComponent<PreferSlot>();
		if (row.slotSprite == null) {
			row.slotSprite = new UISprite[7];
			for (int i = 0; i < row.slotSprite.Length; i++) {
				row.slotSprite[i] = Child(row.gameObject, "Icon" + i).AddComponent<UISprite>();
			}
		}
		return dialog;
	}

	static GameObject MsBuildSetDialog(GameObject container) {
		GameObject dialog = Child(container, "Set", false);
		MainScreenSet set = dialog.AddComponent<MainScreenSet>();
		set.musicToggle = MsToggle(dialog, "MusicToggle", "OnClickMusicToggle");
		set.soundToggle = MsToggle(dialog, "SoundToggle", "OnClickSoundToggle");
		set.controlToggle = MsToggle(dialog, "ControlToggle", "ChangeControl");
		set.shakeToggle = MsToggle(dialog, "ShakeToggle", "OnShakeToggle");
		MsButton(dialog, "SetCloseButton", dialog, "OnClickCloseButton");
		return dialog;
	}

	/// <summary>Puts a dialog at its index of MainScreenObjs, growing the array that other screens share.</summary>
	static void MsDialogAt(MainScreenTopDataManager top, int index, GameObject dialog) {
		if (top.MainScreenObjs == null) {
			top.MainScreenObjs = new GameObject[11];
		} else if (top.MainScreenObjs.Length <= index) {
			System.Array.Resize(ref top.MainScreenObjs, index + 1);
		}
		top.MainScreenObjs[index] = dialog;
	}

	/// <summary>A child whose tap sends functionName to target, as a UIButtonMessage does.</summary>
	static GameObject MsButton(GameObject parent, string name, GameObject target, string functionName) {
		GameObject go = Child(parent, name);
		UIButtonMessage message = go.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return go;
	}

	/// <summary>A toggle whose tap also calls the dialog's handler (the toggle's onChange).</summary>
	static UIToggle MsToggle(GameObject dialog, string name, string functionName) {
		return MsButton(dialog, name, dialog, functionName).AddComponent<UIToggle>();
	}

	/// <summary>A tab of a group of toggles.</summary>
	static UIToggle MsTab(GameObject dialog, string name, string functionName) {
		UIToggle toggle = MsToggle(dialog, name, functionName);
		toggle.group = 1;
		return toggle;
	}

	/// <summary>Four digit sprites under a reward icon.</summary>
	static UISprite[] MsDigits(GameObject icon) {
		UISprite[] digits = new UISprite[4];
		for (int i = 0; i < digits.Length; i++) {
			digits[i] = Child(icon, "Digit" + i).AddComponent<UISprite>();
		}
		return digits;
	}
}
