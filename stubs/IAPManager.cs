// Stand-in for the store's in-app purchase plug-in: it answers unpaid. Only a test's own call to OnPurchaseSucceeded pays.
using UnityEngine;

public static class IAPManager
{
	public static void PurchaseRemoveAds ()
	{
		Debug.Log ("store: remove ads not paid");
	}

	public static void OnPurchaseSucceeded ()
	{
		PlayerInfo.SetPurchaseRemoveAd ();
	}
}
