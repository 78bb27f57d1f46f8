/*
 * Tests the mission panel, the seven-day event, the settings panels, the Back key, and the main
 * screen's tip ticker and banner. It does so by tapping paths under the main screen's UI root and
 * reading back labels, sprites and PlayerPrefs. Online-time missions are reached by moving
 * GeneralUtil.onLineTimeForMission or onLineTimeForSevenDay into the past instead of waiting. A
 * new day is reached by backdating the stored mission day before calling resetEveryDayMission. The
 * nested SevenDay class derives from ServerGameTest and boots with BootPastTutorial, yet reuses
 * this class's static helpers.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Missions, seven-day event, settings, back key and quit, tips ticker and banner.</summary>
public class MissionTest : GameTest {
	/// <summary>
	/// Prefix for the full Tap paths under the main screen's container.
	/// </summary>
	const string Container = "UI Root/Container/";

	/// <summary>An object of the main screen, active or not.</summary>
	static GameObject Find(string path) {
		// Goes through Transform.Find from the container because GameObject.Find skips inactive
		// objects, and these tests must see red points and panels that are switched off.
		return GameObject.Find("UI Root/Container").transform.Find(path).gameObject;
	}

	static string Text(GameObject row, string path) {
		return row.transform.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Sprite names carry the digit they draw; car_tanchuang_shu1, for example, stands for a 1 in
	/// the reward checks below.
	/// </summary>
	static string Sprite(GameObject row, string path) {
		return row.transform.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void OnlineTimeCompletesTheDailyMissionItsRewardIsClaimedAndTheNextDayResetsIt() {
		BootToMainScreen();
		// an hour and five minutes of play since the boot
		GeneralUtil.onLineTimeForMission = DateTime.Now.AddMinutes(-65);
		// The red point is read only after the panel has been opened and closed once with the
		// backdated time in place.
		Tap(Container + "TopData/MissionButton");
		Tap(Container + "Mission/MissionCloseButton");
		Assert.True(Find("TopData/MissionButton/RedPoint").activeSelf);
		Tap(Container + "TopData/MissionButton");
		GameObject row = Find("Mission/MissionGrid").transform.GetChild(0).gameObject;
		Assert.Equal("在线10分钟", Text(row, "Descript"));
		// The count reads 10/10, not 65/10, because it stops at the mission's goal.
		Assert.Equal("10/10", Text(row, "Length"));
		// 1000 coins and 10 diamonds, digit by digit
		Assert.Equal("car_tanchuang_shu1", Sprite(row, "Reward0/Digit0"));
		// Digits fill from the left: 1000 fills Digit0 to Digit3 with 1, 0, 0, 0. The 10 diamonds
		// use Digit0 and Digit1 and leave Digit2 hidden.
		Assert.Equal("car_tanchuang_shu0", Sprite(row, "Reward0/Digit3"));
		Assert.True(row.transform.Find("Reward0/Digit3").gameObject.activeSelf);
		Assert.Equal("car_tanchuang_shu1", Sprite(row, "Reward1/Digit0"));
		Assert.Equal("car_tanchuang_shu0", Sprite(row, "Reward1/Digit1"));
		Assert.False(row.transform.Find("Reward1/Digit2").gameObject.activeSelf);

		// Tapped through the row found above rather than by name, so the claim belongs to this
		// mission.
		Engine.Tap(row.transform.Find("GetMissionButton").gameObject);
		Engine.Frames(5);
		UserHelper user = SavedUser();
		// 21000 and 1210 are the starting 20000 gold and 1200 diamonds plus the 1000 and 10 that
		// the row shows.
		Assert.Equal(21000, user.goldNumber);
		Assert.Equal(1210, user.diamondsNumber);
		Assert.True(row.transform.Find("Finished").gameObject.activeSelf);
		// The first row is mission 1; once claimed, it is STATE_FINSH and the red point goes away.
		Assert.Equal(GeneralData.STATE_FINSH, MissionHelper.getMissionDataById(1).missionState);
		Tap(Container + "Mission/MissionCloseButton");
		Assert.False(Find("TopData/MissionButton/RedPoint").activeSelf);

		// the boot of the next day
		PlayerPrefs.SetString("missionDayTimeDataBaseName", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		// With yesterday's date stored as the mission day, the reset treats today as new and sets
		// the daily row back to 0/10 and Doing.
		MissionHelper.resetEveryDayMission();
		Tap(Container + "TopData/MissionButton");
		row = Find("Mission/MissionGrid").transform.GetChild(0).gameObject;
		Assert.Equal("0/10", Text(row, "Length"));
		Assert.True(row.transform.Find("Doing").gameObject.activeSelf);
	}

	[Fact]
	public void UnfinishedMissionsHaveNoClaimButton() {
		BootToMainScreen();
		Tap(Container + "TopData/MissionButton");
		// FindTappable gives null when no active GetMissionButton exists, both in the daily tab
		// and again in the achievement tab.
		Assert.Null(Scenes.FindTappable("GetMissionButton"));
		Tap(Container + "Mission/AchieveMissionTab");
		Assert.Equal("累计赢得1场比赛", Text(Find("Mission/MissionGrid").transform.GetChild(0).gameObject, "Descript"));
		Assert.Null(Scenes.FindTappable("GetMissionButton"));
		// Opening the tabs pays nothing, so gold stays at the starting 20000.
		Assert.Equal(20000, SavedUser().goldNumber);
	}

	[Fact]
	public void SettingsSwitchMusicSoundSteeringAndVibration() {
		BootToMainScreen();
		Assert.NotNull(GameObject.FindGameObjectWithTag("BgMusic"));
		Tap(Container + "TopData/SetButton");
		// Both toggles start on in a fresh save.
		Assert.True(Find("Set/MusicToggle").GetComponent<UIToggle>().value);
		Assert.True(Find("Set/ControlToggle").GetComponent<UIToggle>().value);
		// Two frames after each toggle are enough for its value to be in PlayerPrefs when read
		// below.
		Tap(Container + "Set/MusicToggle", 2);
		Tap(Container + "Set/SoundToggle", 2);
		Tap(Container + "Set/ControlToggle", 2);
		Tap(Container + "Set/ShakeToggle", 2);
		// The stored values are flags that turn on when a feature is switched off: Music and Sound
		// become 1. CarControl goes from its default 1 to 2, and Shake becomes 1. Music off
		// removes the BgMusic object, and sound off sets SoundManager.vol to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("Music", 0));
		Assert.Null(GameObject.FindGameObjectWithTag("BgMusic"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound", 0));
		Assert.Equal(0f, SoundManager.vol);
		Assert.Equal(2, PlayerPrefs.GetInt("CarControl", 1));
		Assert.Equal(1, PlayerPrefs.GetInt("Shake", 0));
		Tap(Container + "Set/SetCloseButton", 2);
		Tap(Container + "TopData/SetButton", 2);
		// The reopened panel reads the toggle from the saved value; switching it back writes 0 and
		// brings BgMusic back.
		Assert.False(Find("Set/MusicToggle").GetComponent<UIToggle>().value);
		Tap(Container + "Set/MusicToggle", 2);
		Assert.Equal(0, PlayerPrefs.GetInt("Music", 1));
		Assert.NotNull(GameObject.FindGameObjectWithTag("BgMusic"));
	}

	[Fact]
	public void TheRacePauseDialogShowsTheSettingsAndBackResumes() {
		PlayerPrefs.SetInt("Guide", 3);
		// Music 1 (off) and CarControl 2 are set before the boot so that the race sees them when
		// it starts.
		PlayerPrefs.SetInt("Music", 1);
		PlayerPrefs.SetInt("CarControl", 2);
		GeneralUtil.isButtonClick = false;
		BootToMainScreen();
		// the first career level, as the level screen starts it
		LevelEnsure.levelData = LevelDataHelper.getLevelDataList(0, "CommonLevelDataTable")[0];
		LevelEnsure.gameMode = 0;
		LevelEnsure._userCarData = UserCarData.getUserCarDataById(PlayerPrefs.GetInt("CarId", 0).ToString());
		Engine.LoadScene(Scenes.RaceScenes[LevelEnsure.levelData.trackId]);
		// Runs up to 600 frames until the countdown is over.
		for (int i = 0; i < 600 && !CameraController.g_pMainCamera.isCountTimeOver(); i++) {
			Engine.Frame();
		}
		GameInUI ui = GameInUI.instance;
		// tilt steering: no steer buttons, the drift button
		Assert.False(ui.leftButton.activeSelf);
		Assert.True(ui.driftSprite.activeSelf);
		// Back during the race opens the pause dialog. With music off and tilt steering, the
		// dialog hides the music and control toggles and keeps only the sound toggle.
		Back();
		GameInSet set = ui.stopObj.GetComponent<GameInSet>();
		Assert.True(set.gameObject.activeSelf);
		Assert.False(set.musicToggle.gameObject.activeSelf);
		Assert.True(set.soundToggle.gameObject.activeSelf);
		Assert.False(set.controlToggle.gameObject.activeSelf);
		// A second Back closes the dialog, leaving time at scale 1 and isButtonClick false.
		Back();
		Assert.False(set.gameObject.activeSelf);
		Assert.False(GeneralUtil.isButtonClick);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BackClosesTheTopDialogThenAsksToQuit() {
		// a player past the tutorial (its overlay takes the Back key), in a fresh start of the app
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
		Tap(Container + "TopData/SetButton");
		// The first Back only closes the settings panel; the quit dialog needs a second Back with
		// nothing open.
		Back();
		Assert.False(Find("Set").activeSelf);
		Assert.False(Find("Quit").activeSelf);
		Back();
		Assert.True(Find("Quit").activeSelf);
		// Back on the quit dialog closes it and brings dialog_Level back to 0, so the next Back
		// opens it again for the ensure tap.
		Back();
		Assert.False(Find("Quit").activeSelf);
		Assert.Equal(0, GeneralUtil.dialog_Level);
		Back();
		Tap(Container + "Quit/QuitEnsureButton", 1);
		Assert.True(Engine.HasQuit);
	}

	[Fact]
	public void TickerShowsTheTipsAndTheBannerTurns() {
		BootToMainScreen();
		// The main view has three tips, and the ticker starts on tips[1].
		string[] tips = TipsManager.getMainViewTips();
		Assert.Equal(3, tips.Length);
		UILabel notice = Find("DownButtons/NoticeLabel").GetComponent<UILabel>();
		Assert.Equal(tips[1], notice.text);
		float x = notice.transform.localPosition.x;
		// Ten frames move the label 10 units left, one unit per frame.
		Engine.Frames(10);
		Assert.Equal(x - 10, notice.transform.localPosition.x);
		// After 1440 more frames, the ticker has moved on to the next tip.
		Engine.Frames(1440);
		Assert.Equal(tips[2], notice.text);
		// One tap turns the banner to the car_xuanche_tuiguang1 sprite.
		Tap(Container + "DownButtons/AdvertisementButton", 1);
		Assert.Equal("car_xuanche_tuiguang1", Find("DownButtons/AdvertisementButton").GetComponent<UISprite>().spriteName);
	}

	/// <summary>Seven-day event, opened by the init of the game-server stand-in.</summary>
	public class SevenDay : ServerGameTest {
		[Fact]
		public void SevenDayOnlineMissionIsClaimedOnceAndLaterDaysWait() {
			BootPastTutorial();                                       // the init opens the event on the player's first day
			// Fifteen minutes back fills the ten-minute row of day one, and two frames let the
			// event take the new time into account.
			GeneralUtil.onLineTimeForSevenDay = DateTime.Now.AddMinutes(-15);
			Engine.Frames(2);
			Tap(Container + "TopButtons/SevenDayButton");
			// The time label starts with today's date, written without zero padding and followed
			// by "--".
			Assert.StartsWith(DateTime.Today.Year + "年" + DateTime.Today.Month + "月" + DateTime.Today.Day + "日--",
				MissionTest.Find("SevenDay/TimeLabel").GetComponent<UILabel>().text);
			// MissionTest.Find is named in full because ServerGameTest has a Find of its own, and
			// C# picks an inherited member before one of the enclosing class.
			GameObject row = MissionTest.Find("SevenDay/SevenMissionGrid").transform.GetChild(0).gameObject;
			Assert.Equal("在线10分钟", Text(row, "Descript"));
			Assert.Equal("10/10", Text(row, "Length"));
			// The red point on Day1 marks a row that can be claimed.
			Assert.True(MissionTest.Find("SevenDay/DayGrid/Day1/redPoint").activeSelf);

			Engine.Tap(row.transform.Find("GetButton").gameObject);
			Engine.Frames(5);
			UserHelper user = SavedUser();
			// Starting from 20000 gold and 1200 diamonds as in ProfileTest, the claim adds 1000
			// gold and 20 diamonds, and a screen line ending in 金币+1000 shows it.
			Assert.Equal(21000, user.goldNumber);
			Assert.Equal(1220, user.diamondsNumber);
			Assert.Contains(Scenes.ScreenText(), line => line.EndsWith("金币+1000"));
			Assert.True(row.transform.Find("Received").gameObject.activeSelf);
			Assert.False(row.transform.Find("GetButton").gameObject.activeSelf);
			Assert.False(MissionTest.Find("SevenDay/DayGrid/Day1/redPoint").activeSelf);

			// Back is pressed before the Day2 tab is tapped. That day's first row is not started
			// and offers no GetButton.
			Back();
			Tap(Container + "SevenDay/DayGrid/Day2");
			row = MissionTest.Find("SevenDay/SevenMissionGrid").transform.GetChild(0).gameObject;
			Assert.Equal("完成1场比赛", Text(row, "Descript"));
			Assert.True(row.transform.Find("NotStart").gameObject.activeSelf);
			Assert.Null(Scenes.FindTappable("GetButton"));
		}

		[Fact]
		public void SevenDayOnlineTimeKeepsTheSecondsLeftAtEachOpening() {
			BootPastTutorial();
			// 80 s before the first opening and 40 s more before the second add up to 120 s, two
			// whole minutes. The row therefore reads 2/10: the time counted at the first opening
			// is kept, not restarted.
			GeneralUtil.onLineTimeForSevenDay = DateTime.Now.AddSeconds(-80);
			Engine.Frames(2);
			Tap(Container + "TopButtons/SevenDayButton");
			Tap(Container + "SevenDay/SevenDayCloseButton");
			// 40 s later
			GeneralUtil.onLineTimeForSevenDay = GeneralUtil.onLineTimeForSevenDay.AddSeconds(-40);
			Tap(Container + "TopButtons/SevenDayButton");
			GameObject row = MissionTest.Find("SevenDay/SevenMissionGrid").transform.GetChild(0).gameObject;
			Assert.Equal("2/10", Text(row, "Length"));
		}
	}
}
