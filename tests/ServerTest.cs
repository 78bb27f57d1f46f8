using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Base of the tests that reach the game server: the stand-in (stubs/GameServer, built beside the tests)
/// runs on a free local port for the test, with GAME_SERVER_URL pointing at it.
/// </summary>
public abstract class ServerGameTest : GameTest {
	readonly Process server;

	protected ServerGameTest() {
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GameServer.exe") + "\" " + port);
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		server = Process.Start(start);
		string ready = server.StandardOutput.ReadLine();
		if (ready == null || !ready.StartsWith("GameServer listening")) {
			server.Kill();
			throw new InvalidOperationException("the game server did not start: " + ready);
		}
		server.StandardOutput.ReadToEndAsync();   // its request log, read so that it never blocks
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
		MainScreenSelectCar.isFirstStart = true;
		SignInControl.g_fnSignToday = null;
	}

	public override void Dispose() {
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		// the init's activity flags, back as a game without the server has them
		ToolsUtil.activityMessageControl(new int[] { 19, 20, 21, 22, 24, 25, 26, 27, 28, 29, 30, 31 }, new bool[12], new string[12][], new DateTime[12], new DateTime[12]);
		ToolsUtil.isPopup = true;
		// the seven-day event's server state and its mission list live in statics for the app's life
		typeof(SevenDayServerData).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(SevenDayMissionData).GetField("_sevenDayMissionDataList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		if (!server.HasExited) {
			server.Kill();
		}
		server.Dispose();
		base.Dispose();
	}

	/// <summary>Boots as a player past the tutorial: the main screen's first Start then sends the init (mid 3).</summary>
	protected void BootPastTutorial() {
		PlayerPrefs.SetInt("Guide", 3);
		BootToMainScreen();
	}

	/// <summary>Settings, activation code, and the code typed into its input.</summary>
	protected void EnterCode(string code) {
		Tap("TopData/SetButton", 1);
		Tap("ActiveCodeButton", 1);
		MainScreenTopDataManager.instance.exchangeCodeInput.value = code;
	}

	protected static GameObject Find(string name) {
		foreach (GameObject go in Engine.SceneObjects(true)) {
			if (go.name == name) {
				return go;
			}
		}
		return null;
	}
}

/// <summary>Init sync and saves, daily sign-in, exchange codes, against the game-server stand-in.</summary>
public class ServerTest : ServerGameTest {
	/// <summary>The app started again, past the tutorial: the main screen's first Start sends that start's init.</summary>
	void Restart() {
		Engine.Reset();
		Scenes.RegisterAll();
		ToolsUtil.isLoadingOver = false;
		MainScreenSelectCar.isFirstStart = true;
		BootPastTutorial();
	}

	/// <summary>The same player on a new install: the persistent folder is a fresh one while steps run.</summary>
	void OnASecondInstall(Action steps) {
		string secondInstall = Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(secondInstall);
		try {
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", secondInstall);
			steps();
		} finally {
			Engine.Reset();
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", persistent);
			Directory.Delete(secondInstall, true);
		}
	}

	[Fact]
	public void InitOnANewInstallRestoresTheSavedBalancesAndCars() {
		BootToMainScreen();                                                  // in the tutorial: no init yet
		EnterCode("STARTER");
		Tap("ActiveCode/ExchangeButton");                                    // car 2 and 1000 gold: the car saved (mid 4), the balances (mid 1)
		int gold = SavedUser().goldNumber, diamonds = SavedUser().diamondsNumber;
		Restart();                                                           // the player's first init restores nothing
		Assert.True(ParamsUtil.championshipsActivity_State());   // activity 25 of the init's list
		Assert.Equal(gold, SavedUser().goldNumber);
		Assert.Equal(diamonds, SavedUser().diamondsNumber);

		OnASecondInstall(() => {
			Restart();
			Assert.Equal(20000 + gold, SavedUser().goldNumber);
			Assert.Equal(diamonds * 2, SavedUser().diamondsNumber);
			Assert.False(UserCarData.getUserCarDataById("2").isLocked);
		});
	}

