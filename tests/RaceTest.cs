using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Races and the rules of each mode: a level of the game database is chosen as the
/// level screen does, its track scene is loaded, and the player steers with the left and right
/// buttons until the mode's rule ends the race.
/// </summary>
public class RaceTest : GameTest {
	RoadInfo road;
	PlayerController player;

	/// <summary>
	/// Boots a player past the tutorial, picks a level as LevelEnsure.SetEnsureData does (the level,
	/// the career or expert mode, the current car), takes the car models along as OnClickEnsure
	/// does and loads the level's track scene; the tutorial is finished unless another tutorial state is given.
	/// </summary>
	void StartRace(int levelType, int index, int gameMode, int guide = 3) {
		PlayerPrefs.SetInt("Guide", guide);
		PlayerPrefs.SetInt("WorldChampion", 1);
		BootToMainScreen();
		List<LevelData> levels = gameMode == 1 ? LevelDataHelper.getExpertCareerLevelDataList() : LevelDataHelper.getLevelDataList(levelType, "CommonLevelDataTable");
		LevelEnsure.levelData = levels[index];
		LevelEnsure.gameMode = gameMode;
		LevelEnsure._userCarData = UserCarData.getUserCarDataById(PlayerPrefs.GetInt("CarId", 0).ToString());
		if (MainScreenSelectCar.allCars != null) {
			MainScreenSelectCar.allCars.name = ToolsUtil.GAMEIN_ALLCARS;
			MainScreenSelectCar.allCars.SetActive(true);
		}
		Engine.Errors.Clear();
		Engine.LoadScene(Scenes.RaceScenes[LevelEnsure.levelData.trackId]);
		road = RoadInfo.g_currentRoad;
		player = (PlayerController)road.GetPlayer();
	}

	/// <summary>
	/// Runs frames with the player pressing the steer button toward the road a few waypoints ahead
	/// (or holding one button), calling each before every frame, until the result screen shows.
	/// </summary>
	int Drive(int frames, System.Action<int> each = null, int hold = 0) {
		for (int f = 0; f < frames; f++) {
			if (GameInUI.instance.gameOverObj.activeSelf) {
				return f;
			}
			Steer(hold);
			if (each != null) {
				each(f);
			}
			Engine.Frame();
		}
		return -1;
	}

	static List<GameObject> Tagged(string tag) {
		List<GameObject> found = new List<GameObject>();
		foreach (GameObject go in Engine.SceneObjects(false)) {
			if (go.tag == tag) {
				found.Add(go);
			}
		}
		return found;
	}

	bool Won() {
		return (bool)Field("_gameOverState");
	}

	GameEndData EndData() {
		return (GameEndData)Field("_myData");
	}

	static object Field(string name) {
		return typeof(CameraController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(CameraController.g_pMainCamera);
	}

