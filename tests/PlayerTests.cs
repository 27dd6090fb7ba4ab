/*
 * Checks the player's power-ups and the end-of-level achievement in real levels. Take spawns an
 * item on the player, runs two frames so it is collected, and returns the PlayerController. The
 * shield test builds enemy bullets by hand, and the others read player children, bullets and the
 * Android log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shield and wingman power-ups, and the level-unlock achievement a completed level sends.</summary>
public class PlayerTests : GameTest
{
	static PlayerController Take(GameController g, ItemController.ItemType item)
	{
		// Spawned on the player, so it is collected on contact within the two frames.
		UnityEngine.Object.Instantiate(g.itemPrefabs[(int)item], g.player.transform.position, Quaternion.identity);
		Engine.Step(2);
		return g.player.GetComponent<PlayerController>();
	}

	[Theory]
	[InlineData(typeof(EBullet1))]
	[InlineData(typeof(EBullet2))]
	[InlineData(typeof(EBulletTankNew))]
	public void ShieldTurnsEnemyBulletsAway(Type type)
	{
		var g = Game.Level(1);
		Take(g, ItemController.ItemType.Shield);
		Vector3 player = g.player.transform.position;
		var go = new GameObject("shot") { tag = "enemyBullet" };
		// Starts 200 above and 20 to the right of the player, moving down at 300. Its radius-10
		// collider meets the shield within 1 s.
		go.transform.position = player + new Vector3(20, 200, 0);
		go.AddComponent<SpriteRenderer>();
		var collider = go.AddComponent<CircleCollider2D>();
		collider.radius = 10;
		Component shot = go.AddComponent(type);
		type.GetField("speed").SetValue(shot, 300f);
		type.GetField("damage").SetValue(shot, 10f);
		// The tank bullet moves along direct, so it is aimed down here.
		if (shot is EBulletTankNew tank) tank.direct = Vector3.down;
		// A disabled collider marks the moment the shield turned the bullet.
		Assert.True(Engine.RunUntil(() => !collider.enabled, 1));
		float y = go.transform.position.y;
		Engine.Run(0.3f);
		// Within 0.3 s the bullet climbs more than 20 and stays right of the player, and the
		// player keeps 40 health.
		Assert.True(go.transform.position.y > y + 20);
		Assert.True(go.transform.position.x > player.x + 20);
		Assert.Equal(40, g.player.GetComponent<PlayerAttribute>().health);
	}

	[Fact]
	public void WingmenFlyInBesideThePlayerShootAndLeaveAfterThreeSeconds()
	{
		var g = Game.Level(1);
		PlayerController player = Take(g, ItemController.ItemType.WingMan);
		float taken = Time.time;
		Engine.Run(1);
		Assert.True(player.wingman1.activeSelf && player.wingman2.activeSelf);
		// The wingmen stand within 2 units of (-90, -40) and (90, -40) from the player.
		Assert.InRange((player.wingman1.transform.localPosition - new Vector3(-90, -40, 0)).magnitude, 0, 2);
		Assert.InRange((player.wingman2.transform.localPosition - new Vector3(90, -40, 0)).magnitude, 0, 2);
		float[] shots = UnityEngine.Object.FindObjectsOfType<Bullet1>().Select(b => b.transform.position.x - g.player.transform.position.x).ToArray();
		// Shots at exactly -90 and 90 from the player come from the wingmen.
		Assert.Contains(shots, x => x == -90);
		Assert.Contains(shots, x => x == 90);
		Assert.True(Engine.RunUntil(() => !player.wingman1.activeSelf, 2.5f));
		Assert.False(player.wingman2.activeSelf);
		// Both leave about 3 s (2.9 to 3.1 s) after the pickup.
		Assert.InRange(Time.time - taken, 2.9f, 3.1f);
	}

	[Fact]
	public void FireballsWeaveUpFromThePlane()
	{
		var g = Game.Level(1);
		Take(g, ItemController.ItemType.Fireball);
		Engine.Run(0.6f);
		Vector3 plane = g.player.transform.position;
		Bullet3[] balls = UnityEngine.Object.FindObjectsOfType<Bullet3>();
		Assert.NotEmpty(balls);
		// Each fireball is 0 to 200 above the plane and 50 left to 150 right of it.
		Assert.All(balls, b => Assert.InRange(b.transform.position.y - plane.y, 0, 200));
		Assert.All(balls, b => Assert.InRange(b.transform.position.x - plane.x, -50, 150));
	}

	[Fact]
	public void ItemsHeldAtDeathDropWhereThePlaneDied()
	{
		var g = Game.Level(1);
		PlayerController player = Take(g, ItemController.ItemType.Fireball);
		// Moved before the fatal hit, so the drop must appear at (200, -300) and not where the
		// item was taken.
		g.player.transform.position = new Vector3(200, -300, 0);
		player.takeHit(1000);
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ItemController>().Any(), 1));
		Vector3 drop = Game.Find<ItemController>().transform.position;
		Assert.Equal(ItemController.ItemType.Fireball, Game.Find<ItemController>().itemType);
		Assert.Equal(200, drop.x, 1);
		Assert.InRange(drop.y, -320, -280);
	}

	// Levels 2 to 9 unlock the next level's achievement while online, once (the id is saved as a key)
	[Theory]
	[InlineData(2, "ACHIEVEMENT_LEVEL_3_UNLOCKED_ID")]
	[InlineData(9, "ACHIEVEMENT_LEVEL_10_UNLOCKED_ID")]
	[InlineData(1, null)]
	[InlineData(10, null)]
	public void CompletedLevelUnlocksTheNextLevelsAchievementOnce(int level, string id)
	{
		var g = Game.Level(level, seed: () => PlayerPrefs.SetInt("haveRated", 1));
		// Recorded after the level has loaded, so only the dialog's calls are counted.
		int mark = AndroidJavaObject.log.Count;
		g.showMissionCompleteDialog();
		// The second call sends nothing, because the achievement id is saved as a key set to 1.
		// Levels 1 and 10 send no unlock at all.
		g.showMissionCompleteDialog();
		string[] sent = Game.AndroidSince(mark).Where(c => c.StartsWith("UnlockAchievementUnity(")).ToArray();
		Assert.Equal(id == null ? new string[0] : new[] { "UnlockAchievementUnity(" + id + ")" }, sent);
		if (id != null) Assert.Equal(1, PlayerPrefs.GetInt(id));
	}
}
