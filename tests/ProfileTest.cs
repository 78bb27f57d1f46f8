/*
 * Tests the player's save and the main-screen profile: the coin and diamond labels, level-ups from
 * exp, the activation code, migration of the save to a new app version, team names and renaming,
 * the id, the first tutorial, the tutorial race and the story chat. Each test boots to the main
 * screen, then reads labels under UI Root/Container or reads the save through SavedUser. The
 * migration test edits the SQLite save directly and boots a second time with changed bundled data.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

/// <summary>
/// Save migration, top bar, profile and rename, tutorial, story chat, localized text.
/// </summary>
public class ProfileTest : GameTest {
	/// <summary>
	/// Finds only active labels, since GameObject.Find skips inactive objects.
	/// </summary>
	static string Text(string path) {
		return GameObject.Find("UI Root/Container/" + path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void TopBarShowsAndSavesCoinsAndDiamonds() {
		BootToMainScreen();
		Assert.Equal("20000", Text("TopData/CoinLabel"));
		Assert.Equal("1200", Text("TopData/DiamonLabel"));

		// Each call moves both the label and the save: 20000 - 500 = 19500 gold, and 1200 - 200 =
		// 1000 diamonds.
		MainScreenTopDataManager.instance.UpDateCoinLabel(-500);
		MainScreenTopDataManager.instance.UpDateDiamonLabel(-200);

		Assert.Equal("19500", Text("TopData/CoinLabel"));
		Assert.Equal("1000", Text("TopData/DiamonLabel"));
		Assert.Equal(19500, SavedUser().goldNumber);
		Assert.Equal(1000, SavedUser().diamondsNumber);
	}

	[Fact]
	public void ExpFromARaceRaisesTheLevelAndGrantsItsReward() {
		BootToMainScreen();
		UserHelper user = SavedUser();
		user.currentExp = 350;   // level 3 starts at 300 exp and rewards 1500 gold
		// The exp is saved first, then the main screen is loaded again. Loading it raises the
		// level to 3 and adds 1500 gold, 20000 + 1500 = 21500.
		user.saveUserMessage(false);
		PlayerPrefs.SetInt("SceneOrder", 1);

		Engine.LoadScene("MainScreen");
		Engine.Frames(10);

		Assert.Equal("3", Text("TopData/LevelLabel"));
		Assert.Equal("21500", Text("TopData/CoinLabel"));
		Assert.Equal(3, SavedUser().playerLevel);
		Assert.Equal(21500, SavedUser().goldNumber);
	}

	[Fact]
	public void AnEmptyActivationCodeAsksForOneInChinese() {
		BootToMainScreen();
		Tap("TopData/SetButton");
		Tap("ActiveCodeButton");
		// Console output is captured around the tap, since toasts are written there with a [Toast]
		// prefix.
		StringWriter console = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(console);
		try {
			Tap("UI Root/Container/ActiveCode/ExchangeButton");
		} finally {
			Console.SetOut(stdout);
		}
		Assert.Contains("[Toast] 请输入兑换码", console.ToString());
	}

	[Fact]
	public void ANewVersionMigratesTheSaveAndKeepsThePlayersRows() {
		BootToMainScreen();
		// Spending 1234 gold before the new boot gives a value the new version must keep: 18766.
		MainScreenTopDataManager.instance.UpDateCoinLabel(-1234);
		// A save of the older version, which had no mission 32 yet.
		using (SqliteConnection db = new SqliteConnection("URI=file:" + Path.Combine(persistent, "userdatabase.db"))) {
			db.Open();
			// Row ids are stored encrypted, so the id 32 is passed through MD5EncryptString with
			// the database's key; exactly one row must match.
			SqliteCommand delete = new SqliteCommand("DELETE FROM MissionDataTable WHERE id = @id", db);
			delete.Parameters.AddWithValue("@id", ToolsUtil.MD5EncryptString("32", ToolsUtil.getMD5KeyString("userdatabase.db", false)));
			Assert.Equal(1, delete.ExecuteNonQuery());
		}

		// The new version: the same bundled data with another version name and code.
		string newVersion = Path.Combine(persistent, "new-version");
		Directory.CreateDirectory(newVersion);
		string bundled = Environment.GetEnvironmentVariable("UNITY_STREAMING_ASSETS");
		// Copies every bundled file, so that only android.txt differs between the two versions.
		foreach (string file in Directory.GetFiles(bundled)) {
			File.Copy(file, Path.Combine(newVersion, Path.GetFileName(file)));
		}
		File.WriteAllText(Path.Combine(newVersion, "android.txt"), "versionName=1.1\nversionCode=2\n");
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS", newVersion);

		// Resets the engine, clears isLoadingOver and registers the scenes again, as the base
		// constructor does. The persistent folder and its save stay in place for the second boot.
		Engine.Reset();
		ToolsUtil.isLoadingOver = false;
		Scenes.RegisterAll();
		BootToMainScreen();

		Assert.Equal(20000 - 1234, SavedUser().goldNumber);
		// Mission 32 is present again after the second boot.
		Assert.Equal(32, MissionHelper.getMissionDataById(32).baseId);
	}

	[Fact]
	public void ANewTeamGetsARandomName() {
		BootToMainScreen();
		// The generated name joins one of five prefixes to one of three suffixes, and
		// teamNameCreate is set to 1 once the name is made.
		string name = Text("TopData/TeamName");
		Assert.Equal(name, SavedUser().carTeamName);
		Assert.Equal(1, PlayerPrefs.GetInt("teamNameCreate", 0));
		Assert.Contains(new[] { "疾风", "雷霆", "闪电", "烈焰", "极速" }, first => name.StartsWith(first));
		Assert.Contains(new[] { "车队", "战队", "飞车队" }, last => name.EndsWith(last));
	}

	void Rename(string typed) {
		Tap("TopData/PlayerLevelButton");
		Tap("PlayerMessage/RenameButton");
		// Sets the input's value directly and runs a frame before the ensure tap.
		GameObject.Find("UI Root/Container/CarTeamRename/NameInput").GetComponent<UIInput>().value = typed;
		Engine.Frame();
		Tap("CarTeamRename/EnsureButton");
	}

	[Fact]
	public void RenamingFiltersASensitiveWord() {
		BootToMainScreen();
		// The two-character word becomes two asterisks, and the same name shows in the top bar, in
		// the profile and in the save.
		Rename("傻瓜车队");
		Assert.Equal("**车队", Text("TopData/TeamName"));
		Assert.Equal("**车队", Text("PlayerMessage/TeamName"));
		Assert.Equal("**车队", SavedUser().carTeamName);
		Assert.False(MainScreenTopDataManager.instance.MainScreenObjs[4].activeSelf);
	}

	[Fact]
	public void AnEmptyTeamNameKeepsTheOldOne() {
		BootToMainScreen();
		string name = SavedUser().carTeamName;
		// An empty input changes nothing.
		Rename("");
		Assert.Equal(name, Text("TopData/TeamName"));
		Assert.Equal(name, SavedUser().carTeamName);
		Assert.False(MainScreenTopDataManager.instance.MainScreenObjs[4].activeSelf);
	}

	[Fact]
	public void TheIdButtonShowsThePlayersId() {
		BootToMainScreen();
		Tap("TopData/PlayerLevelButton");
		Tap("PlayerMessage/GetIdButton");
		Assert.Equal("ID:10001", Text("PlayerMessage/IdLabel"));
	}

	[Fact]
	public void TheFirstTutorialShowsEachStepAndMovesOnWithEachClick() {
		BootToMainScreen();
		Assert.Equal("欢迎来到赛车世界！我是你的教练。", Text("NewPlayerGuide/GuideLabel"));
		// Three taps page through the first tutorial; after the last, its object is no longer
		// active.
		Tap("NewPlayerGuide/GuideButton");
		Assert.Equal("先来一场比赛熟悉一下操作吧。", Text("NewPlayerGuide/GuideLabel"));
		Tap("NewPlayerGuide/GuideButton");
		Tap("NewPlayerGuide/GuideButton");
		Assert.Null(GameObject.Find("NewPlayerGuide"));
	}

	static string RaceGuide() {
		GameObject label = GameObject.Find("GameInUI Root/Container/NewPlayerGuide/GuideLabel");
		// Returns null while the guide label is not active, so the wait can start before the guide
		// appears.
		return label != null ? label.GetComponent<UILabel>().text : null;
	}

	/// <summary>Runs frames until the race's tutorial guide shows this step.</summary>
	static void WaitForRaceGuide(string text) {
		// Waits up to 1000 frames; the assert then reports the text actually shown.
		for (int i = 0; i < 1000 && RaceGuide() != text; i++) {
			Engine.Frame();
		}
		Assert.Equal(text, RaceGuide());
	}

	[Fact]
	public void TheTutorialRaceGoesOnFromAKnockoutOnNitroToItsLaterGuidesAndTheReward() {
		BootToMainScreen();
		// The first tutorial is paged through before StartGameButton is tapped.
		for (int i = 0; i < 3; i++) {
			Tap("NewPlayerGuide/GuideButton");
		}
		Tap("StartGameButton");
		WaitForRaceGuide("比赛开始了！赛车会自动向前行驶。");
		// Guide taps in the race run only one frame, so each later guide is awaited with
		// WaitForRaceGuide.
		Tap("NewPlayerGuide/GuideButton", 1);
		Tap("NewPlayerGuide/GuideButton", 1);
		// on nitro from the back of the grid the kart runs into a rival
		Tap("AccelButton", 1);
		WaitForRaceGuide("氮气已经集满，点击加速按钮释放氮气！");
		Tap("NewPlayerGuide/GuideButton", 1);
		WaitForRaceGuide("过弯时按住漂移按钮可以漂移。");
		Tap("NewPlayerGuide/GuideButton", 1);
		Tap("NewPlayerGuide/GuideButton", 1);
		WaitForRaceGuide("做得好！你已经掌握了基本操作。");
		Tap("NewPlayerGuide/GuideButton", 1);
		Tap("NewPlayerGuide/GuideButton", 60);
		int coins = SavedUser().goldNumber;
		Tap("EnsureButton");
		// Confirming the result adds 50000 gold.
		Assert.Equal(coins + 50000, SavedUser().goldNumber);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheStoryChatPagesThroughItsLines() {
		BootToMainScreen();
		Assert.Equal("新来的？听说你想在这条赛道上闯出名堂。", Text("Chat/ChatLabel"));
		// Four Next taps reach the end of the chat, after which it is no longer active.
		Tap("Chat/NextButton");
		Assert.Equal("没错，我要成为最快的车手！", Text("Chat/ChatLabel"));
		Assert.Equal("狂 飙", Text("Chat/RightIcon/RightName"));
		Tap("Chat/NextButton");
		Tap("Chat/NextButton");
		Tap("Chat/NextButton");
		Assert.Null(GameObject.Find("Chat"));
	}
}
