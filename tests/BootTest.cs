/*
 * Checks booting: ten frames after the first scene, the cover screen with its start button must be
 * loaded, and after reaching the main screen the user data must read 20000 coins.
 */
using UnityEngine;
using Xunit;

/// <summary>Boot from the first scene.</summary>
public class BootTest : GameTest {
	[Fact]
	public void FirstSceneLoadsTheCover() {
		Engine.LoadScene(Scenes.First);
		Engine.Frames(10);
		Assert.Equal("CoverScreen", Engine.LoadedScene);
		Assert.NotNull(GameObject.Find("UI Root/Container/StartButton"));
	}

	[Fact]
	public void StartOpensTheMainScreenOnTheCopiedSave() {
		BootToMainScreen();
		UserHelper user = new UserHelper();
		user.initUserMessage();
		Assert.Equal(20000, user.goldNumber);
	}
}
