using UnityEngine;
using Xunit;

/// <summary>Shop, VIP, diamond-to-coin exchange, level gift.</summary>
public class ShopTest : GameTest {
	public ShopTest() {
		// activity switches that only the game server turns (no server in these tests)
		ToolsUtil.isPopup = true;
		ParamsUtil.rechargeActivity_Set_IsShow(false);
		ParamsUtil.firstChargeDoubled_Set_State(false);
		AndroidJavaObject.testPayResult = null;
	}

	[Fact]
	public void ShopSellsCoinsForDiamondsAndCreditsOnlyPaidPacks() {
		BootToMainScreen();
		Tap("UI Root/Container/ShopButton");
		Tap("ShopSlot0");                                  // 10000 coins for 100 diamonds, confirmed
		Tap("GeneralButton(Clone)/EnsureButton");
		Tap("Shop/DiamonTab");
		Tap("ShopSlot3");                                  // 60 diamonds for 6 yuan: billing answers unpaid
		Tap("ShopDiamonPackage(Clone)/BuyButton");
		Assert.Equal(30000, SavedUser().goldNumber);
		Assert.Equal(1100, SavedUser().diamondsNumber);
		AndroidJavaObject.testPayResult = "0";
		Tap("ShopDiamonPackage(Clone)/BuyButton");
		Assert.Equal(1160, SavedUser().diamondsNumber);
		Assert.Equal(600, SavedUser().rechargeMoney);

		Tap("Shop/CloseButton");
		Tap("UI Root/Container/ShopButton");
		Tap("Shop/ActiveTab");
		Assert.Equal(7, GameObject.Find("Shop/ActiveGrid").transform.childCount);
		Tap("ShopSlot10");                                 // the parts gift pack: billing answers unpaid
		Assert.Contains("支付失败", Toasts(() => Tap("ShopDiamonPackage(Clone)/BuyButton")));
		Assert.Equal(1160, SavedUser().diamondsNumber);
		Assert.Equal(30000, SavedUser().goldNumber);
	}

	[Fact]
	public void CoinPackWithoutEnoughDiamondsOffersDiamonds() {
		BootToMainScreen();
		Tap("UI Root/Container/ShopButton");
		Tap("ShopSlot2");                                  // 100000 coins for 1000 of the 1200 diamonds
		Tap("GeneralButton(Clone)/EnsureButton");
		Tap("ShopSlot1");                                  // 500 diamonds more than the 200 left
		Assert.Null(GameObject.Find("GeneralButton(Clone)"));
		Assert.NotNull(GameObject.Find("ShopDiamonPackage(Clone)"));
		Assert.Equal(120000, SavedUser().goldNumber);
		Assert.Equal(200, SavedUser().diamondsNumber);
	}

	[Fact]
	public void VipLevelFromRechargeGivesItsGift() {
		BootToMainScreen();
		Tap("UI Root/Container/ShopButton");
		Tap("Shop/DiamonTab");
		AndroidJavaObject.testPayResult = "0";
		Tap("ShopSlot4");                                  // 300 diamonds for 30 yuan, paid: VIP 1
		Tap("ShopDiamonPackage(Clone)/BuyButton");
		Tap("Shop/VipTab");
		Assert.Equal(string.Format(MyLocalization.getMessageByKey("VIPLEVEL", Language.chinese), 1), GameObject.Find("Vip/currentVipLevel").GetComponent<UILabel>().text);
		Tap("Vip/GetGiftButton");                          // the VIP 0 gift, then the VIP 1 gift
		Tap("Vip/GetGiftButton");
		UserHelper user = SavedUser();
		Assert.Equal(2, user.getedVipGiftLevel);
		Assert.Equal(1, user.vipLevel);
		Assert.Equal(21000, user.goldNumber);
		Assert.Equal(1510, user.diamondsNumber);
		Assert.True(GameObject.Find("Vip/VipGift").activeSelf);
	}

	[Fact]
	public void VipGiftAboveTheVipLevelIsRefused() {
		BootToMainScreen();
		Tap("UI Root/Container/ShopButton");
		Tap("Shop/VipTab");
		Tap("Vip/GetGiftButton");                          // VIP 0's gift
		Assert.Equal("已领取1个VIP礼包", GameObject.Find("Vip/getedVipGiftLevelLabel").GetComponent<UILabel>().text);
		Tap("Vip/GetGiftButton");                          // VIP 1's: not reached
		Assert.NotNull(GameObject.Find("GeneralNoticeFrame(Clone)"));
		Assert.Equal(1, SavedUser().getedVipGiftLevel);
		Back();                                            // Back closes the top dialog: the notice, VIP 0's gift, the VIP page
		Back();
		Back();
		Assert.Null(GameObject.Find("GeneralNoticeFrame(Clone)"));
		Assert.Null(GameObject.Find("UI Root/Container/Vip"));
		Assert.NotNull(GameObject.Find("UI Root/Container/Shop"));
	}

	/// <summary>Buys the i8 for 5000 of the 20000 coins and asks for the Vulcano (20000): coins run short.</summary>
	void RunShortOfCoinsForACar() {
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
		Tap("RightButton");
		Tap("BuyCarButton");
		Tap("GeneralButton(Clone)/EnsureButton");
		Tap("RightButton");
	}

	[Fact]
	public void DiamondsExchangeForCoins() {
		RunShortOfCoinsForACar();
		Tap("BuyCarButton");
		Tap("NoCoinGeneralButton(Clone)/EnsureButton");    // 1000 diamonds for 1000000 coins
		Assert.Equal(1015000, SavedUser().goldNumber);
		Assert.Equal(200, SavedUser().diamondsNumber);
		Assert.Null(GameObject.Find("NoCoinGeneralButton(Clone)"));
	}

	[Fact]
	public void ExchangeWithoutEnoughDiamondsOffersDiamonds() {
		RunShortOfCoinsForACar();
		UserHelper user = SavedUser();
		user.diamondsNumber = 500;
		user.saveUserMessage(false);
		Tap("BuyCarButton");
		Tap("NoCoinGeneralButton(Clone)/EnsureButton");    // 1000 needed
		Assert.NotNull(GameObject.Find("ShopDiamonPackage(Clone)"));
		Assert.Equal(15000, SavedUser().goldNumber);
		Assert.Equal(500, SavedUser().diamondsNumber);
	}

	[Fact]
	public void LevelGiftGivesItsRewardAtItsLevel() {
		BootToMainScreen();
		Tap("WareHouseButton");
		Tap("LevelGiftTab");
		Tap("LevelGiftButton(Clone)");                     // the level-1 gift: its box opens, then its dialog
		Engine.Frames(60);
		Tap("LevelGift/GetRewardButton");
		UserHelper user = SavedUser();
		Assert.Equal(21000, user.goldNumber);
		Assert.Equal(1210, user.diamondsNumber);
		Assert.Equal(5, LevelPackageData.getUserLevelPackageDataById(0).needLevel);   // the next gift in its place
	}

	[Fact]
	public void LevelGiftAboveThePlayerLevelStaysShut() {
		BootToMainScreen();
		Tap("WareHouseButton");
		Tap("LevelGiftTab");
		Tap("LevelGiftButton(Clone)#2");                   // the level-2 gift
		Tap("LevelGift/GetRewardButton");
		Assert.Null(GameObject.Find("UI Root/Container/LevelGift"));
		Assert.Equal(20000, SavedUser().goldNumber);
		Assert.Equal(2, LevelPackageData.getUserLevelPackageDataById(1).needLevel);
	}
}
