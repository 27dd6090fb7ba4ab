/*
 * Holds balance constants and the PlayerPrefs keys and accessors for saved settings and progress.
 * Each setter writes its value and saves PlayerPrefs at once, and each getter returns a default
 * when the key is absent. A level counts as unlocked from the stored star count of the level
 * before it as well as from its own unlock flag.
 */
using UnityEngine;

public class GameConstant
{
	public static bool DEBUG_MODE = false;
	public static string SELECTED_LEVEL = "selectedLevel";
	public static string UNLOCK_LEVEL = "unlocklevel";
	public static string SOUND = "sound";
	public static string MUSIC = "music";
	public static string SELECTED_AIR_CRAFT = "selectedAirCraft";
    public static string STAR_LEFT = "starLeft";
    public static string NUCLEAR_LEFT = "nuclearLeft";
    public static string LIFE_LEFT = "life";

    public static string ATTACK_ADDED = "atkAdded";
    public static string DEF_ADDED = "defAdded";
    public static string SP_ADDED = "spAdded";

	public static float timeFade = 0.2f;
    /// <summary>
    /// At level 10 this scales a normal enemy's health and score by 1 + 0.06 × 10 = 1.6.
    /// </summary>
    public static float rateHealthByLevel = 0.06f;
    public static float rateDamageByLevel = 0.02f;
    public static float rateHealthBossByLevel = 1f;
    public static float rateDamageBossByLevel = 0.1f;

    /// <summary>
    /// The ten drop rates add up to 100.
    /// </summary>
    public static float rateDropFireBall = 20f;
    public static float rateDropBulletUpgrade = 20f;
    public static float rateDropHp = 5f;
    public static float rateDropInvincible = 5f;
    public static float rateDropLife = 1f;
    public static float rateDropShield = 5f;
    public static float rateDropSideBullet = 11f;
    public static float rateDropSuperGun = 11f;
    public static float rateDropWingMan = 11f;
    public static float rateDropTrackRocket = 11f;



    /// <summary>
    /// Music and sound default to 1 when they have never been set.
    /// </summary>
    public static int isMusicOn()
	{
		return PlayerPrefs.GetInt(MUSIC, 1);
	}
	public static int isSoundOn()
	{
		return PlayerPrefs.GetInt(SOUND, 1);
	}
	public static void setMusic(int isOn)
	{
		PlayerPrefs.SetInt(MUSIC, isOn);
		PlayerPrefs.Save();
	}

	public static void setSound(int isOn)
	{
		PlayerPrefs.SetInt(SOUND, isOn);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Level i counts as unlocked once level i-1 has a stored star count above 0; for example, i =
	/// 3 checks "starLevel2". That case also writes "unlocklevel3", so the flag persists. Level 0
	/// and all other cases fall back to the stored flag, which defaults to 0.
	/// </summary>
	public static int getUnlockedLevel(int i)
	{
        if (i > 0 && PlayerPrefs.HasKey("starLevel" + (i - 1)) && PlayerPrefs.GetInt("starLevel" + (i - 1)) > 0)
        {
            unlockLevel(i);
            return 1;
        }
        return PlayerPrefs.GetInt(UNLOCK_LEVEL + i, 0);
	}
	public static void unlockLevel(int level)
	{
        PlayerPrefs.SetInt(UNLOCK_LEVEL + level, 1);
        PlayerPrefs.Save();
    }

	public static void setAttackAdded(int added)
	{
		PlayerPrefs.SetInt(ATTACK_ADDED, added);
		PlayerPrefs.Save();
	}
	public static int getAttackAdded()
	{
		return PlayerPrefs.GetInt(ATTACK_ADDED, 0);
	}

	public static int getCurrentSelectedAirCraft()
	{
		return PlayerPrefs.GetInt(SELECTED_AIR_CRAFT, 0);
	}

	public static void setCurrentSelectedAirCraft(int no)
	{
		PlayerPrefs.SetInt(SELECTED_AIR_CRAFT, no);
		PlayerPrefs.Save();
	}

	public static void setDefAdded(int added)
	{
		PlayerPrefs.SetInt(DEF_ADDED, added);
		PlayerPrefs.Save();
	}
	public static int getDefAdded()
	{
		return PlayerPrefs.GetInt(DEF_ADDED, 0);
	}

	public static void setSpAdded(int added)
	{
		PlayerPrefs.SetInt(SP_ADDED, added);
		PlayerPrefs.Save();
	}
	public static int getSpAdded()
	{
		return PlayerPrefs.GetInt(SP_ADDED, 0);
	}

    /// <summary>
    /// Stars left default to 0.
    /// </summary>
    public static int getStars()
    {
        return PlayerPrefs.GetInt(STAR_LEFT, 0);
    }

    public static void setStars(int count)
    {
        PlayerPrefs.SetInt(STAR_LEFT, count);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Nuclear defaults to 5, and life to 3, before anything is saved.
    /// </summary>
    public static int getNuclear()
    {
        return PlayerPrefs.GetInt(NUCLEAR_LEFT, 5);
    }

    public static void setNuclear(int count)
    {
        PlayerPrefs.SetInt(NUCLEAR_LEFT, count);
        PlayerPrefs.Save();
    }

    public static int getLife()
    {
        return PlayerPrefs.GetInt(LIFE_LEFT, 3);
    }

    public static void setLife(int count)
    {
        PlayerPrefs.SetInt(LIFE_LEFT, count);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Defaults to 0, which EnemyAttribute treats as endless mode.
    /// </summary>
    public static int getLevelSelected()
    {
        return PlayerPrefs.GetInt(SELECTED_LEVEL, 0);
    }

    public static void setLevelSelected(int count)
    {
        PlayerPrefs.SetInt(SELECTED_LEVEL, count);
        PlayerPrefs.Save();
    }
}
