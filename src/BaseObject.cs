using UnityEngine;

/// <summary>
/// Base of the tiles and move pieces: the four run directions and the parts each object indexes.
/// </summary>
public class BaseObject : MonoBehaviour {

	/// <summary>
	/// Headings 0, 90, 180 and 270 degrees: +z, +x, -z, -x.
	/// </summary>
	public enum Direction {
		up_right,
		down_right,
		down_left,
		up_left
	}

	public Transform[] objects;
	public UITweener[] tweeners;
	public UISprite[] sprite;
}
