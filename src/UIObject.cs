/*
 * A panel that shows and hides itself by playing its two tween lists in opposite directions, and
 * it cascades the call to its linked panels. isActive makes a repeated StartTween or EndTween
 * return without replaying anything.
 */
using UnityEngine;

public class UIObject : MonoBehaviour {
	

	public UITweener[] tweener_active;
	public UITweener[] tweener_deactive;

	public UIObject[] uiobject_active;
	public UIObject[] uiobject_dective;


	[HideInInspector] public bool isActive = false;
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The object is activated before its tweens play. Tweens in tweener_deactive run in reverse
	/// here and run forward in EndTween.
	/// </summary>
	public virtual void StartTween()
	{
		if (isActive) {
			return;
		}
		isActive = true;
		gameObject.SetActive (true);

		foreach (UITweener _tween in tweener_active) 
		{
			_tween.Play (true);
		}
		foreach (UITweener _tween in tweener_deactive) 
		{
			_tween.Play (false);
		}
		foreach (UIObject _object in uiobject_active) 
		{
			_object.StartTween ();
		}
		foreach (UIObject _object in uiobject_dective) 
		{
			_object.EndTween ();
		}
	}

	public virtual void EndTween()
	{
		if (!isActive) {
			return;
		}
		isActive = false;
		foreach (UITweener _tween in tweener_active) 
		{
			_tween.Play (false);
		}
		foreach (UITweener _tween in tweener_deactive) 
		{
			_tween.Play (true);
		}

		foreach (UIObject _object in uiobject_active) 
		{
			_object.StartTween ();
		}
		foreach (UIObject _object in uiobject_dective) 
		{
			_object.EndTween ();
		}

	}
	/// <summary>
	/// Matches the active state to isActive, so the panel hides after EndTween and stays shown
	/// after StartTween.
	/// </summary>
	public void OnFinish()
	{
		gameObject.SetActive (isActive);
	}
}
