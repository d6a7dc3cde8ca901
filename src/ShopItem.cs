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
