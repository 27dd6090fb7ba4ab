/*
 * Holds the level table and the shared enemy builders. levels maps a level number to the method
 * that fills its scene, Plane1 builds one shooting plane, and Waves places timed rows of them.
 */
using System;
using UnityEngine;

/// <summary>What stands on each level: waves of enemies and the level's boss.</summary>
public static partial class Scenes
{
	/// <summary>
	/// The index is the level number, so 0 is Endless, as in LevelSelectScript and Game.Level.
	/// </summary>
	static readonly Action<GameController, GameObject>[] levels = { Endless, Level1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9, Level10 };

	static GameObject Plane1(GameObject parent, GameObject bullet, float x, float y, float speed = 3, Enemy1.FlyDirection direction = Enemy1.FlyDirection.Down)
	{
		GameObject enemy = Enemy("enemy plane", parent, 20, 50);
		enemy.transform.localPosition = new Vector3(x, y, 0);
		Transform spawn = Obj("bulletSpawn", enemy, null, 0, -40).transform;
		return enemy.With<Enemy1>(e => { e.bulletPrefab = bullet; e.bulletSpawn = spawn; e.speed = speed; e.direction = direction; });
	}

	// Waves of four planes each, every six seconds from the second one
	static void Waves(int count, GameObject bullet)
	{
		for (int w = 0; w < count; w++)
		{
			// Waves start at 2, 8, 14 and so on; with count 4 the last wave starts at 20, and with
			// count 5 at 26.
			GameObject wave = Obj("wave" + w).With<WaveSpawn>(s => s.spawnTime = 2 + w * 6);
			for (int i = 0; i < 4; i++) Plane1(wave, bullet, -240 + i * 160, 700).Off();
		}
	}

	// Level 1: waves, then a flight of big planes, then the airport comes down to land on
	static void Level1(GameController g, GameObject background)
	{
		GameObject bullet = EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; });
		Waves(4, bullet);
		// A slower plane (speed 1.5) becomes the boss prefab, with health 150 and score 300;
		// BossWaveLevel1 sends three of them, 3 seconds apart, from second 26.
		GameObject boss = Engine.Prefab(Plane1(null, bullet, 0, 0, 1.5f));
		boss.GetComponent<EnemyAttribute>().health = 150;
		boss.GetComponent<EnemyAttribute>().score = 300;
		Obj("BossWave").With<BossWaveLevel1>(b => { b.bossPrefab = boss; b.bossSkin = Arts("boss skin", 3); b.startTime = 26; b.bossCount = 3; b.timeSpawnEachBoss = 3; });

		g.airPort = Obj("airport", background, null, 0, 1).Off();
		GameObject checkPoint = Obj("CheckPoint", g.airPort, "CheckPoint", 0, -0.55f).With<BoxCollider2D>(b => b.size = new Vector2(720, 60)).With<AirportMove>(a => { a.moveSpeed = 0; a.mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>(); });
		// A scale of 1/720 by 1/1280 turns the 720 × 60 collider into about 1 × 0.047 in airport
		// units.
		checkPoint.transform.localScale = new Vector3(1 / 720f, 1 / 1280f, 1);
		background.GetComponent<OffsetScroller>().airPort = g.airPort.transform;
		Obj("Background2", null, "bg2");
	}
}
