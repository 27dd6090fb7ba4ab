using System;
using UnityEngine;

/// <summary>
/// The trusted time for the daily reward, asked once through DailyReward.GetNetworkTime.
/// noInternet is set when that fails; isReady once either is known.
/// </summary>
public class EZ_Time : MonoBehaviour {
	public static bool isReady;
	public static bool noInternet;
	public static DateTime myDateTime;

	void Start () {
		if (isReady) return;
		try {
			myDateTime = FindObjectOfType<DailyReward> ().GetNetworkTime ();
		} catch {
			noInternet = true;
		}
		isReady = true;
	}
}
