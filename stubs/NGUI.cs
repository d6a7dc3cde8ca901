// Stand-in for NGUI, the UI plug-in: tweens that play a 0-to-1 factor over time, sprites and labels (nothing is drawn).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	// At the end of a play the method callWhenFinished is sent to eventReceiver.
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float factor;
	bool forward = true;

	// Plays from the start of the given direction: 0 to 1 forward, 1 to 0 back.
	public void Play (bool _forward)
	{
		forward = _forward;
		factor = forward ? 0f : 1f;
		enabled = true;
	}

	protected void Update ()
	{
		factor += (forward ? 1f : -1f) * Time.deltaTime / duration;
		bool finished = factor >= 1f || factor <= 0f;
		factor = Mathf.Clamp01 (factor);
		Sample (factor);
		if (finished) {
			enabled = false;
			if (eventReceiver != null) {
				eventReceiver.SendMessage (callWhenFinished);
			}
		}
	}

	protected abstract void Sample (float f);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.zero, to = Vector3.one;
	protected override void Sample (float f) { transform.localScale = Vector3.Lerp (from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample (float f) { transform.localPosition = Vector3.Lerp (from, to, f); }
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
}

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}
