/*
 * Builds the main screen's missions dialog, seven-day event, settings and quit dialogs, plus the
 * tips ticker and banner, wiring each button to a message name sent to a target object.
 * BuildMissionScreens makes the dialogs through the Ms helpers and then registers them in
 * MainScreenTopDataManager.MainScreenObjs by index through MsDialogAt, an array that other screens
 * also fill. It looks up the TopData, TopButtons and DownButtons children, so it must run after
 * BuildMainScreen has added them. Prefab layouts are skipped when the loaded prefab matches the
 * cached field or a slot field is already set, so a prefab already laid out is not laid out twice.
 */
using UnityEngine;

public static partial class Scenes {
	// The prefabs wired below; Resources.Load caches them until Engine.Reset, so each is laid out once.
	static GameObject msMissionSlotPrefab, msSevenDayTaskPrefab, msSevenRewardPrefab;

	/// <summary>
	/// Missions, seven-day event, settings, the quit dialog, tips ticker and banner.
	/// The dialogs start inactive and open through MainScreenTopDataManager.MainScreenObjs: [0] settings,
	/// [3] missions, [7] quit, [10] seven-day.
	/// </summary>
	static partial void BuildMissionScreens(GameObject container) {
		// The music prefab is found again by its tag (settings turn it off, scenes keep one copy).
		(Resources.Load("Music/BgMusic") as GameObject).tag = "BgMusic";
		// transform.Find returns null for a missing child, and GetComponent on that null would
		// throw, so TopData and TopButtons must already exist.
		MainScreenTopDataManager top = container.transform.Find("TopData").GetComponent<MainScreenTopDataManager>();
		MainScreenTopButtonManager topButtons = container.transform.Find("TopButtons").GetComponent<MainScreenTopButtonManager>();
		GameObject mission = MsBuildMissionDialog(container);
		GameObject sevenDay = MsBuildSevenDayDialog(container);
		GameObject set = MsBuildSetDialog(container);
		GameObject quit = Child(container, "Quit", false);
		quit.AddComponent<QuitGame>();
		// Confirming sends QuitGame to TopData, not to the quit dialog, while cancelling is
		// handled by the dialog itself.
		MessageButton(quit, "QuitEnsureButton", top.gameObject, "QuitGame");
		MessageButton(quit, "QuitCancelButton", quit, "OnClickCloseButton");
		// Registration comes after all three dialogs exist, so every slot gets a built object.
		MsDialogAt(top, 0, set);
		MsDialogAt(top, 3, mission);
		MsDialogAt(top, 7, quit);
		MsDialogAt(top, 10, sevenDay);
		GameObject missionButton = MessageButton(top.gameObject, "MissionButton", top.gameObject, "MissionButton");
		// lit while a mission's reward waits to be claimed
		container.GetComponent<MainScreenObjManager>().missionRedSprite = Child(missionButton, "RedPoint").AddComponent<UISprite>();
		// Shown by MainScreenTopButtonManager while the server has the event open.
		if (topButtons.sevenDayButton == null) {
			// Made inactive and only when none is assigned, so a button already set up is kept.
			topButtons.sevenDayButton = Child(topButtons.gameObject, "SevenDayButton", false).AddComponent<UIButton>();
		}
		// The message is wired whether the button was just made or already present.
		ButtonMessage(topButtons.sevenDayButton.gameObject, top.gameObject, "SevenDayButton");
		// An existing left list is left untouched, so it need not contain the seven-day button.
		if (topButtons.leftObjList == null) {
			topButtons.leftObjList = new GameObject[] { topButtons.sevenDayButton.gameObject };
		}

		// Tips ticker and banner: the label starts just past the left edge, so the first frame brings in a tip.
		MainScreenDownButtonManager down = container.transform.Find("DownButtons").GetComponent<MainScreenDownButtonManager>();
		down.noticeLabel = Child(down.gameObject, "NoticeLabel").AddComponent<UILabel>();
		down.noticeLabel.transform.localPosition = new Vector3(-721, 6, 0);
		GameObject banner = MessageButton(down.gameObject, "AdvertisementButton", down.gameObject, "OnClickAdvertisementButton");
		banner.AddComponent<UISprite>().spriteName = "car_xuanche_tuiguang0";
		down.advertisementButton = banner.AddComponent<UIButton>();
	}

	static GameObject MsBuildMissionDialog(GameObject container) {
		GameObject dialog = Child(container, "Mission", false);
		MainScreenMissionManager manager = dialog.AddComponent<MainScreenMissionManager>();
		manager.missionGrid = Child(dialog, "MissionGrid").AddComponent<UIGrid>();
		manager.missionDayToggle = Tab(dialog, "DayMissionTab", 1, "OnClickDayMission");
		manager.achievementToggle = Tab(dialog, "AchieveMissionTab", 1, "OnClickAchieveMission");
		manager.activeToggle = Tab(dialog, "ActiveMissionTab", 1, "OnClickActiveMission");
		// Only the daily and achievement tabs get a red point; the active tab has none.
		manager.getRewardSprite = new UISprite[] {
			Child(manager.missionDayToggle.gameObject, "RedPoint").AddComponent<UISprite>(),
			Child(manager.achievementToggle.gameObject, "RedPoint").AddComponent<UISprite>(),
		};
		MessageButton(dialog, "MissionCloseButton", dialog, "OnClickCloseButton");

		GameObject slot = Resources.Load("MainScreenPrefabs/MainScreenMissionPrefab/MissionPrefab") as GameObject;
		// A different prefab object, such as one loaded again after the cache is cleared, fails
		// this check and is laid out again.
		if (slot != msMissionSlotPrefab) {
			msMissionSlotPrefab = slot;
			MainScreenMissionSlot s = slot.AddComponent<MainScreenMissionSlot>();
			s.missionDescript = Child(slot, "Descript").AddComponent<UILabel>();
			s.missionLengthLabel = Child(slot, "Length").AddComponent<UILabel>();
			s.missionCurrentSprite = Child(slot, "Current").AddComponent<UISprite>();
			// Doing, done (the claim button), finished.
			s.missionStateSprites = new GameObject[] {
				Child(slot, "Doing"),
				MessageButton(slot, "GetMissionButton", slot, "OnClickGetMissionButton"),
				Child(slot, "Finished"),
			};
			// Reward0 carries the four coin digits and Reward1 the four diamond digits.
			s.rewardTypeSprites = new UISprite[2];
			for (int i = 0; i < 2; i++) {
				s.rewardTypeSprites[i] = Child(slot, "Reward" + i).AddComponent<UISprite>();
			}
			s.rewardCoinNumSprites = Widgets<UISprite>(s.rewardTypeSprites[0].gameObject, "Digit", 4);
			s.rewardDiamonNumSprites = Widgets<UISprite>(s.rewardTypeSprites[1].gameObject, "Digit", 4);
		}
		return dialog;
	}

