using UnityEngine;

public static partial class Scenes {
	/// <summary>
	/// A race scene: the camera with the start countdown, the race UI, the car models, then the
	/// road (RoadInfo.Awake picks the mode's rules and builds the racers, so everything it reaches
	/// must exist before it, as Awake runs in creation order) and last the rails along its edges.
	/// </summary>
	static void BuildGameIn() {
		GameObject camera = Root("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		Child(camera, "FengXian");
		CameraController cameraController = camera.AddComponent<CameraController>();
		cameraController.startAudio = RaceClips("Music/CountDown", 4);
		cameraController.propAudio = RaceClips("Music/Prop", 2);
		cameraController.BgGameInAudioClip = RaceClips("Music/GameIn", 2);

		GameObject container = UiRoot("GameInUI Root");
		GameObject uiCamera = Child(container, "Camera");
		uiCamera.AddComponent<Camera>();
		uiCamera.AddComponent<UICamera>();
		uiCamera.AddComponent<SteerGravity>().enabled = false;
		Child(container, "CarColliderEffect");
		GameObject gameInMain = Child(container, "GameInMainUI");
		// the start countdown 3, 2, 1, GO; its collider blocks taps until GO
		GameObject countdown = Child(gameInMain, "Sprite");
		countdown.AddComponent<BoxCollider>();
		cameraController.startCameraNum = new GameObject[] {
			Child(countdown, "3", false), Child(countdown, "2", false), Child(countdown, "1", false), Child(countdown, "GO", false)
		};
		GameInUI ui = gameInMain.AddComponent<GameInUI>();
		ui.uiCamera = uiCamera.GetComponent<UICamera>();
		ui.LeftTopObj = new GameObject[] {
			Child(gameInMain, "Rank"), Child(gameInMain, "Time"), Child(gameInMain, "CheckPoint"), Child(gameInMain, "KO"), Child(gameInMain, "Coin")
		};
		CarRank rank = Child(ui.LeftTopObj[0], "CarRank").AddComponent<CarRank>();
		rank.rankPlayerSprite = Widget<UISprite>(rank.gameObject, "Player");
		rank.rankPlayerSprite.gameObject.AddComponent<TweenScale>();
		rank.rankTotalSprite = Widget<UISprite>(rank.gameObject, "Total");
		rank.rankTotalSprite.gameObject.AddComponent<TweenScale>();
		GameInRunTime runTime = ui.LeftTopObj[1].AddComponent<GameInRunTime>();
		runTime.runTimeSprite = Widgets<UISprite>(ui.LeftTopObj[1], "Digit", 6);
		runTime.timeorCountDownTime = Widgets<UISprite>(ui.LeftTopObj[1], "Clock", 2);
		ui.totalCheckPoints = Widgets<UISprite>(ui.LeftTopObj[2], "Total", 2);
		ui.getedCheckPoint = Widgets<UISprite>(ui.LeftTopObj[2], "Geted", 2);
		ui.totalKoNum = Widgets<UISprite>(ui.LeftTopObj[3], "Total", 2);
		ui.getedKoNum = Widgets<UISprite>(ui.LeftTopObj[3], "Geted", 2);
		ui.getCoinObj = ui.LeftTopObj[4];
		ui.coinNumSprite = Widgets<UISprite>(ui.getCoinObj, "Coin", 6);
		ui.getDiamonObj = Child(gameInMain, "Diamond");
		ui.diamonSprite = Widgets<UISprite>(ui.getDiamonObj, "Digit", 3);
		ui.integralObj = Child(gameInMain, "Integral");
		ui.integralSprite = Widgets<UISprite>(ui.integralObj, "Digit", 6);
		ui.worldChampionNameObj = Child(gameInMain, "WorldChampionName");
		ui.worldChampionName = Widgets<UISprite>(ui.worldChampionNameObj, "Name", 3);
		ui.driftDistanceObj = Child(gameInMain, "DriftDistance");
		ui.driftDistance = Widgets<UISprite>(ui.driftDistanceObj, "Digit", 6);
		ui.sprintTimeObj = Child(gameInMain, "SprintTime");
		ui.sprintTime = Widgets<UISprite>(ui.sprintTimeObj, "Digit", 6);
		// the nitro gauge: its background glows (a tween and a child) while there is nitro
		GameObject nitro = Child(gameInMain, "Nitro");
		ui.accBgGround = Widget<UISprite>(nitro, "AccBg");
		ui.accBgGround.gameObject.AddComponent<TweenColor>();
		ui.accBgGround.gameObject.AddComponent<TweenScale>();
		Child(ui.accBgGround.gameObject, "Glow");
		ui.nitroAccSprite = Widget<UISprite>(nitro, "Acc");
		ui.nitroYellowSprite = Widget<UISprite>(nitro, "Yellow");
		ui.nitroWhiteSprite = Widget<UISprite>(nitro, "White");
		ui.maxNitroAccEffect = Child(nitro, "MaxEffect");
		ui.carBrokenObj = Child(gameInMain, "CarBroken");
		ui.carHp = Widget<UISprite>(ui.carBrokenObj, "Hp");
		ui.countDownTimeObj = Child(gameInMain, "CountDownTime");
		ui.countDownTimeObj.AddComponent<GameInCountDown>().timeSprtie = Widgets<UISprite>(ui.countDownTimeObj, "Digit", 4);
		ui.eliminateObj = Child(gameInMain, "Eliminate");
		EliminateTime eliminate = ui.eliminateObj.AddComponent<EliminateTime>();
		eliminate.timeSprite = Widget<UISprite>(ui.eliminateObj, "Time");
		eliminate.timeSprite.spriteName = "";
		eliminate.timeSprite.gameObject.AddComponent<Animator>();
		eliminate.runtimeAnimatorController = new RuntimeAnimatorController[5];
		for (int i = 0; i < 5; i++) {
			eliminate.runtimeAnimatorController[i] = Resources.Load<RuntimeAnimatorController>("Animator/EliminateTime" + (i + 1));
		}
		ui.passLevelDescript = Child(gameInMain, "PassLevelDescript").AddComponent<UILabel>();
		// the steer buttons (touch control) and the drift button (tilt control), each held by a press
		ui.leftButton = Child(gameInMain, "LeftButton");
		PressButton(ui.leftButton.AddComponent<SteerButton>()).nLRBtn = -1;
		ui.rightButton = Child(gameInMain, "RightButton");
		PressButton(ui.rightButton.AddComponent<SteerButton>()).nLRBtn = 1;
		ui.driftSprite = Child(gameInMain, "DriftButton");
		PressButton(ui.driftSprite.AddComponent<DriftBtn>());
		MessageButton(gameInMain, "AccelButton", gameInMain, "OnClickAccelButton");
		MessageButton(gameInMain, "PauseButton", gameInMain, "OnClickPause");
		ui.stopObj = BuildPause(container, ui, uiCamera);
		BuildGameOverScreens(container, gameInMain);

		BuildAllCars();
		RoadInfo road = Root("RoadInfo").AddComponent<RoadInfo>();
		road.m_roadCfg = RoadOf(Engine.LoadedScene);
		Root("Rails").AddComponent<TrackRails>();
	}

	/// <summary>An event trigger on the button's object: a press calls its OnButtonDown, the release its OnButtonnUp.</summary>
	static T PressButton<T>(T button) where T : MonoBehaviour {
		UIEventTrigger trigger = button.gameObject.AddComponent<UIEventTrigger>();
		trigger.onPress.Add(new EventDelegate(button, "OnButtonDown"));
		trigger.onRelease.Add(new EventDelegate(button, "OnButtonnUp"));
		return button;
	}

	/// <summary>
	/// The pause dialog that the pause button opens: a button per setting with the mark GameInSet shows while
	/// it is on, going on, back to the main screen, and the user and activation-code panels. The steering
	/// button also carries ChangeCarsControl (its background sprite names the mode), which the tap switches
	/// along with the dialog.
	/// </summary>
	static GameObject BuildPause(GameObject container, GameInUI ui, GameObject uiCamera) {
		GameObject stop = Child(container, "GameInSet", false);
		GameInSet set = stop.AddComponent<GameInSet>();
		set.leftButton = ui.leftButton;
		set.rightButton = ui.rightButton;
		set.driftSprite = ui.driftSprite.AddComponent<UIButton>();
		set.uiCamera = uiCamera.GetComponent<UICamera>();
		set.continueGame = MessageButton(stop, "ContinueButton", stop, "OnClickCloseButton");
		set.musicToggle = PauseToggle(stop, "MusicButton", "OnClickMusicToggle");
		set.soundToggle = PauseToggle(stop, "SoundButton", "OnClickSoundToggle");
		set.controlToggle = PauseToggle(stop, "ControlButton", "ChangeControl");
		set.shakeToggle = PauseToggle(stop, "ShakeButton", "OnShakeToggle");
		MessageButton(stop, "BackToMainScreenButton", stop, "OnClickBackToMainScreen");
		// the user-terms and activation-code panels, each over the dialog with its close button
		MessageButton(stop, "UserButton", stop, "OnClickUser");
		set.userObj = Child(stop, "UserAbout", false);
		set.userObj.AddComponent<UseRule>();
		MessageButton(set.userObj, "CloseButton", set.userObj, "OnClickCloseButton");
		MessageButton(stop, "AcodeButton", stop, "OnClickAcode");
		set.acode = Child(stop, "ActiveCode", false);
		set.acode.AddComponent<AcodeExchange>();
		MessageButton(set.acode, "CloseButton", set.acode, "OnClickCloseButton");

		GameObject control = set.controlToggle.transform.parent.gameObject;
		control.AddComponent<UISprite>();
		ChangeCarsControl cars = control.AddComponent<ChangeCarsControl>();
		cars.leftButton = ui.leftButton;
		cars.rightButton = ui.rightButton;
		cars.driftSprite = ui.driftSprite.AddComponent<UISprite>();
		ButtonMessage(control, null, "ChangeControl");
		return stop;
	}

	/// <summary>A pause-dialog button calling function on the dialog, with the mark shown while the setting is on.</summary>
	static UISprite PauseToggle(GameObject stop, string name, string function) {
		return Widget<UISprite>(MessageButton(stop, name, stop, function), "On");
	}

	/// <summary>
	/// The car models the racers are copied from: the level screen brings the main screen's set
	/// along as GameInAllCars; a race started on its own makes one, a model per car (a model's
	/// layout is a blank one the engine would load).
	/// </summary>
	static void BuildAllCars() {
		GameObject cars = GameObject.Find(ToolsUtil.GAMEIN_ALLCARS);
		if (cars == null) {
			cars = Root(ToolsUtil.GAMEIN_ALLCARS);
		}
		if (CarData._carDataList == null || CarData._carDataList.Count == 0) {
			CarData.getBaseCarDataList();
		}
		foreach (CarData car in CarData._carDataList) {
			if (cars.transform.Find(car.carName) == null) {
				GameObject model = (GameObject)Object.Instantiate(Resources.Load("AllCars/" + car.carName));
				model.name = car.carName;
				model.transform.parent = cars.transform;
			}
		}
	}

	/// <summary>The track of a race scene; "GameIn" plays the chosen level's track.</summary>
	static RoadInfo.LevelCfg RoadOf(string scene) {
		if (scene == "GameIn") {
			int track = LevelEnsure.levelData != null ? LevelEnsure.levelData.trackId : 1;
			scene = track >= 1 && track <= 6 ? RaceScenes[track] : RaceScenes[1];
		}
		switch (scene) {
			case ToolsUtil.MAPHUANGYUAN: return RoadInfo.LevelCfg.TYPE_HUANGYUAN;
			case ToolsUtil.MAPKUANGYEDUSHI: return RoadInfo.LevelCfg.TYPE_KUANGYEDUSHI;
			case ToolsUtil.MAPBALI: return RoadInfo.LevelCfg.TYPE_BALI;
			case ToolsUtil.MAPZHONGGUOFENG: return RoadInfo.LevelCfg.TYPE_ZHONGGUOFENG;
			case ToolsUtil.MAPTAIHU: return RoadInfo.LevelCfg.TYPE_TaiHu;
			default: return RoadInfo.LevelCfg.Type_HUAGONGCHANG;
		}
	}

	/// <summary>
	/// The layouts of the race pop-ups that the scripts fill in: their digit sprites
	/// (DestroySelf.pointSprite: one for an added time or a place, four digits and the points mark
	/// for added points), the tutorial race's reward that follows its game-over guide (the
	/// chest, then the panel whose button credits the reward), and the guide after a guided 1-2 win
	/// (the engine part's name and the button that gives it and returns to the main screen).
	/// </summary>
	static void RegisterRacePrefabs() {
		Engine.RegisterPrefab("GameInProp/PassCheckPoint", p => p.AddComponent<DestroySelf>().pointSprite = Widgets<UISprite>(p, "Digit", 1));
		Engine.RegisterPrefab("GameInProp/EliminateNotice", p => p.AddComponent<DestroySelf>().pointSprite = Widgets<UISprite>(p, "Place", 1));
		Engine.RegisterPrefab("GameInProp/AddPointObject", p => p.AddComponent<DestroySelf>().pointSprite = Widgets<UISprite>(p, "Digit", 5));
		Engine.RegisterPrefab("NewPlayerGuidePrefab/NewGuideGameOver", p => ButtonMessage(p.AddComponent<NewPlayerGuideGameover>().obj2.transform.FindChild("Sprite/EnsureButton").gameObject, p, "OnClickEnsureButton"));
		Engine.RegisterPrefab("NewPlayerGuidePrefab/FailedGameOverGuide", p => {
			p.AddComponent<FailedGameOverGuide>().componentNameLabel = Widget<UILabel>(p, "ComponentNameLabel");
			MessageButton(p, "EnsureButton", p, "ensureButtonClick");
		});
	}

	static AudioClip[] RaceClips(string path, int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) {
			clips[i] = Resources.Load<AudioClip>(path + i);
		}
		return clips;
	}

