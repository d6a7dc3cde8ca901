using UnityEngine;

/// <summary>
/// The player's saved state, kept in PlayerPrefs.
/// </summary>
public static class PlayerInfo {

	/// <summary>
	/// Rounds in the five-round ad cycle; UImanager counts and resets it.
	/// </summary>
	public static int PLAY_CNT_CURRENT = 0;

	public static int GetGold ()
	{
		return PlayerPrefs.GetInt ("Gold");
	}

	public static void AddPlayGold (int _gold)
	{
		PlayerPrefs.SetInt ("Gold", GetGold () + _gold);
	}

	/// <summary>
	/// The gold toward the next unit, shown as "n/100".
	/// </summary>
	public static string GetGoldDisplay ()
	{
		return Mathf.Min (GetGold (), 100).ToString ();
	}

	public static bool GetSoundOn ()
	{
		return PlayerPrefs.GetInt ("SoundOn", 1) == 1;
	}

	public static void SetSoundOn (bool _on)
	{
		PlayerPrefs.SetInt ("SoundOn", _on ? 1 : 0);
	}

	public static void SetFreeGiftCnt (int _cnt)
	{
		PlayerPrefs.SetInt ("FreeGiftCnt", _cnt);
	}

	/// <summary>
	/// Counts one round down, stopping at 0, where the gift shows.
	/// </summary>
	public static void SetFreeGiftCnt ()
	{
		SetFreeGiftCnt (Mathf.Max (GetFreeGiftCnt () - 1, 0));
	}

	public static int GetFreeGiftCnt ()
	{
		return PlayerPrefs.GetInt ("FreeGiftCnt");
	}

	/// <summary>
	/// Keeps the round as the next "last" score; a new best is kept and reported to the leaderboard.
	/// </summary>
	public static bool SetBestScore (int _score)
	{
		PlayerPrefs.SetInt ("LastScore", _score);
		if (_score <= GetBestScore ()) {
			return false;
		}
		PlayerPrefs.SetInt ("BestScore", _score);
		testGPGMenu.SummitScore (_score);
		return true;
	}

	public static int GetBestScore ()
	{
		return PlayerPrefs.GetInt ("BestScore");
	}

	public static int GetLastScore ()
	{
		return PlayerPrefs.GetInt ("LastScore");
	}

	public static bool GetPurchaseRemoveAd ()
	{
		return PlayerPrefs.GetInt ("RemoveAd") == 1;
	}

	public static void SetPurchaseRemoveAd ()
	{
		PlayerPrefs.SetInt ("RemoveAd", 1);
	}
}
