/*
 * A scene-persistent singleton that forwards ad, reward video, leaderboard, achievement,
 * analytics, toast, update and rating requests to static methods of an Android Java class through
 * AndroidJavaClass. Each bridge call is wrapped in a try/catch that discards failures. Where the
 * class cannot be found, or before Start assigns jc, these calls therefore do nothing. isOnline is
 * the exception: when its call fails, it reports true. Start also fills the leaderboard and
 * achievement id tables from stringsConstant. A count of reward videos viewed in this run limits
 * ShowRewardVideo and is stored by RewardSuccess.
 */
using UnityEngine;

public class PluginService : MonoBehaviour {
    public string ScreenName;

    public static PluginService INSTANCE;

    protected AndroidJavaClass jc;
    string idAdmobBanner = "YOUR_ADMOB_BANNER_ID";
    string idAdmobInterstitial = "YOUR_ADMOB_INTERSTITIAL_ID";
    string gameId = "YOUR_ADS_GAME_ID";
    string appID = "YOUR_APP_ID";

   [Header("Video Reward")]
   public string rewardType;

   public bool canAds = true;
	public bool isStart = true;
	public string[] leaderboards = new string[11];
	public string[] achievements = new string[11];

	int numberTimeViewVideoDaily = 0;
	public int maxVideoRewardDaily = 10;

	/// <summary>
	/// The first instance becomes INSTANCE. Any later one destroys its own game object.
	/// </summary>
	void Awake () {
		if (INSTANCE == null)
			INSTANCE = this;
		else
			DestroyObject (this.gameObject);
		DontDestroyOnLoad (this.transform.gameObject);
	}

	void Start () {
		
		// Reallocated to 12 entries, replacing the 11 slots set in the field initializers, so
		// valid indexes are 0 through 11.
		leaderboards = new string[12];
		achievements = new string[12];

		leaderboards[0] = stringsConstant.leaderboard_top_score_level_endless;
		leaderboards[1] = stringsConstant.leaderboard_top_score_level_1;
		leaderboards[2] = stringsConstant.leaderboard_top_score_level_2;
		leaderboards[3] = stringsConstant.leaderboard_top_score_level_3;
		leaderboards[4] = stringsConstant.leaderboard_top_score_level_4;
		leaderboards[5] = stringsConstant.leaderboard_top_score_level_5;
		leaderboards[6] = stringsConstant.leaderboard_top_score_level_6;
		leaderboards[7] = stringsConstant.leaderboard_top_score_level_7;
		leaderboards[8] = stringsConstant.leaderboard_top_score_level_8;
		leaderboards[9] = stringsConstant.leaderboard_top_score_level_9;
		leaderboards[10] = stringsConstant.leaderboard_top_score_level_10;
		leaderboards[11] = stringsConstant.leaderboard_top_level_unlocked;

		achievements[0] = stringsConstant.achievement_completed_full_upgrade_plane;
		achievements[1] = stringsConstant.achievement_full_3_star_all_level;
		achievements[2] = stringsConstant.achievement_level_2_unlocked;
		achievements[3] = stringsConstant.achievement_level_3_unlocked;
		achievements[4] = stringsConstant.achievement_level_4_unlocked;
		achievements[5] = stringsConstant.achievement_level_5_unlocked;
		achievements[6] = stringsConstant.achievement_level_6_unlocked;
		achievements[7] = stringsConstant.achievement_level_7_unlocked;
		achievements[8] = stringsConstant.achievement_level_8_unlocked;
		achievements[9] = stringsConstant.achievement_level_9_unlocked;
		achievements[10] = stringsConstant.achievement_level_10_unlocked;
		achievements[11] = stringsConstant.achievement_level_endless_unlocked;

        try {
			// If the lookup fails, the exception is swallowed and jc stays null. Every later call
			// then throws inside its own try and is ignored.
			jc = new AndroidJavaClass("classic.arcade.games.MainActivity");
        } catch{ }
      
	}

	public void ShowBanner(){
		if (canAds) {
            try
            {
                jc.CallStatic("showads");

            }
            catch
            {
            }

		}
	}

