using UnityEngine;

/// <summary>
/// The unit panel. Units are unlocked for 100 gold each and kept in PlayerPrefs; the first is free.
/// </summary>
public class ShopMananger : UIObject {

	/// <summary>
	/// The unit unlocked last; null until one is, and nothing is shared before.
	/// </summary>
	public static string LAST_CHARACTER_NAME = null;

	public string[] unitNames = { "Runner", "Knight", "Ninja", "Robot", "Ghost" };

	bool IsLocked (int _index)
	{
		return _index > 0 && PlayerPrefs.GetInt ("Unit_" + unitNames [_index]) == 0;
	}

	int LockedCount ()
	{
		int count = 0;
		for (int i = 0; i < unitNames.Length; i++) {
			if (IsLocked (i)) {
				count++;
			}
		}
		return count;
	}

	public bool IsEnableNewUnit ()
	{
		return LockedCount () > 0;
	}

	/// <summary>
	/// How many units the gold can unlock now.
	/// </summary>
	public int CheckMission ()
	{
		return Mathf.Min (PlayerInfo.GetGold () / 100, LockedCount ());
	}

	/// <summary>
	/// Unlocks a random locked unit for 100 gold and shows it on this panel.
	/// </summary>
	public void AddUnit ()
	{
		int pick = Random.Range (0, LockedCount ());
		for (int i = 0; i < unitNames.Length; i++) {
			if (IsLocked (i) && pick-- == 0) {
				PlayerPrefs.SetInt ("Unit_" + unitNames [i], 1);
				PlayerInfo.AddPlayGold (-100);
				LAST_CHARACTER_NAME = unitNames [i];
				StartTween ();
				return;
			}
		}
	}
}