	/// <summary>
	/// What the race camera shows of the player's kart (clock, where it drives, the nitro gauge, the rank,
	/// health bar and knockouts as the HUD shows them) and, once the result screen is up, its win or lose banner; null off a race.
	/// </summary>
	static string RaceView() {
		RoadInfo road = RoadInfo.g_currentRoad;
		if (road == null || road.GetPlayer() == null) {
			return null;
		}
		Transform kart = road.GetPlayer().transform;
		string view = string.Format("race: time {0:0.0}, kart at ({1:0}, {2:0}) heading {3:0}, nitro {4:0.0}", road.GetTime(), kart.position.x, kart.position.z, kart.eulerAngles.y, road.GetPlayerNitroCnt());
		if (road.GetRankedRacers() != null) {
			int rank, count;
			road.GetPlayerRankIndex(out rank, out count);
			view += string.Format(", rank {0}/{1}", rank, count);
		}
		if (GameObject.Find("GameInMainUI/CarBroken") != null) {
			view += string.Format(", HP {0:0%}", GameInUI.instance.carHp.transform.localScale.x);
		}
		if (GameObject.Find("GameInMainUI/KO") != null) {
			view += ", KO " + HudNumber(GameInUI.instance.getedKoNum) + "/" + HudNumber(GameInUI.instance.totalKoNum);
		}
		if (GameObject.Find("GameInUI Root/Container/GameOver") != null) {
			bool lost = GameObject.Find("GameOver/WinTop/LoseSprite") != null || GameObject.Find("GameOver/FailureTop") != null;
			view += lost ? ", result: lost" : ", result: won";
		}
		return view;
	}

