using UnityEngine;

/// <summary>
/// Lays the path: tiles and the move pieces between them, cloned from the inactive templates.
/// </summary>
public class MapCreator : MonoBehaviour {

	public UnitMovement unit;
	public TileObject tileTemplate;
	public MoveTile moveTileTemplate;

	TileObject lastTile;

	void Start () {
		MoveTile.MOVE_TILE_CNT = 0;
		lastTile = CreateTile (1, BaseObject.Direction.up_right, Vector3.zero);
		unit.currentTile = lastTile;
		for (int i = 0; i < 5; i++) {
			Add (true);
		}
	}

	/// <summary>
	/// Lays the last tile's piece and a new tile beyond it; in play the new tile pops in.
	/// </summary>
	public void Add (bool _init)
	{
		// The piece is centred (size+1)*100 units along the last tile's heading; the next tile starts at its centre.
		Vector3 position = lastTile.transform.position + Quaternion.Euler (0, (int)lastTile.direction * 90f, 0) * Vector3.forward * ((lastTile.size_tile + 1f) * 100f);

		MoveTile moveTile = (MoveTile)Instantiate (moveTileTemplate);
		moveTile.transform.parent = moveTileTemplate.transform.parent;
		moveTile.transform.position = position;
		moveTile.soundIndex = MoveTile.MOVE_TILE_CNT++;
		moveTile.gameObject.SetActive (true);

		// A turn of -1, 0 or +1 quarter: never back the way it came.
		BaseObject.Direction direction = (BaseObject.Direction)(((int)lastTile.direction + Random.Range (3, 6)) % 4);
		TileObject tile = CreateTile (Random.Range (1, 4), direction, position);
		tile.preMoveTile = moveTile;
		moveTile.nextTile = tile;
		lastTile.nextMoveTile = moveTile;
		lastTile = tile;

		if (!_init) {
			tile.StartTween ();
		}
	}

	TileObject CreateTile (float _size, BaseObject.Direction _dir, Vector3 _position)
	{
		TileObject tile = (TileObject)Instantiate (tileTemplate);
		tile.transform.parent = tileTemplate.transform.parent;
		tile.transform.position = _position;
		tile.Init (_size, _dir);
		tile.gameObject.SetActive (true);
		return tile;
	}
}
