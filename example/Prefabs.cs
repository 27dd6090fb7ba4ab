/*
 * Builds the objects the scenes clone: the eight player planes in menu or level form, their
 * bullets, items, the nuclear bomb, and the common shape of every enemy and enemy bullet. Plane
 * picks a script type from planeScripts by index and fills its fields through Set by name. In a
 * level it goes on to add the collider, tweens, wingmen and a PlayerController holding its
 * prefabs. Enemy and EnemyShot are public and supply the boss and level code with health,
 * explosion, score display and the bullet basics.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>The prefabs the scripts clone: planes and their bullets, items, the bomb, enemies.</summary>
public static partial class Scenes
{
	/// <summary>
	/// Ordered by plane index 0 to 7; Plane uses the same index for planeNames and for the sprite
	/// "plane " + index, so the order must match both.
	/// </summary>
	static readonly Type[] planeScripts = { typeof(Plane_ThunderBold), typeof(Player_Hurricane), typeof(Player_Spike), typeof(Player_Hawkeye),
		typeof(Player_KingKong), typeof(Player_Titan), typeof(Player_Wraith), typeof(Player_SpaceShip) };

	// The plane scripts share their field names but not a base class
	static void Set(Component c, string field, object value) { c.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance).SetValue(c, value); }

	/// <summary>
	/// Builds names from name, a space and 0 to count - 1, so Arts("turn right", 8) yields "turn
	/// right 0" to "turn right 7"; a count of 0 gives an empty array.
	/// </summary>
	static Sprite[] Arts(string name, int count)
	{
		var list = new Sprite[count];
		for (int i = 0; i < count; i++) list[i] = Art(name + " " + i);
		return list;
	}

	// One of the eight planes: its preview in the menu, or the player's prefab in a level
	static GameObject Plane(int index, bool atMainMenu, GameObject parent)
	{
		// The menu preview gets no tag, while the level plane gets "Player".
		GameObject plane = Obj(planeNames[index], parent, atMainMenu ? null : "Player")
			.With<SpriteRenderer>(s => s.sprite = Art("plane " + index))
			.With<UpgradeAttribute>(u =>
			{
				// The stats grow with the index using integer division. Plane 0 gets attack 3/10,
				// defense 2/10 and special 1/8; plane 7 gets 10/17, 2 + 3 = 5/17 and 1 + 2 = 3/15.
				u.defaultUpgradeAttack = 3 + index; u.maxUpgradeAttack = 10 + index;
				u.defaultUpgradeDefense = 2 + index / 2; u.maxUpgradeDefense = 10 + index;
				u.defaultSpecial = 1 + index / 3; u.maxUpgradeSpecial = 8 + index;
			})
			.With<PlayerAttribute>(p => { p.maxHealth = 40; p.health = 40; });
		// Six spawns in a row at y 60, at x -50, -30, -10, 10, 30 and 50.
		var spawns = new Transform[6];
		for (int i = 0; i < 6; i++) spawns[i] = Obj("bulletSpawn" + i, plane, null, -50 + 20 * i, 60).transform;
		Component script = plane.AddComponent(planeScripts[index]);
		Set(script, "bulletsPrefab", Engine.Prefab(PlayerShot(index)));
		// Plane 1's script takes a single Transform, the leftmost spawn, and the others take the
		// whole array; the cast to object gives both branches one type.
		Set(script, "bulletSpawn", index == 1 ? (object)spawns[0] : spawns);
		Set(script, "fireSpark", Obj("fireSpark", plane).Off());
		Set(script, "atMainMenu", atMainMenu);
		// Only plane 7 gets the PetLeft and PetRight children.
		if (index == 7)
		{
			Obj("PetLeft", plane);
			Obj("PetRight", plane);
		}
		// The menu version stops here, with no collider, tweens, wingmen or PlayerController.
		if (atMainMenu) return plane;

		plane.With<BoxCollider2D>(b => b.size = new Vector2(60, 60)).With<TweenPosition>(t => t.enabled = false).With<TweenAlpha>(t => t.enabled = false);
		// One side bullet prefab serves both wingmen and PlayerController.sideBulletPrefab.
		GameObject sideBullet = Engine.Prefab(Shot<Bullet1>("side bullet", b => b.bullet1Speed = 12));
		GameObject wing1 = WingMan(plane, -90, sideBullet), wing2 = WingMan(plane, 90, sideBullet);
		return plane.With<PlayerController>(p =>
		{
			p.turnSpriteList = Arts("turn right", 8);
			p.turnSpriteListLeft = Arts("turn left", 8);
			p.fireballSpawn = Obj("fireballSpawn", plane, null, 0, 70).transform;
			p.sideBullet1Spawn = Obj("sideBullet1Spawn", plane, null, -40, 0).transform;
			p.sideBullet2Spawn = Obj("sideBullet2Spawn", plane, null, 40, 0).transform;
			// The fireball is tagged playerBullet like Shot's bullets, but it has a radius 20
			// circle collider instead of Shot's 12 by 30 box.
			p.fireBallPrefab = Engine.Prefab(Obj("fireball", null, "playerBullet").With<SpriteRenderer>().With<CircleCollider2D>(c => c.radius = 20).With<Bullet3>(b => b.xSpeed = 3));
			p.sideBulletPrefab = sideBullet;
			p.superBulletPrefab = Engine.Prefab(Shot<Bullet5>("super bullet", b => b.bullet1Speed = 20));
			p.playerRocketPrefab = Engine.Prefab(Shot<PlayerRocket>("rocket", r => { r.speed = 500; r.rotateSpeed = 5; }));
			p.wingman1 = wing1;
			p.wingman2 = wing2;
			p.explosion = PlayerExplosion(plane);
			p.shield = Obj("shield", plane).With<SpriteRenderer>().With<CircleCollider2D>(c => c.radius = 70).With<PlayerShield>().Off();
		});
	}

	// The end of its animation (in the scene) calls endAnimation; it plays again each time it is shown
	static GameObject PlayerExplosion(GameObject plane)
	{
		GameObject blast = Obj("explosion", plane).With<ExplosionPlayer>();
		return blast.With<TweenScale>(t =>
		{
			t.from = new Vector3(0.5f, 0.5f, 1); t.duration = 0.5f;
			// Three callbacks are added in this order: endAnimation, then rewinding the tween,
			// then playing it forward again.
			t.AddOnFinished(blast.GetComponent<ExplosionPlayer>().endAnimation); t.AddOnFinished(t.ResetToBeginning); t.AddOnFinished(t.PlayForward);
		}).Off();
	}

	static GameObject WingMan(GameObject plane, float x, GameObject bullet)
	{
		// formationPos repeats the local placement (x, -40), so each wingman is set 90 to one side
		// and 40 below the plane.
		return Obj("wingman", plane, null, x, -40).With<SpriteRenderer>()
			.With<WingMan>(w => { w.formationPos = new Vector3(x, -40, 0); w.bulletPrefab = bullet; w.bulletDelay = 0.3f; }).Off();
	}

	static GameObject Shot<T>(string name, Action<T> set) where T : Component
	{
		// Returns the scene object, not a prefab; callers wrap it in Engine.Prefab, unlike
		// EnemyShot, which does that itself.
		return Obj(name, null, "playerBullet").With<SpriteRenderer>().With<BoxCollider2D>(b => b.size = new Vector2(12, 30)).With(set);
	}

	// The bullet each plane fires
	static GameObject PlayerShot(int index)
	{
		// Planes 0, 2 and 5 fall to the default Bullet1 with bullet1Speed 15.
		switch (index)
		{
			case 1: return Shot<Bullet2>("hurricane bullet", b => b.bullet1Speed = 900);
			case 3: return Shot<Bullet4>("hawkeye bullet", b => { b.speed = 900; b.rotateSpeed = 90; });
			case 4: return Shot<Bullet5>("kingkong bullet", b => b.bullet1Speed = 15);
			case 6: return Shot<Bullet6>("wraith bullet", b => b.bullet1Speed = 900);
			case 7: return SpaceShipShot();
			default: return Shot<Bullet1>("bullet", b => b.bullet1Speed = 15);
		}
	}

	// The SpaceShip's pooled bullet: one set of BulletNew bullets per bullet level, and the pets'
	static GameObject SpaceShipShot()
	{
		GameObject root = Obj("spaceship bullet").With<PlayerBullet>(p => p.damage = 5);
		var bullet = root.GetComponent<PlayerBullet>();
		bullet.bulletLevels = new GameObject[3];
		for (int level = 0; level < 3; level++)
		{
			bullet.bulletLevels[level] = Obj("level" + level, root).Off();
			// Level L gets L + 1 bullets, each turned (i - L / 2) * 8 degrees: level 0 has one at
			// 0, level 1 has -4 and 4, level 2 has -8, 0 and 8.
			for (int i = 0; i <= level; i++)
				Obj("bullet", bullet.bulletLevels[level], "playerBullet").With<SpriteRenderer>().With<BoxCollider2D>(b => b.size = new Vector2(12, 30))
					.With<BulletNew>().transform.localRotation = Quaternion.Euler(new Vector3(0, 0, (i - level / 2f) * 8));
		}
		bullet.petBullets = Obj("pet", root).Off();
		// Two pet bullets, turned 20 and -20 degrees.
		for (int i = 0; i < 2; i++)
			Obj("bullet", bullet.petBullets, "playerBullet").With<SpriteRenderer>().With<BoxCollider2D>(b => b.size = new Vector2(12, 30))
				.With<BulletNew>().transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i == 0 ? 20 : -20));
		return root;
	}

	static GameObject Item(ItemController.ItemType type)
	{
		// Its sprite is named by the enum value's ToString, and it carries the "item" tag that
		// Program's Fly searches for.
		return Obj("item " + type, null, "item").With<SpriteRenderer>(s => s.sprite = Art(type.ToString()))
			.With<CircleCollider2D>(c => c.radius = 30).With<ItemController>(i => i.itemType = type);
	}

	static GameObject NuclearPrefab()
	{
		GameObject bomb = Obj("nuclear");
		GameObject blast = Obj("explosion", bomb).With<ExplosionNuclear>();
		// The explosion scales from 0.5 in 1 s and then calls removeObject.
		blast.With<TweenScale>(t => { t.from = new Vector3(0.5f, 0.5f, 1); t.duration = 1; t.AddOnFinished(blast.GetComponent<ExplosionNuclear>().removeObject); }).Off();
		GameObject halo = Obj("halo", bomb).Off();
		return bomb.With<NuclearEffect>(n => { n.speed = 900; n.explosion = blast; n.halo = halo; });
	}

	// An enemy's common parts: sprite, collider, health, and the explosion and score shown when it dies
	public static GameObject Enemy(string name, GameObject parent, float health, float score, float size = 80)
	{
		// The collider is a square of size, 80 unless given, and the sprite is named after the
		// enemy.
		GameObject enemy = Obj(name, parent, "Enemy").With<SpriteRenderer>(s => s.sprite = Art(name)).With<BoxCollider2D>(b => b.size = new Vector2(size, size));
		GameObject blast = Obj("explosion", enemy).With<Explosion>().Off();
		GameObject points = Obj("scorePoint", enemy).Off();
		points.With<DestroyScoreText>(d =>
		{
			// The scorePoint object gets a SpriteRenderer itself, and its scoreText child gets
			// another; both go to DestroyScoreText with the good, perfect, 50 and 100 sprites.
			d.scorePoint = points.AddComponent<SpriteRenderer>();
			d.scoreText = Obj("scoreText", points).With<SpriteRenderer>().GetComponent<SpriteRenderer>();
			d.spGood = Art("good"); d.spPerfect = Art("perfect"); d.sp50 = Art("50"); d.sp100 = Art("100");
		});
		// health and maxHealth both start at the given value.
		return enemy.With<EnemyAttribute>(a => { a.health = health; a.maxHealth = health; a.score = score; a.explosion = blast; a.scorePointUI = points; });
	}

	// An enemy bullet: EBullet1 aims at the player, EBullet2 and EBulletTankNew fly straight
	public static GameObject EnemyShot<T>(string name, Action<T> set) where T : Component
	{
		// Tags the bullet "enemyBullet", gives it a radius 10 circle collider, applies set and
		// returns the prefab, so callers share one copy.
		return Engine.Prefab(Obj(name, null, "enemyBullet").With<SpriteRenderer>().With<CircleCollider2D>(c => c.radius = 10).With(set));
	}
}
