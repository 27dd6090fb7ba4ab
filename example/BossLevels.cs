/*
 * Builds levels 2 to 8 as scene objects. Each LevelN method creates timed waves with Wave and
 * fills them with a mix of ground units, helicopters and bombers. It then adds a mini boss in a
 * wave at 26 and passes the level's big boss, built by Boss(level), to BossWave. Each BossN wires
 * its parts, bullet spawns and bullet prefabs into its Boss script, then hands it to Entrance,
 * which adds the arrival tweens. A bullet prefab made once in a level or boss builder is shared by
 * every unit given it, so changing its values changes them all. Enemy, EnemyShot, Art and Set come
 * from the other part of Scenes.
 */
using System;
using UnityEngine;

/// <summary>Levels 2 to 8: waves, other enemies, and BossLevel2 ... BossLevel8 through BigBossWave.</summary>
public static partial class Scenes
{
	/// <summary>
	/// Every position in this file goes through At, so all units, parts and spawns sit at z 0 and
	/// differ only in x and y.
	/// </summary>
	static Vector3 At(float x, float y) { return new Vector3(x, y, 0); }

	// Enemies that WaveSpawn turns on together after time seconds
	static GameObject Wave(float time) { return Obj("wave at " + time).With<WaveSpawn>(s => s.spawnTime = time); }

	/// <summary>
	/// Forward and Aimed differ only in the bullet script, EBullet4 or EBullet3. Both return the
	/// prefab that EnemyShot makes, so each call builds one new prefab that all the shooters given
	/// it share.
	/// </summary>
	static GameObject Forward(string name, float speed, float damage) { return EnemyShot<EBullet4>(name, b => { b.speed = speed; b.damage = damage; }); }
	static GameObject Aimed(string name, float speed, float damage) { return EnemyShot<EBullet3>(name, b => { b.speed = speed; b.damage = damage; }); }
	/// <summary>
	/// A laser is an EBullet4 shot with speed 600 and damage 3, plus a MagicLaser with scrollSpeed
	/// 0.05; Boss2, Boss7 and Boss8 each build their own.
	/// </summary>
	static GameObject Laser(string name) { return EnemyShot<EBullet4>(name, b => { b.speed = 600; b.damage = 3; }).With<MagicLaser>(m => m.scrollSpeed = 0.05f); }

	// Ring bullets fly out along their own turn and burst into frames on a hit
	static GameObject Ring(string name) { return EnemyShot<EBullet2>(name, b => { b.speed = 280; b.damage = 3; b.explosive = Frames("hit", b.gameObject).Off(); }); }

	/// <summary>
	/// Gives the object six sprites from Arts(name, 6), so "hit" gets "hit 0" to "hit 5", played
	/// with speedPlay 0.05; x and y are local to parent.
	/// </summary>
	static GameObject Frames(string name, GameObject parent, float x = 0, float y = 0)
	{
		return Obj(name, parent, null, x, y).With<SpriteRenderer>().With<AnimatorSprites>(a => { a.sprites = Arts(name, 6); a.speedPlay = 0.05f; });
	}

	/// <summary>
	/// A flame sprite whose TweenAnimation scales it up to 1.4 on y, with width and depth kept at
	/// 1, in 0.1 s; bosses hang these on parts and on the body.
	/// </summary>
	static GameObject Flame(GameObject parent, float x, float y)
	{
		return Obj("flame", parent, null, x, y).With<SpriteRenderer>(s => s.sprite = Art("flame"))
			.With<TweenAnimation>(t => { t.m_ScaleAnimation.Enable = true; t.m_ScaleAnimation.Max = new Vector3(1, 1.4f, 1); t.m_ScaleAnimation.Time = 0.1f; });
	}

	/// <summary>
	/// Six-frame "boss explosion" under the boss with ExplosionBoss; bosses 3 to 8 store it as
	/// their explosion, Boss2 sets none.
	/// </summary>
	static GameObject BossBlast(GameObject boss) { return Frames("boss explosion", boss).With<ExplosionBoss>().Off(); }

