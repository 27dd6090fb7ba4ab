/*
 * Plays level 1 through the Game helpers: loads the scene, puts the player, items or enemies where
 * needed, runs frames and reads GameController state, PlayerPrefs and the Android call log.
 * FirstEnemy waits for the first wave before the score and bomb tests. Health reads the player's
 * PlayerAttribute, whose full value these tests expect to be 40.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Playing level 1: score, items, the end of the level, pause, bombs and the plane skills.</summary>
public class LevelTests : GameTest
{
	static PlayerAttribute Health(GameController g) { return g.player.GetComponent<PlayerAttribute>(); }

	// Waits for the first wave (at 2 s) and returns one of its planes, started
	static EnemyAttribute FirstEnemy()
	{
		// Waits up to 2 s for the wave; one more frame lets its planes start. The EnemyAttribute
		// returned is whichever the scene search finds first.
		Assert.True(Engine.RunUntil(() => Game.Find<Enemy1>() != null, 2));
		Engine.Step();
		return Game.Find<EnemyAttribute>();
	}

	[Fact]
	public void ShootingDownAnEnemyAddsItsScore()
	{
		var g = Game.Level(1);
		EnemyAttribute enemy = FirstEnemy();
		// Places the player directly below the enemy so its forward shots reach it.
		g.player.transform.position = new Vector3(enemy.transform.position.x, -450, 0);
		Assert.True(Engine.RunUntil(() => g.totalScore > 0, 2));
		// One frame more so the score label shows the new total.
		Engine.Step();
		Assert.Equal(53, enemy.score);
		Assert.Equal(53, g.totalScore);
		Assert.Equal("53", g.lblScore.text);
	}

	/// <summary>
	/// Worked numbers: 10 + 25 = 35, while 30 + 25 = 55 is capped to the maximum of 40.
	/// </summary>
	[Theory]
	[InlineData(10, 35)]
	[InlineData(30, 40)]
	public void HealthItemHealsUpToMaximum(float health, float after)
	{
		var g = Game.Level(1);
		Health(g).health = health;
		// Spawned on the player so it is collected on contact; after two frames the item is
		// destroyed.
		GameObject item = Object.Instantiate(g.itemPrefabs[(int)ItemController.ItemType.HP], g.player.transform.position, Quaternion.identity);
		Engine.Step(2);
		Assert.False(item);
		Assert.Equal(after, Health(g).health);
	}

	// Either answer to the rate prompt goes on to the result; "now" also rates and saves it
	[Theory]
	[InlineData("LaterRate")]
	[InlineData("RateNow")]
	public void WinningShowsRatePromptThenMissionCompleteWithStarsAndUnlocks(string answer)
	{
		var g = Game.Level(1);
		// A score of 1000 is expected to earn all 3 stars and become highScore1.
		g.totalScore = 1000;
		g.winGame();
		Assert.True(Engine.RunUntil(() => g.rateDialog.activeSelf, 6));
		Assert.False(g.dialogComplete.activeSelf);
		// Calls LaterRate or RateNow by name through reflection.
		typeof(GameController).GetMethod(answer).Invoke(g, null);
		Engine.Run(1.5f);
		Assert.Equal(answer == "RateNow" ? 1 : 0, PlayerPrefs.GetInt("haveRated"));
		Assert.False(g.rateDialog.activeSelf);
		Assert.True(g.dialogComplete.activeSelf);
		Assert.Equal(3, Game.StarsShown(g.dialogComplete));
		Assert.Equal("1000 1000", Game.Text(g.dialogComplete, "dialogbg/Score/Text") + " " + Game.Text(g.dialogComplete, "dialogbg/HighScore/Text"));
		Assert.Equal(1000, PlayerPrefs.GetFloat("highScore1"));
		Assert.Equal(3, GameConstant.getStars());
		Assert.Equal(1, PlayerPrefs.GetInt("unlocklevel2"));
		// A win leaves 4 lives from the fresh 3; a second showMissionCompleteDialog must not add
		// another.
		Assert.Equal(4, PlayerPrefs.GetInt("life"));
		g.showMissionCompleteDialog();
		Assert.Equal(4, PlayerPrefs.GetInt("life"));
	}

	[Fact]
	public void DyingWithNoLifeLeftShowsMissionFailed()
	{
		var g = Game.Level(1);
		var player = g.player.GetComponent<PlayerController>();
		// With one life left, the first two hits cost that life and restore health to 40 without
		// the explosion; only the third, with no life left, explodes.
		g.life = 1;
		player.takeHit(1000);
		player.takeHit(1000);
		Engine.Run(1.5f);
		Assert.Equal(0, g.life);
		Assert.Equal(40, Health(g).health);
		Assert.False(player.explosion.activeSelf);
		Assert.False(g.rateDialog.activeSelf);
		player.takeHit(1000);
		Assert.True(player.explosion.activeSelf);
		Assert.True(Engine.RunUntil(() => g.rateDialog.activeSelf, 1.5f));
		Assert.False(player.explosion.activeSelf);
		g.LaterRate();
		Assert.True(g.dialogFailed.activeSelf);
		Assert.False(g.dialogComplete.activeSelf);
		// The failed dialog leaves the game frozen with timeScale 0.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void PauseShowsHighScoresResumesAndRestartReloadsTheLevel()
	{
		// Three highScore1_N keys are seeded; the dialog lists them high to low and fills the
		// remaining seven slots with "...".
		var g = Game.Level(1, seed: () => { PlayerPrefs.SetInt("highScore1_2", 500); PlayerPrefs.SetInt("highScore1_5", 1200); PlayerPrefs.SetInt("highScore1_7", 300); });
		// The log length at this point, so AndroidSince returns only calls made after pausing.
		int mark = AndroidJavaObject.log.Count;
		g.pauseGame();
		Assert.True(g.dialogPauseGame.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Engine.Step(3);
		Assert.InRange(g.dialogPauseGame.transform.localScale.x, 0, 0.1f);
		Assert.Equal("showads()", Game.AndroidSince(mark).Last());
		g.ShowHighScoreDialog();
		Assert.Equal(new[] { "1200", "500", "300", "...", "...", "...", "...", "...", "...", "..." },
			Enumerable.Range(1, 10).Select(i => Game.Text(g.highScoreDialog, "Content/" + i)));
		g.ShowHighScoreDialog();
		g.pauseGame();
		Engine.Run(0.5f);
		Assert.False(g.dialogPauseGame.activeSelf);
		Assert.Equal(1, Time.timeScale);
		g.ShowDialogRestart();
		g.YesRestartDialog();
		// Restart reloads the scene, which creates a new GameController instance.
		Assert.True(Engine.RunUntil(() => GameController.instance != g, 1));
		Assert.Equal("Level1", SceneManager.GetActiveScene().name);
	}

	// Without the forced aspect the background keeps the camera's height and takes the camera's own aspect
	[Fact]
	public void BackgroundWithoutAForcedAspectStretchesToTheCamera()
	{
		Game.Level(1);
		Camera.main.aspect = 0.5f;
		var go = new GameObject("background");
		// Kept inactive until cameraAspect is set; Unity runs Awake on an inactive object only
		// when it is activated, so the scroller starts with the flag false.
		go.SetActive(false);
		go.AddComponent<Renderer>();
		go.AddComponent<OffsetScroller>().cameraAspect = false;
		go.SetActive(true);
		// Height 1280 follows the camera, and width = 1280 × 0.5 = 640.
		Assert.Equal(640, go.transform.localScale.x, 3);
		Assert.Equal(1280, go.transform.localScale.y, 3);
	}

	[Fact]
	public void NuclearBombSpendsABombAfterADelayAndHitsEnemies()
	{
		var g = Game.Level(1, seed: () => GameConstant.setNuclear(3));
		FirstEnemy();
		EnemyAttribute[] wave = Object.FindObjectsOfType<EnemyAttribute>();
		g.useNuclearBomb();
		Engine.Run(0.25f);
		// At 0.25 s the bomb is not yet spent; by 0.35 s it is. The wave's enemies are then at
		// health 0 and their scores are added.
		Assert.Equal(3, g.nuclearCount);
		Engine.Run(0.1f);
		Assert.Equal(2, g.nuclearCount);
		Assert.Equal(2, GameConstant.getNuclear());
		Assert.Equal("2", Game.Text(g.btNuclear, "Text"));
		Assert.All(wave, e => Assert.Equal(0, e.health));
		Assert.Equal(wave.Sum(e => e.score), g.totalScore);
		Engine.Run(2);
		Assert.Equal(0, Game.Count<NuclearEffect>());
	}

	[Fact]
	public void WraithInvincibilityAbsorbsHits()
	{
		// Plane 6 is the one with the invincible skill; a hit of 20 leaves health at 40.
		var g = Game.Level(1, 6);
		Assert.True(g.btInvincible.activeSelf);
		g.useInvincible();
		g.player.GetComponent<PlayerController>().takeHit(20);
		Assert.Equal(40, Health(g).health);
	}

	[Fact]
	public void SpaceShipPetSlidesOutAndItsBulletsShootAtIt()
	{
		// Plane 7 has the pet skill; after 1 s the pets sit at x = -46 and 46.
		var g = Game.Level(1, 7);
		Assert.True(g.btActivePet.activeSelf);
		g.useAddPet();
		Engine.Run(1);
		Assert.Equal(-46, g.player.transform.FindChild("PetLeft").localPosition.x, 1);
		Assert.Equal(46, g.player.transform.FindChild("PetRight").localPosition.x, 1);
		Assert.Contains(Object.FindObjectsOfType<PlayerBullet>(), b => b.canShootAtPet && b.petBullets.activeSelf);
	}
}
