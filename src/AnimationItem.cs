using UnityEngine;

public class AnimationItem : MonoBehaviour {

	/// <summary>
	/// 0 plays as the unit steps onto a piece, 1 as it lands on a tile.
	/// </summary>
	public UITweener[] tweeners;

	public void PlayAnimation (int _index)
	{
		tweeners [_index].Play (true);
	}
}