	// A ground unit rides the scrolling ground; Tank01, Tank02 and GroundTurret share these field names
	static GameObject Ground<T>(string name, GameObject wave, float x, GameObject bullet) where T : Component
	{
		// Health 40 and score 100, with the default square collider of 80 that Enemy gives when no
		// size is passed.
		GameObject unit = Enemy(name, wave, 40, 100).With<ScrollingObject>();
		// Every ground unit starts at y 720; callers may move it afterwards, as Level3 does by
		// adding 150 * i.
		unit.transform.localPosition = At(x, 720);
		GameObject head = Obj("head", unit).With<SpriteRenderer>(s => s.sprite = Art(name + " head"));
		// T is added by type only and its fields are filled through Set's reflection by name, so
		// any public instance field Set names must exist on T; GetField returns null for a missing
		// one and SetValue on null throws a NullReferenceException.
		Component c = unit.AddComponent<T>();
		Set(c, "tankHead", head);
		Set(c, "bulletPrefab", bullet);
		// The spawn is a child of the head, 40 below it, so it follows the head's transform rather
		// than the body's.
		Set(c, "bulletSpawn", Obj("bulletSpawn", head, null, 0, -40).transform);
		Set(c, "blowSprite", Art(name + " wreck"));
		Set(c, "chanceToShoot", 70f);
		return unit.Off();
	}

	// A tank with a laser sight, which goes out when the tank blows
	static GameObject SightTank(GameObject wave, float x, GameObject bullet)
	{
		GameObject tank = Ground<Tank01>("tank", wave, x, bullet);
		// EnemyAttribute, added by Enemy inside Ground, holds the sight object as laser; the tank
		// returned is the one Ground already built.
		tank.GetComponent<EnemyAttribute>().laser = Obj("laser", tank).With<LineRenderer>().With<LazerBullet>();
		return tank;
	}

	static GameObject Copter(GameObject wave, float x, GameObject bullet)
	{
		// Health 60, score 100 and a 90 collider; it starts at y 750, 30 above the ground units,
		// with its muzzle 50 below the body.
		GameObject copter = Enemy("helicopter", wave, 60, 100, 90);
		copter.transform.localPosition = At(x, 750);
		Transform spawn = Obj("bulletSpawn", copter, null, 0, -50).transform;
		return copter.With<Helicopter>(h => { h.bulletSpawn = spawn; h.bulletPrefab = bullet; h.moveForwardDistance = 350; h.shootDelay = 1.5f; }).Off();
	}

	// The bomber leaves mines that lie on the ground and scroll with it
	static GameObject Bomber(GameObject wave, float x)
	{
		// The mine has no parent and is turned into a prefab, so each bomber gets a mine prefab of
		// its own: health 30, score 50, a 50 collider and collideDamage 8.
		GameObject mine = Enemy("mine", null, 30, 50, 50).With<ScrollingObject>().With<NuclearBomb>();
		mine.GetComponent<EnemyAttribute>().collideDamage = 8;
		GameObject plane = Enemy("bomb plane", wave, 60, 150, 100);
		plane.transform.localPosition = At(x, 720);
		// Speed 2, one second for timeToPlaceBomb and three bombs are passed to BombPlane as they
		// are.
		return plane.With<BombPlane>(b => { b.speed = 2; b.bombPrefab = Engine.Prefab(mine); b.timeToPlaceBomb = 1; b.bombCount = 3; }).Off();
	}

	// A mini boss flies down to y 330; the ends of its entrance and of its explosion (animations in the
	// scene) call start and Explosion.removeObject
	static GameObject MiniBoss<T>(string name, GameObject wave, float health, Func<T, EventDelegate.Callback> start, Action<T> set) where T : Component
	{
		// Health differs per level, 300 to 400, while score 500 and the 160 collider are the same
		// for every mini boss; it starts at (0, 800), the tween's from.
		GameObject boss = Enemy(name, wave, health, 500, 160);
		boss.transform.localPosition = At(0, 800);
		// Enemy built this explosion child with an Explosion component, which is why
		// GetComponent<Explosion>() finds removeObject on it.
		GameObject blast = boss.GetComponent<EnemyAttribute>().explosion;
		blast.With<TweenScale>(t => { t.from = new Vector3(0.5f, 0.5f, 1); t.duration = 0.6f; t.AddOnFinished(blast.GetComponent<Explosion>().removeObject); });
		// set fills the T first and only then is the component fetched, so start below receives
		// the configured script.
		T script = boss.With(set).GetComponent<T>();
		// start turns the script into the method called when the tween ends, such as MovePath,
		// RotationHead or RotationGun; the tween runs from y 800 down to 330 in 2 s.
		boss.With<TweenPosition>(t => { t.from = At(0, 800); t.to = At(0, 330); t.duration = 2; t.AddOnFinished(start(script)); });
		return boss.Off();
	}

	// A mini boss gun with its muzzles and flashes
	static GameObject MiniGun(GameObject boss, float x, float y)
	{
		// Muzzles sit 15 to each side at y -50 and the flashes 10 further down at y -60, all local
		// to the gun.
		GameObject gun = Obj("gun", boss, null, x, y).With<SpriteRenderer>(s => s.sprite = Art("mini boss gun"));
		Obj("bulletSpawn", gun, null, -15, -50);
		Obj("bulletSpawn1", gun, null, 15, -50);
		Obj("FireStack", gun, null, -15, -60);
		Obj("FireStack1", gun, null, 15, -60);
		return gun;
	}

