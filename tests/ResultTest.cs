/*
 * Plays career races to their end and checks the result screens: cards dealt and turned, rewards
 * credited with the VIP bonus, the next level unlocked and the win counted, or nothing paid on a
 * loss. StartCareerRace fills the career lists and LevelEnsure before loading the level's track
 * scene. EndRace then triggers game over and steps frames until the game-over object is active.
 * Each test snapshots SavedUser before a tap and compares it with SavedUser afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The race result screens.</summary>
public class ResultTest : GameTest {
	/// <summary>
	/// Boots, picks a career level from the database as the career screen and SetEnsureData do,
	/// and loads its race.
	/// </summary>
	void StartCareerRace(int index) {
		// Guide 3 boots past the tutorial, as BootPastTutorial in the server tests does.
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
		CareerDataManager.careerModeDataList = LevelDataHelper.getLevelDataList(0, "CommonLevelDataTable");
		CareerDataManager.careerExpertDataList = LevelDataHelper.getExpertCareerLevelDataList();
		// Both career lists are set before this so the indexed level comes from the freshly loaded
		// table.
		LevelEnsure.levelData = CareerDataManager.careerModeDataList[index];
		LevelEnsure.gameMode = 0;
		// The saved CarId picks the car, with 0 when none is saved.
		LevelEnsure._userCarData = UserCarData.getUserCarDataById(PlayerPrefs.GetInt("CarId", 0).ToString());
		Engine.LoadScene(Scenes.RaceScenes[LevelEnsure.levelData.trackId]);
		Engine.Frames(5);
		// Cleared so that later Assert.Empty(Engine.Errors) checks only see errors from the result
		// flow, not from loading.
		Engine.Errors.Clear();
	}

	/// <summary>The race ends as the mode handlers end it: the camera swings round, then the result screen opens.</summary>
	static void EndRace(bool win, GameEndData data) {
		RoadInfo.g_currentRoad.OnGameOver();
		CameraController.g_pMainCamera.isGameOver = true;
		CameraController.g_pMainCamera.setGameOverCameraMoveInit(win, data);
		// Waits at most 600 frames for gameOverObj; if it never shows, the loop still ends and the
		// Shown asserts fail instead of hanging.
		for (int i = 0; i < 600 && !GameInUI.instance.gameOverObj.activeSelf; i++) {
			Engine.Frame();
		}
		Engine.Frames(2);
	}

	static float MissionCount(int attribute) {
		return MissionHelper.getMissionDataList().Find(m => m.missionattribute == attribute).currentTargetNum;
	}

	static bool Shown(string path) {
		// GameObject.Find only returns active objects, so an inactive screen counts as not shown.
		return GameObject.Find(path) != null;
	}

	static List<WinGameOverCardSlot> Cards() {
		return new List<WinGameOverCardSlot>(GameObject.Find("SelectCard/CardGrid").GetComponentsInChildren<WinGameOverCardSlot>());
	}

	[Fact]
	public void ACareerWinDealsCardsThenCreditsTheRewardsWithTheVipBonusUnlocksTheNextLevelAndCountsTheWin() {
		StartCareerRace(0);
		UserHelper before = SavedUser();
		// Saved before the race ends, so the reward is computed with the VIP bonus.
		before.vipLevel = 1;
		before.saveUserMessage(true);
		float wins = MissionCount(8);
		EndRace(true, new GameEndData(1, 6));
		Assert.True(Shown("GameOver/SelectCard"));
		Assert.Equal(6, Cards().Count);
		Engine.Tap(Cards()[0].gameObject);
		// Taken after the card tap, so the card's own payout is kept apart from the race reward.
		UserHelper afterCard = SavedUser();

		Tap("CardContinueButton");
		Assert.Empty(Engine.Errors);
		Assert.True(Shown("GameOver/WinTop/WinSprite"));
		Assert.True(Shown("GameOver/WinTop/ContinueChallengeButton"));
		UserHelper after = SavedUser();
		// first clear of level 0: 500 coins, 50 exp, 5 diamonds; VIP 1 adds half to coins and exp
		Assert.Equal(afterCard.goldNumber + 750 + GameInUI.instance.coinNum, after.goldNumber);
		Assert.Equal(afterCard.diamondsNumber + 5, after.diamondsNumber);
		// Exp is compared with the snapshot from before the race.
		Assert.Equal(before.currentExp + 75, after.currentExp);
		List<LevelData> levels = LevelDataHelper.getLevelDataList(0, "CommonLevelDataTable");
		Assert.Equal(1, levels[0].PassLevelNum);
		Assert.Equal(1, levels[0].LevelState);
		// Level 1 is 2 after a win; the loss test sees 0 there.
		Assert.Equal(2, levels[1].LevelState);
		Assert.Equal(wins + 1, MissionCount(8));
	}

	[Fact]
	public void ALossOpensTheLossScreenAndCreditsNothing() {
		StartCareerRace(0);
		int gold = SavedUser().goldNumber;
		EndRace(false, new GameEndData(5, 6));
		Assert.True(Shown("GameOver/WinTop/LoseSprite"));
		Tap("LoseContinueButton");
		Assert.True(Shown("GameOver/FailureTop/StrongButton"));
		Assert.Empty(Engine.Errors);
		Assert.Equal(gold, SavedUser().goldNumber);
		Assert.Equal(0, LevelDataHelper.getLevelDataList(0, "CommonLevelDataTable")[1].LevelState);
		Tap("FailBackButton", 200);
		Assert.Equal("MainScreen", Engine.LoadedScene);
	}

	[Fact]
	public void ACardTurnsOnceAndPaysAndNoCardTurnsWhenNoTurnsAreLeft() {
		StartCareerRace(0);
		EndRace(true, new GameEndData(1, 6));
		List<WinGameOverCardSlot> cards = Cards();
		// A fresh race deals 3 turns.
		Assert.Equal("3", GameObject.Find("SelectCard/TurnCardNum").GetComponent<UILabel>().text);
		Assert.DoesNotContain(Scenes.ScreenText(), line => line.Contains("SelectRewardSlot"));   // face down: no name or amount
		for (int i = 0; i < 3; i++) {
			UserHelper before = SavedUser();
			Engine.Tap(cards[i].gameObject);
			// A second tap on the same card must not pay again; the balances are checked once,
			// after both taps.
			Engine.Tap(cards[i].gameObject);
			Assert.True(cards[i].rewardSprite.gameObject.activeSelf);
			// The label's first character is dropped before the amount is parsed.
			int num = int.Parse(cards[i].numLabel.text.Substring(1));
			// Only a card named 金币 adds to gold and only one named 钻石 adds to diamonds; any other
			// name leaves both unchanged.
			Assert.Equal(before.goldNumber + (cards[i].nameLabel.text == "金币" ? num : 0), SavedUser().goldNumber);
			Assert.Equal(before.diamondsNumber + (cards[i].nameLabel.text == "钻石" ? num : 0), SavedUser().diamondsNumber);
		}
		Assert.Equal("0", GameObject.Find("SelectCard/TurnCardNum").GetComponent<UILabel>().text);

		UserHelper spent = SavedUser();
		Engine.Tap(cards[3].gameObject);
		// With 0 turns left, a fourth card stays face down and pays nothing.
		Assert.False(cards[3].rewardSprite.gameObject.activeSelf);
		Assert.Equal(spent.goldNumber, SavedUser().goldNumber);
		Assert.Equal(spent.diamondsNumber, SavedUser().diamondsNumber);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASavedTurnIsSpentFirstAndTheRacesTurnsDropByOne() {
		StartCareerRace(0);
		UserHelper saved = SavedUser();
		saved.turnCardNum = 1;
		saved.saveUserMessage(false);
		EndRace(true, new GameEndData(1, 6));
		Engine.Tap(Cards()[0].gameObject);
		Assert.Equal(0, SavedUser().turnCardNum);
		// The saved turn went first, and the label shows the race's 3 turns less one, which is 2.
		Assert.Equal("2", GameObject.Find("SelectCard/TurnCardNum").GetComponent<UILabel>().text);
		Engine.Tap(Cards()[1].gameObject);
		Assert.True(Cards()[1].rewardSprite.gameObject.activeSelf);
	}
}