	public void unShowBanner(){
            try
            {
                jc.CallStatic("unshowads");

            }
            catch
            {
            }

	}

	public void ShowInterstitial(){
		if (canAds ) { 
            try
            {
                jc.CallStatic("showInterstitial");

            }
            catch
            {
            }
		}
	}

	public void ShowRewardVideo(string type){
		// The counter starts at 0 here and rises only in RewardSuccess, so the limit applies to
		// views counted since this instance was created.
		if (numberTimeViewVideoDaily < maxVideoRewardDaily)
		{
            try
            {
                jc.CallStatic("showRewardVideoStatic");
            }
            catch
            {
            }
		} else {
			ShowToast ("You only can view Video Reward 10 times in 1 day");
		}
	}

	/// <summary>
	/// Expects rewardType in the form key-number. For example, "world2-1" sets PlayerPrefs
	/// "WorldUnlocked_world2" to 1. A non-integer after the dash makes int.Parse throw, with no
	/// catch in this method.
	/// </summary>
	public void RewardSuccess(string mes){


        Screen.orientation = ScreenOrientation.Portrait;
        switch (rewardType)
        {
            case "Metaldizzy":
				break;
            default:
				break;
        }
        if (rewardType.Contains("-")) {
            string[] w = rewardType.Split('-');
			PlayerPrefs.SetInt ("WorldUnlocked_" + w [0], int.Parse (w [1]));
        }
        // The incremented count is both kept in memory and saved to PlayerPrefs.
        numberTimeViewVideoDaily = numberTimeViewVideoDaily + 1;

        PlayerPrefs.SetInt ("numberTimeViewVideoDaily", numberTimeViewVideoDaily);
    }

	public void showLeaderBoard(){
		if (isOnline ()) {
			// After Start there are 12 entries, so this branch runs. The single-board branch runs
			// only if the array is replaced with one entry.
			if (leaderboards.Length > 1) {
                try
                {
                    jc.CallStatic("ShowLeaderBoardAll");
                }
                catch
                {
                }
			}

			if (leaderboards.Length == 1) {
                try
                {
                    jc.CallStatic("ShowLeaderBoard", leaderboards[0]);
                }
                catch
                {
                }
			}

		} else {
			ShowToast ("You are offline!");
		}

	}

	public void AddScore(int score, string id){
        try
        {
            jc.CallStatic("AddScoreFromUnity", score, id);
        }
        catch
        {
        }

	}
   
	/// <summary>
	/// Same as AddScore but passes a long score to a separate Java method.
	/// </summary>
	public void AddScore_Ex(long score, string id){
        try
        {
            jc.CallStatic("AddScoreFromUnity_ex", score, id);
        }
        catch
        {
        }

	}

	//execute to open achievements
	public void showAchievement(){
		if (isOnline()) {
            try
            {
                jc.CallStatic("showAchievementUnity");
            }
            catch
            {
            }
		} else {
			ShowToast ("You are offline!");
		}
	}

	public void UnlockAchievement(string id){
        try
        {
            jc.CallStatic("UnlockAchievementUnity", id);
        }
        catch
        {
        }

	}

	public void GA_AddOncreat(string ScreenName)
    {
		try
		{
			jc.CallStatic("AddOncreat", ScreenName);
		}
		catch
		{
		}


    }
	public void GA_GetEvent(string EventName)
    {
        try
		{
			// The event name is passed as all three arguments.
			jc.CallStatic("Getvent", EventName, EventName, EventName);
		}
		catch
		{
		}
    }

	/// <summary>
	/// Defaults to true, so a failed bridge call is reported as online.
	/// </summary>
	public bool isOnline(){
        bool mes = true;
        try
		{
			 mes = jc.CallStatic<bool>("isOnlineUnity");
		}
		catch
		{

		}
        return mes;
	}

	public void ShowToast(string mes){
        try
		{
            jc.CallStatic("ShowToastText", mes);
		}
		catch
		{

		}
	}

	public void checkUpdate(){
        try
		{
			jc.CallStatic("checkpdate");
		}
		catch
		{
		}
	}

	public void Rate(){
        try
		{
			jc.CallStatic("rate");
		}
		catch
		{

		}
	}
}
