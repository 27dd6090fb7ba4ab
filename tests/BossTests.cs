/*
 * Drives boss fights through the shared Game and Engine helpers. A test loads a level, calls the
 * wave's spawn method by name with SendMessage, and then steps frames while killing every
 * damageable boss part until an end condition holds. Parts collects the boss's pieces by their
 * root transform. Fight repeats that collection every frame, so parts that become damageable later
 * are hit too. The assertions then check the win path: complete image and dialog, an empty health
 * bar, the endless bonus and next boss, and the mini boss score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The boss fights: each boss brought in as its level does, its parts finished off, then the level's end.</summary>
public class BossTests : GameTest
{
	/// <summary>
	/// Passed as the seed, so it runs before the scene loads. Tests that use it expect
	/// dialogComplete to follow the win directly; LevelTests shows a rate prompt in between when
	/// haveRated is unset.
	/// </summary>
	static void Rated() { PlayerPrefs.SetInt("haveRated", 1); }

	/// <summary>
	/// Scans every EnemyAttribute in the scene on each call, so pieces spawned after the boss are
	/// included. A part counts only if the boss object is its topmost ancestor.
	/// </summary>
	static EnemyAttribute[] Parts(GameObject boss) { return UnityEngine.Object.FindObjectsOfType<EnemyAttribute>().Where(e => e.transform.root == boss.transform).ToArray(); }

	// Each frame finishes off every part of the boss that can take damage, until done
	static bool Fight(GameObject boss, Func<bool> done, float seconds)
	{
		// RunUntil reports whether done became true within seconds. takeHit(part.health) deals
		// exactly the remaining health, and parts not yet allowed to take damage are retried on
		// the next frame.
		return Engine.RunUntil(() =>
		{
			// Skipping parts already at 0 avoids hitting a destroyed part again;
			// AGunReportedTwiceCountsOnce shows such a hit still reports.
			foreach (EnemyAttribute part in Parts(boss)) if (part.allowTakeDamage && part.health > 0) part.takeHit(part.health);
			return done();
		}, seconds);
	}

	/// <summary>
	/// Level 1 has no Rated seed, so this test checks missionCompleteImage and not the dialog.
	/// </summary>
	[Fact]
	public void Level1FlightOfBossesThenTheAirportEndsTheLevel()
	{
		var g = Game.Level(1);
		var wave = Game.Find<BossWaveLevel1>();
		// SendMessage calls invokeBoss directly instead of waiting for the wave's own timing.
		wave.gameObject.SendMessage("invokeBoss");
		Assert.True(g.bossWarningImage.activeSelf);
		// Collects objects across frames, so flight.Count is the number of distinct objects seen
		// with a bossSkin sprite, not a per-frame count.
		var flight = new HashSet<GameObject>();
		// Samples sprites on every frame of both waits below.
		Func<Func<bool>, float, bool> watch = (done, seconds) => Engine.RunUntil(() =>
		{
			flight.UnionWith(UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.sprite != null && wave.bossSkin.Contains(s.sprite)).Select(s => s.gameObject));
			return done();
		}, seconds);
		Assert.True(watch(() => g.airPort.activeSelf, 12));
		Assert.Equal(3, flight.Count);
		Assert.True(watch(() => g.missionComplete, 8));
		// Still 3 after the end phase: no further boss of the flight appears once the airport
		// shows.
		Assert.Equal(3, flight.Count);
		Assert.True(g.missionCompleteImage.activeSelf);
		Assert.False(g.allowToShoot);
	}

	// BossLevel2 ... BossLevel8 on levels 2 to 8, BossLevel10 on level 9, BossHesManAppearEffect's eleven guns on level 10
	[Theory]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	[InlineData(7)]
	[InlineData(8)]
	[InlineData(9)]
	[InlineData(10)]
	public void BeatingTheBossCompletesTheLevel(int level)
	{
		// Levels 9 and 10 run the same path with BossLevel10 and the eleven guns as the boss
		// parts.
		var g = Game.Level(level, seed: Rated);
		var wave = Game.Find<BigBossWave>();
		wave.gameObject.SendMessage("spawnBoss");
		Assert.True(g.bossHealthGroup.activeSelf);
		// One frame lets the spawned boss start before its parts are searched.
		Engine.Step();
		Assert.True(Fight(wave.bossObject, () => g.missionCompleteImage.activeSelf, 20));
		Assert.True(Engine.RunUntil(() => g.missionComplete && g.dialogComplete.activeSelf, 6));
		Assert.Equal(0, g.bossHealthUI.fillAmount);
	}

	// Level 3's right wing fires along its spawn point, turning it 20 degrees a shot from -60
	[Fact]
	public void Level3RightWingSweepsItsShots()
	{
		Game.Level(3, seed: Rated);
		var wave = Game.Find<BigBossWave>();
		wave.gameObject.SendMessage("spawnBoss");
		Engine.Step();
		var right = Game.Find<BossLevel3RightWing>();
		// Kills every other damageable part but leaves the right wing alive, until the wing is
		// allowed to shoot.
		Assert.True(Engine.RunUntil(() =>
		{
			foreach (EnemyAttribute part in Parts(wave.bossObject)) if (part.allowTakeDamage && part.gameObject != right.gameObject) part.takeHit(part.health);
			return right.allowToShoot;
		}, 20));
		// Snapshot of the shots already present; old.Add is true only for an unseen shot, so each
		// new bullet is recorded once.
		var old = new HashSet<EBullet4>(UnityEngine.Object.FindObjectsOfType<EBullet4>());
		var angles = new List<float>();
		Engine.RunUntil(() =>
		{
			// eulerAngles.z lies in [0, 360), so -60 reads as 300, and a value like 359.7 rounds
			// to 360, which % 360 turns into 0.
			foreach (EBullet4 shot in UnityEngine.Object.FindObjectsOfType<EBullet4>()) if (old.Add(shot)) angles.Add(Mathf.RoundToInt(shot.transform.rotation.eulerAngles.z) % 360);
			return angles.Count == 7;
		}, 4);
		// -60, -40, -20, 0, 20, 40, and then back to -60: after six shots the sweep starts over.
		Assert.Equal(new float[] { 300, 320, 340, 0, 20, 40, 300 }, angles);
	}

	// A destroyed GunLevel11 that is hit again reports again; it still counts once
	[Fact]
	public void AGunReportedTwiceCountsOnce()
	{
		Game.Level(10);
		Game.Find<BigBossWave>().gameObject.SendMessage("spawnBoss");
		var boss = Game.Find<BossHesManAppearEffect>();
		// The guns take damage only after the appear effect, so the test waits up to 4 s for all
		// eleven.
		Assert.True(Engine.RunUntil(() => boss.guns.All(gun => gun.GetComponent<EnemyAttribute>().allowTakeDamage), 4));
		EnemyAttribute[] guns = boss.guns.Select(gun => gun.GetComponent<EnemyAttribute>()).ToArray();
		// Destroys guns 0 to 9, leaving only guns[10] standing.
		for (int i = 0; i < 10; i++) guns[i].takeHit(1000);
		// A second hit on an already destroyed gun must not count as the eleventh.
		guns[0].takeHit(1000);
		Assert.False(boss.explosion.activeSelf);
		guns[10].takeHit(1000);
		Assert.True(boss.explosion.activeSelf);
	}

	// A destroyed gun stops firing: GunLevel11's volley loop, and Gunshoot's shot flash shows the broken sprite
	[Fact]
	public void DestroyedGunsStopFiring()
	{
		Game.Level(10);
		Game.Find<BigBossWave>().gameObject.SendMessage("spawnBoss");
		GunLevel11 gun = Game.Find<BossHesManAppearEffect>().guns[1];
		Assert.True(Engine.RunUntil(() => gun.fireStack[0].activeSelf, 8));
		gun.GetComponent<EnemyAttribute>().takeHit(1000);
		// Lets a flash already showing end before the 6 s check that no new one appears.
		Engine.Run(0.2f);
		Assert.False(Engine.RunUntil(() => gun.fireStack[0].activeSelf, 6));

		// Game.Level starts afresh with a new prefs file and scene, so level 10's state does not
		// carry over.
		Game.Level(9);
		Game.Find<BigBossWave>().gameObject.SendMessage("spawnBoss");
		Engine.Step();
		Gunshoot shooter = Game.Find<BossLevel10>().gunObjects[0].GetComponent<Gunshoot>();
		Assert.True(Engine.RunUntil(() => shooter.currentSprite.sprite == shooter.whenShoot, 8));
		shooter.GetComponent<EnemyAttribute>().takeHit(1000);
		Engine.Run(1);
		Assert.Equal(shooter.brokenGun, shooter.currentSprite.sprite);
	}

	// Endless: bossList[endlessLevel - 1] comes from "BossSpawn"; beating it scores 2000 and schedules the next
	[Theory]
	[InlineData(1, typeof(BossLevel10X))]
	[InlineData(2, typeof(Boat))]
	public void BeatingAnEndlessBossScoresAndBringsTheNext(int endlessLevel, Type script)
	{
		var g = Game.Level(0);
		var spawn = GameObject.Find("BossSpawn").GetComponent<EndlessBossSpawn>();
		// Set after the scene loads and before spawning, so the spawn picks bossList[endlessLevel
		// - 1].
		g.endlessLevel = endlessLevel;
		spawn.gameObject.SendMessage("spawnBoss");
		// Single fails on zero or on several matches, so exactly one boss of the expected type
		// must exist.
		var boss = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Single(b => b.GetType() == script);
		EnemyAttribute[] parts = Parts(boss.gameObject);
		Assert.True(Engine.RunUntil(() => parts.All(p => p.allowTakeDamage), 3));
		spawn.startTime = 1;
		float score = g.totalScore;
		foreach (EnemyAttribute part in parts) part.takeHit(part.health);
		Assert.Equal(endlessLevel + 1, g.endlessLevel);
		// Worked example: a boss whose parts score 500 in total raises totalScore by 500 + 2000.
		Assert.Equal(score + parts.Sum(p => p.score) + 2000, g.totalScore);
		Assert.False(g.bossHealthGroup.activeSelf);
		Assert.True(Engine.RunUntil(() => g.bossWarningImage.activeSelf, 1.5f));
		Engine.Run(2.1f);
		Assert.True(g.bossHealthGroup.activeSelf);
		// After the kill endlessLevel is one higher, so bossList[endlessLevel] is the next boss.
		// Instantiate names the copy with a "(Clone)" suffix.
		Assert.NotNull(GameObject.Find(spawn.bossList[endlessLevel].name + "(Clone)"));
		// Unity's bool conversion is false for a destroyed object, so the beaten boss must be
		// gone.
		Assert.False(boss);
	}

	[Fact]
	public void MiniBossShotDownIsScoredAndRemoved()
	{
		var g = Game.Level(2);
		GameObject.Find("wave at 26").SendMessage("startWave");
		// Two frames let the started wave instantiate MiniBoss1.
		Engine.Step(2);
		var boss = Game.Find<MiniBoss1>().GetComponent<EnemyAttribute>();
		Assert.Equal(560, boss.score);
		float score = g.totalScore;
		boss.takeHit(boss.health);
		Assert.Equal(score + 560, g.totalScore);
		// Waits up to 1 s for Unity's destroyed check to report the mini boss gone.
		Assert.True(Engine.RunUntil(() => !boss, 1));
	}
}
