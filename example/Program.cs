/*
 * Drives the game without a player. Main prepares the prefs file, fixes the random seed, registers
 * and loads the scenes, then plays one level or runs Session, and returns 1 when any exception was
 * logged. Session walks the main menu, shop, daily reward, side menu and exit dialog, then plays
 * level 1 with extras, level 2 and endless mode, printing a numbered line through Say after each
 * step. The playing happens in Fly, which steps the engine frame by frame with a simulated finger.
 * Fly records items taken, wingman shots and turned enemy bullets in static collections that
 * PlayLevel and PlayEndless report.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part as host: registers the scenes, loads the first one, runs the frame loop and
/// plays a scripted session, printing what the scenes show after each step.
/// With a level number as argument it plays that level only.
/// </summary>
public static class Program
{
	/// <summary>
	/// Numbers the printed lines; Say increments it before printing, so the first line is 1.
	/// </summary>
	static int step;

	public static int Main(string[] args)
	{
		// Unless the caller named a prefs file, a file in the temp folder is deleted and used, so
		// each such run starts from an empty prefs file; File.Delete does not throw when the file
		// is missing.
		if (Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") == null)
		{
			string prefs = Path.Combine(Path.GetTempPath(), "shooter-example-prefs.txt");
			File.Delete(prefs);
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		}
		// Fixes the seed of UnityEngine.Random so its sequence repeats from run to run.
		UnityEngine.Random.InitState(7);
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene("MainMenu");
		Engine.Run(1);
		// The argument is parsed as a level number, and int.Parse throws on anything that is not a
		// number.
		if (args.Length > 0) PlayOneLevel(int.Parse(args[0]));
		else Session();
		Console.WriteLine(Engine.exceptions == 0 ? "Session ended with no exception." : Engine.exceptions + " exception(s) were logged.");
		// The exit code is 0 with no logged exceptions and 1 otherwise.
		return Engine.exceptions == 0 ? 0 : 1;
	}

	static void Say(string text) { Console.WriteLine(++step + ". " + text); }

	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	static string Text(GameObject go) { return go.GetComponent<Text>().text; }
	/// <summary>
	/// Returns the log entries added after mark, the count taken just before an action, joined with
	/// "; ".
	/// </summary>
	static string AndroidSince(int mark) { return string.Join("; ", AndroidJavaObject.log.Skip(mark)); }

	static string Menu()
	{
		var m = Find<MainMenuScript>();
		// Each bar prints its green and yellow fill amounts to two decimals, in the form
		// 0.30/0.50.
		Func<GameObject, string> bar = b => b.transform.FindChild("Bar").FindChild("green").GetComponent<Image>().fillAmount.ToString("0.00")
			+ "/" + b.transform.FindChild("Bar").FindChild("yellow").GetComponent<Image>().fillAmount.ToString("0.00");
		return "plane '" + Text(m.textPlaneName) + "'" + (m.textUnlock.activeSelf ? " (" + Text(m.textUnlock) + ")" : "")
			+ ", bars def " + bar(m.attributeBarDef) + " fire " + bar(m.attributeBarFire) + " spec " + bar(m.attributeBarSpec)
			+ ", stars " + m.lblStar.text + ", bombs " + m.lblRocket.text;
	}

	static void Session()
	{
		var m = Find<MainMenuScript>();
		Say("main menu: " + Menu() + ", music " + Music());
		for (int i = 0; i < 3; i++)
		{
			// Two nexts and one previous leave the menu one plane past where it started. The
			// upgrade click below is made there, and the previousPlane after it returns to the
			// starting plane.
			if (i < 2) m.nextPlane(); else m.previousPlane();
			Engine.Run(0.2f);
			Say((i < 2 ? "next" : "previous") + " plane: " + Menu());
		}
		// SendMessage("OnClick") presses the button the way a click would.
		m.attributeBarFire.transform.FindChild("btUpgradeFire").gameObject.SendMessage("OnClick");
		Say("upgrade on the locked plane: button " + (m.attributeBarFire.transform.FindChild("btUpgradeFire").GetComponent<ButtonEx>().enabled ? "on" : "off") + ", " + Menu());
		m.previousPlane();
		Engine.Run(0.2f);
		int mark = AndroidJavaObject.log.Count;
		m.attributeBarFire.transform.FindChild("btUpgradeFire").gameObject.SendMessage("OnClick");
		Say("upgrade on '" + Text(m.textPlaneName) + "' with " + GameConstant.getStars() + " stars: " + Menu() + ", android: " + AndroidSince(mark));
		// Each checkbox is clicked twice, the first time turning sound and music off and the
		// second time back on.
		m.clickSoundCheckBox();
		m.clickMusicCheckBox();
		Say("sound and music off: saved sound " + GameConstant.isSoundOn() + " music " + GameConstant.isMusicOn() + ", music " + Music());
		m.clickSoundCheckBox();
		m.clickMusicCheckBox();
		Say("sound and music on: saved sound " + GameConstant.isSoundOn() + " music " + GameConstant.isMusicOn() + ", music " + Music());

		var control = MenuControl.instance;
		m.StarShop();
		Engine.Run(0.5f);
		Say("shop, star tab: balance " + Text(m.shop.transform.FindChild("Info").FindChild("Text").gameObject) + ", icon " + m.shop.transform.FindChild("Info").FindChild("Icon").GetComponent<Image>().sprite.name);
		m.BompShop();
		Say("shop, bomb tab: balance " + Text(m.shop.transform.FindChild("Info").FindChild("Text").gameObject));
		m.LifeShop();
		Say("shop, life tab: balance " + Text(m.shop.transform.FindChild("Info").FindChild("Text").gameObject));
		mark = AndroidJavaObject.log.Count;
		control.Buy3star();
		Say("buy 3 stars: stars now " + GameConstant.getStars() + ", android: " + AndroidSince(mark));
		mark = AndroidJavaObject.log.Count;
		control.FreeStar();
		Say("free star video: android: " + AndroidSince(mark));
		m.UnshowShopDialog();
		Engine.Run(0.5f);
		Say("shop closed: shop " + (m.shop.activeSelf ? "open" : "closed"));

		var reward = Find<DailyReward>();
		// Waits up to 5 s for EZ_Time to be ready before the reward is read.
		Engine.RunUntil(() => EZ_Time.isReady, 5);
		Engine.Run(0.2f);
		Say("daily reward: time " + (EZ_Time.noInternet ? "unknown" : "known") + ", shows '" + reward.inforTime.text + "', can collect " + reward.canGetReward);
		m.ShowRewardDialog();
		Engine.Run(0.5f);
		Say("daily reward collected: day " + PlayerPrefs.GetInt("daysPlay") + ", item " + reward.item.sprite.name + " " + reward.numberGetReward.text
			+ ", lives " + GameConstant.getLife() + ", bombs " + GameConstant.getNuclear() + ", dialog " + (m.rewardDialog.activeSelf ? "open" : "closed"));
		// Escape, followed by the gift button again, checks the dialog and the lives after the
		// reward was taken.
		Input.PressKey(KeyCode.Escape);
		Engine.Run(2);
		m.ShowRewardDialog();
		Say("back key on the reward: dialog " + (m.rewardDialog.activeSelf ? "open" : "closed") + ", countdown: '" + reward.inforTime.text + "', gift button again: lives " + GameConstant.getLife());

		m.ShowMenu();
		Engine.Run(1);
		Say("side menu opened: content at " + m.menu.transform.FindChild("Mark").FindChild("Content").position);
		Engine.Run(10);
		Say("side menu after 10 s: content at " + m.menu.transform.FindChild("Mark").FindChild("Content").position);
		// Escape is pressed twice, and the exit dialog is checked after each press.
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.5f);
		Say("back key: exit dialog " + (m.exitDialog.activeSelf ? "open" : "closed") + ", scaled in to " + m.exitDialog.transform.localScale);
		Input.PressKey(KeyCode.Escape);
		Engine.Run(0.5f);
		Say("back key again: exit dialog " + (m.exitDialog.activeSelf ? "open" : "closed"));
		mark = AndroidJavaObject.log.Count;
		control.leaderboard();
		control.achievement();
		control.rate();
		control.shareConnect();
		Say("leaderboard, achievements, rate, share: android: " + AndroidSince(mark));

		m.toLevelSelect();
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LevelSelect", 5);
		Engine.Run(1);
		var select = Find<LevelSelectScript>();
		// Lists the button indexes 0 to 10 whose Lock child is hidden.
		Say("level select: unlocked " + string.Join(",", Enumerable.Range(0, 11).Where(i => !select.levelButtons[i].transform.FindChild("Lock").gameObject.activeSelf))
			+ ", stars " + select.lblStar.text + ", bombs " + select.lblRocket.text + " (the logo's unlock)");
		// Level 1 is played with Extras and level 2 without; on level 2 Result answers a shown
		// rate prompt with "now".
		PlayLevel(1, true);

		GameController.instance.toMainUpgrade();
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MainMenu", 5);
		Engine.Run(1);
		m = Find<MainMenuScript>();
		m.attributeBarFire.transform.FindChild("btUpgradeFire").gameObject.SendMessage("OnClick");
		Say("back in the main menu, fire upgraded with a star: " + Menu() + ", daily reward countdown '" + Find<DailyReward>().inforTime.text + "'");
		m.toLevelSelect();
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LevelSelect", 5);
		Engine.Run(1);
		PlayLevel(2, false);

		// After toMainMenu, the run waits for the LevelSelect scene before choosing endless mode.
		GameController.instance.toMainMenu();
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LevelSelect", 5);
		Engine.Run(1);
		PlayEndless();
	}

	// Endless: bosses until a new round brings a star, then the plane is left in the way
	static void PlayEndless()
	{
		// Level 0 on the level select is endless mode.
		Find<LevelSelectScript>().selectLevel(0);
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Level0", 5);
		var g = GameController.instance;
		// bossList is read once so the loop can name each beaten boss.
		var bosses = Find<EndlessBossSpawn>().bossList;
		int stars = GameConstant.getStars();
		// The round 1 readings are taken after 20 s of flight and compared with the next round's
		// below.
		Fly(20, null);
		string before = Scaling();
		// Each pass flies up to 300 s until one more boss is beaten, round 2 begins, or the failed
		// or rate dialog shows.
		while (g.roundEndless == 1 && !g.dialogFailed.activeSelf && !g.rateDialog.activeSelf)
		{
			int level = g.endlessLevel;
			Fly(300, () => g.endlessLevel > level || g.roundEndless > 1 || g.dialogFailed.activeSelf || g.rateDialog.activeSelf);
			// bossList is indexed by (level - 1) % 7: boss 1 is entry 0 and boss 7 is entry 6, and
			// boss 8 wraps back to entry 0.
			if (g.endlessLevel > level) Say("endless: boss " + level + " (" + bosses[(level - 1) % 7].name + ") beaten, score " + g.totalScore + ", lives " + g.life);
		}
		Fly(15, null);
		string after = Scaling();
		Say("endless round " + g.roundEndless + ": stars " + stars + " -> " + GameConstant.getStars() + " (shows '" + g.uiStarPlus.text + "'), items taken: " + Taken()
			+ ", enemy bullets turned away by the shield: " + deflected.Count
			+ "; enemy bullet damage / plane score in round 1: " + before + ", in round " + g.roundEndless + ": " + after);
		// With steer false the finger stays off the screen until a dialog shows, for up to 900 s.
		Fly(900, () => g.rateDialog.activeSelf || g.dialogFailed.activeSelf, false);
		// Level 0 makes Result answer a rate prompt with "later".
		Result(g, 0);
	}

	// Waits for an enemy plane and one of its bullets to start, then reads them
	static string Scaling()
	{
		// Flies up to 30 s until an EBullet1 and an Enemy1 both exist, then 0.1 s more.
		// DefaultIfEmpty makes a reading 0 if none is left by then, and the result reads like "5.0
		// / 100".
		Fly(30, () => UnityEngine.Object.FindObjectsOfType<EBullet1>().Length > 0 && UnityEngine.Object.FindObjectsOfType<Enemy1>().Length > 0);
		Fly(0.1f, null);
		var damage = UnityEngine.Object.FindObjectsOfType<EBullet1>().Select(b => b.damage).DefaultIfEmpty().Max();
		var score = UnityEngine.Object.FindObjectsOfType<Enemy1>().Select(e => e.GetComponent<EnemyAttribute>().score).DefaultIfEmpty().Max();
		return damage.ToString("0.0") + " / " + score;
	}

	// Chooses the level on the level select screen, plays it with a finger and prints its result
	static void PlayLevel(int level, bool extras)
	{
		// Waits up to 5 s for the scene "Level" + level to become active, then 1 s more before the
		// plane is read.
		Find<LevelSelectScript>().selectLevel(level);
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "Level" + level, 5);
		var g = GameController.instance;
		Engine.Run(1);
		Say("level " + level + " chosen: scene " + SceneManager.GetActiveScene().name + ", selectedLevel " + GameConstant.getLevelSelected()
			+ ", plane flew in to " + g.player.transform.position + ", movable " + g.allowToMove);
		if (extras) Extras(g);
		int mark = AndroidJavaObject.log.Count;
		// Flies up to 240 s, until the rate prompt, the complete dialog or the failed dialog
		// shows.
		Fly(240, () => g.rateDialog.activeSelf || g.dialogComplete.activeSelf || g.dialogFailed.activeSelf);
		// A wingman shot counts as a hit when it is inactive while still below y 600.
		int wingHits = wingShots.Count(b => !b.gameObject.activeSelf && b.transform.position.y < 600);
		Say("level over: score " + g.totalScore + ", items taken: " + Taken() + (wingShots.Count > 0 ? ", wingman shots " + wingShots.Count + " (" + wingHits + " hit)" : "") + (g.airPort ? ", airport " + Active(g.airPort) : "") + (g.bossHealthGroup.activeSelf ? ", boss health " + g.bossHealthUI.fillAmount : "")
			+ ", android: " + string.Join("; ", AndroidJavaObject.log.Skip(mark).Where(c => c.StartsWith("AddScore") || c.StartsWith("Unlock"))));
		// taken and wingShots are cleared so the next level counts afresh; deflected is not
		// cleared here and keeps adding up over the session.
		taken.Clear();
		wingShots.Clear();
		Result(g, level);
	}

	// The rate prompt answered "now" on level 2, else "later", then the result dialog
	static void Result(GameController g, int level)
	{
		bool prompt = g.rateDialog.activeSelf;
		if (prompt)
		{
			// The prompt is answered "now" only on level 2; 2 s then pass before the result dialog
			// is read.
			if (level == 2) g.RateNow(); else g.LaterRate();
			Engine.Run(2);
		}
		bool complete = g.dialogComplete.activeSelf;
		// The stars, score and high score are read from the "dialogbg" child of whichever dialog
		// is shown.
		Transform bg = (complete ? g.dialogComplete : g.dialogFailed).transform.FindChild("dialogbg");
		Say((prompt ? "rate prompt answered " + (level == 2 ? "now" : "later") + "; " : "") + (complete ? "mission complete" : "mission failed")
			+ ": stars " + Enumerable.Range(1, 3).Count(i => bg.FindChild("Star").FindChild("bg").FindChild("" + i).gameObject.activeSelf)
			+ ", score " + Text(bg.FindChild("Score").FindChild("Text").gameObject) + ", high score " + Text(bg.FindChild("HighScore").FindChild("Text").gameObject)
			+ (complete ? ", level " + (level + 1) + " unlocked " + GameConstant.getUnlockedLevel(level + 1) + ", lives saved " + PlayerPrefs.GetInt("life")
				+ ", high-score table " + string.Join(" ", Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("highScore" + level + "_" + (9 - i))).Where(v => v > 0))
				: ", plane explosion " + Active(g.player.GetComponent<PlayerController>().explosion))
			+ ", stars total " + GameConstant.getStars());
	}

	// A bomb, a pause with the high-score table, then back to play
	static void Extras(GameController g)
	{
		// Flies 20 s first; the bomb count and score are then saved just before useNuclearBomb so
		// both sides of the change can be printed.
		Fly(20, null);
		Say("waves: score " + g.totalScore + ", lives " + g.life + ", health " + Health() + ", items taken: " + Taken());
		int bombs = g.nuclearCount;
		float score = g.totalScore;
		g.useNuclearBomb();
		Fly(1, null);
		Say("nuclear bomb: bombs " + bombs + " -> " + g.nuclearCount + " (button " + Text(g.btNuclear.transform.FindChild("Text").gameObject) + "), score " + score + " -> " + g.totalScore);
		// pauseGame is called twice, first to pause and last to resume; ShowHighScoreDialog
		// likewise opens the table and then closes it.
		g.pauseGame();
		Engine.Run(1);
		Say("paused: dialog " + Active(g.dialogPauseGame) + ", time scale " + Time.timeScale);
		g.ShowHighScoreDialog();
		Engine.Run(1);
		Say("high scores: " + string.Join(" ", Enumerable.Range(1, 10).Select(i => Text(g.highScoreDialog.transform.FindChild("Content").FindChild("" + i).gameObject))));
		g.ShowHighScoreDialog();
		Engine.Run(1);
		g.pauseGame();
		Engine.Run(1);
		Say("resumed: dialog " + Active(g.dialogPauseGame) + ", high scores " + Active(g.highScoreDialog) + ", time scale " + Time.timeScale
			+ ", bombs left in the scene " + UnityEngine.Object.FindObjectsOfType<NuclearEffect>().Length);
	}

	static string Active(GameObject go) { return go.activeSelf ? "shown" : "hidden"; }
	static string Health() { var p = GameController.instance.player.GetComponent<PlayerAttribute>(); return p.health + "/" + p.maxHealth; }

	/// <summary>
	/// Each item kind seen to vanish during Fly, one entry per item.
	/// </summary>
	static readonly System.Collections.Generic.List<string> taken = new System.Collections.Generic.List<string>();
	static readonly System.Collections.Generic.HashSet<Bullet1> wingShots = new System.Collections.Generic.HashSet<Bullet1>();
	/// <summary>
	/// Compared by reference, so each bullet counts once however often it is sampled.
	/// </summary>
	static readonly System.Collections.Generic.HashSet<object> deflected = new System.Collections.Generic.HashSet<object>(System.Collections.Generic.ReferenceEqualityComparer.Instance);
	/// <summary>
	/// Whether the finger is down; the first steering frame after a release places it fresh at the
	/// plane.
	/// </summary>
	static bool holding;

	/// <summary>
	/// Groups the names with their counts, in the order first seen, as "A x2, B x1".
	/// </summary>
	static string Taken() { return string.Join(", ", taken.GroupBy(t => t).Select(t => t.Key + " x" + t.Count())); }

	/// <summary>
	/// Keeps only objects below y 600 and above from, with a Collider2D that is enabled; the
	/// nearest by straight distance wins, or null when none qualifies.
	/// </summary>
	static GameObject Nearest(string tag, Vector3 from)
	{
		return GameObject.FindGameObjectsWithTag(tag).Where(o => o.transform.position.y < 600 && o.transform.position.y > from.y && o.GetComponent<Collider2D>() && o.GetComponent<Collider2D>().enabled)
			.OrderBy(o => (o.transform.position - from).magnitude).FirstOrDefault();
	}

	// A finger on the screen: it drags the plane under the nearest enemy, or onto an item
	static void Fly(float seconds, Func<bool> until, bool steer = true)
	{
		// The frame count is seconds divided by Engine.step, and until is checked before each
		// frame; a null until flies the full time.
		double end = seconds / Engine.step;
		for (int f = 0; f < end && (until == null || !until()); f++)
		{
			var g = GameController.instance;
			GameObject player = g.player;
			var items = GameObject.FindGameObjectsWithTag("item").Select(o => new { o, kind = o.GetComponent<ItemController>().itemType }).ToArray();
			if (steer && g.allowToMove && Time.timeScale > 0)
			{
				Vector3 p = player.transform.position;
				// Items come before enemies. Searching from y -700 admits any item below 600,
				// while an enemy must be above the plane.
				GameObject target = Nearest("item", new Vector3(p.x, -700, 0)) ?? Nearest("Enemy", p);
				// The goal is the item itself, or the enemy's x at y -450, or straight down to y
				// -450 when there is no target.
				Vector3 goal = target == null ? new Vector3(p.x, -450, 0) : target.tag == "item" ? target.transform.position : new Vector3(target.transform.position.x, -450, 0);
				Vector3 screen = new Vector3(goal.x - p.x, goal.y - p.y, 0);
				// On a fresh press the mouse is put at the plane plus (360, 640). After that it
				// moves toward the goal by at most 12 each frame and stays put within 0.5: a goal
				// 100 away moves it 12, one 5 away moves it 5.
				if (!holding) Input.mousePosition = new Vector3(p.x + 360, p.y + 640, 0);
				else if (screen.magnitude > 0.5f) Input.mousePosition += screen.normalized * Math.Min(12, screen.magnitude);
				Input.SetMouseButton(holding = true);
			}
			else Input.SetMouseButton(holding = false);
			Engine.Step();
			// Items found before the step whose objects are destroyed after it are counted as
			// taken.
			foreach (var item in items) if (!item.o) taken.Add(item.kind.ToString());
			// The wingmen fire side bullets straight up; the plane's own side bullets fly sideways
			wingShots.UnionWith(UnityEngine.Object.FindObjectsOfType<Bullet1>().Where(b => b.name.StartsWith("side bullet") && b.transform.eulerAngles.z == 0));
			// Turned enemy bullets are sampled every 30th frame, at f = 0, 30, 60 and so on.
			if (f % 30 == 0)
			{
				deflected.UnionWith(UnityEngine.Object.FindObjectsOfType<EBullet1>().Where(b => b.changeDirection));
				deflected.UnionWith(UnityEngine.Object.FindObjectsOfType<EBullet2>().Where(b => b.changeDirection));
				deflected.UnionWith(UnityEngine.Object.FindObjectsOfType<EBulletTankNew>().Where(b => b.changeDirection));
			}
		}
		// Releases the finger so the next Fly starts with a fresh press.
		Input.SetMouseButton(holding = false);
	}

	static string Music()
	{
		// Takes the first AudioSource on the AudioManager as the music.
		AudioSource music = AudioManager.instance.GetComponents<AudioSource>()[0];
		return music.isPlaying ? "playing " + music.clip.name : "stopped";
	}

	static void PlayOneLevel(int level)
	{
		Find<MainMenuScript>().toLevelSelect();
		Engine.RunUntil(() => SceneManager.GetActiveScene().name == "LevelSelect", 5);
		Engine.Run(1);
		// Level 0 runs endless mode; any other number goes to PlayLevel without extras.
		if (level == 0) PlayEndless();
		else PlayLevel(level, false);
	}
}
