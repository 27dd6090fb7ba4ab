/*
 * Runs one play session of the shooter: it spawns the chosen aircraft, tracks score, lives,
 * nuclear bombs and a skill cooldown, and drives the pause, high-score, confirm, rate, complete
 * and failed dialogs. Awake and Start load saved progress from PlayerPrefs and set the UI, and
 * Update advances the timers and labels every frame. When a level ends, winGame or
 * showMissionFailedDialog freezes time, optionally shows the rate dialog, then awards stars, saves
 * high scores and reports to leaderboards and achievements. Level 0 is treated as the endless
 * mode, with fixed lives and bombs and stars earned per round.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;


public class GameController : MonoBehaviour
{

	/// <summary>
	/// Shared singleton set in Awake; other scripts and several methods here reach the controller
	/// through it.
	/// </summary>
	public static GameController instance = null;
	public bool gameOver;
	public Text lblScore;
	public Text uiLifeLbl;
	public Text uiRocket;
	public Text uiStarPlus;

	public GameObject bossHealthGroup;
	public Image bossHealthUI;

	public GameObject bossWarningImage;
	public GameObject missionCompleteImage;
	public GameObject blackBackGround;
	public GameObject dialogPauseGame;
	public GameObject dialogComplete;
	public GameObject dialogFailed;
	public GameObject btNuclear;
	public GameObject btInvincible;
	public GameObject btActivePet;
	/// <summary>
	/// Seconds accumulated toward the skill cooldown; the invincible and pet skills share it, so
	/// using one resets the timer for both.
	/// </summary>
	float cooldownCount = 0;

	public float[] boundaryLeftRighTopBot;

	public GameObject lv1CenterPoint;
	public GameObject airPort;

	public int selectedLevel = 0;
	int currentStar;

	public bool isEndless = false;
	public bool missionComplete = false;
	[Header("General Settings")]
	public float bgScrollSpeed = -1.5f;
	public float InvincibleSkillCoolDown = 60f;
	public int enemyNeededToSpawnItem = 2;

	public float nuclearDamage = 100f;



	[Header("Player Settings")]
	public bool isAlive = true;
	public bool allowToShoot = true;
	public bool allowToMove = true;
	public Image playerHealthUI;
	public int life = 3;

	public int nuclearCount;
	public float nuclearDelay = 2f;
	public GameObject[] playerPrefabs;
	public GameObject nuclearPrefab;

	[HideInInspector] public int enemyDestroyedCount;

	public GameObject[] itemPrefabs;

	public GameObject player;
	public Vector3 startPos;
	public Vector3 preparePos;

	/// <summary>
	/// Seconds since the last bomb launch; useNuclearBomb refuses until this reaches nuclearDelay.
	/// </summary>
	float nuclearDelayCount;

	public GameObject tickSound;
	public GameObject tickMusic;
	/// <summary>
	/// Set while the pause or end dialog is up; bombs and skills are ignored while it is true, and
	/// it decides whether an app pause triggers pauseGame.
	/// </summary>
	public bool isShowDialog = false;

	public int endlessLevel = 1;
	public int roundEndless = 1;

	//info dialog complete
	public float totalScoreEnemiesLevel = 0;
	public float totalScore = 0;
	public float highScore = 0;
	public int starLevel;

	/// <summary>
	/// Ten per-level score slots, kept in ascending order after each sort, so index 0 is the lowest
	/// and index 9 the best.
	/// </summary>
	[HideInInspector]
	public int[] listHighScore = new int[10];

	/// <summary>
	/// Runs before Start, so selectedLevel, the saved best score and star count, and the player
	/// object all exist before Start reads them.
	/// </summary>
	private void Awake()
	{

		// singleton method so that only one instance is ever alive in the game 
		// Singleton pattern check
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			// Destroy only takes effect at the end of the frame, so the rest of this Awake still
			// runs on the duplicate.
			Destroy(gameObject);
		}
		selectedLevel = GameConstant.getLevelSelected();

		// The extra-star label only shows in level 0; with roundEndless at its start value of 1 it
		// reads "+0".
		if (selectedLevel == 0)
		{
			if (uiStarPlus)
			{
				uiStarPlus.transform.parent.gameObject.SetActive(true);
				uiStarPlus.text = "+" + (roundEndless - 1);
			}

		}
		else
		{
			if (uiStarPlus)
			{
				uiStarPlus.transform.parent.gameObject.SetActive(false);
			}
		}

		// Saved values are keyed per level by appending the number, e.g. level 3 reads
		// "highScore3" and "starLevel3".
		if (PlayerPrefs.HasKey("highScore" + selectedLevel))
		{
			highScore = PlayerPrefs.GetFloat("highScore" + selectedLevel);
		}
		if (PlayerPrefs.HasKey("starLevel" + selectedLevel))
		{
			starLevel = PlayerPrefs.GetInt("starLevel" + selectedLevel);
		}

		// Runs only once per install, guarded by the flag key: data stored under level 9 keys is
		// moved to the matching level 0 keys and the old keys are deleted.
		if (!PlayerPrefs.HasKey("haveFixChangeIDlevel"))
		{
			PlayerPrefs.SetInt("haveFixChangeIDlevel", 1);
			if (PlayerPrefs.HasKey("highScore9"))
			{
				PlayerPrefs.SetFloat("highScore0", PlayerPrefs.GetFloat("highScore9"));
				PlayerPrefs.DeleteKey("highScore9");
			}
			if (PlayerPrefs.HasKey("starLevel9"))
			{
				PlayerPrefs.SetInt("starLevel0", PlayerPrefs.GetInt("starLevel9"));
				PlayerPrefs.DeleteKey("starLevel9");
			}

			// Moves the per-slot score keys, e.g. "highScore9_4" becomes "highScore0_4", for
			// suffixes 0 through 10.
			for (int j = 0; j <= 10; j++)
			{
				if (PlayerPrefs.HasKey("highScore9_" + j))
				{
					PlayerPrefs.SetInt("highScore0_" + j, PlayerPrefs.GetInt("highScore9_" + j));
					PlayerPrefs.DeleteKey("highScore9_" + j);
				}
			}

		}

		// The aircraft prefab index comes from the saved selection, and the player starts at
		// preparePos rather than startPos.
		player = Instantiate(playerPrefabs[GameConstant.getCurrentSelectedAirCraft()], preparePos, Quaternion.identity);


	}

	
	/// <summary>
	/// Reads the stored per-slot scores for this level into listHighScore, then on the last pass of
	/// the loop hands off to setinfoHighScore to fill the dialog.
	/// </summary>
	void GetInfoHighScore()
	{
		for (int i = 0; i <= 10; i++)
		{
			if (PlayerPrefs.HasKey("highScore" + selectedLevel + "_" + i))
			{
				listHighScore[i] = PlayerPrefs.GetInt("highScore" + selectedLevel + "_" + i);
			}

			if (i == 10)
			{
				setinfoHighScore();
			}
		}
	}

	/// <summary>
	/// Only writes labels when the high-score dialog is open. After the ascending sort, slot i goes
	/// to the child named 10 - i, so the child "1" gets the largest value (i = 9) and child "10"
	/// the smallest; zero slots show "..." instead of a number.
	/// </summary>
	void setinfoHighScore()
	{
		if (highScoreDialog.activeSelf)
		{
			System.Array.Sort(listHighScore);
			for (int i = 0; i < 10; i++)
			{
				if (listHighScore[i] > 0)
				{
					highScoreDialog.transform.FindChild("Content").FindChild("" + (10 - i)).GetComponent<Text>().text = "" + listHighScore[i];
				}
				else
				{
					highScoreDialog.transform.FindChild("Content").FindChild("" + (10 - i)).GetComponent<Text>().text = "...";
				}
			}
		}
	}

	// Use this for initialization
	void Start()
	{

		// Normal levels carry lives over between levels through the "life" key, creating it with 3
		// on first play; level 0 always starts at 3 and never reads the key.
		if (selectedLevel != 0)
		{
			// use info for player which had save into playerpref before
			if (PlayerPrefs.HasKey("life"))
			{
				life = PlayerPrefs.GetInt("life");
			}
			else
			{
				life = 3;
				PlayerPrefs.SetInt("life", life);
			}
		}
		else
		{
			life = 3;
		}
		// Both timers start full, so a bomb and the skill can be used right away.
		nuclearDelayCount = nuclearDelay;
		cooldownCount = InvincibleSkillCoolDown;
		enemyDestroyedCount = 0;

		// Chooses which skill button to show from the component on the spawned aircraft: Wraith
		// gets invincible, SpaceShip gets the pet, and any other aircraft gets neither.
		if (player.GetComponent<Player_Wraith>() != null)
		{
			btInvincible.SetActive(true);
		}
		else if (player.GetComponent<Player_SpaceShip>() != null)
		{
			btActivePet.SetActive(true);
		}
		else
		{
			btInvincible.SetActive(false);
			btActivePet.SetActive(false);
		}

		// Level 0 always starts with 10 bombs and nuclearDealDamage never saves its count; normal
		// levels use and update the saved bomb stock.
		if (selectedLevel != 0)
		{
			nuclearCount = GameConstant.getNuclear();
		}
		else
		{
			nuclearCount = 10;
		}
		btNuclear.transform.FindChild("Text").GetComponent<Text>().text = "" + nuclearCount;
		uiRocket.GetComponent<Text>().text = "" + nuclearCount;
		if (AudioManager.instance)
		{
			AudioManager.instance.playGamePlayMusic();
		}

		bgScrollSpeed = FindObjectOfType<OffsetScroller>().airPortSpeedMove;
		initMusicCheckBox();
		initSoundCheckBox();
		// GetStepRateDrop must run before any enemy calls spawnItem, because the step thresholds
		// are all zero until it runs, and with all-zero thresholds no item ever drops.
		GetInfoHighScore();
		GetStepRateDrop();
		StartCoroutine(updateAfterStart());
	}

	/// <summary>
	/// Waits one frame so the enemies placed in the scene are registered, then sums their score
	/// values; only enemies present at that moment are counted. The total is the denominator for
	/// the star percentage in MissionCompleted.
	/// </summary>
	private IEnumerator updateAfterStart()
	{
		yield return new WaitForEndOfFrame();
		EnemyAttribute[] arr = FindObjectsOfType<EnemyAttribute>();
		for (int i = 0; i < arr.Length; i++)
		{
			totalScoreEnemiesLevel += arr[i].score;
		}
	}


	/// <summary>
	/// Syncs the sound tick mark with the saved setting, where 1 means on.
	/// </summary>
	void initSoundCheckBox()
	{
		if (GameConstant.isSoundOn() == 1)
		{
			tickSound.SetActive(true);
		}
		else
		{
			tickSound.SetActive(false);
		}
	}

	void initMusicCheckBox()
	{
		if (GameConstant.isMusicOn() == 1)
		{
			tickMusic.SetActive(true);
		}
		else
		{
			tickMusic.SetActive(false);
		}
	}

	/// <summary>
	/// Flips the saved sound flag and its tick mark together; the click sound plays before the
	/// flip.
	/// </summary>
	public void clickSoundCheckBox()
	{
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		if (GameConstant.isSoundOn() == 1)
		{
			GameConstant.setSound(0);
			tickSound.SetActive(false);
		}
		else
		{
			GameConstant.setSound(1);
			tickSound.SetActive(true);
		}
	}

	/// <summary>
	/// Turning music back on starts the main-menu track, not the gameplay track that was playing
	/// before.
	/// </summary>
	public void clickMusicCheckBox()
	{
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		if (GameConstant.isMusicOn() == 1)
		{
			GameConstant.setMusic(0);
			tickMusic.SetActive(false);
			if (AudioManager.instance)
			{
				AudioManager.instance.pauseMusic();
			}
		}
		else
		{
			GameConstant.setMusic(1);
			tickMusic.SetActive(true);
			if (AudioManager.instance)
			{
				AudioManager.instance.playMainMenuMusic();
			}
		}
	}


	/// <summary>
	/// Toggles the pause dialog; it is ignored once the complete or failed dialog is showing, so
	/// those cannot be covered or unpaused.
	/// </summary>
	public void pauseGame()
	{
		if (dialogFailed.activeSelf || dialogComplete.activeSelf)
		{
			return;
		}
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		isShowDialog = !isShowDialog;
		//Pause at here
		if (isShowDialog)
		{
			dialogPauseGame.SetActive(true);
			blackBackGround.SetActive(true);
			// The background starts fully transparent so the fade runs from 0 up to 0.588 alpha.
			blackBackGround.GetComponent<CanvasRenderer>().SetAlpha(0);
			iTweenCallMethod.Alpha(blackBackGround, 0f, .588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(dialogPauseGame, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);

			// With timeScale at 0, deltaTime-based timers in Update and pending Invoke calls stop
			// until resume.
			Time.timeScale = 0;
			MenuControl.instance.showBanner();

		}
		else
		{
			iTweenCallMethod.Alpha(blackBackGround, .588f, 0f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(dialogPauseGame, Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);

			MenuControl.instance.unShowbanner();

			//Resume at here
			Time.timeScale = 1;

			// The dialog and background are deactivated only after the close animation has had
			// time to finish.
			StartCoroutine(DisablePauseDialog());
		}
	}

	IEnumerator DisablePauseDialog()
	{
		yield return new WaitForSecondsRealtime(GameConstant.timeFade + 0.1f);
		dialogPauseGame.SetActive(false);
		blackBackGround.SetActive(false);
	}

	/// <summary>
	/// Only pauses when no dialog is showing, so a game already paused from the button is not
	/// toggled back to running when the app loses focus.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!isShowDialog)
		{
			if (pauseStatus)
			{
				// auto pause game when app lose focus
				// = but if already pause before(pause button), do not unpause it when gain focus
				pauseGame();
			}
		}

	}

	// Update is called once per frame
	void Update()
	{

		// Escape closes the topmost overlay first: high scores, then the world-map or restart
		// confirm, and only otherwise toggles pause.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (isShowHighScoreDialog)
			{
				ShowHighScoreDialog();
			}
			else if (isShowWorldMapDialog)
			{
				NoRestartDialog();
			}
			else if (isShowRestartDialog)
			{
				NoRestartDialog();
			}
			else
			{
				pauseGame();
			}
		}
		// Life and score labels are rewritten every frame, so other scripts only need to change
		// the fields.
		uiLifeLbl.text = "" + life;

		lblScore.text = "" + totalScore;
		// Each time roundEndless changes, the label is updated and one star is added to the global
		// total. Example: roundEndless going from 3 to 4 makes currentStar 3 and adds one star. A
		// jump of several rounds in a single frame still adds only one star.
		if (currentStar != (roundEndless - 1))
		{
			if (uiStarPlus)
			{
				uiStarPlus.text = "+" + (roundEndless - 1);
			}
			GameConstant.setStars(GameConstant.getStars() + 1);
			currentStar = (roundEndless - 1);
		}

		// Uses scaled time, so the bomb cooldown does not advance while paused.
		nuclearDelayCount += Time.deltaTime;

		// The button fill shows cooldown progress, e.g. 30 of 60 seconds gives 0.5; the pet button
		// reuses a child named "btInvincible".
		if (btInvincible.activeSelf)
		{
			btInvincible.transform.FindChild("btInvincible").GetComponent<Image>().fillAmount = cooldownCount / InvincibleSkillCoolDown;
		}
		else if (btActivePet.activeSelf)
		{
			btActivePet.transform.FindChild("btInvincible").GetComponent<Image>().fillAmount = cooldownCount / InvincibleSkillCoolDown;
		}

		if (cooldownCount < InvincibleSkillCoolDown)
		{
			cooldownCount += Time.deltaTime;
		}



	}
	/// <summary>
	/// Invoke counts scaled time, so the 5-second wait stretches if the game is paused meanwhile.
	/// </summary>
	public void invokeShowDialogComplete()
	{
		Invoke("showMissionCompleteDialog", 5);
	}

	/// <summary>
	/// Freezes the game, then shows either the rate prompt or the results. Whichever is shown, it
	/// also unlocks the next level, grants the one-time bonus life, saves lives and reports the
	/// result.
	/// </summary>
	public void showMissionCompleteDialog()
	{
		Time.timeScale = 0;
		if (AudioManager.instance)
		{
			AudioManager.instance.stopMusic();
		}
		isShowDialog = true;

		MenuControl.instance.showBanner();
		MenuControl.instance.ShowInterstitial();

		// If the player has not rated yet and a rate dialog exists, it is shown first; LaterRate
		// or RateNow then opens the results.
		if (!PlayerPrefs.HasKey("haveRated") && rateDialog)
		{
			rateDialog.SetActive(true);
			blackBackGround.SetActive(true);
			iTweenCallMethod.Alpha(blackBackGround, 0f, .588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);

			iTweenCallMethod.Scale(rateDialog, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);
			isShowRate = true;
		}
		else
		{
			MissionCompleted();
		}
		if (AudioManager.instance)
		{
			AudioManager.instance.playMainMenuMusic();
		}

		// Unlocks up to the scene count minus 2. With 12 scenes in the build, levels 1 to 9 unlock
		// the next level and level 10 does not. Level 0 never unlocks anything.
		if (selectedLevel < SceneManager.sceneCountInBuildSettings - 2)
		{
			if (selectedLevel != 0)
			{
				GameConstant.unlockLevel(selectedLevel + 1);
			}
		}
		// A level grants the extra life only the first time it is cleared; the "HaveGotLife" key
		// records that.
		if (!PlayerPrefs.HasKey("HaveGotLife" + selectedLevel))
		{
			life++;
			PlayerPrefs.SetInt("HaveGotLife" + selectedLevel, 1);
		}
		PlayerPrefs.SetInt("life", life);
		MenuControl.instance.ShowInterstitial();

		// send to google play rank
		string eventName = "Passed: Level " + selectedLevel + ": " + totalScore + "/" + highScore;

		// The event text has the form "Passed: Level 3: 4200/5000", where the last two numbers are
		// this run's score and the best score.
		MenuControl.instance.googleTrackEvent(eventName);
		updateLeaderboard();
		updateUnlockAchievement();
	}

	/// <summary>
	/// Builds the completion dialog: it updates the best score, replaces the lowest stored slot
	/// with this run's score and saves all ten, then shows 1 to 3 stars from the share of available
	/// enemy score that was earned.
	/// </summary>
	void MissionCompleted()
	{
		dialogComplete.SetActive(true);

		if (totalScore > highScore)
		{

			PlayerPrefs.SetFloat("highScore" + selectedLevel, totalScore);
			highScore = totalScore;
		}
		dialogComplete.transform.FindChild("dialogbg").FindChild("HighScore").FindChild("Text").GetComponent<Text>().text = "" + highScore;
		// After the ascending sort, index 0 holds the lowest stored value, so the run's score overwrites
		// the lowest slot before re-sorting and saving slots 0 to 9.
		listHighScore[0] = (int)totalScore;
		System.Array.Sort(listHighScore);
		for (int i = 0; i < 10; i++)
		{
			PlayerPrefs.SetInt("highScore" + selectedLevel + "_" + i, listHighScore[i]);
		}

		// Example: 850 earned out of 1000 available gives 0.85 and two stars. If the total is 0, a
		// positive score divides to infinity and gets three stars, while a score of 0 gives NaN,
		// which fails every comparison, so no star branch runs.
		float percentComplete = totalScore / totalScoreEnemiesLevel;
		if (percentComplete <= 0.7f)
		{
			if (starLevel < 1)
			{
				GameConstant.setStars(GameConstant.getStars() + 1);
				PlayerPrefs.SetInt("starLevel" + selectedLevel, 1);
			}
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(true);
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(false);
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(false);
		}
		else if (percentComplete > 0.7f && percentComplete < 0.95f)
		{
			if (starLevel < 2)
			{
				// Stars are only added beyond what the level already had. Example: a saved
				// starLevel of 1 plus a two-star run adds 2 - 1 = 1 star.
				GameConstant.setStars(GameConstant.getStars() + 2 - starLevel);
				PlayerPrefs.SetInt("starLevel" + selectedLevel, 2);
			}
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(true);
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(true);
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(false);
		}
		else if (percentComplete >= 0.95f)
		{
			if (starLevel < 3)
			{
				GameConstant.setStars(GameConstant.getStars() + 3 - starLevel);
				PlayerPrefs.SetInt("starLevel" + selectedLevel, 3);
			}
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(true);
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(true);
			dialogComplete.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(true);
		}
		// The background may already be active from the rate dialog; fading it in again would only
		// apply when it is hidden.
		if (!blackBackGround.activeSelf)
		{
			blackBackGround.SetActive(true);
			iTweenCallMethod.Alpha(blackBackGround, 0f, .588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
		}
		iTweenCallMethod.Scale(dialogComplete, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);
		StartCoroutine(effectScore());
	}

	/// <summary>
	/// Waits for the dialog's scale-in, then counts the score label up from 0 to totalScore over
	/// one second, using unscaled time because the game is frozen.
	/// </summary>
	IEnumerator effectScore()
	{
		yield return new WaitForSecondsRealtime(GameConstant.timeFade);
		Hashtable ht = new Hashtable();
		ht.Add("from", 0);
		ht.Add("to", totalScore);
		ht.Add("time", 1f);
		ht.Add("easetype", iTween.EaseType.linear);
		ht.Add("ignoretimescale", true);
		ht.Add("onupdate", new System.Action<System.Object>((newValue) =>
			{

				dialogComplete.transform.FindChild("dialogbg").FindChild("Score").FindChild("Text").GetComponent<Text>().text = "" + Mathf.RoundToInt((float)newValue);

			}));

		iTween.ValueTo(dialogComplete, ht);
	}

	/// <summary>
	/// Handles a loss the same way as a win, with the rate prompt first when needed, but it unlocks
	/// no level and grants no life. It only checks achievements in level 0.
	/// </summary>
	public void showMissionFailedDialog()
	{
		Time.timeScale = 0;

		if (AudioManager.instance)
		{
			AudioManager.instance.stopMusic();
		}
		MenuControl.instance.showBanner();
		MenuControl.instance.ShowInterstitial();
		isShowDialog = true;

		if (!PlayerPrefs.HasKey("haveRated") && rateDialog)
		{
			rateDialog.SetActive(true);
			blackBackGround.SetActive(true);
			iTweenCallMethod.Alpha(blackBackGround, 0f, .588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);

			iTweenCallMethod.Scale(rateDialog, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);
			isShowRate = true;
		}
		else
		{
			MissionFaild();
		}
		if (AudioManager.instance)
		{
			AudioManager.instance.playMainMenuMusic();
		}
		string eventName = "Failed: Level " + selectedLevel + ": " + totalScore + "/" + highScore;

		MenuControl.instance.googleTrackEvent(eventName);
		updateLeaderboard();
		// no lose in survival so no need to check
		if (selectedLevel == 0)
		{
			updateUnlockAchievement();
		}
	}

	/// <summary>
	/// Fills the failed dialog and updates the best score. Normal levels show no stars on failure;
	/// level 0 shows stars from the rounds reached.
	/// </summary>
	void MissionFaild()
	{
		dialogFailed.SetActive(true);
		dialogFailed.transform.FindChild("dialogbg").FindChild("Score").FindChild("Text").GetComponent<Text>().text = "" + totalScore;

		if (totalScore > highScore)
		{
			PlayerPrefs.SetFloat("highScore" + selectedLevel, totalScore);
			highScore = totalScore;

		}
		dialogFailed.transform.FindChild("dialogbg").FindChild("HighScore").FindChild("Text").GetComponent<Text>().text = "" + highScore;

		if (selectedLevel != 0)
		{
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(false);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(false);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(false);
		}
		else if (roundEndless > 3)
		{
			// Rounds reached decide level 0 stars: roundEndless 4 or more gives three, 3 gives
			// two, 2 gives one and 1 gives none. Only starLevel is saved here, because Update
			// already added the global stars one per round.
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(true);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(true);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(true);
			if (starLevel < 3)
			{
				PlayerPrefs.SetInt("starLevel" + selectedLevel, 3);
			}
		}
		else if (roundEndless > 2)
		{
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(true);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(true);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(false);

			if (starLevel < 2)
			{
				PlayerPrefs.SetInt("starLevel" + selectedLevel, 2);
			}
		}
		else if (roundEndless > 1)
		{
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(true);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(false);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(false);
			if (starLevel < 1)
			{
				PlayerPrefs.SetInt("starLevel" + selectedLevel, 1);
			}
		}
		else if (roundEndless == 1)
		{
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("1").gameObject.SetActive(false);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("2").gameObject.SetActive(false);
			dialogFailed.transform.FindChild("dialogbg").FindChild("Star").FindChild("bg").FindChild("3").gameObject.SetActive(false);
		}


		if (!blackBackGround.activeSelf)
		{
			blackBackGround.SetActive(true);
			iTweenCallMethod.Alpha(blackBackGround, 0f, .588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
		}

		iTweenCallMethod.Scale(dialogFailed, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);
	}

	/// <summary>
	/// Skips all work when offline or when no AudioManager exists. It unlocks the achievement at
	/// index selectedLevel + 1 for levels 2 to 9, then the index 1 achievement once every level
	/// from 0 to the scene count minus 3 is saved with three stars.
	/// </summary>
	void updateUnlockAchievement()
	{
		if (Services.instance == null || !Services.instance.isOnline() || !AudioManager.instance)
		{
			return;
		}


		// level 1 achievement :#1
		// not recording tutorial, so +1 for one
		if (!PlayerPrefs.HasKey(Services.instance.achievements[selectedLevel + 1]))
		{
			if (selectedLevel < 10 && selectedLevel > 1)
			{
				MenuControl.instance.unlockAchievement(Services.instance.achievements[selectedLevel + 1]);
				PlayerPrefs.SetInt(Services.instance.achievements[selectedLevel + 1], 1);
			}
		}

		// check all star :#2
		if (!PlayerPrefs.HasKey(Services.instance.achievements[1]))
		{
			// The check stops at the first level lacking a saved three-star rating, so the unlock
			// below runs only if every level passed.
			bool isAllStarLevels = true;
			for (int i = 0; i < SceneManager.sceneCountInBuildSettings - 2; i++)
			{
				if (!PlayerPrefs.HasKey("starLevel" + i) || PlayerPrefs.GetInt("starLevel" + i) < 3)
				{
					isAllStarLevels = false;
					return;
				}
			}


			if (isAllStarLevels)
			{
				MenuControl.instance.unlockAchievement(Services.instance.achievements[1]);
				PlayerPrefs.SetInt(Services.instance.achievements[1], 1);
			}
		}
	}

	/// <summary>
	/// Submits the best score, not this run's score, to the leaderboard at index selectedLevel. The
	/// last leaderboard in the array holds the highest unlocked level number, which is also saved
	/// under "LevelUnlocked".
	/// </summary>
	void updateLeaderboard()
	{
		if (!AudioManager.instance)
		{
			return;
		}


		if (Services.instance != null && Services.instance.isOnline())
		{
			MenuControl.instance.submitScore(Services.instance.leaderboards[selectedLevel], (int)highScore);
			if (selectedLevel < SceneManager.sceneCountInBuildSettings - 2)
			{
				//leaderboard for control which level was unlock
				MenuControl.instance.submitScore(Services.instance.leaderboards[Services.instance.leaderboards.Length - 1], selectedLevel + 1);
				PlayerPrefs.SetInt("LevelUnlocked", selectedLevel + 1);
			}
		}
	}
	/// <summary>
	/// Closes the rate prompt without rating, so it can appear again next time, then opens the
	/// complete or failed dialog based on missionComplete.
	/// </summary>
	public void LaterRate()
	{
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		iTweenCallMethod.Scale(rateDialog, Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);
		StartCoroutine(DisableRate());
		if (!instance.missionComplete)
		{
			MissionFaild();
		}
		else
		{
			MissionCompleted();
		}
	}

	/// <summary>
	/// Waits out the close animation in real time before hiding the prompt, and only then clears
	/// isShowRate, which blocks the menu and restart buttons until then.
	/// </summary>
	IEnumerator DisableRate()
	{
		yield return new WaitForSecondsRealtime(GameConstant.timeFade + 0.1f);
		if (rateDialog)
		{
			rateDialog.SetActive(false);
		}

		isShowRate = false;

	}
	/// <summary>
	/// Opens the rating through Services and stores "haveRated", so the prompt is skipped from then
	/// on.
	/// </summary>
	public void RateNow()
	{
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		Services.instance.rate();
		PlayerPrefs.SetInt("haveRated", 1);
		iTweenCallMethod.Scale(rateDialog, Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.easeInOutExpo);
		StartCoroutine(DisableRate());
		if (!missionComplete)
		{
			MissionFaild();
		}
		else
		{
			MissionCompleted();
		}
	}


	/// <summary>
	/// Checks, in order, that no dialog is open, that bombs remain and that the launch delay has
	/// passed. It then spawns the bomb effect and applies damage 0.3 seconds later through
	/// nuclearDealDamage.
	/// </summary>
	public void useNuclearBomb()
	{
		if (isShowDialog)
		{
			return;
		}
		if (nuclearCount <= 0)
		{
			return;
		}
		if (nuclearDelayCount < nuclearDelay)
		{
			return;
		}
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		GameObject nuclearClone = Instantiate(nuclearPrefab, Vector3.zero, Quaternion.identity) as GameObject;

		Invoke("nuclearDealDamage", 0.3f);
		nuclearDelayCount = 0;
	}

	/// <summary>
	/// Activates the player's invincibility once the shared cooldown is full, and resets the
	/// cooldown to 0.
	/// </summary>
	public void useInvincible()
	{
		if (isShowDialog)
		{
			return;
		}
		if (cooldownCount >= InvincibleSkillCoolDown)
		{
			cooldownCount = 0;
			if (AudioManager.instance)
			{
				AudioManager.instance.playClickSound();
			}
			player.GetComponent<PlayerController>().activeInvincible();
		}
	}

	/// <summary>
	/// Uses the same cooldown as useInvincible; Start shows at most one of the two buttons.
	/// </summary>
	public void useAddPet()
	{
		if (isShowDialog)
		{
			return;
		}
		if (cooldownCount >= InvincibleSkillCoolDown)
		{
			cooldownCount = 0;
			if (AudioManager.instance)
			{
				AudioManager.instance.playClickSound();
			}
			player.GetComponent<Player_SpaceShip>().ActivePet();
		}
	}

	/// <summary>
	/// Checks the count again because it runs after a delay. It spends one bomb and saves the count
	/// outside level 0, deals nuclearDamage to every active object tagged "Enemy" that has
	/// EnemyAttribute, and deactivates, rather than destroys, all active enemy bullets.
	/// </summary>
	public void nuclearDealDamage()
	{
		if (nuclearCount > 0)
		{
			nuclearCount--;
			if (selectedLevel != 0)
			{
				GameConstant.setNuclear(nuclearCount);
			}
			btNuclear.transform.FindChild("Text").GetComponent<Text>().text = "" + nuclearCount;
			uiRocket.GetComponent<Text>().text = "" + nuclearCount;
			// FindGameObjectsWithTag returns only active objects, so inactive enemies are not hit.
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			for (int i = 0; i < enemies.Length; i++)
			{
				if (enemies[i].GetComponent<EnemyAttribute>() != null)
				{
					enemies[i].GetComponent<EnemyAttribute>().takeHit(nuclearDamage);
				}
			}

			GameObject[] eneBullets = GameObject.FindGameObjectsWithTag("enemyBullet");
			for (int i = 0; i < eneBullets.Length; i++)
			{
				eneBullets[i].SetActive(false);
			}

		}
	}

	public GameObject highScoreDialog;
	public bool isShowHighScoreDialog;

	public GameObject rateDialog;
	public bool isShowRate;

	/// <summary>
	/// Toggles the high-score panel over the pause dialog. It does nothing without a panel or while
	/// a world-map or restart confirm is open, and it reloads the scores each time the panel opens.
	/// </summary>
	public void ShowHighScoreDialog()
	{
		if (!highScoreDialog)
			return;
		if (isShowWorldMapDialog || isShowRestartDialog)
			return;

		isShowHighScoreDialog = !isShowHighScoreDialog;
		if (isShowHighScoreDialog)
		{
			highScoreDialog.SetActive(true);
			GetInfoHighScore();
			// The pause dialog slides 720 units left while the panel scales in; closing reverses
			// both.
			iTweenCallMethod.Move(dialogPauseGame, Vector2.one, new Vector2(-720f, 0), GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(highScoreDialog, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);

		}
		else
		{
			iTweenCallMethod.Move(dialogPauseGame, new Vector2(-720f, 0), Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(highScoreDialog, Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.linear);

			StartCoroutine(DisableHighScoreDialog());

		}
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
	}

	IEnumerator DisableHighScoreDialog()
	{
		yield return new WaitForSecondsRealtime(GameConstant.timeFade + 0.1f);
		highScoreDialog.SetActive(false);
	}
	/// <summary>
	/// Blocked while the rate prompt is open. Time is set near zero rather than zero, then the
	/// level-select scene is opened through Delay.
	/// </summary>
	public void toMainMenu()
	{
		if (isShowRate)
		{
			return;
		}
		Time.timeScale = 0.00001f;
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		StartCoroutine(Delay(0.00003f, "LevelSelect"));
	}

	public GameObject DialogRestart;

	/// <summary>
	/// Opens the shared confirm panel with the world-map picture. The Yes button reads
	/// isShowWorldMapDialog to choose the main-menu path. Only one confirm mode can be open at a
	/// time.
	/// </summary>
	public void ShowDialogWorldMap()
	{

		if (!DialogRestart || !worldMapSprite)
			return;
		if (isShowRestartDialog)
			return;

		isShowWorldMapDialog = !isShowWorldMapDialog;
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}

		if (isShowWorldMapDialog)
		{

			DialogRestart.SetActive(true);


			DialogRestart.transform.FindChild("Content").GetComponent<Image>().sprite = worldMapSprite;

			iTweenCallMethod.Move(dialogPauseGame, Vector2.one, new Vector2(-720f, 0), GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(DialogRestart, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);

		}

	}

	/// <summary>
	/// Goes to the main-menu scene the same way as toMainMenu, but without the rate-prompt check.
	/// </summary>
	public void toMainUpgrade()
	{
		Time.timeScale = 0.00001f;
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		StartCoroutine(Delay(0.00003f, "MainMenu"));
	}

	/// <summary>
	/// These flags are set when a confirm panel opens and cleared only after it closes; they choose
	/// what YesRestartDialog does.
	/// </summary>
	private bool isShowRestartDialog = false;
	private bool isShowWorldMapDialog = false;

	public Sprite restartSprite;
	public Sprite worldMapSprite;

	/// <summary>
	/// Same panel as the world-map confirm, showing the restart picture; its Yes action reloads the
	/// current scene.
	/// </summary>
	public void ShowDialogRestart()
	{

		if (!DialogRestart || !restartSprite)
			return;
		if (isShowWorldMapDialog)
			return;

		isShowRestartDialog = !isShowRestartDialog;
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}

		if (isShowRestartDialog)
		{

			DialogRestart.SetActive(true);


			DialogRestart.transform.FindChild("Content").GetComponent<Image>().sprite = restartSprite;

			iTweenCallMethod.Move(dialogPauseGame, Vector2.one, new Vector2(-720f, 0), GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(DialogRestart, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);

		}

	}

	/// <summary>
	/// Runs the action of whichever confirm mode is open; with neither flag set it does nothing.
	/// </summary>
	public void YesRestartDialog()
	{
		if (isShowWorldMapDialog)
		{
			toMainMenu();
		}
		else if (isShowRestartDialog)
		{
			RestartMenu();
		}
	}


	/// <summary>
	/// Slides the pause dialog back and shrinks the confirm panel. DiableConfirmDialog clears the
	/// flags and hides the panel afterwards.
	/// </summary>
	public void NoRestartDialog()
	{
		if (DialogRestart)
		{
			if (AudioManager.instance)
			{
				AudioManager.instance.playClickSound();
			}
			iTweenCallMethod.Move(dialogPauseGame, new Vector2(-720, 0), Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			iTweenCallMethod.Scale(DialogRestart, Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
			StartCoroutine(DiableConfirmDialog());

		}
	}

	/// <summary>
	/// Both flags stay set during the close animation, so the other confirm button and the
	/// high-score button stay blocked until it ends.
	/// </summary>
	IEnumerator DiableConfirmDialog()
	{
		yield return new WaitForSecondsRealtime(GameConstant.timeFade + 0.1f);

		isShowRestartDialog = false;
		isShowWorldMapDialog = false;
		DialogRestart.SetActive(false);
	}

	/// <summary>
	/// Reloads the active scene by name, which restarts the level from scratch.
	/// </summary>
	public void RestartMenu()
	{
		if (isShowRate)
		{
			return;
		}
		Time.timeScale = 0.00001f;
		if (AudioManager.instance)
		{
			AudioManager.instance.playClickSound();
		}
		StartCoroutine(Delay(0.00003f, SceneManager.GetActiveScene().name));
	}

	/// <summary>
	/// Shows the warning for 2 seconds of scaled time, then hideBossWarningImage switches to boss
	/// music.
	/// </summary>
	public void showBossWarningImage()
	{
		if (AudioManager.instance)
		{
			AudioManager.instance.playWarningBoss();
		}
		bossWarningImage.SetActive(true);
		Invoke("hideBossWarningImage", 2);

	}

	void hideBossWarningImage()
	{
		if (AudioManager.instance)
		{
			AudioManager.instance.playBossMusic();
		}
		bossWarningImage.SetActive(false);
	}

	/// <summary>
	/// Cumulative drop thresholds on a 0 to 99 scale, one per entry of itemPrefabs in the same
	/// order.
	/// </summary>
	float step1;
	float step2;
	float step3;
	float step4;
	float step5;
	float step6;
	float step7;
	float step8;
	float step9;
	float step10;
	/// <summary>
	/// Each step adds one more drop rate to the running total. Example: rates of 10 and 5 for the
	/// first two items give step1 = 10 and step2 = 15, so rolls 0 to 9 pick item 0 and rolls 10 to
	/// 14 pick item 1.
	/// </summary>
	void GetStepRateDrop()
	{
		step1 = GameConstant.rateDropFireBall;
		step2 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade;
		step3 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp;
		step4 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible;
		step5 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible + GameConstant.rateDropLife;
		step6 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible + GameConstant.rateDropLife + GameConstant.rateDropShield;
		step7 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible + GameConstant.rateDropLife + GameConstant.rateDropShield + GameConstant.rateDropSideBullet;
		step8 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible + GameConstant.rateDropLife + GameConstant.rateDropShield + GameConstant.rateDropSideBullet + GameConstant.rateDropSuperGun;
		step9 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible + GameConstant.rateDropLife + GameConstant.rateDropShield + GameConstant.rateDropSideBullet + GameConstant.rateDropSuperGun + GameConstant.rateDropWingMan;
		step10 = GameConstant.rateDropFireBall + GameConstant.rateDropBulletUpgrade + GameConstant.rateDropHp + GameConstant.rateDropInvincible + GameConstant.rateDropLife + GameConstant.rateDropShield + GameConstant.rateDropSideBullet + GameConstant.rateDropSuperGun + GameConstant.rateDropWingMan + GameConstant.rateDropTrackRocket;
	}
	/// <summary>
	/// Rolls an integer from 0 to 99 and spawns the item whose range contains it. A roll at or
	/// above step10 spawns nothing, so the rates summing below 100 leaves a chance of no drop.
	/// </summary>
	public void spawnItem(Vector3 spawnLocation)
	{
		int rate = Random.Range(0, 100);
		if (rate >= 0 && rate < step1)
		{
			GameObject itemFireballClone = Instantiate(itemPrefabs[0], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step1 && rate < step2)
		{
			GameObject itemBulletUpgradeClone = Instantiate(itemPrefabs[1], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step2 && rate < step3)
		{
			GameObject itemHealthClone = Instantiate(itemPrefabs[2], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step3 && rate < step4)
		{
			GameObject itemInvincibleClone = Instantiate(itemPrefabs[3], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step4 && rate < step5)
		{
			GameObject itemLifeClone = Instantiate(itemPrefabs[4], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step5 && rate < step6)
		{
			GameObject itemShieldClone = Instantiate(itemPrefabs[5], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step6 && rate < step7)
		{
			GameObject itemSideBulletClone = Instantiate(itemPrefabs[6], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step7 && rate < step8)
		{
			GameObject itemSuperGunClone = Instantiate(itemPrefabs[7], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step8 && rate < step9)
		{
			GameObject itemWingManClone = Instantiate(itemPrefabs[8], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step9 && rate < step10)
		{
			GameObject itemTrackRocketClone = Instantiate(itemPrefabs[9], spawnLocation, Quaternion.identity) as GameObject;
		}
	}

	/// <summary>
	/// Same table as spawnItem, but the caller supplies the roll, so a value outside 0 to step10
	/// spawns nothing.
	/// </summary>
	public void spawnItemWhenDie(Vector3 spawnLocation, int rate)
	{
		if (rate >= 0 && rate < step1)
		{
			GameObject itemFireballClone = Instantiate(itemPrefabs[0], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step1 && rate < step2)
		{
			GameObject itemBulletUpgradeClone = Instantiate(itemPrefabs[1], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step2 && rate < step3)
		{
			GameObject itemHealthClone = Instantiate(itemPrefabs[2], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step3 && rate < step4)
		{
			GameObject itemInvincibleClone = Instantiate(itemPrefabs[3], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step4 && rate < step5)
		{
			GameObject itemLifeClone = Instantiate(itemPrefabs[4], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step5 && rate < step6)
		{
			GameObject itemShieldClone = Instantiate(itemPrefabs[5], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step6 && rate < step7)
		{
			GameObject itemSideBulletClone = Instantiate(itemPrefabs[6], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step7 && rate < step8)
		{
			GameObject itemSuperGunClone = Instantiate(itemPrefabs[7], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step8 && rate < step9)
		{
			GameObject itemWingManClone = Instantiate(itemPrefabs[8], spawnLocation, Quaternion.identity) as GameObject;
		}
		else if (rate >= step9 && rate < step10)
		{
			GameObject itemTrackRocketClone = Instantiate(itemPrefabs[9], spawnLocation, Quaternion.identity) as GameObject;
		}
	}

	/// <summary>
	/// Marks the mission complete at once, so the failed and rate paths read it as a win.
	/// </summary>
	public void showMissionCompleteImage()
	{
		missionCompleteImage.SetActive(true);
		missionComplete = true;
	}

	/// <summary>
	/// Stops player input, enemy respawning and active items, then schedules the complete dialog in
	/// 5 seconds. The missionComplete check keeps repeated calls from scheduling it again.
	/// </summary>
	public void winGame()
	{
		instance.allowToMove = false;
		instance.allowToShoot = false;

		WaveContinous respawner = FindObjectOfType<WaveContinous>();
		if (respawner)
		{
			respawner.allowRespawnNewEnemy = false;
		}
		// stop all item when compelted current lvl
		FindObjectOfType<PlayerController>().StopAllItem();
		if (!instance.missionComplete)
		{

			// level 1 not run, so no boss warning, make missionComplete = true req
			if (selectedLevel == 1)
			{
				instance.missionComplete = true;
			}
			else
			{
				// Other levels set the flag after 2 seconds, but showMissionCompleteImage below
				// sets it immediately anyway.
				Invoke("setMissionCompleteTrue", 2);
			}
			instance.invokeShowDialogComplete();
			instance.showMissionCompleteImage();
		}
	}

	void setMissionCompleteTrue()
	{
		instance.missionComplete = true;
	}

	public void showBossHealth()
	{
		bossHealthGroup.SetActive(true);
	}

	public void hideBossHealth()
	{
		bossHealthGroup.SetActive(false);
	}

	/// <summary>
	/// Outside endless mode it ends the level 3 seconds later. In endless mode it raises
	/// endlessLevel, adds a 2000-point boss reward and asks the object named "BossSpawn" for the
	/// next boss.
	/// </summary>
	public void winGameWithBoss()
	{
		if (!isEndless)
		{
			//allow flash 
			Invoke("winGame", 3);
		}
		else
		{
			endlessLevel++;
			hideBossHealth();
			totalScore += 2000; // reward for beat boss

			lblScore.text = "" + totalScore;
			GameObject.Find("BossSpawn").gameObject.GetComponent<EndlessBossSpawn>().newBoss();
		}

	}







	/// <summary>
	/// Hides the banner, shows an interstitial and hands the scene name to LoadingScreen. It yields
	/// once, and the delay value is not read.
	/// </summary>
	IEnumerator Delay(float delay, string scene)
	{
		MenuControl.instance.unShowbanner();
		MenuControl.instance.ShowInterstitial();
		LoadingScreen.instance.OpenLevel(scene);
		yield return null;
	}
}
