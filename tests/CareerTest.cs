using UnityEngine;
using Xunit;

/// <summary>Career levels and their unlock, the level confirm and race start, daily invitations.</summary>
public class CareerTest : GameTest {
	/// <summary>A returning player (tutorial done) at the mode menu that the main screen's start button opens.</summary>
	void OpenModeMenu() {
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
		Tap("StartGameButton");
	}

	static bool Active(string path) {
		return GameObject.Find(path) != null;
	}

	/// <summary>The recommended car cards of the level confirm, in order.</summary>
	static GameObject Card(int i) {
		return GameObject.Find("CarIconGrid").transform.GetChild(i).gameObject;
	}

	void WaitForRace() {
		for (int i = 0; i < 200 && Engine.LoadedScene == "MainScreen"; i++) {
			Engine.Frame();
		}
	}

	/// <summary>Steers toward the road a few waypoints ahead with the race's left and right buttons until the result shows.</summary>
	static bool DriveToResult(int frames) {
		for (int f = 0; f < frames && !GameInUI.instance.gameOverObj.activeSelf; f++) {
			Steer();
			Engine.Frame();
		}
		return GameInUI.instance.gameOverObj.activeSelf;
	}

	[Fact]
	public void ACareerLevelIsRacedToTheResultWhichSavesTheRewardsAndTheNextLevel() {
		OpenModeMenu();
		Tap("CareerButton");
		Tap("Chapter1/Level1");
		Tap("SureButton", 1);
		WaitForRace();
		Assert.Equal("GameIn_Map1_LianYouChang", Engine.LoadedScene);
		UserHelper before = SavedUser();
		Assert.True(DriveToResult(4000), "no result");
		Engine.Frames(5);
		// a win deals the reward cards; one is turned, then the rewards are credited
		Engine.Tap(GameObject.Find("SelectCard/CardGrid").transform.GetChild(0).gameObject);
		Engine.Frames(10);
		Tap("CardContinueButton");
		Assert.NotNull(GameObject.Find("GameOver/WinTop/WinSprite"));
		UserHelper after = SavedUser();
		// first clear of level 1-1: 500 coins, 5 diamonds, 50 exp (plus the card and the coins picked up)
		Assert.True(after.goldNumber >= before.goldNumber + 500);
		Assert.True(after.diamondsNumber >= before.diamondsNumber + 5);
		Assert.Equal(new[] { 1, 0 }, LevelDataHelper.isUnlockedLevelChapter(1, 1));
		Assert.Equal(new[] { 2, 0 }, LevelDataHelper.isUnlockedLevelChapter(1, 2));
		// continuing goes back to the main screen at the next level's confirm
		Tap("ContinueChallengeButton", 1);
		for (int i = 0; i < 200 && Engine.LoadedScene != "MainScreen"; i++) {
			Engine.Frame();
		}
		Engine.Frames(10);
		Assert.True(Active("LevelEnsure"));
		Assert.Equal("1-2", GameObject.Find("LevelEnsure/TrackNameLabel").GetComponent<UILabel>().text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALockedLevelIsUnlockedWithDiamonds() {
		OpenModeMenu();
		Tap("CareerButton");
		int diamonds = SavedUser().diamondsNumber;
		Tap("Chapter1/Level2");
		Assert.False(Active("LevelEnsure"));
		Tap("EnsureButton");
		// the level before it is passed, this one is the current level, 50 diamonds are spent
		Assert.Equal(new[] { 1, 0 }, LevelDataHelper.isUnlockedLevelChapter(1, 1));
		Assert.Equal(new[] { 2, 0 }, LevelDataHelper.isUnlockedLevelChapter(1, 2));
		Assert.Equal(diamonds - 50, SavedUser().diamondsNumber);
		Tap("Chapter1/Level2");
		Assert.True(Active("LevelEnsure"));
		Assert.Equal("1-2", GameObject.Find("LevelEnsure/TrackNameLabel").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TooFewDiamondsLeaveTheLevelLocked() {
		OpenModeMenu();
		MainScreenTopDataManager.instance.UpDateDiamonLabelText(30);
		Tap("CareerButton");
		Tap("Chapter1/Level2");
		Tap("EnsureButton");
		Assert.Equal(new[] { 0, 0 }, LevelDataHelper.isUnlockedLevelChapter(1, 2));
		Assert.Equal(30, SavedUser().diamondsNumber);
		Assert.False(Active("LevelEnsure"));
	}

	[Fact]
	public void AnExpertChapterIsUnlockedInTheExpertTable() {
		OpenModeMenu();
		// normal chapter 1 won up to 2-1, which offers chapter 1's expert mode
		var normal = LevelDataHelper.getLevelDataList(0);
		for (int i = 0; i < 7; i++) {
			normal[i].LevelState = i < 6 ? 1 : 2;
			normal[i].updateDataMessage();
		}
		Tap("CareerButton");
		int diamonds = SavedUser().diamondsNumber;
		Tap("Chapter1/ModeToggle/ExpertModeButton");
		Tap("Chapter1/Level1");
		Tap("EnsureButton");
		Assert.Equal(diamonds - 10, SavedUser().diamondsNumber);
		// expert 1-1 to 1-6 passed and 2-1 open, saved in the expert table; the normal levels stay
		var expert = LevelDataHelper.getExpertCareerLevelDataList();
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 2, 0 }, expert.GetRange(0, 8).ConvertAll(l => l.ExpertLevelState).ToArray());
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 2, 0 }, LevelDataHelper.getLevelDataList(0).GetRange(0, 8).ConvertAll(l => l.LevelState).ToArray());
		Tap("Chapter1/Level1");
		Assert.True(Active("LevelEnsure"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARecommendedCarIsBoughtAndRacesTheLevel() {
		OpenModeMenu();
		Tap("CareerButton");
		Tap("Chapter1/Level1");
		Tap("SelectCarButton");
		// the second recommended car (i8, user car 1) is locked and costs 5000 coins
		int coins = SavedUser().goldNumber;
		Engine.Tap(Card(1));
		Engine.Frames(10);
		Tap("EnsureButton");
		Assert.False(UserCarData.getUserCarDataById("1").isLocked);
		Assert.Equal(coins - 5000, SavedUser().goldNumber);
		Engine.Tap(Card(1));
		Engine.Frames(10);
		Assert.True(Active("LevelEnsure"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarId", 0));
		Tap("SureButton", 1);
		WaitForRace();
		Assert.Equal("GameIn_Map1_LianYouChang", Engine.LoadedScene);
		Assert.Equal(1, LevelEnsure._userCarData.id);
		Assert.Equal(0, LevelEnsure.levelData.id);
	}

	[Fact]
	public void TooFewCoinsLeaveARecommendedCarLocked() {
		OpenModeMenu();
		MainScreenTopDataManager.instance.UpDateCoinLabelText(1000);
		Tap("CareerButton");
		Tap("Chapter1/Level1");
		Tap("SelectCarButton");
		Engine.Tap(Card(1));
		Engine.Frames(10);
		Assert.Null(GameObject.Find("EnsureButton"));
		Assert.True(UserCarData.getUserCarDataById("1").isLocked);
		Assert.Equal(1000, SavedUser().goldNumber);
		Assert.True(Active("SelectCar"));
	}

	[Fact]
	public void AnInvitationRaceUsesOneOfTheDaysTries() {
		// the first invitation is open once career level 1-3 is won
		PlayerPrefs.SetInt(DayilyInvitationUnlockControl.dayilyInvitationLockString + 1, 1);
		OpenModeMenu();
		Tap("CoinChallengeButton");
		Tap("YaoQingSaiSlot1");
		Assert.True(Active("LevelEnsure"));
		Assert.True(Active("LevelEnsure/LeaveNum/LeaveNum4"));
		Tap("SureButton", 1);
		WaitForRace();
		Assert.Equal("GameIn_Map1_LianYouChang", Engine.LoadedScene);
		Assert.Equal(4, LevelDataHelper.getLevelDataList(1)[0].canUseNum);
	}

	[Fact]
	public void NoTriesLeftKeepTheInvitationClosed() {
		PlayerPrefs.SetInt(DayilyInvitationUnlockControl.dayilyInvitationLockString + 1, 1);
		OpenModeMenu();
		LevelData invitation = LevelDataHelper.getLevelDataList(1)[0];
		invitation.canUseNum = 0;
		invitation.updateDataMessage();
		Tap("CoinChallengeButton");
		Tap("YaoQingSaiSlot1");
		Assert.False(Active("LevelEnsure"));
		Assert.Contains(Scenes.ScreenText(), line => line.Contains(MyLocalization.getMessageByKey("NOENOUGHCANUSENUM", Language.chinese)));
	}
}
