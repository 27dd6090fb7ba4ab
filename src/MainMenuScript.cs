/*
 * Drives the main menu: star and rocket counts, plane browsing in a horizontal snap scroll view,
 * spending stars on stat upgrades, and the shop, settings, daily reward, exit dialog and slide-out
 * menu. Start caches the stat bar images and the selected plane, which updateCurrentStat and the
 * selection methods then rely on. All dialogs share one black background and a set of flags
 * (isShop, isShowSettings, isShowMenu, isShowReward, isShowExitDialog) that gate the buttons and
 * decide what Escape closes. Closing a dialog animates it out, then a delayed Invoke deactivates
 * it. Stars, upgrades, unlocks and settings are read and stored through GameConstant.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class MainMenuScript : MonoBehaviour {

	public static bool isShowUpgrade = false;
	
	//show how many stars and rockets player has 
	public Text lblStar;
	public Text lblRocket;

	// The bottom bar
	public GameObject bottomBar;

	// The list of all planes
	public GameObject[] planeList;
	/// <summary>
	/// Always planeList[selectedAirCraft]; updateCurrentStat reads its UpgradeAttribute, so it must
	/// be set before that call.
	/// </summary>
	private GameObject currentSelectedPlane;

	//Define and initialize reference var of attribute of selected plane
	public GameObject attributeBarDef, attributeBarFire, attributeBarSpec;
	public GameObject menu;

	/// <summary>
	/// True while the slide-out menu is open; upgrades, plane switching and the reward dialog
	/// refuse input then, and openSetting works only while it is true.
	/// </summary>
	private bool isShowMenu = false;

	//positive (yellow) and real (green) value for each stat bar
	private Image defYellow, defGreen;
	/// <summary>
	/// Each bar's fill is its value divided by 25, set in updateCurrentStat.
	/// </summary>
	private Image fireYellow, fireGreen;
	private Image specYellow, specGreen;

	//yeah, maybe later flag....
	private bool startFillBar = false;

	// Current stat of a plane
	private float currentAttack, currentDef, currentSP;
	/// <summary>
	/// Caps from the selected plane's UpgradeAttribute; current values are clamped to them, and a
	/// star is spent only while current is below its cap.
	/// </summary>
	private float currentMaxAttack, currentMaxDef, currentMaxSP;
	
	// The horizontal scrollview
	public GameObject horizontalScrollView;

	// The current selected aircraft
	public int selectedAirCraft = 0;

	// Aircraft name
	public string[] name;
	/// <summary>
	/// Its Text shows name[selectedAirCraft], so name is indexed the same way as planeList.
	/// </summary>
	public GameObject textPlaneName;

	//information text when upgrade
	public GameObject textUnlock;

	// Start button
	public GameObject btStartGame;

	// Next button 
	public GameObject btNext;

	// Previous button
	public GameObject btPrevious;

	// The tick sound
	public GameObject tickSound;

	// The tick music
	public GameObject tickMusic;

	// The setting dialog
	public GameObject settingDialog;

	// The black background
	public GameObject blackBackground;

	// The show(true)/hide(false) status of setting dialog (prevent multiple clicked)
	private bool isShowExitDialog = false;
	/// <summary>
	/// Set in openSetting and cleared only in NoActiveSetting after the close fade, so guarded
	/// buttons keep refusing input while the dialog fades out.
	/// </summary>
	private bool isShowSettings = false;

    //exit dialog
    public GameObject exitDialog;

    //daily reward dialog
    public bool isShowReward = false;
    public GameObject rewardDialog;
    /// <summary>
    /// Found once in Start; Escape and ShowRewardDialog go through it.
    /// </summary>
    DailyReward dailyReward;

    //shop
    public GameObject shop;
    /// <summary>
    /// True from ShowShopDialog until DisableShop runs after the closing fade.
    /// </summary>
    bool isShop = false;

    //Logo android
    public GameObject logoAndroid;
    /// <summary>
    /// Start shows the Android logo and hides the iOS one, only when both are assigned.
    /// </summary>
    public GameObject logoIos;

    //shop info icon
    public Sprite starInfoIcon;
    public Sprite bompInfoIcon;
    public Sprite lifeInfoIcon;

    /// <summary>
    /// StarShop, BompShop and LifeShop each activate one of these tabs and hide the other two.
    /// </summary>
    public GameObject starTab;
    public GameObject bompTab;
    public GameObject lifeTab;

	void Start () {
        dailyReward = FindObjectOfType<DailyReward>();

        if (logoAndroid && logoIos)
        {
            logoAndroid.SetActive(true);
            logoIos.SetActive(false);
        }

		// Level 1 is unlocked every time the menu starts, so plane 0 and level 1 are always
		// available.
		GameConstant.unlockLevel(1);

		startFillBar = false;

		// lblStar is refreshed again after each upgrade purchase; lblRocket only here.
		lblStar.text = "" + GameConstant.getStars();
		lblRocket.text = "" + GameConstant.getNuclear();
		
		// Cache reference
		defYellow = attributeBarDef.transform.FindChild("Bar").FindChild("yellow").GetComponent<Image> ();
		defGreen = attributeBarDef.transform.FindChild("Bar").FindChild("green").GetComponent<Image> ();
		
		fireYellow = attributeBarFire.transform.FindChild("Bar").FindChild("yellow").GetComponent<Image> ();
		fireGreen = attributeBarFire.transform.FindChild("Bar").FindChild("green").GetComponent<Image> ();
		
		specYellow = attributeBarSpec.transform.FindChild("Bar").FindChild("yellow").GetComponent<Image> ();
		specGreen = attributeBarSpec.transform.FindChild("Bar").FindChild("green").GetComponent<Image> ();
		
		// The saved index is used directly on planeList and name, so it must lie inside both
		// arrays.
		selectedAirCraft = GameConstant.getCurrentSelectedAirCraft ();

		//select the current plane 
		currentSelectedPlane = planeList [selectedAirCraft];
		textPlaneName.GetComponent<Text> ().text = name [selectedAirCraft];

        // Update the current stat
        updateCurrentStat();
        
        //set textUnlockUpgrade
        updateTextUnlock(selectedAirCraft);

        // Move the horizontal scrollview to current selected plane.
        horizontalScrollView.GetComponent<HorizontalScrollSnap>().StartingScreen = selectedAirCraft + 1;//setup Current Selected Plane in main menu

        // Play
        currentSelectedPlane.GetComponent<PlayerAttribute>().allowToShoot = true;

        // Play music
        AudioManager.instance.playMainMenuMusic();

        // Setup the the next and previous button
        setupNextPreviousButton();
		initMusicCheckBox();
		initSoundCheckBox();

        // Any exception from the update check is swallowed so the score submission below still
        // runs.
        try {
			Services.instance.checkUpdate();
		}catch{

		}

        GetInfoHighScore();
	}

    /// <summary>
    /// For each leaderboard index i with a saved float "highScore"+i, submits it truncated to int;
    /// then the last leaderboard gets LevelUnlocked, or 1 if none is saved. Example: three boards
    /// with keys highScore0 and highScore2 send to boards 0 and 2, then board 2 again with the
    /// level. Nothing is sent when Services.instance is missing.
    /// </summary>
    private void GetInfoHighScore()
    {
        if (Services.instance)
        {
            //Get highestScore fromleaderboards in each level and submit to leaderboard
            for (int i = 0; i < Services.instance.leaderboards.Length; i++)
            {
                if (PlayerPrefs.HasKey("highScore"+i))
                {
                    MenuControl.instance.submitScore(Services.instance.leaderboards[i], (int)PlayerPrefs.GetFloat("highScore"+i));
                }
            }

            //Get levelUnlocked
            if (PlayerPrefs.HasKey("LevelUnlocked"))
            {
                MenuControl.instance.submitScore(Services.instance.leaderboards[Services.instance.leaderboards.Length - 1], PlayerPrefs.GetInt("LevelUnlocked"));
            }
            else
            {
                MenuControl.instance.submitScore(Services.instance.leaderboards[Services.instance.leaderboards.Length - 1], 1);
            }
        }
    }

    /// <summary>
    /// Refused while settings are open. The background alpha is forced to 0 before the tween so the
    /// fade always starts transparent, then rises to 0.588 while the shop scales up from zero.
    /// </summary>
    public void ShowShopDialog()
    {
        if (isShowSettings) return;
        playClickSound();
        isShop = true;
        if (shop) {
			shop.SetActive (true);
		}
		blackBackground.SetActive(true);
		blackBackground.GetComponent<CanvasRenderer> ().SetAlpha (0);
		iTweenCallMethod.Alpha (blackBackground, 0,0.588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
		iTweenCallMethod.Scale (shop, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true,iTween.EaseType.linear);
	}

	/// <summary>
	/// Plays the opening tweens in reverse; DisableShop runs 0.1 s after the fade, so isShop stays
	/// true during the fade and Escape still treats the shop as open.
	/// </summary>
	public void UnshowShopDialog()
	{
		playClickSound ();
		iTweenCallMethod.Alpha (blackBackground, 0.588f,0, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
		iTweenCallMethod.Scale (shop, Vector2.one,Vector2.zero,GameConstant.timeFade, 0, true,iTween.EaseType.linear);
		Invoke ("DisableShop", GameConstant.timeFade + 0.1f);
	}

	void DisableShop()
	{
		if (shop) {
			shop.SetActive (false);
		}
		blackBackground.SetActive(false);
		isShop = false;
	}

	/// <summary>
	/// Opens the shop if it is closed (its click is played there), or only clicks if it is open,
	/// then points the info panel at the star count.
	/// </summary>
	public void StarShop()
	{
		if (isShowSettings) return;

		if (!isShop){
			ShowShopDialog();
		}
		else {
			playClickSound();
		}

        shop.transform.FindChild("Info").FindChild("Icon").GetComponent<Image>().sprite = starInfoIcon;
		shop.transform.FindChild("Info").FindChild("Text").GetComponent<Text>().text = "" + GameConstant.getStars();

        if (starTab) {
			starTab.SetActive(true);
		}
        if (bompTab) {
			bompTab.SetActive(false);
		}
        if (lifeTab) {
			lifeTab.SetActive(false);
		}
	}

	/// <summary>
	/// Works like StarShop, showing the nuclear count and the bomb tab.
	/// </summary>
	public void BompShop()
	{
		if (isShowSettings) return;

		if (!isShop){
			ShowShopDialog();
		}
		else {
			playClickSound();
		}

		shop.transform.FindChild("Info").FindChild("Icon").GetComponent<Image>().sprite = bompInfoIcon;
		shop.transform.FindChild("Info").FindChild("Text").GetComponent<Text>().text = "" + GameConstant.getNuclear();

        if (starTab) {
			starTab.SetActive(false);
		}
        if (bompTab) {
			bompTab.SetActive(true);
		}
        if (lifeTab) {
			lifeTab.SetActive(false);
		}
	}

	/// <summary>
	/// Works like StarShop, showing the life count and the life tab.
	/// </summary>
	public void LifeShop()
	{
		if (isShowSettings) return;

		if (!isShop){
			ShowShopDialog();
		}
		else {
			playClickSound();
		}

		shop.transform.FindChild("Info").FindChild("Icon").GetComponent<Image>().sprite = lifeInfoIcon;
		shop.transform.FindChild("Info").FindChild("Text").GetComponent<Text>().text = "" + GameConstant.getLife();

        if (starTab) {
			starTab.SetActive(false);
		}
        if (bompTab) {
			bompTab.SetActive(false);
		}
        if (lifeTab) {
			lifeTab.SetActive(true);
		}
	}

	/* (1) BUTTON EVENT SOUND */
	public void playClickSound(){
		AudioManager.instance.playClickSound ();
	}

	/* (2) SOUND SETTING */
	/* =============================================================================================== */
	private void initSoundCheckBox(){
		// A stored value of 1 means on; any other value shows the Off tick.
		if (GameConstant.isSoundOn () == 1) {
			tickSound.transform.FindChild("On").gameObject.SetActive(true);
			tickSound.transform.FindChild("Off").gameObject.SetActive(false);
		}else{
			tickSound.transform.FindChild("On").gameObject.SetActive(false);
			tickSound.transform.FindChild("Off").gameObject.SetActive(true);
		}
	}
	
	/* (3) MUSIC SETTING */
	/* =============================================================================================== */
	private void initMusicCheckBox(){
		if (GameConstant.isMusicOn () == 1) {
			tickMusic.transform.FindChild("On").gameObject.SetActive(true);
			tickMusic.transform.FindChild("Off").gameObject.SetActive(false);
		}else{
			tickMusic.transform.FindChild("On").gameObject.SetActive(false);
			tickMusic.transform.FindChild("Off").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Flips the stored sound flag between 1 and 0 and mirrors it on the ticks; any value other
	/// than 1 counts as off and becomes 1.
	/// </summary>
	public void clickSoundCheckBox(){
        
        AudioManager.instance.playClickSound ();

		// When sound is on, switch to off
		if (GameConstant.isSoundOn () == 1) {
			GameConstant.setSound(0);
			tickSound.transform.FindChild("On").gameObject.SetActive(false);
			tickSound.transform.FindChild("Off").gameObject.SetActive(true);
		} else {
			GameConstant.setSound(1);
			tickSound.transform.FindChild("On").gameObject.SetActive(true);
			tickSound.transform.FindChild("Off").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same toggle as the sound box, and it also pauses or restarts the main menu music to match.
	/// </summary>
	public void clickMusicCheckBox(){

        AudioManager.instance.playClickSound ();

		// When music is on, switch to off
		if (GameConstant.isMusicOn () == 1) {
			GameConstant.setMusic(0);
			tickMusic.transform.FindChild("On").gameObject.SetActive(false);
			tickMusic.transform.FindChild("Off").gameObject.SetActive(true);

			// Then pause music
			AudioManager.instance.pauseMusic();

		} else {
			GameConstant.setMusic(1);
			tickMusic.transform.FindChild("On").gameObject.SetActive(true);
			tickMusic.transform.FindChild("Off").gameObject.SetActive(false);

            AudioManager.instance.playMainMenuMusic();
        }
	}

	/* (4) Temporary */
	/* ================================================================================================ */
	private void goToScreen(){
		Debug.Log("" + selectedAirCraft);
	}

	/* (5) UPGRADE */
	/* ================================================================================================ */
	private void updateCurrentStat(){

		// The added counts are read without a plane index, so the same upgrade amount applies to
		// whichever plane is selected.
		currentAttack = (currentSelectedPlane.GetComponent<UpgradeAttribute>().defaultUpgradeAttack + GameConstant.getAttackAdded());
		currentDef = (currentSelectedPlane.GetComponent<UpgradeAttribute>().defaultUpgradeDefense + GameConstant.getDefAdded());
		currentSP = (currentSelectedPlane.GetComponent<UpgradeAttribute>().defaultSpecial + GameConstant.getSpAdded());

        currentMaxAttack = currentSelectedPlane.GetComponent<UpgradeAttribute>().maxUpgradeAttack;
        currentMaxDef = currentSelectedPlane.GetComponent<UpgradeAttribute>().maxUpgradeDefense;
        currentMaxSP = currentSelectedPlane.GetComponent<UpgradeAttribute>().maxUpgradeSpecial;

        // Clamping lets a shared upgrade count above this plane's cap show as a full bar.
        if (currentAttack >= currentMaxAttack)
        {
            currentAttack = currentMaxAttack;
        }

        if (currentDef >= currentMaxDef)
        {
            currentDef = currentMaxDef;
        }

        if (currentSP >= currentMaxSP)
        {
            currentSP = currentMaxSP;
        }
		
		// Example: max defense 20 and current 12 give a yellow fill of 0.8 and a green fill of
		// 0.48.
		defYellow.fillAmount = currentMaxDef / 25;
		defGreen.fillAmount = currentDef / 25;
		
		fireYellow.fillAmount = currentMaxAttack / 25;
		fireGreen.fillAmount = currentAttack / 25;
		
		specYellow.fillAmount = currentMaxSP / 25;
		specGreen.fillAmount = currentSP / 25;

		// check to achievement for complete the full upgrade in plane
		if(currentAttack == currentMaxAttack && currentDef == currentMaxDef && currentSP == currentMaxSP)
		{
			if(Services.instance != null)
			{
				if(Services.instance.isOnline() && !PlayerPrefs.HasKey (stringsConstant.achievement_completed_full_upgrade_plane)) // unlock
				{
					PlayerPrefs.SetInt (stringsConstant.achievement_completed_full_upgrade_plane, 1);
					MenuControl.instance.unlockAchievement (stringsConstant.achievement_completed_full_upgrade_plane);
				}
			}
		}
	}
	
	/// <summary>
	/// Escape closes one layer in a fixed order: reward (through dailyReward.thank), settings,
	/// shop, menu; with none open it toggles the exit dialog.
	/// </summary>
	void Update(){
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isShowReward) {
                dailyReward.thank();
            }
            else if (isShowSettings) {
				closeSetting ();
			}
            else if (isShop)
            {
                UnshowShopDialog();
            }
            else if (isShowMenu) {
				ShowMenu ();
			}
            else
            {
                ShowExitDialog();
            }
        }
	}

    /// <summary>
    /// Returns early only when a DailyReward exists and reports no reward available. It toggles
    /// isShowReward, and only when that becomes true does it show the dialog and call giveGift.
    /// </summary>
    public void ShowRewardDialog()
    {
        //only show if can get rewarded
        if (dailyReward && !dailyReward.canGetReward) return;

        if (isShowMenu || isShowExitDialog || isShop) return;

        playClickSound();
        isShowReward = !isShowReward;

        if(rewardDialog && isShowReward)
        {
            rewardDialog.SetActive(true);
            blackBackground.SetActive(true);
            blackBackground.GetComponent<CanvasRenderer>().SetAlpha(0);
            iTweenCallMethod.Alpha(blackBackground, 0, 0.588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
            iTweenCallMethod.Scale(rewardDialog, Vector2.zero, 1.1f * Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
            FindObjectOfType<DailyReward>().giveGift();
        }
    }

    /// <summary>
    /// isShowReward stays true until DisableShowRewardDialog runs 0.1 s after the fade.
    /// </summary>
    public void UnShowRewardDialog()
    {
        iTweenCallMethod.Alpha(blackBackground, 0.588f, 0, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
        iTweenCallMethod.Scale(rewardDialog, 1.1f * Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
        Invoke("DisableShowRewardDialog", GameConstant.timeFade + 0.1f);
    }

    void DisableShowRewardDialog()
    {
        rewardDialog.SetActive(false);
        blackBackground.SetActive(false);
        isShowReward = false;
    }

    /// <summary>
    /// One button opens and closes: the flag flips first and then picks the animation, even when
    /// exitDialog is unassigned. Closing defers deactivation to UnshowExitDialog.
    /// </summary>
    public void ShowExitDialog() {
        playClickSound();
        isShowExitDialog = !isShowExitDialog;
        if (exitDialog)
        {
            if (isShowExitDialog)
            {
                exitDialog.SetActive(true);
                blackBackground.SetActive(true);
                blackBackground.GetComponent<CanvasRenderer>().SetAlpha(0);
                iTweenCallMethod.Alpha(blackBackground, 0, 0.588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
                iTweenCallMethod.Scale(exitDialog, Vector2.zero, 1.1f * Vector2.one, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
            }
            else {
                iTweenCallMethod.Alpha(blackBackground, 0.588f, 0, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
                iTweenCallMethod.Scale(exitDialog, 1.1f * Vector2.one, Vector2.zero, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
                Invoke("UnshowExitDialog", GameConstant.timeFade + 0.1f);
            }
        }
    }

    /// <summary>
    /// The flag was already flipped in ShowExitDialog, so only the objects are turned off here.
    /// </summary>
    void UnshowExitDialog()
    {
        exitDialog.SetActive(false);
        blackBackground.SetActive(false);
    }

    public void Exit()
    {
        playClickSound();
        Application.Quit();
    }

	public void fillBar(){
		startFillBar = true;
	}
	
	public void openUpgradeScreen(){
		playClickSound ();
		hideMainScreen ();
	}
	
	/// <summary>
	/// Hides the plane browser; showMainScreen turns the same five objects back on.
	/// </summary>
	private void hideMainScreen(){
		horizontalScrollView.SetActive(false);
		bottomBar.SetActive (false);
		btNext.SetActive(false);
		btPrevious.SetActive(false);
		textPlaneName.SetActive(false);
	}
	
	private void showMainScreen(){
		horizontalScrollView.SetActive(true);
		bottomBar.SetActive (true);
		btNext.SetActive(true);
		btPrevious.SetActive(true);
		textPlaneName.SetActive(true);
	}

	/// <summary>
	/// The stat is chosen by the name of the clicked button's parent, which must match the
	/// attribute bar object names exactly. With zero or fewer stars a toast is shown and nothing
	/// changes; at the cap the click only plays the sound. Example: 5 stars, defense 10 of 15 raise
	/// the added defense by 1 and leave 4 stars.
	/// </summary>
	public void upgradeStat(GameObject obj){
        if (isShowMenu || isShop) return;
        playClickSound ();

		//sorry you star are out of service
		if (GameConstant.getStars() <= 0) {
			Services.instance.ShowToast("Sorry. You haven't enough stars for upgrade!");
			return;
		}

		if (obj.transform.parent.name.Equals ("attributeBarDef")) {
			if(currentDef < currentMaxDef)
			{
                // Stored values change before updateCurrentStat so the refresh reads the new
                // count.
                GameConstant.setDefAdded(GameConstant.getDefAdded() + 1);
				GameConstant.setStars(GameConstant.getStars() - 1);
				updateCurrentStat();
				lblStar.text = "" + GameConstant.getStars();	
			}
		}else if(obj.transform.parent.name.Equals ("attributeBarFire")){
			if(currentAttack < currentMaxAttack){
                GameConstant.setAttackAdded(GameConstant.getAttackAdded() + 1);
				GameConstant.setStars(GameConstant.getStars() - 1);
				updateCurrentStat();
				lblStar.text = "" + GameConstant.getStars();	
			}
		}else  if(obj.transform.parent.name.Equals ("attributeBarSpec")){
			if(currentSP < currentMaxSP){
                GameConstant.setSpAdded(GameConstant.getSpAdded() + 1);
				GameConstant.setStars(GameConstant.getStars() - 1);
				updateCurrentStat();
				lblStar.text = "" + GameConstant.getStars();
			}
		}
	}
	
	private void hideUpgradeScreen(){
		
	}
	
	public void backFromUpgrade(){
		playClickSound ();
		showMainScreen ();
	}
	
	public void toLevelSelect(){
        
        // Blocked only while the shop is open.
        if (isShop) return;

        playClickSound();

        // Remove the banner before loading the level
        MenuControl.instance.unShowbanner();

        LoadingScreen.instance.OpenLevel("LevelSelect");
		
	}


	/* (6) SHOW MENU */
	/* ================================================================================================ */
	public void ShowMenu(){
        
        // Otherwise toggles the menu, sliding Content between y 813 and -114 and spinning btMenu
        // through 360 degrees over timeFade.
        if (isShop || isShowReward || isShowSettings) return;

		isShowMenu = !isShowMenu;

		playClickSound ();

		if (menu) {
			if (isShowMenu) {
				iTweenCallMethod.Move(menu.transform.FindChild("Mark").FindChild("Content").gameObject, new Vector2(0, 813), new Vector2(0,-114), GameConstant.timeFade, 0, true, iTween.EaseType.linear);
				iTweenCallMethod.Rotation(menu.transform.FindChild ("btMenu").gameObject,Vector3.zero,new Vector3(0,0,360),GameConstant.timeFade, 0, true,iTween.EaseType.linear);

				// Restarts the 10 s auto-close; a delayed close of a dialog stays pending.
				CancelInvoke("unShowMenuAuto");
				Invoke("unShowMenuAuto", 10.0f);
			}else {
				iTweenCallMethod.Move(menu.transform.FindChild("Mark").FindChild("Content").gameObject, new Vector2(0, -114), new Vector2(0,813), GameConstant.timeFade, 0, true, iTween.EaseType.linear);
				iTweenCallMethod.Rotation(menu.transform.FindChild ("btMenu").gameObject,new Vector3(0,0,360),Vector3.zero,GameConstant.timeFade, 0, true,iTween.EaseType.linear);
			}
		}
	}

	/// <summary>
	/// Runs 10 s after opening; if the menu is already closed it does nothing, otherwise it plays
	/// the same close animation as ShowMenu without the click.
	/// </summary>
	void unShowMenuAuto()
	{
		if (menu) {
			if (isShowMenu)
			{
				iTweenCallMethod.Move(menu.transform.FindChild("Mark").FindChild("Content").gameObject, new Vector2(0, -114), new Vector2(0,813), GameConstant.timeFade, 0, true, iTween.EaseType.linear);
				iTweenCallMethod.Rotation(menu.transform.FindChild ("btMenu").gameObject,new Vector3(0,0,360),Vector3.zero,GameConstant.timeFade, 0, true,iTween.EaseType.linear);
				isShowMenu = false;
			}
		}
	}

	/* (7) SELECT PLANE */
	/* ================================================================================================ */
	public void nextPlane(){
		// Only moves the scroll view; the selection is applied later by setCurrentSelectedPlane
		// from CurrentScreen.
		if (isShowMenu || isShop || isShowSettings) return;
		playClickSound ();
		horizontalScrollView.GetComponent<HorizontalScrollSnap>().NextScreen();
	}
	
	public void previousPlane(){
		if (isShowMenu || isShop || isShowSettings) return;
		playClickSound ();
		horizontalScrollView.GetComponent<HorizontalScrollSnap>().PreviousScreen();
	}
	
	// Setup the the next and previous button
	private void setupNextPreviousButton(){
		// The left arrow hides at index 0 and the right arrow only at index 7.
		if (selectedAirCraft == 0) {
			btPrevious.SetActive(false);
		} else {
			btPrevious.SetActive(true);
		}
		
		if (selectedAirCraft == 7) {
			btNext.SetActive(false);
		} else {
			btNext.SetActive(true);
		}
	}
	
	// Set the current selected plane
	public void setCurrentSelectedPlane(){
		// Does nothing when the scroll view still reports the same screen; otherwise it stores the
		// new index and refreshes the plane, stats, name, lock state and arrows.
		if (selectedAirCraft != horizontalScrollView.GetComponent<HorizontalScrollSnap>().CurrentScreen()) {
			selectedAirCraft = horizontalScrollView.GetComponent<HorizontalScrollSnap>().CurrentScreen();
			GameConstant.setCurrentSelectedAirCraft(selectedAirCraft);
			currentSelectedPlane = planeList[selectedAirCraft];
			
			// Turning shooting off on every plane first leaves only the newly selected plane
			// allowed to shoot.
			disableBullets();
			currentSelectedPlane.GetComponent<PlayerAttribute>().allowToShoot = true;
			
			updateCurrentStat();
			textPlaneName.GetComponent<Text>().text = name[selectedAirCraft];

			//setup text when is lock
			updateTextUnlock(selectedAirCraft);

			setupNextPreviousButton();
		}
	}

	//update text for information when upgrade if the plns is lock or unlock
	void updateTextUnlock(int pos)
	{
		// Plane pos is tied to level pos + 2, and plane 0 never locks. Example: pos 3 while level
		// 5 is locked shows "Complete Level 5 to unlock.", hides start, and greys out and disables
		// all three upgrade buttons.
		if (GameConstant.getUnlockedLevel(pos + 2) == 0 && pos > 0) { // plane lock

			textUnlock.GetComponent<Text>().text = "Complete Level " + (pos + 2) + " to unlock."; 
			textUnlock.SetActive(true);
			btStartGame.SetActive(false);

			attributeBarDef.transform.FindChild("btUpgradeDef").GetComponent<Image>().color = new Color32(150,150,150,255);
			attributeBarDef.transform.FindChild("btUpgradeDef").GetComponent<ButtonEx>().enabled = false;

			attributeBarFire.transform.FindChild("btUpgradeFire").GetComponent<Image>().color = new Color32(150,150,150,255);
			attributeBarFire.transform.FindChild("btUpgradeFire").GetComponent<ButtonEx>().enabled = false;
			
			attributeBarSpec.transform.FindChild("btUpgradeSpec").GetComponent<Image>().color = new Color32(150,150,150,255);
			attributeBarSpec.transform.FindChild("btUpgradeSpec").GetComponent<ButtonEx>().enabled = false;

		} else { //plane is not lock
			textUnlock.SetActive(false);
			btStartGame.SetActive(true);
			attributeBarDef.transform.FindChild("btUpgradeDef").GetComponent<Image>().color = new Color32(255,255,255,255);
			attributeBarDef.transform.FindChild("btUpgradeDef").GetComponent<ButtonEx>().enabled = true;
			
			attributeBarFire.transform.FindChild("btUpgradeFire").GetComponent<Image>().color = new Color32(255,255,255,255);
			attributeBarFire.transform.FindChild("btUpgradeFire").GetComponent<ButtonEx>().enabled = true;
			
			attributeBarSpec.transform.FindChild("btUpgradeSpec").GetComponent<Image>().color = new Color32(255,255,255,255);
			attributeBarSpec.transform.FindChild("btUpgradeSpec").GetComponent<ButtonEx>().enabled = true;
		}
	}

	// Disable all planes' bullet
	private void disableBullets() {
		// Every entry in planeList must carry a PlayerAttribute.
		for (int i = 0; i < planeList.Length; i++) {
			planeList[i].GetComponent<PlayerAttribute>().allowToShoot = false;
		}
	}

	/* (8) Open and close setting */
	/* =============================================================================================== */
	public void openSetting(){
		// Reachable only from the open slide-out menu, and not while the shop is open.
		if (!isShowMenu || isShop) return;
		playClickSound ();

		settingDialog.SetActive (true);
		blackBackground.SetActive(true);
		
		blackBackground.GetComponent<CanvasRenderer> ().SetAlpha (0);
		iTweenCallMethod.Alpha (blackBackground, 0,0.588f, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
		iTweenCallMethod.Scale (settingDialog, Vector2.zero, Vector2.one, GameConstant.timeFade, 0, true,iTween.EaseType.linear);

		isShowSettings = true;
	}

	/// <summary>
	/// The menu stays open underneath; NoActiveSetting clears isShowSettings 0.1 s after the fade.
	/// </summary>
	public void closeSetting(){
		if (isShop) return;

		playClickSound ();
	
		iTweenCallMethod.Alpha (blackBackground, 0.588f,0, GameConstant.timeFade, 0, true, iTween.EaseType.linear);
		iTweenCallMethod.Scale (settingDialog, Vector2.one,Vector2.zero,GameConstant.timeFade, 0, true,iTween.EaseType.linear);

		Invoke ("NoActiveSetting", GameConstant.timeFade + 0.1f);
	}

	private void NoActiveSetting(){
		settingDialog.SetActive (false);
		isShowSettings = false;
		blackBackground.SetActive(false);
	}
}
