using System;
using UnityEngine;
using Xunit;

/// <summary>World championship (points, ranking, reward, points shop) and team championship.</summary>
public class ChampionTest : ServerGameTest {
	/// <summary>
	/// Boots, opens the hall from the mode menu, uploads points as the end of a championship race does
	/// (WinGameOverUI), goes back to the mode menu and opens the hall again.
	/// </summary>
	void OpenWorldChampionWith(int points) {
		BootPastTutorial();
		Tap("StartGameButton");
		Tap("WorldChampionButton");
		ServerMidRequestControl.upLoadIntegral(points, 2);
		Engine.Frames(3);
		Assert.True(ChampionShipsSeverData.getChampionShipsServerData().serverResponseState);
		Tap("ModeBackButton");
		Tap("WorldChampionButton");
	}

	static string Label(string parent, string name) {
		return Find(parent).transform.FindChild(name).GetComponentsInChildren<UILabel>(true)[0].text;
	}

	[Fact]
	public void PointsReachTheRankingItsRewardAndTheShop() {
		OpenWorldChampionWith(12000);
		Assert.Equal("1", Label("Low", "Online"));                // every player with points
		Assert.Equal("1", Label("Mid", "Online"));                // from 10000 points
		Assert.Equal("0", Label("High", "Online"));               // from 50000 points

		Tap("RankButton");
		WorldChampionRank rank = Find("Rank").GetComponent<WorldChampionRank>();
		Assert.True(rank.gameObject.activeSelf);
		Assert.Equal("1", rank.myRank.text);
		Assert.Equal("12000", rank.myPoint.text);
		int diamonds = SavedUser().diamondsNumber;
		Tap("RewardButton");                                     // place 1: 100 diamonds and 20000 gold
		Assert.Equal(40000, SavedUser().goldNumber);
		Assert.Equal(diamonds + 100, SavedUser().diamondsNumber);

		Tap("IntegralShopButton");
		IntegralShop shop = Find("IntegralShop").GetComponent<IntegralShop>();
		Assert.True(shop.gameObject.activeSelf);
		Assert.Equal("1.20万", shop.haveIntegral.text);
		Tap("IntegralShopSlot0");                                // 5000 gold for 500 points
		Assert.Equal(45000, SavedUser().goldNumber);
		Assert.Equal("1.15万", shop.haveIntegral.text);
	}

	[Fact]
	public void TheLowTierStartsARaceWithTheChosenCar() {
		OpenWorldChampionWith(0);
		LevelEnsure._userCarData = null;                         // none left by an earlier race
		Tap("LowButton", 60);
		Assert.Equal("GameIn_Map1_LianYouChang", Engine.LoadedScene);
		Assert.Equal(4, LevelDataHelper.getLevelDataList(2)[0].canUseNum);
		Assert.Equal(PlayerPrefs.GetInt("CarId", 0), LevelEnsure._userCarData.id);
	}

	[Fact]
	public void TheShopRefusesAnItemAboveThePoints() {
		OpenWorldChampionWith(600);
		Tap("IntegralShopButton");
		int diamonds = SavedUser().diamondsNumber;
		Tap("IntegralShopSlot1");                                // 50 diamonds for 1000 points
		Assert.Equal(diamonds, SavedUser().diamondsNumber);
		Assert.Contains(Scenes.ScreenText(), line => line.Contains(MyLocalization.getMessageByKey("NOENOUGHINTEGRAL", Language.chinese)));
	}

	[Fact]
	public void ATeamChampionshipOpensItsRankOnceItHasStarted() {
		BootPastTutorial();
		Tap("StartGameButton");
		Tap("CarTeamChampionButton", 3);
		Assert.False(Find("ModeSelect").activeSelf);
		GameObject first = Find("CarTeamGrid").transform.GetChild(0).gameObject;
		Engine.Tap(first);                                       // still waiting: nothing opens
		Engine.Frames(3);
		Assert.False(Find("CarTeamRank").activeSelf);

		// Three hours on (the list's clock is WharfTime1) it still waits for the last two.
		PlayerPrefs.SetString("WharfTime1", DateTime.Now.AddHours(-3).ToString("yyyy-MM-dd HH:mm:ss"));
		Engine.Frames(3);
		Engine.Tap(first);
		Engine.Frames(3);
		Assert.False(Find("CarTeamRank").activeSelf);

		// Five hours on the event starts and, past its 6000 s, ends.
		PlayerPrefs.SetString("WharfTime1", DateTime.Now.AddHours(-5).ToString("yyyy-MM-dd HH:mm:ss"));
		Engine.Frames(3);
		Engine.Tap(first);
		Engine.Frames(3);
		Assert.True(Find("CarTeamRank").activeSelf);
		Assert.False(Find("CarTeamList").activeSelf);
		Assert.True(Find("CarTeamRank").GetComponent<CarTeamChampionRank>().endSprite.gameObject.activeSelf);
		Assert.False(Find("CarTeamRank").GetComponent<CarTeamChampionRank>().joinChampionButton.gameObject.activeSelf);
		Assert.Equal(2, LevelDataHelper.getLevelDataList(2)[0].LevelState);
		Tap("ModeBackButton", 3);                                // from the rank back to the list
		Assert.True(Find("CarTeamList").activeSelf);
		Assert.False(Find("CarTeamRank").activeSelf);
	}
}
