// Stand-in for the ad network's plug-in: it prints the ads it would show; a reward ad always plays to its end.
using UnityEngine;

public static class AdMananger
{
	public static void ShowBanner ()
	{
		if (!PlayerInfo.GetPurchaseRemoveAd ()) {
			Debug.Log ("ad: banner");
		}
	}

	public static void ShowInterstitialAd ()
	{
		if (!PlayerInfo.GetPurchaseRemoveAd ()) {
			Debug.Log ("ad: interstitial");
		}
	}

	public static bool IsRewardEnable () { return true; }

	public static void ShowRewardAd ()
	{
		Debug.Log ("ad: reward video");
		Object.FindObjectOfType<UImanager> ().OnRewardFinish ();
	}
}