	[Fact]
	public void ARestoreKeepsThePartsFittedBeforeTheFirstInit() {
		BootPastTutorial();                                                  // the server knows the player from this init on
		OnASecondInstall(() => {
			Engine.Reset();
			Scenes.RegisterAll();
			BootToMainScreen();                                              // in the tutorial: no init yet
			UserCarData car = UserCarData.getUserCarDataById("1");
			car.isLocked = false;
			car.componetIds[0] = ComponentData.getAllUserComponentDataList()[0].id;
			car.saveUserCarDataMessage();                                    // the tutorial's car bought and a part fitted (sent in mid 4)
			Restart();                                                       // the first init restores the cars
			Assert.Equal(car.componetIds[0], UserCarData.getUserCarDataById("1").componetIds[0]);
		});
	}

	[Fact]
	public void SignInGivesTheDaysRewardOnce() {
		BootPastTutorial();
		Tap("SignButton");
		Tap("SignDay1");
		Assert.Equal(21000, SavedUser().goldNumber);                   // day 1 of settings.txt: 1000 gold
		Assert.True(Find("SignDay1").transform.FindChild("Signed").gameObject.activeSelf);
		Tap("SignCloseButton");
		Assert.False(Find("SignIn").activeSelf);
		Tap("SignButton");
		Assert.True(Find("SignIn").activeSelf);
		Tap("SignDay2");                                          // tomorrow's day cannot be signed today
		Assert.Equal(21000, SavedUser().goldNumber);
	}

	[Fact]
	public void TheSignInPopsUpOnAnUnsignedDayAndBackAsksToQuitAfterTheInit() {
		BootPastTutorial();
		Assert.True(Find("SignIn").activeSelf);
		Tap("SignDay1");
		Tap("SignCloseButton");
		// the app started again on the same day: the pop-up stays shut
		Engine.Reset();
		Scenes.RegisterAll();
		ToolsUtil.isLoadingOver = false;
		MainScreenSelectCar.isFirstStart = true;
		BootPastTutorial();
		Assert.False(Find("SignIn").activeSelf);
		// Back closes the gift packs that the init opened, the top one first, then asks to quit
		Back();
		Assert.Null(Find("RechargeBackGift(Clone)"));
		Back();
		Assert.Null(Find("DimePackage(Clone)"));
		Back();
		Assert.True(Find("Quit").activeSelf);
	}

	[Fact]
	public void ASecondSignInOnOneDayIsRefused() {
		BootPastTutorial();
		Tap("SignButton");
		SignInControl.getSignInfoFromServer("1");                 // today signed from elsewhere; this panel still offers day 1
		Engine.Frames(5);
		Tap("SignDay1");
		Assert.Equal(20000, SavedUser().goldNumber);
		Assert.True(Find("SignDay1").transform.FindChild("Signing").gameObject.activeSelf);
		Assert.Null(SignInControl.g_fnSignToday);                 // the refusal released the button
	}

	[Fact]
	public void AnExchangeCodeCreditsItsGiftsOnce() {
		BootToMainScreen();
		int diamonds = SavedUser().diamondsNumber;
		EnterCode("WELCOME");
		Tap("ActiveCode/ExchangeButton");
		Assert.Equal(25000, SavedUser().goldNumber);
		Assert.Equal(diamonds + 50, SavedUser().diamondsNumber);
		Assert.Contains(Scenes.ScreenText(), line => line.Contains("x5000"));
		string toasts = Toasts(() => Tap("ActiveCode/ExchangeButton"));
		Assert.Contains("兑换码已使用", toasts);
		Assert.Equal(25000, SavedUser().goldNumber);
	}

	[Fact]
	public void AnUnknownCodeIsRefused() {
		BootToMainScreen();
		EnterCode("NOSUCHCODE");
		string toasts = Toasts(() => Tap("ActiveCode/ExchangeButton"));
		Assert.Contains("兑换码无效", toasts);
		Assert.Equal(20000, SavedUser().goldNumber);
	}
}
