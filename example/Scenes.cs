/*
 * Builds every scene in code: Register maps scene names to builder methods, and each builder
 * creates objects with Obj, adds and configures components with With, and hides them with Off.
 * Common adds the camera, audio, loading screen and menu-tracking objects every scene uses.
 * MainMenu, LevelSelect and Level then wire their UI objects straight into the script fields that
 * read them. Level finishes by calling that level's own builder in levels with the GameController
 * and background.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The host's part that Unity's scene files would hold: every scene built in code, with the names,
/// tags, components and field values the scripts look up. Art and sounds are blank named
/// placeholders. The world is 720 x 1280 units, centred on the camera.
/// </summary>
public static partial class Scenes
{
	public static readonly string[] planeNames = { "Thunder Bold", "Hurricane", "Spike", "Hawkeye", "King Kong", "Titan", "Wraith", "Space Ship" };

	public static void Register()
	{
		SceneManager.Register("MainMenu", MainMenu);
		SceneManager.Register("LevelSelect", LevelSelect);
		// Registers eleven level scenes, "Level0" through "Level10", matching the eleven level
		// buttons LevelSelect creates.
		for (int i = 0; i <= 10; i++)
		{
			// The copy is needed because a C# for loop shares one variable across iterations.
			// Without it, every lambda would see the final value 11 and call Level(11).
			int level = i;
			SceneManager.Register("Level" + level, () => Level(level));
		}
	}

	// Makes an object with its name and tag under parent; components come with With.
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		// The parent is set before localPosition, so x and y are relative to the parent. With no
		// parent, they are world coordinates.
		if (parent != null) go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static GameObject With<T>(this GameObject go, Action<T> set = null) where T : Component
	{
		// The setter runs right after AddComponent. Components added earlier on the same object
		// can already be found with GetComponent inside it.
		T c = go.AddComponent<T>();
		if (set != null) set(c);
		return go;
	}

	public static GameObject Off(this GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "") { return Obj(name, parent).With<Text>(t => t.text = text).GetComponent<Text>(); }
	static Sprite Art(string name) { return new Sprite(name); }
	static AudioClip Sound(string name) { return new AudioClip(name); }
	static GameObject Picture(string name, GameObject parent) { return Obj(name, parent).With<Image>(i => i.sprite = Art(name)).With<CanvasRenderer>(); }

	// A dialog holding "dialogbg" with the HighScore, Score and Star parts the result dialogs show
	static GameObject ResultDialog(string name, GameObject parent)
	{
		GameObject dialog = Obj(name, parent).With<CanvasRenderer>();
		GameObject bg = Obj("dialogbg", dialog);
		Label("Text", Obj("HighScore", bg));
		Label("Text", Obj("Score", bg));
		GameObject stars = Obj("bg", Obj("Star", bg));
		// Star children are named "1", "2" and "3" and start hidden.
		for (int i = 1; i <= 3; i++) Obj("" + i, stars).Off();
		return dialog.Off();
	}

	// What every scene has: camera, the kept managers, loading screen and menu control
	static void Common(string screen)
	{
		// An orthographic size of 640 is half the 1280-unit world height. z = -10 keeps objects at
		// z = 0 in front of the camera.
		Obj("Main Camera", null, "MainCamera").With<Camera>(c => c.orthographicSize = 640).transform.position = new Vector3(0, 0, -10);
		Obj("Managers").With<AudioSource>().With<AudioSource>()
			.With<AudioManager>(a =>
			{
				a.mainmenuMusic = Sound("mainmenu music"); a.gameplayMusic = Sound("gameplay music"); a.bossMusic = Sound("boss music");
				a.warningSound = Sound("warning"); a.clickSound = Sound("click"); a.playerBulletSound = Sound("bullet");
				a.playerBullet2Sound = Sound("bullet 2"); a.enemyExplodeSound = Sound("enemy explode"); a.bossExplodeSound = Sound("boss explode");
				a.nuclearExplodeSound = Sound("nuclear"); a.getItemSound = Sound("get item");
			})
			.With<Services>();
		GameObject loading = Obj("LoadingScreen");
		GameObject panel = Obj("loadingPanel", loading).Off();
		// The panel starts hidden. The percent and tips labels are created inside it, so they show
		// and hide with it.
		loading.With<LoadingScreen>(l => { l.loadingPanel = panel; l.percent = Label("percent", panel); l.tips = Label("tips", panel); l.canShowPercent = true; });
		// MenuControl and PluginJava get the same screen name passed in by the scene builder.
		Obj("MenuControl").With<MenuControl>(m => m.screenTrack = screen);
		Obj("PluginJava").With<PluginJava>(p => p.ScreenName = screen);
	}

	static void MainMenu()
	{
		Common("Home Screen");
		GameObject ui = Obj("Canvas");
		GameObject black = Picture("blackBackground", ui).Off();
		var m = Obj("MainMenu").With<MainMenuScript>().GetComponent<MainMenuScript>();
		m.lblStar = Label("lblStar", ui);
		m.lblRocket = Label("lblRocket", ui);
		m.bottomBar = Obj("bottomBar", ui);
		m.name = planeNames;
		m.blackBackground = black;

		GameObject scroll = Obj("HorizontalScrollView", ui).With<HorizontalScrollSnap>();
		m.horizontalScrollView = scroll;
		// Eight slots, one per entry in planeNames.
		m.planeList = new GameObject[8];
		for (int i = 0; i < 8; i++) m.planeList[i] = Plane(i, true, scroll);
		// The listener is added after all eight planes are under the scroll view.
		scroll.GetComponent<HorizontalScrollSnap>().onScreenChanged.AddListener(m.setCurrentSelectedPlane);

		m.attributeBarDef = AttributeBar("attributeBarDef", "btUpgradeDef", ui);
		m.attributeBarFire = AttributeBar("attributeBarFire", "btUpgradeFire", ui);
		m.attributeBarSpec = AttributeBar("attributeBarSpec", "btUpgradeSpec", ui);

		m.menu = Obj("menu", ui);
		// Content sits 813 units above its Mark parent.
		Obj("Content", Obj("Mark", m.menu), null, 0, 813);
		Obj("btMenu", m.menu);

		m.textPlaneName = Obj("textPlaneName", ui).With<Text>();
		m.textUnlock = Obj("textUnlock", ui).With<Text>();
		m.btStartGame = Obj("btStartGame", ui);
		m.btNext = Obj("btNext", ui);
		m.btPrevious = Obj("btPrevious", ui);
		m.tickSound = CheckBox("tickSound", ui);
		m.tickMusic = CheckBox("tickMusic", ui);
		m.settingDialog = Obj("settingDialog", ui).Off();
		m.exitDialog = Obj("exitDialog", ui).Off();
		m.logoAndroid = Obj("logoAndroid", ui);
		m.logoIos = Obj("logoIos", ui);

		m.shop = Obj("shop", ui);
		GameObject info = Obj("Info", m.shop);
		Picture("Icon", info);
		Label("Text", info);
		m.starTab = Obj("starTab", m.shop);
		m.bompTab = Obj("bompTab", m.shop).Off();
		m.lifeTab = Obj("lifeTab", m.shop).Off();
		// The shop's children are built before it is hidden. starTab stays active as the tab shown
		// when the shop opens.
		m.shop.Off();
		m.starInfoIcon = Art("star icon");
		m.bompInfoIcon = Art("bomb icon");
		m.lifeInfoIcon = Art("life icon");

		GameObject reward = Obj("rewardDialog", ui).Off();
		m.rewardDialog = reward;
		// EZ_Time and Animation are added before DailyReward, so giftAnim below finds the
		// Animation already on the object.
		Obj("DailyReward").With<EZ_Time>().With<Animation>().With<DailyReward>(d =>
		{
			d.ntpServer = "127.0.0.1";
			d.inforTime = Label("inforTime", ui);
			d.numberGetReward = Label("numberGetReward", reward);
			d.item = Picture("item", reward).GetComponent<Image>();
			d.life = Art("life"); d.bomp = Art("bomb");
			// The reward dialog writes to the same star and rocket labels the main menu shows.
			d.starNumber = m.lblStar; d.bompNumber = m.lblRocket;
			d.dailyRewardDialog = reward;
			d.giftAnim = d.GetComponent<Animation>();
		});

		Obj("LanguageSelection", ui).With<UIPopupList>(p => { p.items.Add("English"); p.items.Add("Vietnamese"); }).With<LanguageSelection>();
		GameObject credits = Obj("credits", ui).Off();
		Obj("btCredits", ui).With<UIButtonActivate>(b => b.target = credits);
		Obj("FPSDisplay").With<FPSDisplay>();
	}

	static GameObject AttributeBar(string name, string button, GameObject parent)
	{
		GameObject bar = Obj(name, parent);
		GameObject fill = Obj("Bar", bar);
		Picture("yellow", fill);
		Picture("green", fill);
		Picture(button, bar).With<ButtonEx>();
		return bar;
	}

	static GameObject CheckBox(string name, GameObject parent)
	{
		GameObject box = Obj(name, parent);
		Obj("On", box);
		Obj("Off", box);
		return box;
	}

	static void LevelSelect()
	{
		Common("Level Select");
		GameObject ui = Obj("Canvas");
		Text star = Label("lblStar", ui), bomb = Label("lblRocket", ui);
		// The 300 x 150 collider gives the Logo a clickable area. It shares the star and bomb
		// labels with LevelSelectScript.
		Obj("Logo", ui).With<BoxCollider2D>(b => b.size = new Vector2(300, 150)).With<LogoHackUnlockFull>(l => { l.starNumber = star; l.bompNumber = bomb; });
		Obj("LevelSelect").With<LevelSelectScript>(s =>
		{
			s.lblStar = star;
			s.lblRocket = bomb;
			// The index is the level number, 0 to 10. Each button gets the "Lock" child that
			// LevelSelectScript toggles.
			s.levelButtons = new GameObject[11];
			for (int i = 0; i <= 10; i++)
			{
				s.levelButtons[i] = Obj("Level" + i, ui);
				Obj("Lock", s.levelButtons[i]);
			}
		});
	}

	/// <summary>
	/// Read through GameController.boundaryLeftRighTopBot, in the order its name gives. The ±330
	/// sides lie 30 units inside the 720-wide world's ±360 edges.
	/// </summary>
	public static readonly float[] boundary = { -330, 330, 560, -600 };

	// A level: the game controller with all its dialogs and buttons, the background, the player,
	// items and bomb prefabs, then what is on that level.
	static void Level(int level)
	{
		Common("Level " + level);
		GameObject ui = Obj("Canvas");
		GameObject background = Obj("Background").With<Renderer>().With<OffsetScroller>(o => o.scrollSpeed = 0.002f);
		var g = Obj("GameController").With<GameController>().GetComponent<GameController>();
		g.boundaryLeftRighTopBot = boundary;
		// Level play starts at y = -450. preparePos at y = -800 is below the world's bottom edge
		// at -640.
		g.startPos = new Vector3(0, -450, 0);
		g.preparePos = new Vector3(0, -800, 0);
		g.lblScore = Label("lblScore", ui);
		g.uiLifeLbl = Label("uiLifeLbl", ui);
		g.uiRocket = Label("uiRocket", ui);
		g.uiStarPlus = Label("uiStarPlus", Obj("starPlus", ui));
		g.bossHealthGroup = Obj("bossHealthGroup", ui).Off();
		g.bossHealthUI = Picture("bossHealth", g.bossHealthGroup).GetComponent<Image>();
		g.playerHealthUI = Picture("playerHealth", ui).GetComponent<Image>();
		g.bossWarningImage = Obj("bossWarning", ui).Off();
		g.missionCompleteImage = Obj("missionComplete", ui).Off();
		g.blackBackGround = Picture("blackBackGround", ui).Off();
		g.dialogPauseGame = Obj("dialogPauseGame", ui).Off();
		g.tickSound = Obj("tickSound", g.dialogPauseGame);
		g.tickMusic = Obj("tickMusic", g.dialogPauseGame);
		g.dialogComplete = ResultDialog("dialogComplete", ui);
		g.dialogFailed = ResultDialog("dialogFailed", ui);
		g.rateDialog = Obj("rateDialog", ui).Off();
		g.highScoreDialog = Obj("highScoreDialog", ui);
		GameObject scores = Obj("Content", g.highScoreDialog);
		// Ten score rows named "1" through "10" are added before the dialog is hidden.
		for (int i = 1; i <= 10; i++) Label("" + i, scores);
		g.highScoreDialog.Off();
		g.DialogRestart = Obj("DialogRestart", ui);
		Picture("Content", g.DialogRestart);
		g.DialogRestart.Off();
		g.restartSprite = Art("restart");
		g.worldMapSprite = Art("world map");
		g.btNuclear = Obj("btNuclear", ui);
		Label("Text", g.btNuclear);
		g.btInvincible = Obj("btInvincible", ui).Off();
		Picture("btInvincible", g.btInvincible);
		g.btActivePet = Obj("btActivePet", ui).Off();
		Picture("btInvincible", g.btActivePet);
		// lv1CenterPoint is placed at the world origin.
		g.lv1CenterPoint = Obj("lv1CenterPoint", null, null, 0, 0);

		g.playerPrefabs = new GameObject[8];
		// One player prefab per plane, built like the menu planes but with no parent.
		for (int i = 0; i < 8; i++) g.playerPrefabs[i] = Engine.Prefab(Plane(i, false, null));
		g.itemPrefabs = new GameObject[10];
		// The int-to-ItemType cast relies on ItemType having its ten members in itemPrefabs order,
		// so index 0 is Fireball and 9 is TrackRocket.
		for (int i = 0; i < 10; i++) g.itemPrefabs[i] = Engine.Prefab(Item((ItemController.ItemType)i));
		g.nuclearPrefab = Engine.Prefab(NuclearPrefab());

		// The 720 x 500 box at y = 200 spans the full width from y = -50 to 450.
		Obj("allowshoot", null, "allowshoot", 0, 200).With<BoxCollider2D>(b => b.size = new Vector2(720, 500));
		// The box covers y = -810 to -710, entirely below the bottom edge at -640, so only objects
		// that leave the screen reach it.
		Obj("RemoveEnemy", null, "RemoveEnemy", 0, -760).With<BoxCollider2D>(b => b.size = new Vector2(2000, 100));
		// The box covers y = 710 to 810, just above the top edge at 640.
		Obj("RemoveBullet", null, null, 0, 760).With<BoxCollider2D>(b => b.size = new Vector2(2000, 100)).With<RemoveBullet>();

		// Runs after the shared setup, so the level's own builder can use every GameController
		// field set above.
		levels[level](g, background);
	}
}