	/// <summary>The number that HUD digit sprites ("..._zi_N") spell.</summary>
	static string HudNumber(UISprite[] digits) {
		string number = "";
		foreach (UISprite digit in digits) {
			number += digit.spriteName.Substring(digit.spriteName.LastIndexOf('_') + 1);
		}
		return number;
	}

	/// <summary>The result screens that a finished race opens.</summary>
	static partial void BuildGameOverScreens(GameObject container, GameObject gameInMain);
}

/// <summary>
/// The track's rails that the scene's geometry would hold: along both edges of the road that the
/// waypoints make (RoadInfo.Awake has built them before this Awake), a solid box tagged WMZ_Rail
/// from each waypoint's edge point to the next one's.
/// </summary>
public class TrackRails : MonoBehaviour {
	const float RoadWidth = 20f;

	void Awake() {
		RoadInfo.BranchInfo[] road = RoadInfo.g_currentRoad.roadData;
		for (int n = 0; n < road.Length; n++) {
			RoadInfo.WPInfo[] branch = road[n].branch0;
			for (int i = 0; i < branch.Length; i++) {
				RoadInfo.WPInfo next = i + 1 < branch.Length ? branch[i + 1] : road[(n + 1) % road.Length].branch0[0];
				Rail(branch[i], next, 1f);
				Rail(branch[i], next, -1f);
			}
		}
	}

	void Rail(RoadInfo.WPInfo a, RoadInfo.WPInfo b, float side) {
		Vector3 from = a.position + Edge(a, side), to = b.position + Edge(b, side);
		GameObject rail = new GameObject("Rail");
		rail.tag = "WMZ_Rail";
		rail.transform.parent = transform;
		rail.transform.position = (from + to) * 0.5f;
		rail.transform.rotation = Quaternion.LookRotation(to - from);
		rail.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2f, (to - from).magnitude);
	}

	static Vector3 Edge(RoadInfo.WPInfo wp, float side) {
		return Vector3.Cross(Vector3.up, wp.direction).normalized * (side * RoadWidth * 0.5f);
	}
}
