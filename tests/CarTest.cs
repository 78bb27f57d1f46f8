/*
 * Taps named buttons on the car screens after a boot to the main screen, then checks saved car,
 * user, part and component data and which objects are found. Coin asserts trace costs from the
 * 20000 coins the boot gives: buying the i8 for 5000 leaves 15000, one car strong upgrade leaves
 * 19000, and a component level-up then leaves 18500.
 */
using UnityEngine;
using Xunit;

/// <summary>Car carousel, refit, where to get a part.</summary>
public class CarTest : GameTest {
	/// <summary>Boots with the tutorial finished to the car carousel.</summary>
	void BootToCars() {
		// Written before BootToMainScreen so the value is already saved when the main screen
		// starts.
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
		// Errors logged while booting are dropped here, so each later Assert.Empty(Engine.Errors)
		// covers only the taps of the test itself.
		Engine.Errors.Clear();
	}

	static UserCarData SavedCar(int index) {
		// The index is the car's position in the saved list and follows the carousel: one
		// RightButton tap shows car 1, the i8, and five taps show car 5.
		return UserCarData.getUserCarDataList()[index];
	}

	static bool Shown(string path) {
		GameObject go = GameObject.Find(path);
		return go != null;
	}

	[Fact]
	public void BuysTheNextCarForCoinsThroughTheConfirmDialog() {
		BootToCars();
		Tap("RightButton");
		Assert.Equal("i8", GameObject.Find("SelectCar/CarNameLabel").GetComponent<UILabel>().text);
		Assert.Equal("5000", GameObject.Find("BuyCarButton/CarBuyPrice0").GetComponent<UILabel>().text);
		Tap("BuyCarButton");
		Tap("EnsureButton");
		Assert.Empty(Engine.Errors);
		Assert.False(SavedCar(1).isLocked);
		// 20000 coins from the boot minus the 5000 price read off CarBuyPrice0 gives 15000.
		Assert.Equal(15000, SavedUser().goldNumber);
		Assert.Equal(1, PlayerPrefs.GetInt("CarId"));
		Assert.True(Shown("SelectCar/RefitButton"));
		Assert.False(Shown("SelectCar/BuyCarButton"));
	}

