/*
 * Drives the warehouse, the part house and the chest shop through taps, then checks the save (read
 * back through SavedUser) and the labels on screen. Each test boots to the main screen and clears
 * Engine.Errors, so only errors raised by its own taps count. It also keeps a UserHelper taken
 * before the taps, to compare gold, diamonds and capacities against. Two tests first cut the
 * diamonds to 5 with UpDateDiamonLabel, so that a purchase takes its refusal path.
 */
using UnityEngine;
using Xunit;

/// <summary>Part house and warehouse; chest draws.</summary>
public class HouseTest : GameTest {
	/// <summary>
	/// Reads a label by scene path. GameObject.Find returns only active objects, so the label's
	/// panel must already be open; otherwise GetComponent is called on null and the test fails.
	/// </summary>
	static string Text(string path) {
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void WareHouseSellsAPartAndExpandsForDiamonds() {
		BootToMainScreen();
		Engine.Errors.Clear();
		UserHelper before = SavedUser();
		int parts = PartData.getAllUserPartDataList().Count;
		Tap("WareHouseButton");
		// The label shows the count, then the capacity: for example, 30 parts in a pack of 50
		// reads "30/50".
		Assert.Equal(parts + "/" + before.packMaterialCapacity, Text("WareHouse/TotalNumLabel"));

		// Sells the first listed part, which leaves one part fewer in the save and 100 gold more.
		Tap("WareHouse/PartGrid/partSlotClon0");
		Tap("EnsureButton");
		Assert.Equal(parts - 1, PartData.getAllUserPartDataList().Count);
		Assert.Equal(before.goldNumber + 100, SavedUser().goldNumber);

		Tap("WareHouse/ComponentTab");
		Tap("WareHouse/TopToggles/EngineToggle");
		// With the engine toggle on, every slot shown has type 0, the type RaceTest looks up as
		// the engine component.
		MainScreenComponentHouseSlot[] shown = GameObject.Find("WareHouse/ComponentGrid").GetComponentsInChildren<MainScreenComponentHouseSlot>();
		Assert.NotEmpty(shown);
		Assert.All(shown, slot => Assert.Equal(0, slot.type));
		Tap("WareHouse/PartTab");

		// Expanding the warehouse costs 20 diamonds for 10 more places, and the second half of the
		// label follows the new capacity at once.
		Tap("WareHouse/AddPackButton");
		Tap("EnsureButton");
		Assert.Equal(before.diamondsNumber - 20, SavedUser().diamondsNumber);
		Assert.Equal(before.packMaterialCapacity + 10, SavedUser().packMaterialCapacity);
		Assert.Equal((parts - 1) + "/" + (before.packMaterialCapacity + 10), Text("WareHouse/TotalNumLabel"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PartHouseSellsSelectedComponentsAndKeepsTheExpansion() {
		// past the tutorial: the first car is the player's, so its refit button shows
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
		Engine.Errors.Clear();
		UserHelper before = SavedUser();
		// Counted after the boot, so selling two must leave exactly two fewer rows in the save and
		// two fewer children in the grid.
		int components = ComponentData.getAllUserComponentDataList().Count;
		Tap("RefitButton");
		Tap("PartRefitButton");
		Tap("PartHouseButton");
		Assert.Equal(components + "/" + before.packComponentCapacity, Text("PartHouse/HouseTotalNumLabel"));

		Tap("HouseComponentGrid/componentSlotClon0/SelectButton");
		Tap("HouseComponentGrid/componentSlotClon1/SelectButton");
		Tap("BatchSaleButton");
		// Only the two selected slots are carried into the batch-sale list.
		Assert.Equal(2, GameObject.Find("BatchSaleGrid").transform.childCount);
		Tap("BatchEnsureButton");
		Assert.Equal(components - 2, ComponentData.getAllUserComponentDataList().Count);
		// an engine (200) and a better engine (600)
		Assert.Equal(before.goldNumber + 800, SavedUser().goldNumber);
		Assert.Equal(components - 2, GameObject.Find("HouseComponentGrid").transform.childCount);
		Assert.Equal((components - 2) + "/" + before.packComponentCapacity, Text("PartHouse/HouseTotalNumLabel"));

		// The part house expansion is expected to cost 2 diamonds for 10 places, unlike the 20 the
		// warehouse charges.
		Tap("HouseAddPackButton");
		Tap("EnsureButton");
		Assert.Equal(before.diamondsNumber - 2, SavedUser().diamondsNumber);
		Assert.Equal(before.packComponentCapacity + 10, SavedUser().packComponentCapacity);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExpansionWithoutEnoughDiamondsKeepsTheCapacity() {
		BootToMainScreen();
		Engine.Errors.Clear();
		// Passing minus the current diamonds plus 5 leaves exactly 5: 1200 + (-1200 + 5) = 5,
		// fewer than the 20 a warehouse expansion costs.
		MainScreenTopDataManager.instance.UpDateDiamonLabel(-SavedUser().diamondsNumber + 5, 0);
		UserHelper before = SavedUser();
		Tap("WareHouseButton");
		Tap("WareHouse/AddPackButton");
		Tap("EnsureButton");
		Assert.Equal(5, SavedUser().diamondsNumber);
		Assert.Equal(before.packMaterialCapacity, SavedUser().packMaterialCapacity);
		// the diamond pack offer instead
		Assert.True(GameObject.Find("ShopDiamonPackage(Clone)") != null);
	}

	[Fact]
	public void ChestBoughtOpenedAndCardFlippedAddsThePart() {
		BootToMainScreen();
		Engine.Errors.Clear();
		UserHelper before = SavedUser();
		int items = PartData.getAllUserPartDataList().Count + ComponentData.getAllUserComponentDataList().Count;
		Tap("TradingHallButton");
		Tap("NormalContainerButton");
		// A normal chest is priced in gold, and buying one takes those 1000 gold from the save.
		Assert.Equal("1000", Text("WharfSecondObject/Price0"));
		Tap("BuyOneButton");
		Assert.Equal(before.goldNumber - 1000, SavedUser().goldNumber);
		// Forty frames let the opening run before the card screen is looked for.
		Tap("OpenBoxButton", 40);
		Assert.True(GameObject.Find("WharfFourthObject") != null);
		Tap("SingleCard/WharfLockCard");
		// The flipped card may hold a part or a component, so the two lists are summed.
		Assert.Equal(items + 1, PartData.getAllUserPartDataList().Count + ComponentData.getAllUserComponentDataList().Count);
		Assert.True(GameObject.Find("CardButtons") != null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TenChestsWithoutEnoughDiamondsAreNotBought() {
		BootToMainScreen();
		Engine.Errors.Clear();
		MainScreenTopDataManager.instance.UpDateDiamonLabel(-SavedUser().diamondsNumber + 5, 0);
		Tap("TradingHallButton");
		Tap("HighContainerButton");
		// Buying ten high chests with only 5 diamonds leaves the shop on its second screen. The
		// third screen never opens, and the diamond pack offer shows.
		Tap("BuyTenButton");
		Assert.Equal(5, SavedUser().diamondsNumber);
		Assert.True(GameObject.Find("WharfSecondObject") != null);
		Assert.True(GameObject.Find("WharfThirdObject") == null);
		Assert.True(GameObject.Find("ShopDiamonPackage(Clone)") != null);
	}
}