	static GameObject MsBuildSevenDayDialog(GameObject container) {
		GameObject dialog = Child(container, "SevenDay", false);
		SevenDayManager manager = dialog.AddComponent<SevenDayManager>();
		manager.timeLabel = Child(dialog, "TimeLabel").AddComponent<UILabel>();
		manager.sevenDayGrid = Child(dialog, "DayGrid").AddComponent<UIGrid>();
		manager.sevenMissionGrid = Child(dialog, "SevenMissionGrid").AddComponent<UIGrid>();
		// The names build each tab's message: for i = 0 the child is Day1, its message is
		// OnClickDayOneButton, and dayNum is 0, so dayNum counts from zero while the names count
		// from one.
		string[] days = { "One", "Two", "Three", "Four", "Five", "Six", "Seven" };
		for (int i = 0; i < days.Length; i++) {
			GameObject tab = MessageButton(manager.sevenDayGrid.gameObject, "Day" + (i + 1), dialog, "OnClickDay" + days[i] + "Button");
			tab.AddComponent<SevenDaySlot>().dayNum = i;
		}
		MessageButton(dialog, "SevenDayCloseButton", dialog, "OnClickCloseButton");

		GameObject task = Resources.Load("SevenDayMission/SevenDayTaskSlot") as GameObject;
		// Same guard as the mission slot: the comparison with the cached prefab keeps components
		// from being added twice.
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
				MessageButton(task, "GetButton", task, "OnClickGetButton"),
				Child(task, "Received"),
				Child(task, "Passed"),
			};
		}
		GameObject reward = Resources.Load("SevenDayMission/SevenReward") as GameObject;
		if (reward != msSevenRewardPrefab) {
			msSevenRewardPrefab = reward;
			SevenDayRewardSlot r = reward.AddComponent<SevenDayRewardSlot>();
			// Index 0 is the money icon and index 1 the item icon.
			r.sevenRewardSprite = new UISprite[] {
				Child(reward, "MoneyIcon").AddComponent<UISprite>(),
				Child(reward, "ItemIcon").AddComponent<UISprite>(),
			};
			r.sevenRewardNum = Child(reward, "Num").AddComponent<UILabel>();
		}
		// A row of the reward popup that a claim opens (GeneralUtil.PreferFrame): an icon per reward kind 0-6;
		// the popup's close button.
		PreferSlot row = (Resources.Load("Prefer/ExchangeObj") as GameObject).GetComponent<PreferSlot>();
		// This prefab has no cached field; a null icon array is what marks it as not yet laid out.
		if (row.slotSprite == null) {
			row.slotSprite = new UISprite[7];
			for (int i = 0; i < row.slotSprite.Length; i++) {
				row.slotSprite[i] = Child(row.gameObject, "Icon" + i).AddComponent<UISprite>();
			}
		}
		DialogButton("Prefer/ObjPrefer", "CloseButton", "OnClickCloseButton");
		return dialog;
	}

	static GameObject MsBuildSetDialog(GameObject container) {
		GameObject dialog = Child(container, "Set", false);
		MainScreenSet set = dialog.AddComponent<MainScreenSet>();
		// Each toggle reports to the settings dialog itself, which owns the music, sound, control
		// and shake handlers.
		set.musicToggle = Toggle(dialog, "MusicToggle", dialog, "OnClickMusicToggle");
		set.soundToggle = Toggle(dialog, "SoundToggle", dialog, "OnClickSoundToggle");
		set.controlToggle = Toggle(dialog, "ControlToggle", dialog, "ChangeControl");
		set.shakeToggle = Toggle(dialog, "ShakeToggle", dialog, "OnShakeToggle");
		MessageButton(dialog, "SetCloseButton", dialog, "OnClickCloseButton");
		return dialog;
	}

	/// <summary>Puts a dialog at its index of MainScreenObjs, growing the array that other screens share.</summary>
	static void MsDialogAt(MainScreenTopDataManager top, int index, GameObject dialog) {
		// A null array is created with 11 entries, indices 0 to 10, which covers every index used
		// here; an existing array is resized only when it is too short, and Array.Resize keeps its
		// entries. Example: with length 8 and index 10, the array grows to 11 and slot 10 is set;
		// with index 3 it is assigned directly.
		if (top.MainScreenObjs == null) {
			top.MainScreenObjs = new GameObject[11];
		} else if (top.MainScreenObjs.Length <= index) {
			System.Array.Resize(ref top.MainScreenObjs, index + 1);
		}
		top.MainScreenObjs[index] = dialog;
	}
}