	[Fact]
	public void AMoneyPricedCarStaysLockedWhenBillingAnswersUnpaid() {
		BootToCars();
		for (int i = 0; i < 5; i++) {
			Tap("RightButton");
		}
		Assert.Equal("悍马", GameObject.Find("SelectCar/CarNameLabel").GetComponent<UILabel>().text);
		Assert.Equal("精英赛车", GameObject.Find("BuyCarButton/CarBuyPrice0").GetComponent<UILabel>().text);   // the 10 yuan tier
		Tap("BuyCarButton");
		BuyCarPackage package = GameObject.Find("BuyCarPackage(Clone)").GetComponent<BuyCarPackage>();
		// Of the package's three tiers only the first is active, the one the price label names.
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(package.carPackageObj, tier => tier.activeSelf));
		Tap("BuyButton");
		Assert.Empty(Engine.Errors);
		Assert.True(SavedCar(5).isLocked);
		Assert.Equal(0, SavedUser().rechargeMoney);
		Assert.True(Shown("SelectCar/BuyCarButton"));
	}

	[Fact]
	public void RefitUpgradesTheCarAndEquipsUpgradesAndUnequipsAComponent() {
		BootToCars();
		Tap("RefitButton");
		Tap("CarStrongButton");
		// The first strong upgrade is paid in coins alone: stoneNumber goes to 1, 20000 drops to
		// 19000, and no part with base id 300401 is held afterwards.
		Assert.Equal(1, SavedCar(0).stoneNumber);
		Assert.Equal(19000, SavedUser().goldNumber);
		Assert.Empty(PartData.getAllUserPartDataByBaseId(300401));

		Tap("EquipmentSlot0");
		Tap("ComponentSlot0");
		// Slot 0 of componetIds holds the engine; -1 marks it empty, which the unequip check at
		// the end of the test expects again.
		int engineId = SavedCar(0).componetIds[0];
		Assert.NotEqual(-1, engineId);
		Assert.True(ComponentData.getUserComponentDataById(engineId).isUsed);
		UserCarData car = SavedCar(0);   // the engine's bonus counts once
		// The expected total is built element-wise with floatArraysAdd from the car's current
		// stone attributes and the engine's strong attributes.
		Assert.Equal(ToolsUtil.floatArraysAdd(car.getCarDataMessage().getCurrentStoneAttrbutes(), ComponentData.getUserComponentDataById(engineId).getStrongAttribute()), car.getTotalAttributes());

		Tap("EquipmentSlot0");
		Tap("LevelUpButton");
		Assert.Equal(1, ComponentData.getUserComponentDataById(engineId).componentStrongLevel);
		// 19000 minus 500 for the component level-up gives 18500.
		Assert.Equal(18500, SavedUser().goldNumber);
		Assert.Equal("Lv.1", GameObject.Find("RefitSecond/CurrentLevel").GetComponent<UILabel>().text);
		// the top level's missing part is bought where to get it
		Tap("NeedPart0");
		Tap("BuyPartButton");
		Tap("EnsureButton");
		Tap("LevelUpButton");
		Assert.Equal("Lv.2", GameObject.Find("RefitSecond/CurrentLevel").GetComponent<UILabel>().text);
		// Once Lv.2 is reached the nextLevel row is not found, so this level is taken as the top
		// one.
		Assert.False(Shown("RefitSecond/nextLevel"));
		Assert.Empty(Engine.Errors);

		Tap("StrikeButton");
		Assert.Equal(-1, SavedCar(0).componetIds[0]);
		Assert.False(ComponentData.getUserComponentDataById(engineId).isUsed);
	}

	[Fact]
	public void AComponentAboveThePlayersLevelIsNotEquipped() {
		BootToCars();
		Tap("RefitButton");
		Tap("EquipmentSlot0");
		// Slot 1 holds an engine whose required level, 5 in the notice below, is above the booted
		// player's level.
		Assert.Equal("高级引擎", GameObject.Find("Grid/ComponentSlot1/componentName").GetComponent<UILabel>().text);
		Tap("ComponentSlot1");
		Assert.Empty(Engine.Errors);
		Assert.Equal(string.Format(MyLocalization.getMessageByKey("LEVELNOENOUGH", Language.chinese), 5),
			GameObject.Find("GeneralNoticeFrame(Clone)/noticeLabel").GetComponent<UILabel>().text);
		Assert.Equal(-1, SavedCar(0).componetIds[0]);
		Assert.True(Shown("Refit/SingleComponentHouse"));
	}

	[Fact]
	public void TheMissingPartsOfAStarUpgradeAreBoughtWhereToGetThem() {
		BootToCars();
		Tap("RefitButton");
		Tap("CarStrongButton");
		// A second strong upgrade lacks parts, so instead of upgrading it opens the where-to-get
		// panel for the missing part, whose first way is level 1-1.
		Tap("CarStrongButton");
		Assert.Equal("特殊图纸", GameObject.Find("PartGetWay/PartNameLabel").GetComponent<UILabel>().text);
		Assert.Equal("1-1", GameObject.Find("GetWayGrid/PartGetWayObj0/getWayLabel").GetComponent<UILabel>().text);
		Tap("BuyPartButton");
		Assert.Equal("花费80钻石购买2个特殊图纸？", GameObject.Find("GeneralButton(Clone)/descriptLabel").GetComponent<UILabel>().text);
		Tap("EnsureButton");
		Assert.Equal(2, PartData.getAllUserPartDataByBaseId(300401).Count);
		// Two parts at 40 diamonds each: 1200 - 80 leaves 1120 diamonds, and two parts with base
		// id 300401 now exist.
		Assert.Equal(1200 - 2 * 40, SavedUser().diamondsNumber);
	}

	[Fact]
	public void ALockedLevelIsRefusedAndAnOpenOneIsWhereThePlayerGoes() {
		BootToCars();
		Tap("RefitButton");
		Tap("CarStrongButton");
		Tap("CarStrongButton");
		// Way 1 points at a locked level, so only a notice shows, no confirm dialog opens, and
		// LevelChapter keeps its default 0.
		Tap("PartGetWayObj1");
		Assert.Equal(MyLocalization.getMessageByKey("LEVELLOCK", Language.chinese),
			GameObject.Find("GeneralNoticeFrame(Clone)/noticeLabel").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find("GeneralButton(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("LevelChapter", 0));
		Tap("PartGetWayObj0");
		Tap("EnsureButton");
		// Confirming way 0, level 1-1, saves chapter 1, small level 1 and scene order 1 as the
		// level to play.
		Assert.Equal(1, PlayerPrefs.GetInt("LevelChapter"));
		Assert.Equal(1, PlayerPrefs.GetInt("SmallLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("SceneOrder"));
	}
}
