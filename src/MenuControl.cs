/*
 * Forwards menu, shop and reward actions to the Services singleton, playing a click sound for the
 * button-driven ones. Start sets checkServices from whether Services.instance exists, then tracks
 * the screen name and either shows or hides the banner. After that, most actions return early when
 * no Services object was found. Other scripts reach submitScore and unlockAchievement through the
 * static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuControl : MonoBehaviour{
	public GameObject topBar;
	public bool canShowbanner;
	public static MenuControl instance;
	public string screenTrack = "Home Screen";
	/// <summary>
	/// Starts as true and is only corrected in Start, so calls made before Start skip the existence
	/// check.
	/// </summary>
	public bool checkServices = true;

    void Awake() {
        instance = this;
    }

    void Start () {
		// Checked once; a Services object created later is not picked up by this component.
		checkServices = (Services.instance==null) ? false : true;
		// Any exception from the tracking or banner calls is swallowed, so Start still completes.
		try
		{
			if(!checkServices){
				return;
			}

		    Services.instance.TrackScreen(screenTrack);

			if(canShowbanner){
				showBanner();
			}else{
				unShowbanner();
			}
		}
		catch
		{
				
		}
    }

	IEnumerator checkShowAdmobBanner(){
		// Waits frame by frame until LoadingScreen is no longer loading and its fade panel is
		// hidden before showing the banner; LoadingScreen.instance must exist.
		while(LoadingScreen.instance.isLoading || LoadingScreen.instance.fadePanel.activeSelf){
			yield return null;
		}
			
		showBanner();
	}

	public void shareConnect(){
		if(!checkServices){
			return;
		}

		AudioManager.instance.playClickSound();
		Services.instance.shareButton ();
	}

	public void rate(){
		if(!checkServices){
			return;
		}

		AudioManager.instance.playClickSound();
		Services.instance.rate();
	}

	public void leaderboard(){
		if(!checkServices){
			return;
		}

		AudioManager.instance.playClickSound();
		Services.instance.ShowAllLeaderboads ();
	}

	/// <summary>
	/// Plays no click sound, unlike the button handlers above.
	/// </summary>
	public void submitScore(string id,int score){
		if(!checkServices){
			return;
		}

		Services.instance.submitScoreLeaderboard (id,score);
	}

	public void unlockAchievement(string id){
		if(!checkServices){
			return;
		}

		Services.instance.UnlockAchievent (id);
	}

	public void achievement(){
		if(!checkServices){
			return;
		}

		AudioManager.instance.playClickSound();
		Services.instance.ShowAchievement ();
	}

	public void moregame(){
		if(!checkServices){
			return;
		}

		AudioManager.instance.playClickSound();
		Services.instance.moregame ();
	}

	public void feedback(){
		if(!checkServices){
			return;
		}

		AudioManager.instance.playClickSound();
		Services.instance.EmailUs();
	}

	public void showBanner(){
		if(!checkServices){
			return;
		}

		Services.instance.showBanner ();
	}

	public void unShowbanner(){
		if(!checkServices){
			return;
		}

		Services.instance.UnshowBanner ();
	}

	public void ShowInterstitial(){
		if(!checkServices){
			return;
		}

		Services.instance.ShowInterstitialAd();
	}	
/// <summary>
/// Purchase items
/// </summary>
	public void Buy1star(){
		if(!checkServices){
			return;
		}

		// Each Buy method differs only in the product id string it passes to Services.Purchase.
		Services.instance.Purchase("buy1star");
	}

	public void Buy3star(){
		if(!checkServices){
			return;
		}
		Services.instance.Purchase("buy3star");
	}

	public void Buy9star(){
		if(!checkServices){
			return;
		}
		Services.instance.Purchase ("buy9star");
	}

	public void Buy13star(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy13star");
	}

	public void Buy20star(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy20star");
	}

	public void Buy1Bomp(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase("buy1bomp");
	}

	public void Buy3Bomp(){
		if(!checkServices){
			return;
		}
		Services.instance.Purchase("buy3bomp");
	}

	public void Buy9Bomp(){
		if(!checkServices){
			return;
		}
		Services.instance.Purchase ("buy9bomp");
	}

	public void Buy13Bomp(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy13bomp");
	}

	public void Buy20Bomp(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy20bomp");
	}

	public void Buy1Life(){
		Services.instance.Purchase("buy1life");
	}

	public void Buy3Life(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase("buy3life");
	}

	public void Buy9Life(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy9life");
	}

	public void Buy13Life(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy13life");
	}

	public void Buy20Life(){
		if(!checkServices){
			return;
		}

		Services.instance.Purchase ("buy20life");
	}

	public void FreeStar(){
		if(!checkServices){
			return;
		}

		// Rewarded video index: FreeStar passes 0, FreeBomp 1 and FreeLife 2.
		Services.instance.ShowRewardedVideo(0);
	}

	public void FreeBomp(){
		if(!checkServices){
			return;
		}

		Services.instance.ShowRewardedVideo(1);
	}
	public void FreeLife(){
		if(!checkServices){
			return;
		}

		Services.instance.ShowRewardedVideo(2);
	}

    public void googleTrackEvent(string e) {
		if(!checkServices){
			return;
		}
        // The same string is passed for all three tracking arguments.
        Services.instance.TrackEvent(e, e, e);
    }
}
