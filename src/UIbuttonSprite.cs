/*
 * Swaps a sprite between two names: spriteName[0] when idle and spriteName[1] while pressed. The
 * sprite resets to [0] on enable and on disable. A click plays sound 5 unless isMute is set, and
 * mStarted makes the first setup run only once, even when a press arrives before Start.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Scale")]
public class UIbuttonSprite : MonoBehaviour {

	public UISprite tweenTarget ;

	bool mStarted = false;

	bool mHighlighted = false;

	public bool onState = true;

	public string[] spriteName ;

	public bool isMute;
	void Start () {
		if (!mStarted) 
		{
			mStarted = true;
			tweenTarget.spriteName= spriteName [0];
		}
	}

	void OnEnable () {
		tweenTarget.spriteName = spriteName [0];

	}

	void OnDisable () {
		if (mStarted && tweenTarget != null) tweenTarget.spriteName = spriteName[0];
	}

	void OnPress (bool isPressed)
	{
		if (enabled) 
		{
			if (!mStarted) Start();

			if (isPressed) 
			{
				tweenTarget.spriteName = spriteName[1] ;
			}
			else 
			{
				tweenTarget.spriteName = spriteName[0] ;
			}
		}
	}
	void OnClick () {
		if (!isMute) SoundManager.PlaySound (5 , 1f);
	}
}
