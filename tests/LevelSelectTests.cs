/*
 * Loads the LevelSelect scene afresh and checks three things: what the screen grants on start,
 * that selectLevel passes through LoadingScreen into the level scene, and that a locked level
 * stays shut. Scene() reads the active scene's name so RunUntil can wait out asynchronous loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The level select screen: the logo's unlock-all, opening a level, going back.</summary>
public class LevelSelectTests : GameTest
{
	static string Scene() { return SceneManager.GetActiveScene().name; }

	[Fact]
	public void LogoUnlocksEveryLevelAndGivesHundredStarsAndBombs()
	{
		// The seeded 3 stars and 1 bomb differ from the expected 100, so the grant does not depend
		// on the old balances.
		Game.Start("LevelSelect", () => { GameConstant.setStars(3); GameConstant.setNuclear(1); });
		var select = Game.Find<LevelSelectScript>();
		// Keys unlocklevel0 to unlocklevel11 all hold 1.
		for (int i = 0; i < 12; i++) Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel" + i));
		Assert.All(select.levelButtons, b => Assert.False(b.transform.FindChild("Lock").gameObject.activeSelf));
		Assert.Equal(100, GameConstant.getStars());
		Assert.Equal(100, GameConstant.getNuclear());
		Assert.Equal("100 100", select.lblStar.text + " " + select.lblRocket.text);
	}

	[Fact]
	public void UnlockedLevelOpensThroughTheLoadingScreen()
	{
		Game.Start("LevelSelect");
		Game.Find<LevelSelectScript>().selectLevel(1);
		Assert.True(LoadingScreen.instance.loadingPanel.activeSelf);
		// The loading panel must be open before the scene changes, which happens within 1 s.
		Assert.True(Engine.RunUntil(() => Scene() == "Level1", 1));
		Assert.Equal(1, GameConstant.getLevelSelected());
		Engine.Step();
		Assert.Equal(1, GameController.instance.selectedLevel);
	}

	// With no fade panel set, the camera stands in for it and the fade still opens the level
	[Fact]
	public void FadeInWithoutAFadePanelOpensTheLevel()
	{
		Game.Start("LevelSelect");
		LoadingScreen.instance.FadeIn("Level1");
		Assert.True(Engine.RunUntil(() => Scene() == "Level1", 2));
	}

	[Fact]
	public void LockedLevelStaysShutAndBackOpensMainMenu()
	{
		Game.Start("LevelSelect");
		// Deleted after the scene's start-up unlock has run, so level 3 is locked from here on.
		PlayerPrefs.DeleteKey("unlocklevel3");
		var select = Game.Find<LevelSelectScript>();
		select.selectLevel(3);
		Engine.Run(0.5f);
		Assert.Equal("LevelSelect", Scene());
		Assert.False(LoadingScreen.instance.loadingPanel.activeSelf);
		// A refused selection leaves levelSelected at its default 0.
		Assert.Equal(0, GameConstant.getLevelSelected());
		select.back();
		Assert.True(Engine.RunUntil(() => Scene() == "MainMenu", 1));
	}
}
