using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, one table or case list each.</summary>
public class RuleTests : GameTest
{
	// Level i opens once level i - 1 has stars, or when its own flag is stored; level 0 only by its flag
	[Theory]
	[InlineData(3, "starLevel2", 1, 1)]
	[InlineData(3, "starLevel2", 0, 0)]
	[InlineData(3, "starLevel3", 3, 0)]
	[InlineData(3, "unlocklevel3", 1, 1)]
	[InlineData(0, "starLevel-1", 1, 0)]
	public void LevelUnlocksWithStarsOnTheLevelBefore(int level, string key, int value, int unlocked)
	{
		Game.Start(null, () => PlayerPrefs.SetInt(key, value));
		Assert.Equal(unlocked, GameConstant.getUnlockedLevel(level));
		Assert.Equal(unlocked, PlayerPrefs.GetInt("unlocklevel" + level));
	}

	// Share of the level's enemy score: up to 0.7 one star, below 0.95 two, else three; saved stars never drop
	[Theory]
	[InlineData(0, 70, 1, 1, 1)]
	[InlineData(0, 71, 2, 2, 2)]
	[InlineData(0, 94, 2, 2, 2)]
	[InlineData(0, 95, 3, 3, 3)]
	[InlineData(2, 95, 3, 3, 1)]
	[InlineData(3, 50, 1, 3, 0)]
	public void StarRatingFollowsTheScoreShareAndOnlyGoesUp(int saved, int score, int shown, int savedAfter, int credited)
	{
		var g = Game.Level(1, seed: () => { PlayerPrefs.SetInt("haveRated", 1); if (saved > 0) PlayerPrefs.SetInt("starLevel1", saved); });
		g.totalScoreEnemiesLevel = 100;
		g.totalScore = score;
		g.showMissionCompleteDialog();
		Assert.Equal(shown, Game.StarsShown(g.dialogComplete));
		Assert.Equal(savedAfter, PlayerPrefs.GetInt("starLevel1"));
		Assert.Equal(credited, GameConstant.getStars());
	}

