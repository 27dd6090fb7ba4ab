/*
 * Builds the scene objects for levels 9 and 10 and for endless mode from a few shared builders.
 * BossRoot gives each boss a TweenPosition from y 900 down to 380 over 2 seconds. Guns start
 * unable to take damage, and BossLevel10, Boat and BossHesManAppearEffect wake them from that
 * tween's finished callback. BossWave hands a built boss to a BigBossWave, while Endless registers
 * seven bosses with an EndlessBossSpawn.
 */
using System;
using UnityEngine;

/// <summary>Levels 9 and 10 with the later bosses, and level 0, the endless mode.</summary>
public static partial class Scenes
{
	// The last stand of a level: the boss comes startTime seconds in
	static void BossWave(GameObject boss, float startTime)
	{
		// The boss passes through Off before BigBossWave gets it; a startTime of 34 comes after
		// the fifth wave's spawnTime of 26.
		Obj("BigBossWave").With<BigBossWave>(b => { b.bossObject = boss.Off(); b.startTime = startTime; });
	}

	// The boss flies in from above the screen as it comes
	static GameObject BossRoot(string name)
	{
		// The start position matches the tween's from, so the first sample does not jump. After 2
		// seconds the tween rests at (0, 380) and runs the callbacks the boss scripts add in
		// Start.
		return Obj(name, null, null, 0, 900).With<TweenPosition>(t => { t.from = new Vector3(0, 900, 0); t.to = new Vector3(0, 380, 0); t.duration = 2; });
	}

	static GameObject Blast(GameObject boss) { return Obj("explosion", boss).With<ExplosionBoss>().Off(); }

	// A Gunshoot gun on its boss: it waits, unhurt and silent, until its boss is ready
	static GameObject Gun(string name, GameObject boss, float x, float y, GameObject bullet, float health, bool aim = true)
	{
		GameObject gun = Enemy(name, boss, health, 300, 70);
		gun.transform.localPosition = new Vector3(x, y, 0);
		// Damage and the collider start off, and the boss's bossReady turns both back on with
		// allowToShoot once the entrance tween ends, so guns cannot be hit while flying in.
		gun.GetComponent<EnemyAttribute>().allowTakeDamage = false;
		gun.GetComponent<BoxCollider2D>().enabled = false;
		Transform spawn = Obj("bulletSpawn", gun, null, 0, -40).transform;
		return gun.With<Gunshoot>(s =>
		{
			s.parentBoss = boss; s.bulletPrefab = bullet; s.bulletSpawn = spawn; s.bulletDelay = 1.2f; s.rotateSpeed = 2; s.canRotateWithTarget = aim;
			s.brokenGun = Art("broken gun"); s.whenShoot = Art("gun shooting"); s.whenNoShoot = Art("gun");
		});
	}

	static GameObject GunBullet() { return EnemyShot<EBullet2>("gun bullet", b => { b.speed = 300; b.damage = 6; }); }

	// BossLevel10 and its X twin: guns in a row, flying in to y 380
	static GameObject GunBoss<T>(string gunName) where T : BossLevel10
	{
		GameObject boss = BossRoot(typeof(T).Name);
		GameObject bullet = GunBullet();
		var guns = new GameObject[3];
		// Guns sit at x -150, 0 and 150 with 150 health each; the middle one (i == 1) gets aim
		// false, so it does not turn toward its target.
		for (int i = 0; i < 3; i++) guns[i] = Gun(gunName, boss, -150 + 150 * i, 0, bullet, 150, i != 1);
		// BossLevel10 sums the guns' health for its bar and ends the fight only when every gun's
		// Gunshoot reports isDestroyed.
		return boss.With<T>(b => { b.gunObjects = guns; b.explosion = Blast(boss); });
	}

	static GameObject BoatBoss()
	{
		GameObject boat = BossRoot("Boat");
		GameObject gun = Gun("GunBossLevel10", boat, 0, 0, GunBullet(), 300);
		return boat.With<Boat>(b => { b.gunObject = gun; b.explosion = Blast(boat); });
	}

