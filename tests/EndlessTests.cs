using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Endless rounds and their stars, and how enemies scale with the round or the level.</summary>
public class EndlessTests : GameTest
{
	[Fact]
	public void EighthBossStartsRoundTwoAndAddsOneStar()
	{
		var g = Game.Level(0, seed: () => GameConstant.setStars(4));
		Assert.Equal("+0", g.uiStarPlus.text);
		g.endlessLevel = 8;
		GameObject.Find("BossSpawn").SendMessage("spawnBoss");
		Engine.Run(1);
		Assert.Equal(2, g.roundEndless);
		Assert.Equal(5, GameConstant.getStars());
		Assert.Equal("+1", g.uiStarPlus.text);
		Assert.NotNull(Game.Find<BossLevel10X>());
	}

	// Round 3 (remainder 3 by 7) brings one single aircraft a spawn tick, not two
	[Fact]
	public void EachSpawnTickBringsOneAircraft()
	{
		var g = Game.Level(0);
		g.endlessLevel = 3;
		var spawn = Game.Find<EndlessWaveSpawn>();
		spawn.timeAddNewEnemy = 0;
		Engine.Run(6.1f);
		Func<EnemyAttribute[]> planes = () => UnityEngine.Object.FindObjectsOfType<EnemyAttribute>().Where(e => e.name == spawn.enemyPrefab[0].name + "(Clone)").ToArray();
		var before = planes();
		Engine.Step();
		Assert.Single(planes().Except(before));
	}

	// A failed endless run shows a star per round beyond the first, at most three, and keeps them; a normal level shows none
	[Theory]
	[InlineData(0, 1, 0)]
	[InlineData(0, 2, 1)]
	[InlineData(0, 3, 2)]
	[InlineData(0, 4, 3)]
	[InlineData(1, 4, 0)]
	public void FailedRunShowsTheRoundsStars(int level, int round, int stars)
	{
		var g = Game.Level(level, seed: () => PlayerPrefs.SetInt("haveRated", 1));
		g.roundEndless = round;
		g.showMissionFailedDialog();
		Assert.True(g.dialogFailed.activeSelf);
		Assert.Equal(stars, Game.StarsShown(g.dialogFailed));
		Assert.Equal(stars, PlayerPrefs.GetInt("starLevel" + level));
	}

	// Endless (level 0): bullets gain 2% a boss (endlessLevel - 1), plane scores 6% a round; level 9 scales both by its number
	[Theory]
	[InlineData(0, 12f, 53, 20f)]
	[InlineData(9, 11.8f, 77, 30.8f)]
	public void EnemiesScaleWithTheRoundInEndlessAndWithTheLevelElsewhere(int level, float damage, float score, float health)
	{
		var g = Game.Level(level);
		g.endlessLevel = 11;
		g.roundEndless = 2;
		Type[] types = { typeof(EBullet1), typeof(EBullet2), typeof(EBullet3), typeof(EBullet4), typeof(EBulletTankNew) };
		Component[] shots = types.Select(t =>
		{
			var go = new GameObject("shot");
			go.AddComponent<SpriteRenderer>();
			Component shot = go.AddComponent(t);
			t.GetField("damage").SetValue(shot, 10f);
			return shot;
		}).ToArray();
		var plane = new GameObject("plane").AddComponent<EnemyAttribute>();
		Engine.Step();
		Assert.All(shots, s => Assert.Equal(damage, (float)s.GetType().GetField("damage").GetValue(s), 3));
		Assert.Equal(score, plane.score);
		Assert.Equal(health, plane.health, 3);
	}
}
