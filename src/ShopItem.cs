using UnityEngine;

/// <summary>
/// What the chosen unit carries: missile tips or an animation that plays as it steps on and off pieces.
/// </summary>
public class ShopItem : MonoBehaviour {

	public enum EffectType {
		Missile,
		AnimationType
	}

	public EffectType effectType = EffectType.Missile;
	public Transform[] tips;
	public AnimationItem animationItem;
}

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
