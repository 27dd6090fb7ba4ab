using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The name the menus and the game use for the PluginService bridge. It is the same object: each
/// member hands on to PluginService's member for the same job.
/// </summary>
public class Services : PluginService {

	public static Services instance { get { return INSTANCE as Services; } }

	public void showBanner () { ShowBanner (); }
	public void UnshowBanner () { unShowBanner (); }
	public void ShowInterstitialAd () { ShowInterstitial (); }
	public void ShowAllLeaderboads () { showLeaderBoard (); }
	public void submitScoreLeaderboard (string id, int score) { AddScore (score, id); }
	public void UnlockAchievent (string id) { UnlockAchievement (id); }
	public void ShowAchievement () { showAchievement (); }
	public void rate () { Rate (); }
	public void TrackScreen (string screenName) { GA_AddOncreat (screenName); }
	public void TrackEvent (string category, string action, string label) { GA_GetEvent (category); }
	public void ShowRewardedVideo (int type) { ShowRewardVideo ("" + type); }

	public void shareButton () { CallActivity ("shareButton"); }
	public void moregame () { CallActivity ("moregame"); }
	public void EmailUs () { CallActivity ("EmailUs"); }

	void CallActivity (string method) {
		try {
			jc.CallStatic (method);
		} catch {
		}
	}

	/// <summary>
	/// Asks the store for the product. Once paid, the number and kind in its id are credited, so
	/// buy3star gives 3 stars, buy9bomp 9 bombs and buy20life 20 lives.
	/// </summary>
	public void Purchase (string productId) {
		if (!Store.Buy (productId)) {
			ShowToast ("Purchase failed. Nothing was charged.");
			return;
		}
		int count = int.Parse (System.Text.RegularExpressions.Regex.Match (productId, "[0-9]+").Value);
		if (productId.EndsWith ("star")) {
			GameConstant.setStars (GameConstant.getStars () + count);
		} else if (productId.EndsWith ("bomp")) {
			GameConstant.setNuclear (GameConstant.getNuclear () + count);
		} else if (productId.EndsWith ("life")) {
			GameConstant.setLife (GameConstant.getLife () + count);
		}
	}
}
