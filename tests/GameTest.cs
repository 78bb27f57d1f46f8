using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh engine and an empty persistent folder for each test, the built data
/// (StreamingAssets, Resources) beside the test assembly, and the start's scene registry.
/// </summary>
public abstract class GameTest : IDisposable {
	protected readonly string persistent;

	protected GameTest() {
		string here = AppDomain.CurrentDomain.BaseDirectory;
		persistent = Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(persistent);
		Environment.SetEnvironmentVariable("UNITY_STREAMING_ASSETS", Path.Combine(here, "StreamingAssets"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", persistent);
		Environment.SetEnvironmentVariable("UNITY_RESOURCES", Path.Combine(here, "Resources"));
		Engine.Reset();
		Engine.RethrowErrors = false;
		ToolsUtil.isLoadingOver = false;
		GeneralUtil.isButtonClick = false;
		GeneralUtil.dialog_Level = 0;
		Scenes.RegisterAll();
	}

	/// <summary>Boots as the start does: first scene, cover (database copy), a tap on Start, main screen.</summary>
	protected void BootToMainScreen() {
		Engine.LoadScene(Scenes.First);
		// The cover holds its loading screen for three seconds of real time; they pass between two
		// frames, so every boot takes the same frames and a race then runs the same way each time.
		while (Engine.LoadedScene != "CoverScreen") {
			Engine.Frame();
		}
		Engine.Frames(2);
		Thread.Sleep(3000);
		DateTime end = DateTime.Now.AddSeconds(30);
		while (DateTime.Now < end && !(Engine.LoadedScene == "CoverScreen" && ToolsUtil.isLoadingOver)) {
			Engine.Frame();
		}
		Tap("StartButton", 1);
		for (int i = 0; i < 300 && Engine.LoadedScene != "MainScreen"; i++) {
			Engine.Frame();
		}
		Engine.Frames(10);
		Assert.Equal("MainScreen", Engine.LoadedScene);
	}

	public virtual void Dispose() {
		Engine.Reset();
		try {
			Directory.Delete(persistent, true);
		} catch (IOException) {
		}
	}

	/// <summary>The player's save as the game reads it.</summary>
	protected static UserHelper SavedUser() {
		UserHelper user = new UserHelper();
		user.initUserMessage();
		return user;
	}

	/// <summary>What the game shows as toasts (the Android stand-in prints them) while the action runs.</summary>
	protected static string Toasts(Action action) {
		TextWriter console = Console.Out;
		StringWriter seen = new StringWriter();
		Console.SetOut(seen);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return seen.ToString();
	}

	/// <summary>
	/// Presses the race's steer button toward the road a few waypoints ahead, or holds one
	/// (-1 left, 1 right), as a player does before a frame; the other is released.
	/// </summary>
	protected static void Steer(int hold = 0) {
		PlayerController player = (PlayerController)RoadInfo.g_currentRoad.GetPlayer();
		GameObject left = GameInUI.instance.leftButton;
		GameObject right = GameInUI.instance.rightButton;
		int want = hold;
		if (hold == 0 && player.pCurrentBranch != null) {
			RoadInfo.WPInfo[] branch = player.pCurrentBranch;
			Vector3 ahead = player.transform.InverseTransformPoint(branch[(player.nCurrentWPIndexInBranch + 4) % branch.Length].position);
			want = ahead.x > 0.3f ? 1 : (ahead.x < -0.3f ? -1 : 0);
		}
		if ((int)RacingUI.instance.nSteerValue != want) {
			Engine.Press(left, false);
			Engine.Press(right, false);
			if (want != 0) {
				Engine.Press(want < 0 ? left : right, true);
			}
		}
	}

	/// <summary>The Back key and the frames after it.</summary>
	protected static void Back() {
		Input.hostKeysDown.Add(KeyCode.Escape);
		Engine.Frames(5);
	}

	/// <summary>Taps the active object with this name or path and runs the frames after it.</summary>
	protected void Tap(string pathOrName, int frames = 30) {
		GameObject go = Scenes.FindTappable(pathOrName);
		Assert.True(go != null, "no active object " + pathOrName);
		Engine.Tap(go);
		Engine.Frames(frames);
	}
}
