using UnityEngine;

/// <summary>
/// The bridge piece between two tiles; every piece takes the spin input, so a tap turns them all.
/// </summary>
public class MoveTile : BaseObject {

	/// <summary>
	/// Pieces laid in this run; MapCreator resets it when the map starts.
	/// </summary>
	public static int MOVE_TILE_CNT = 0;

	public int size = 1;
	public int soundIndex = 0;
	public TileObject nextTile;

	void Update () {
		transform.rotation = UnitMovement.INPUT_ROTATION;
	}

	/// <summary>
	/// 1 while the unit is on the piece and 0 after: objects[_type] is the look that shows.
	/// </summary>
	public void SetType (int _type)
	{
		for (int i = 0; i < objects.Length; i++) {
			objects [i].gameObject.SetActive (i == _type);
		}
	}

	public void DeleteObject()
	{
		DestroyObject (gameObject, 4f);
	}
}