	// The run's score replaces the lowest entry, whether or not it beats the best (100)
	[Theory]
	[InlineData(150, new[] { 20, 30, 40, 50, 60, 70, 80, 90, 100, 150 })]
	[InlineData(50, new[] { 20, 30, 40, 50, 50, 60, 70, 80, 90, 100 })]
	public void RunScoreReplacesTheLowestAndTheTableStaysSorted(int score, int[] table)
	{
		var g = Game.Level(1, seed: () =>
		{
			PlayerPrefs.SetInt("haveRated", 1);
			PlayerPrefs.SetFloat("highScore1", 100);
			for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("highScore1_" + i, 10 * (i + 1));
		});
		g.totalScore = score;
		g.showMissionCompleteDialog();
		Assert.Equal(table, Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("highScore1_" + i)));
		g.ShowHighScoreDialog();
		Assert.Equal(table[9] + " 20", Game.Text(g.highScoreDialog, "Content/1") + " " + Game.Text(g.highScoreDialog, "Content/10"));
	}

	// Drop rates 20, 20, 5, 5, 1, 5, 11, 11, 11, 11 in item order; 100 and above drops nothing
	[Theory]
	[InlineData(0, "Fireball")]
	[InlineData(20, "BulletUpgrade")]
	[InlineData(40, "HP")]
	[InlineData(45, "Invincible")]
	[InlineData(50, "Life")]
	[InlineData(51, "Shield")]
	[InlineData(56, "SideBullet")]
	[InlineData(57, "SideBullet")]
	[InlineData(67, "SuperGun")]
	[InlineData(78, "WingMan")]
	[InlineData(89, "TrackRocket")]
	[InlineData(99, "TrackRocket")]
	[InlineData(100, null)]
	public void DropRollGivesItsItem(int roll, string item)
	{
		var g = Game.Level(1);
		g.spawnItemWhenDie(new Vector3(0, 300, 0), roll);
		var items = UnityEngine.Object.FindObjectsOfType<ItemController>();
		Assert.Equal(item, items.Select(i => i.itemType.ToString()).SingleOrDefault());
	}

	// Plane 0 has defense 2 (at most 10): a hit loses hit - defense, at least 1 and at most 10000
	[Theory]
	[InlineData(30, 0, 28)]
	[InlineData(1, 0, 1)]
	[InlineData(30, 20, 20)]
	[InlineData(20000, 0, 10000)]
	public void HitLosesDamageLessDefenseWithinOneAndTenThousand(float hit, int defAdded, float lost)
	{
		var g = Game.Level(1, seed: () => GameConstant.setDefAdded(defAdded));
		g.player.GetComponent<PlayerController>().takeHit(hit);
		Assert.Equal(40 - lost, g.player.GetComponent<PlayerAttribute>().health);
	}

	// Plane 0 has special 1 (at most 8); each point adds 10 to the bomb's 100
	[Theory]
	[InlineData(3, 140)]
	[InlineData(20, 180)]
	public void SpecialUpgradeAddsToBombDamageUpToItsMaximum(int spAdded, float damage)
	{
		var g = Game.Level(1, seed: () => GameConstant.setSpAdded(spAdded));
		Assert.Equal(damage, g.nuclearDamage);
	}

	[Theory]
	[InlineData("dialog open")]
	[InlineData("no bombs")]
	[InlineData("too soon")]
	public void NuclearBombIsRefused(string why)
	{
		var g = Game.Level(1);
		if (why == "dialog open") g.pauseGame();
		if (why == "no bombs") g.nuclearCount = 0;
		if (why == "too soon") { g.useNuclearBomb(); Engine.Run(1); }
		int bombs = g.nuclearCount, effects = Game.Count<NuclearEffect>();
		g.useNuclearBomb();
		Engine.Run(0.5f);
		Assert.Equal(effects, Game.Count<NuclearEffect>());
		Assert.Equal(bombs, g.nuclearCount);
	}

	// Plane 0: defense 2 of 10, attack 3 of 10, special 1 of 8
	[Theory]
	[InlineData("attributeBarDef", "defAdded", 7, 1)]
	[InlineData("attributeBarDef", "defAdded", 8, 0)]
	[InlineData("attributeBarFire", "atkAdded", 7, 0)]
	[InlineData("attributeBarSpec", "spAdded", 7, 0)]
	public void UpgradeSpendsNoStarOnAStatAtItsMaximum(string bar, string key, int added, int spent)
	{
		Game.Start("MainMenu", () => { GameConstant.setStars(5); PlayerPrefs.SetInt(key, added); });
		MenuTests.Button(GameObject.Find(bar)).gameObject.SendMessage("OnClick");
		Assert.Equal(5 - spent, GameConstant.getStars());
		Assert.Equal(added + spent, PlayerPrefs.GetInt(key));
	}

	// daysPlay 0 (a first collection) is the test above
	[Theory]
	[InlineData(1, 2, "bomb +1", 3, 6)]
	[InlineData(2, 3, "bomb +2", 3, 7)]
	[InlineData(3, 4, "life +1", 4, 5)]
	[InlineData(4, 5, "bomb +2", 3, 7)]
	[InlineData(5, 6, "bomb +2", 3, 7)]
	[InlineData(6, 0, "life +2", 5, 5)]
	public void DailyRewardFollowsTheSevenDayCycle(int daysPlay, int day, string gift, int lives, int bombs)
	{
		Game.Start("MainMenu", () => PlayerPrefs.SetInt("daysPlay", daysPlay));
		var reward = Game.Find<DailyReward>();
		MenuTests.Menu().ShowRewardDialog();
		Assert.Equal(day, PlayerPrefs.GetInt("daysPlay"));
		Assert.Equal(gift, reward.item.sprite.name + " " + reward.numberGetReward.text);
		Assert.Equal(lives, GameConstant.getLife());
		Assert.Equal(bombs, GameConstant.getNuclear());
		Assert.Equal("" + bombs, MenuTests.Menu().lblRocket.text);
	}

	// The countdown has run 0.8 s when the time is checked again (the fade-in holds time for 0.2 s)
	[Theory]
	[InlineData(3726, "1:2:5")]
	[InlineData(3756, "1:2:35")]
	[InlineData(5401, "1:30:0")]
	[InlineData(60, "0:0:59")]
	public void CountdownShowsHoursMinutesSecondsLeft(int secondsLeft, string text)
	{
		DateTime now = new DateTime(2030, 1, 2), last = now.AddSeconds(secondsLeft - 86400);
		Game.Start("MainMenu", () => MenuTests.SaveLastGift(last));
		var reward = Game.Find<DailyReward>();
		EZ_Time.myDateTime = now;
		reward.dayCheck();
		Engine.Step();
		Assert.False(reward.canGetReward);
		Assert.Equal(text, reward.inforTime.text);
	}
}