	[Fact]
	public void RankedRaceRunsFromCountdownToTheFinish() {
		StartRace(0, 8, 0);
		Assert.IsType<RankedMode2EvtHandler>(road.GetGmEvtHandler());
		Assert.Equal(ToolsUtil.MAPLIANYOUCHANG, Engine.LoadedScene);
		int rank, count;
		road.GetPlayerRankIndex(out rank, out count);
		Assert.Equal(8, count);
		// the track's police car waits at its waypoint 40
		Assert.Single(Tagged("WMZ_Police"));
		Assert.True(Vector3.Distance(new Vector3(28.6f, 0f, 109.6f), Tagged("WMZ_Police")[0].transform.position) < 1f);

		// the countdown 3, 2, 1, GO, during which pause is refused; the race starts at GO
		Drive(30);
		Assert.False(KartController.IsPlaying());
		Tap("PauseButton", 1);
		Assert.False(GameInUI.instance.stopObj.activeSelf);
		Drive(110);
		Assert.True(CameraController.g_pMainCamera.isCountTimeOver());
		Assert.True(KartController.IsPlaying());
		Vector3 start = player.transform.position;
		Drive(200);
		Assert.True(Vector3.Distance(start, player.transform.position) > 30f);
		Assert.True(road.GetTime() > 5f);
		Assert.Equal("car_youxinei_zi_8", CarRank.instance.rankTotalSprite.spriteName);

		// pause: the road stops until Continue
		Tap("PauseButton", 1);
		Assert.True(GameInUI.instance.stopObj.activeSelf);
		float paused = road.GetTime();
		Vector3 at = player.transform.position;
		Engine.Frames(30);
		Assert.Equal(paused, road.GetTime());
		Assert.Equal(at, player.transform.position);
		Tap("ContinueButton", 1);
		Assert.False(GameInUI.instance.stopObj.activeSelf);

		Assert.True(Drive(3000) >= 0, "no result");
		Assert.True(Won());
		Assert.True(road.GetPlayerAchievement().m_fCoinCntX1 + road.GetPlayerAchievement().m_fCoinCntX2 > 0);
		Assert.Equal(8, EndData().carTotalRank);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CheckpointRaceIsWonWithTimeLeft() {
		StartRace(0, 1, 0);
		Assert.IsType<CheckPtMode2EvtHandler>(road.GetGmEvtHandler());
		Assert.Equal(90f, road.GetTime());
		// the player holds the right button; the rail turns the kart back along the road past the checkpoints
		Assert.True(Drive(4000, null, 1) >= 0, "no result");
		Assert.True(Won());
		Assert.True(EndData().timeRest > 0f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AGuidedWinOfTheSecondLevelGivesTheEngineAndStartsTheStrengthenGuide() {
		StartRace(0, 1, 0, 1);                                   // the tutorial race done, the car not yet bought
		int components = ComponentData.getAllUserComponentDataList().Count;
		// the race's guides (nitro, drift) come up as in the tutorial race; each is tapped on
		Assert.True(Drive(4000, f => {
			GameObject guide = Scenes.FindTappable("GuideButton");
			if (guide != null) {
				Engine.Tap(guide);
			}
		}, 1) >= 0, "no result");
		Assert.True(Won());
		Engine.Frames(30);                                       // the cards are dealt
		Tap("SelectRewardSlot(Clone)");
		Tap("CardContinueButton");
		string engine = ComponentData.getBaseComponentDataList().Find(c => c.componentType == 0).componentName;
		Assert.Equal(engine, GameObject.Find("FailedGameOverGuide(Clone)/ComponentNameLabel").GetComponent<UILabel>().text);
		Tap("FailedGameOverGuide(Clone)/EnsureButton", 300);
		Assert.Equal("MainScreen", Engine.LoadedScene);
		Assert.Equal(components + 1, ComponentData.getAllUserComponentDataList().Count);
		Assert.Contains(Scenes.ScreenText(), line => line.EndsWith("新配件已放入仓库。"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChaseIsWonByKnockingOutRivalsOnNitro() {
		StartRace(0, 2, 0);
		Assert.IsType<ChaseMode2EvtHandler>(road.GetGmEvtHandler());
		Assert.True(Drive(4000, f => {
			if (!player.IsOnNitro() && road.GetPlayerNitroCnt() >= 1f) {
				Tap("AccelButton", 0);
			}
		}) >= 0, "no result");
		Assert.True(Won(), "KOs " + EndData().nCurCnt);
		Assert.True(EndData().nCurCnt >= 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EliminationIsWonWhenEveryRivalIsOut() {
		StartRace(0, 3, 0);
		Assert.IsType<EliminationModeEvtHandler>(road.GetGmEvtHandler());
		Assert.True(Drive(6000) >= 0, "no result");
		Assert.True(Won());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SurvivalIsLostWhenHpRunsOut() {
		StartRace(0, 0, 1);
		Assert.IsType<SurviveMode2EvtHandler>(road.GetGmEvtHandler());
		// the player holds the right button and keeps running into the rail
		Assert.True(Drive(3000, null, 1) >= 0, "no result");
		Assert.False(Won());
		Assert.Equal(0f, EndData().fHP);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CoinChallengeEndsWhenTimeRunsOut() {
		StartRace(1, 0, 0);
		Assert.IsType<CoinModeEvtHandler>(road.GetGmEvtHandler());
		Assert.True(Drive(3000) >= 0, "no result");
		Assert.True(Won());
		Assert.Equal(0f, EndData().timeRest, 1);
		Assert.True(road.GetPlayerAchievement().m_fCoinCntX1 + road.GetPlayerAchievement().m_fCoinCntX2 > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GhostRaceIsWonAtTheFinish() {
		StartRace(0, 2, 1);
		Assert.IsType<GhostModeEvtHandler>(road.GetGmEvtHandler());
		Assert.True(Drive(3000) >= 0, "no result");
		Assert.True(Won());
		Assert.True(EndData().fHP > 0);
		Assert.Empty(Engine.Errors);
	}
}
