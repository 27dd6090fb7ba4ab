using System;
using UnityEngine;

/// <summary>
/// The trusted time for the daily reward, asked through DailyReward.GetNetworkTime each time its
/// scene starts. noInternet is set when that fails; isReady once either is known.
/// </summary>
public class EZ_Time : MonoBehaviour {
	public static bool isReady;
	public static bool noInternet;
	public static DateTime myDateTime;

	void Start () {
		try {
			myDateTime = FindObjectOfType<DailyReward> ().GetNetworkTime ();
			noInternet = false;
		} catch {
			noInternet = true;
		}
		isReady = true;
	}
}