	// The boss of GunLevel11 guns: eleven guns, each with its own entrance and firing pattern
	static GameObject GunLevel11Boss()
	{
		GameObject boss = BossRoot("BossHesMan");
		GameObject bullet = EnemyShot<EBullet4>("gun11 bullet", b => { b.speed = 300; b.damage = 3; });
		var guns = new GunLevel11[11];
		for (int i = 0; i < 11; i++)
		{
			GameObject gun = Enemy("GunBossLevel11", boss, 60, 100, 60);
			// x runs from -250 to 250 in steps of 50, and odd i sit 60 higher; for example, i = 3
			// lands at (-100, 60).
			gun.transform.localPosition = new Vector3(-250 + 50 * i, i % 2 * 60, 0);
			gun.GetComponent<EnemyAttribute>().allowTakeDamage = false;
			if (i == 8) Obj("gunGround", gun);
			GameObject fire = Obj("FireStack", gun).Off();
			GameObject bar = Obj("healthBar", gun);
			guns[i] = gun.With<GunLevel11>(s =>
			{
				s.gunID = i; s.bullets = new[] { bullet }; s.fireStack = new[] { fire }; s.delayShoot = 2.5f;
				s.spawnShoot = new[] { Obj("spawnShoot", gun, null, 0, -30).transform };
				s.explosive = Obj("explosive", gun).Off(); s.breakerSprite = Art("broken gun"); s.healthBar = bar.transform;
			}).GetComponent<GunLevel11>();
		}
		// The boss wins only after all eleven guns have reported to GunControl, and each gun is
		// counted once.
		return boss.With<BossHesManAppearEffect>(b => { b.guns = guns; b.explosion = Blast(boss); });
	}

	static void Level9(GameController g, GameObject background)
	{
		Waves(5, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		BossWave(GunBoss<BossLevel10>("GunBossLevel10"), 34);
	}

	static void Level10(GameController g, GameObject background)
	{
		Waves(5, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		BossWave(GunLevel11Boss(), 34);
	}

	// Endless: groups and single planes keep coming, and a boss from the seven comes after each
	static void Endless(GameController g, GameObject background)
	{
		g.isEndless = true;
		GameObject bullet = EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; });
		GameObject group = Obj("group");
		// Three planes at x -200, 0 and 200 form the group prefab; a fourth plane on a "curve"
		// child is renamed Enemy1.
		for (int i = 0; i < 3; i++) Plane1(group, bullet, -200 + 200 * i, 700);
		Plane1(Obj("curve", group, "curve"), bullet, 0, 800).name = "Enemy1";
		Obj("EndlessWaveSpawn").With<EndlessWaveSpawn>(e =>
		{
			e.groupEnemyPrefab = new[] { Engine.Prefab(group) };
			e.enemyPrefab = new[] { Engine.Prefab(Plane1(null, bullet, 0, 0)) };
			e.enemyCurveSpite = Arts("curve enemy", 2);
			e.enemyNormalSpite = Arts("enemy", 2);
			e.timeAddNewEnemy = 6;
			e.timeToAddGroup = 8;
		});
		// The seven bosses are listed in spawn order; in EighthBossStartsRoundTwoAndAddsOneStar,
		// endlessLevel 8 brings BossLevel10X again and starts round two.
		GameObject[] bosses = { GunBoss<BossLevel10X>("GunBossLevel10X"), BoatBoss(), Boss(2), Boss(3), Boss(4), Boss(5), Boss(6) };
		foreach (GameObject boss in bosses) Engine.Prefab(boss);
		Obj("BossSpawn", null, null, 0, 900).With<EndlessBossSpawn>(b => { b.bossList = bosses; b.startTime = 15; });
		GameObject bg1 = Obj("bg1").With<SpriteRenderer>(), bg2 = Obj("bg2").With<SpriteRenderer>();
		Obj("EndlessBg").With<EndlessBg>(e => { e.gameBgList = Arts("endless background", 5); e.bg1 = bg1.GetComponent<SpriteRenderer>(); e.bg2 = bg2.GetComponent<SpriteRenderer>(); });
	}
}