	/// <summary>
	/// Used by levels 2, 7 and 8: health 300 and one gun 30 below the centre. FindChild takes the
	/// left muzzle and flash by name, and minX and maxX are -200 and 200.
	/// </summary>
	static void MiniBoss1At(GameObject wave, GameObject bullet)
	{
		MiniBoss<MiniBoss1>("mini boss 1", wave, 300, m => m.MovePath, m =>
		{
			m.gun = MiniGun(m.gameObject, 0, -30);
			m.bulletSpawn = m.gun.transform.FindChild("bulletSpawn");
			m.fireStack = m.gun.transform.FindChild("FireStack").gameObject;
			m.bulletPrefab = bullet; m.minX = -200; m.maxX = 200;
			// breakerSprites gets four images and gunBreakerSprite two, from Arts with the counts
			// 4 and 2.
			m.breakerSprites = Arts("mini boss 1", 4); m.gunBreakerSprite = Arts("mini boss 1 gun", 2);
		});
	}

	static void Level2(GameController g, GameObject background)
	{
		// One EBullet1 prefab feeds both plane variants; the second Plane1 call differs only by
		// its extra argument 5.
		GameObject bullet = EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; });
		GameObject[] planes = { Engine.Prefab(Plane1(null, bullet, 0, 0)), Engine.Prefab(Plane1(null, bullet, 0, 0, 5)) };
		// A single WaveContinous at time 0 draws from the two plane prefabs, with timeAddNewEnemy
		// 100.
		Obj("stream", Wave(0)).With<WaveContinous>(w => { w.timeAddNewEnemy = 100; w.enemyPrefab = planes; }).Off();
		GameObject copters = Wave(12), shot = Forward("copter bullet", 350, 4);
		// Two helicopters at x -200 and 200 (-200 + 400 * i), both firing the same copter bullet
		// prefab.
		for (int i = 0; i < 2; i++) Copter(copters, -200 + 400 * i, shot);
		// The mini boss comes at 26 and the boss goes to BossWave with 45; levels 3 to 8 repeat
		// both numbers.
		MiniBoss1At(Wave(26), Forward("mini boss bullet", 350, 3));
		BossWave(Boss(2), 45);
	}

	static void Level3(GameController g, GameObject background)
	{
		// Waves takes a count and the enemy bullet; levels 3 to 6 pass 3, levels 7 and 8 pass 4.
		Waves(3, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		GameObject tanks = Wave(10), shell = Aimed("tank shell", 300, 3);
		// Tanks stand at x -200, 0 and 200 and, after the shift, at y 720, 870 and 1020, so they
		// are staggered in height.
		for (int i = 0; i < 3; i++) SightTank(tanks, -200 + 200 * i, shell).transform.localPosition += At(0, 150 * i);
		GameObject turrets = Wave(18);
		// Turrets at x -150 and 150 share the tank shell prefab with the tanks.
		for (int i = 0; i < 2; i++) Ground<GroundTurret>("ground turret", turrets, -150 + 300 * i, shell);
		GameObject shot = Forward("mini boss bullet", 300, 3);
		MiniBoss<MiniBoss2>("mini boss 2", Wave(26), 350, m => m.RotationHead, m =>
		{
			// Two guns at x -50 and 50, 40 below the centre; MiniBoss2 takes them as an array,
			// where MiniBoss1 has a single gun.
			m.guns = new[] { MiniGun(m.gameObject, -50, -40), MiniGun(m.gameObject, 50, -40) };
			m.bulletPrefab = shot; m.minX = -200; m.maxX = 200;
			m.breakerSprites = Arts("mini boss 2", 4); m.gunBreakerSprites = Arts("mini boss 2 gun", 4);
		});
		BossWave(Boss(3), 45);
	}

	static void Level4(GameController g, GameObject background)
	{
		Waves(3, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		GameObject bombers = Wave(10);
		// Bombers at x -150 and 150, each with a mine prefab of its own.
		for (int i = 0; i < 2; i++) Bomber(bombers, -150 + 300 * i);
		// Tank02 here fires an EBullet2 shell with speed 300 and damage 3, instead of Aimed's
		// EBullet3.
		GameObject tanks = Wave(18), shell = EnemyShot<EBullet2>("tank shell", b => { b.speed = 300; b.damage = 3; });
		for (int i = 0; i < 3; i++) Ground<Tank02>("tank", tanks, -200 + 200 * i, shell);
		GameObject shot = Forward("mini boss bullet", 300, 3);
		MiniBoss<MiniBoss3>("mini boss 3", Wave(26), 350, m => m.RotationGun, m =>
		{
			// MiniBoss3's guns field holds one GameObject, a gun at the boss's centre.
			m.guns = MiniGun(m.gameObject, 0, 0);
			m.bulletPrefab = shot;
			m.breakerSprites = Arts("mini boss 3", 4); m.gunBreakerSprites = Arts("mini boss 3 gun", 4);
		});
		BossWave(Boss(4), 45);
	}

	static void Level5(GameController g, GameObject background)
	{
		Waves(3, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		GameObject tanks = Wave(10), shell = EnemyShot<EBulletTankNew>("tank shell", b => { b.speed = 250; b.damage = 3; });
		// GetComponent<Tank01>() reaches the script that Ground added, to set direct to
		// Vector3.down for these three tanks only.
		for (int i = 0; i < 3; i++) Ground<Tank01>("tank", tanks, -200 + 200 * i, shell).GetComponent<Tank01>().direct = Vector3.down;
		GameObject copters = Wave(18), shot = Forward("copter bullet", 350, 4);
		for (int i = 0; i < 2; i++) Copter(copters, -200 + 400 * i, shot);
		MiniBoss<MiniBoss4>("mini boss 4", Wave(26), 350, m => m.RotationGun, m =>
		{
			// The gun sits 6.2 below the centre; this bullet prefab is made inside set, so it is
			// built when the mini boss is.
			m.guns = MiniGun(m.gameObject, 0, -6.2f);
			m.bulletPrefab = Forward("mini boss bullet", 300, 3);
			m.breakerSprites = Arts("mini boss 4", 4); m.gunBreakerSprites = Arts("mini boss 4 gun", 4);
		});
		BossWave(Boss(5), 45);
	}

	// Level 6 flies over ground tiles that wrap around and islands that pass once
	static void Level6(GameController g, GameObject background)
	{
		// Two tiles stacked at y 0 and 1280, each with a BoxCollider2D of 720 by 1280, the tile's
		// size, left disabled, for RepeatBackground.
		for (int i = 0; i < 2; i++)
			Obj("ground", null, null, 0, 1280 * i).With<SpriteRenderer>(s => s.sprite = Art("ground")).With<ScrollingObject>()
				.With<BoxCollider2D>(b => { b.size = new Vector2(720, 1280); b.enabled = false; }).With<RepeatBackground>();
		// Islands at (-200, 900), (0, 1600) and (200, 2300), 200 apart in x and 700 in height.
		for (int i = 0; i < 3; i++)
			Obj("island", null, null, -200 + 200 * i, 900 + 700 * i).With<SpriteRenderer>(s => s.sprite = Art("island")).With<ScrollingObject>().With<BgControl>();
		Waves(3, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		GameObject ground = Wave(12), shell = Aimed("shell", 300, 3);
		// Two turrets at x -150 and 150 and one Tank02 at x 0, all in the wave at 12.
		for (int i = 0; i < 2; i++) Ground<GroundTurret>("ground turret", ground, -150 + 300 * i, shell);
		Ground<Tank02>("tank", ground, 0, EnemyShot<EBullet2>("tank shell", b => { b.speed = 300; b.damage = 3; }));
		// MiniBoss5 takes an array of two bullet prefabs, a Forward and an Aimed one.
		GameObject[] shots = { Forward("mini boss bullet", 300, 3), Aimed("mini boss shell", 300, 3) };
		MiniBoss<MiniBoss5>("mini boss 5", Wave(26), 400, m => m.RotationGun, m =>
		{
			// Guns at x -60 and 60, with minX and maxX narrowed to -150 and 150, where the other
			// mini bosses that set them use -200 and 200.
			m.guns = new[] { MiniGun(m.gameObject, -60, -39.4f), MiniGun(m.gameObject, 60, -39.4f) };
			m.bulletPrefabs = shots; m.minX = -150; m.maxX = 150;
			m.breakerSprites = Arts("mini boss 5", 4); m.gunBreakerSprites = Arts("mini boss 5 gun", 4);
		});
		BossWave(Boss(6), 45);
	}

	static void Level7(GameController g, GameObject background)
	{
		Waves(4, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		GameObject ground = Wave(10), shell = Aimed("tank shell", 300, 3);
		// Three sight tanks at x -200, 0 and 200, all at y 720 because this level does not shift
		// them.
		for (int i = 0; i < 3; i++) SightTank(ground, -200 + 200 * i, shell);
		GameObject copters = Wave(16), shot = Forward("copter bullet", 350, 4);
		for (int i = 0; i < 2; i++) Copter(copters, -200 + 400 * i, shot);
		// The copter bullet doubles as the mini boss bullet here, so MiniBoss1 fires shots with
		// speed 350 and damage 4.
		MiniBoss1At(Wave(26), shot);
		BossWave(Boss(7), 45);
	}

	static void Level8(GameController g, GameObject background)
	{
		Waves(4, EnemyShot<EBullet1>("enemy bullet", b => { b.speed = 350; b.damage = 5; }));
		GameObject bombers = Wave(10);
		for (int i = 0; i < 2; i++) Bomber(bombers, -150 + 300 * i);
		GameObject ground = Wave(16), shell = Aimed("shell", 300, 3);
		// Three turrets at x -200, 0 and 200.
		for (int i = 0; i < 3; i++) Ground<GroundTurret>("ground turret", ground, -200 + 200 * i, shell);
		MiniBoss1At(Wave(26), Forward("mini boss bullet", 350, 3));
		BossWave(Boss(8), 45);
	}

	// The root of BossLevel2 ... BossLevel8 with its parts, as its level holds it (endless mode clones these too)
	static GameObject Boss(int level)
	{
		// The index is level - 2, so level 2 picks Boss2 and level 8 picks Boss8 at index 6. Only
		// the chosen builder runs, and a level outside 2 to 8 throws IndexOutOfRangeException.
		return new Func<GameObject>[] { Boss2, Boss3, Boss4, Boss5, Boss6, Boss7, Boss8 }[level - 2]();
	}

	// The boss flies in from where it stands; its TweenScale's finish calls ready, as the scene wires it
	static GameObject Entrance(GameObject boss, EventDelegate.Callback ready)
	{
		// Both tweens start disabled. The position tween starts from the y 900 that Boss2 and
		// BossBody give the boss, and the scale tween grows from 0.8 in 2.5 s. With ready null, as
		// for Boss7, no scale tween is added at all.
		boss.With<TweenPosition>(t => { t.from = boss.transform.position; t.enabled = false; });
		if (ready != null) boss.With<TweenScale>(t => { t.from = new Vector3(0.8f, 0.8f, 1); t.duration = 2.5f; t.enabled = false; t.AddOnFinished(ready); });
		return boss;
	}

	/// <summary>
	/// A root sprite at y 900, named and drawn after the boss; unlike Boss2's root, which is built
	/// with Enemy, it gets no EnemyAttribute or collider here.
	/// </summary>
	static GameObject BossBody(string name) { return Obj(name, null, null, 0, 900).With<SpriteRenderer>(s => s.sprite = Art(name)); }

	// A boss part: it takes no damage until its boss arms it
	static GameObject Part(string name, GameObject boss, float x, float y, float health, float size = 120)
	{
		// Score 500 and a square collider of size, 120 unless given; Boss4 and Boss6 pass 200 for
		// their bodies and Boss8 passes 220.
		GameObject part = Enemy(name, boss, health, 500, size);
		part.transform.localPosition = At(x, y);
		part.GetComponent<EnemyAttribute>().allowTakeDamage = false;
		return part;
	}

	static Transform Spawn(GameObject parent, float x, float y, float turn = 0)
	{
		Transform spawn = Obj("bulletSpawn", parent, null, x, y).transform;
		// turn rotates the spawn about z in degrees; only Boss3's wings pass -60, and every other
		// spawn keeps 0.
		spawn.localRotation = Quaternion.Euler(new Vector3(0, 0, turn));
		return spawn;
	}

	static GameObject Boss2()
	{
		// Boss2 is the only boss built with Enemy: health 1900, score 2000 and a 240 collider,
		// placed at (0, 900), which is also its first moving position.
		GameObject boss = Enemy("bossLevel2", null, 1900, 2000, 240);
		boss.transform.position = At(0, 900);
		GameObject[] guns = { Obj("leftGun", boss, null, -90, -60).Off(), Obj("rightGun", boss, null, 90, -60).Off() };
		// Each gun gets an "explosion2" child.
		foreach (GameObject gun in guns) Obj("explosion2", gun).Off();
		GameObject turretShot = Forward("turret bullet", 500, 2);
		// turret builds a separate prefab on each call with targetToGo at (x, 380), so the left
		// and right turrets at x -300 and 300 differ only in that target; both fire turretShot,
		// made once above.
		Func<float, GameObject> turret = x => Engine.Prefab(Obj("boss2 turret").With<SpriteRenderer>().With<TweenPosition>(t => t.enabled = false)
			.With<BossLevel2Turret>(t => { t.bulletPrefab = turretShot; t.targetToGo = At(x, 380); }));
		var b = boss.AddComponent<BossLevel2>();
		// Six waypoints, from the starting (0, 900) down to (0, 180).
		b.bossMovingPosition = new[] { At(0, 900), At(0, 450), At(0, 320), At(-140, 260), At(140, 260), At(0, 180) };
		b.bossBulletLeftSpawn = Spawn(boss, -80, -100);
		b.bossBulletRightSpawn = Spawn(boss, 80, -100);
		b.bossLazerSpawn = Spawn(boss, 0, -120);
		b.bulletSpawnCenter = Spawn(boss, 0, 0);
		b.bulletPrefab = Forward("boss2 bullet", 450, 3);
		b.centerBulletPrefab = Ring("boss2 ring");
		b.lazerPrefab = Laser("boss2 laser");
		b.turretLeftPrefab = turret(-300);
		b.turretRightPrefab = turret(300);
		b.bossLeftGun = guns[0];
		b.bossRightGun = guns[1];
		// The broken guns sit at the same offsets as the whole guns, (-90, -60) and (90, -60).
		b.bossLeftGunBroken = Obj("leftGunBroken", boss, null, -90, -60).Off();
		b.bossRightGunBroken = Obj("rightGunBroken", boss, null, 90, -60).Off();
		return Entrance(boss, b.bossReady);
	}

	// Tail first, then the left wing, then the right; each part sits lowest when its turn comes
	static GameObject Boss3()
	{
		// One bullet prefab is shared by the tail and both wings.
		GameObject boss = BossBody("bossLevel3"), bullet = Forward("boss3 bullet", 350, 4);
		// All three parts have health 500, at offsets tail (0, -100), left wing (-150, -40) and
		// right wing (150, -10).
		GameObject tail = Part("BossLevel3Tail", boss, 0, -100, 500), left = Part("BossLevel3LeftWing", boss, -150, -40, 500), right = Part("BossLevel3RightWing", boss, 150, -10, 500);
		tail.With<BossLevel3Tail>(t => { t.tailBrokenSprite = Art("tail broken"); t.bulletSpawn = Spawn(tail, 0, -60); t.bulletDelay = 0.8f; t.bulletPrefab = bullet; t.phutlua1 = Flame(tail, -20, 60); t.phutlua2 = Flame(tail, 20, 60); });
		// Both wings turn their spawn -60 degrees about z; the left wing sets groupBulletDelay
		// 1.5, while the right sets bulletDelay 0.4.
		left.With<BossLevel3LeftWing>(w => { w.wingBrokenSprite = Art("wing broken"); w.bulletSpawn = Spawn(left, 0, -60, -60); w.groupBulletDelay = 1.5f; w.bulletPrefab = bullet; w.phutlua = Flame(left, 0, 40); });
		right.With<BossLevel3RightWing>(w => { w.wingBrokenSprite = Art("wing broken"); w.bulletSpawn = Spawn(right, 0, -60, -60); w.bulletDelay = 0.4f; w.bulletPrefab = bullet; w.phutlua = Flame(right, 0, 40); });
		var b = boss.AddComponent<BossLevel3>();
		b.tailObject = tail; b.LeftWingObject = left; b.RightWingObject = right;
		b.bossMovingPosition = new[] { At(0, 420), At(-120, 280), At(120, 280), At(150, 250), At(-150, 250) };
		b.explosion = BossBlast(boss);
		b.body = boss.GetComponent<SpriteRenderer>();
		b.bodyBroken = Art("bossLevel3 broken");
		return Entrance(boss, b.bossReady);
	}

	static GameObject Boss4()
	{
		// bullet is shared by the centre spawns of tail and body and by the body's left spawn;
		// rocket, an Aimed shot, is shared by the tail and the body.
		GameObject boss = BossBody("bossLevel4"), bullet = Forward("boss4 bullet", 350, 3), rocket = Aimed("boss4 rocket", 300, 4);
		// Tail with health 600 and the default size 120; body with health 800 and size 200.
		GameObject tail = Part("bossLevel4Tail", boss, 0, -100, 600), body = Part("bossLevel4Body", boss, 0, 30, 800, 200);
		tail.With<BossLevel4Tail>(t =>
		{
			// One turret animation on the tail, and two on the body at x -60 and 60.
			t.tailBrokenSprite = Art("tail broken"); t.turret = Frames("turret", tail);
			t.bulletSpawnCenter = Spawn(tail, 0, -60); t.bulletSpawnTail = Spawn(tail, 40, -40);
			t.bulletPrefabCenter = bullet; t.bulletPrefabTail = rocket; t.bulletDelay = 1.6f;
		});
		body.With<BossLevel4Body>(t =>
		{
			t.bodyBrokenSprite = Art("body broken"); t.turret1 = Frames("turret", body, -60, 0); t.turret2 = Frames("turret", body, 60, 0);
			t.bulletSpawnCenter = Spawn(body, 0, -100); t.bulletSpawnLeft = Spawn(body, -80, -80); t.rocketSpawn = Spawn(body, 80, -80);
			t.bulletPrefabCenter = bullet; t.bulletPrefabLeft = bullet; t.rocketPrefab = rocket; t.bulletDelay = 1.6f;
		});
		var b = boss.AddComponent<BossLevel4>();
		b.tailObject = tail; b.bodyObject = body;
		b.bossMovingPosition = new[] { At(0, 450), At(0, 300), At(-130, 260), At(130, 260) };
		b.explosion = BossBlast(boss);
		// The jets are flames 130 above the centre at x -50 and 50.
		b.jetLeft = Flame(boss, -50, 130);
		b.jetRight = Flame(boss, 50, 130);
		// Boss4, Boss6 and Boss8 hand moveToReadyPos to Entrance, where Boss2 and Boss3 hand
		// bossReady.
		return Entrance(boss, b.moveToReadyPos);
	}

	static GameObject Boss5()
	{
		// rocket is shared by both wings, while the tail makes its own bullet prefab.
		GameObject boss = BossBody("bossLevel5"), rocket = Forward("boss5 rocket", 350, 4);
		GameObject tail = Part("bossLevel5Tail", boss, 0, -100, 500), left = Part("bossLevel5LeftWing", boss, -150, -40, 500), right = Part("bossLevel5RightWing", boss, 150, -10, 500);
		// Relies on the BoxCollider2D that Enemy, through Part, gave each part.
		foreach (GameObject part in new[] { tail, left, right }) part.GetComponent<BoxCollider2D>().enabled = false;
		tail.With<BossLevel5Tail>(t => { t.tailBrokenSprite = Art("tail broken"); t.bulletSpawn = Spawn(tail, 0, -60); t.bulletDelay = 0.8f; t.bulletPrefab = Forward("boss5 bullet", 350, 4); });
		// The left wing fires from two spawns at x -30 and 30; the right wing from four at x -45,
		// -15, 15 and 45, each 30 apart.
		left.With<BossLevel5LeftWing>(w => { w.wingBrokenSprite = Art("wing broken"); w.rocketSpawn = Spawn(left, -30, -60); w.rocketSpawn2 = Spawn(left, 30, -60); w.bulletDelay = 1.5f; w.rocketPrefab = rocket; w.canhQuat = Frames("propeller", left); });
		right.With<BossLevel5RightWing>(w =>
		{
			w.wingBrokenSprite = Art("wing broken"); w.rocketSpawn = Spawn(right, -45, -60); w.rocketSpawn2 = Spawn(right, -15, -60); w.rocketSpawn3 = Spawn(right, 15, -60); w.rocketSpawn4 = Spawn(right, 45, -60);
			w.bulletDelay = 2; w.rocketPrefab = rocket; w.canhQuat = Frames("propeller", right);
		});
		// The turret sits 40 above the centre with its muzzle 50 below its own origin;
		// BossLevel5Turret gets rotateSpeed 3.
		GameObject turret = Obj("turret", boss, null, 0, 40).With<SpriteRenderer>(s => s.sprite = Art("boss5 turret"));
		turret.With<BossLevel5Turret>(t => { t.rotateSpeed = 3; t.bulletPrefab = Aimed("boss5 shell", 300, 3); t.bulletSpawn = Spawn(turret, 0, -50); t.bulletDelay = 2; });
		var b = boss.AddComponent<BossLevel5>();
		b.tailObject = tail; b.LeftWingObject = left; b.RightWingObject = right; b.bossTurretObject = turret;
		b.bossMovingPosition = new[] { At(0, 450), At(-120, 280), At(120, 280), At(150, 250), At(-150, 250), At(0, 320) };
		b.explosion = BossBlast(boss);
		b.body = boss.GetComponent<SpriteRenderer>();
		b.bodyBroken = Art("bossLevel5 broken");
		return Entrance(boss, b.prepare);
	}

	static GameObject Boss6()
	{
		// A single body part at the boss's origin, with health 1000 and a 200 collider.
		GameObject boss = BossBody("bossLevel6"), body = Part("bossLevel6Body", boss, 0, 0, 1000, 200), shell = Aimed("boss6 shell", 300, 3);
		// The BossLevel6 script is added before the body is set up, because the body's bossObject
		// must point at it.
		var b = boss.AddComponent<BossLevel6>();
		body.With<BossLevel6Body>(t =>
		{
			t.bodyBrokenSprite = Art("body broken"); t.bossObject = b;
			t.bulletSpawnCenter = Spawn(body, 0, 0); t.bulletSpawnLeft = Spawn(body, -80, -90); t.bulletSpawnRight = Spawn(body, 80, -90);
			t.bulletPrefabCenter = Ring("boss6 ring"); t.bulletPrefabLeftRight = Forward("boss6 bullet", 400, 4); t.bulletDelay = 2;
		});
		// Each call adds a turret 60 above the centre at x, using BossLevel5Turret with
		// bulletDelay 2.5 and the shared shell.
		Func<float, GameObject> turret = x =>
		{
			GameObject t = Obj("turret", boss, null, x, 60).With<SpriteRenderer>(s => s.sprite = Art("boss6 turret"));
			return t.With<BossLevel5Turret>(s => { s.rotateSpeed = 3; s.bulletPrefab = shell; s.bulletSpawn = Spawn(t, 0, -50); s.bulletDelay = 2.5f; });
		};
		b.bodyObject = body; b.turret1Object = turret(-130); b.turret2Object = turret(130);
		b.bossMovingPosition = new[] { At(0, 450), At(0, 300) };
		b.explosion = BossBlast(boss);
		return Entrance(boss, b.moveToReadyPos);
	}

	// Four guns that are the boss's health; it readies itself on arrival
	static GameObject Boss7()
	{
		// bullet and rocket are shared by all four guns.
		GameObject boss = BossBody("bossLevel7"), bullet = Forward("boss7 bullet", 350, 3), rocket = Forward("boss7 rocket", 450, 4);
		var b = boss.AddComponent<BossLevel7>();
		b.gunObjects = new GameObject[4];
		// Guns at x -180, -60, 60 and 180 (-180 + 120 * i), 40 below the centre.
		for (int i = 0; i < 4; i++)
		{
			// Built by hand rather than with Enemy: tag "Enemy", a radius 45 collider left
			// disabled, health and maxHealth 300, score 300 and allowTakeDamage false. None of
			// them gets the explosion or score children that Enemy adds.
			GameObject gun = Obj("bossLevel7Gun", boss, "Enemy", -180 + 120 * i, -40).With<SpriteRenderer>(s => s.sprite = Art("boss7 gun"))
				.With<CircleCollider2D>(c => { c.radius = 45; c.enabled = false; })
				.With<EnemyAttribute>(a => { a.health = a.maxHealth = 300; a.score = 300; a.allowTakeDamage = false; });
			gun.With<BossLevel7Turret>(t => { t.brokenGun = Art("broken gun"); t.rotateSpeed = 3; t.parentBoss = boss; t.bulletPrefab = bullet; t.rocketPrefab = rocket; t.bulletSpawn1 = Spawn(gun, 0, -50); t.bulletDelay = 2.5f; });
			b.gunObjects[i] = gun;
		}
		b.lazerSpawn = Spawn(boss, 0, -100);
		b.lazerPrefab = Laser("boss7 laser");
		// The laser spawns 100 below the centre with bulletDelay 3, and the boss has a single
		// waypoint at (0, 330).
		b.bulletDelay = 3;
		b.bossMovingPosition = new[] { At(0, 330) };
		b.explosion = BossBlast(boss);
		// With null, Entrance adds no scale tween, so no arrival callback is wired for Boss7.
		return Entrance(boss, null);
	}

	static GameObject Boss8()
	{
		// A single body with health 1200 and a 220 collider, the collider switched off as for
		// Boss5's parts.
		GameObject boss = BossBody("bossLevel8"), body = Part("bossLevel8Body", boss, 0, 0, 1200, 220);
		body.GetComponent<BoxCollider2D>().enabled = false;
		body.With<BossLevel8Body>(t =>
		{
			// Four spawns: centre, tail 110 below, and rockets at (-90, -80) and (90, -80).
			t.bulletSpawnCenter = Spawn(body, 0, 0); t.bulletSpawnTail = Spawn(body, 0, -110); t.rocket1Spawn = Spawn(body, -90, -80); t.rocket2Spawn = Spawn(body, 90, -80);
			// The rocket is an EBullet1 with speed 300 and damage 4, made directly with EnemyShot.
			t.bulletPrefabCenter = Ring("boss8 ring"); t.bulletPrefabTail = Aimed("boss8 shell", 300, 4); t.rocketPrefab = EnemyShot<EBullet1>("boss8 rocket", r => { r.speed = 300; r.damage = 4; });
			t.lazerPrefab = Laser("boss8 laser"); t.bulletDelay = 3; t.rocketDelay = 2.5f;
		});
		var b = boss.AddComponent<BossLevel8>();
		b.bodyObject = body;
		b.bossMovingPosition = new[] { At(0, 450), At(0, 330), At(-120, 280), At(120, 280) };
		b.explosion = BossBlast(boss);
		return Entrance(boss, b.moveToReadyPos);
	}
}
