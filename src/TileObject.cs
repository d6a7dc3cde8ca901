/*
 * A path tile that Init sets up with a direction and a length. Init stretches a segment child
 * along one of four axes and places an end piece. Start then uses those stored values to show or
 * place a decorative tower group. StartTween plays the grow-in animation and StartEndTween plays
 * the removal animation, both driven through the inherited objects, tweeners and sprite arrays,
 * whose index layout every method here relies on.
 */
using UnityEngine;

public class TileObject : BaseObject {

	public BaseObject.Direction direction = Direction.up_right;

	public MoveTile nextMoveTile;
	public MoveTile preMoveTile;

	public float size_tile = 1f;
	public TweenScale[] randomTower;

	/// <summary>
	/// One unit of length is 100 local units. For size 3 facing up_right, objects[1] goes to z =
	/// 100 + 2*100 = 300 and objects[2] scales to 2.1 on z, which adds 0.1 of overlap.
	/// </summary>
	public void Init(float _size, BaseObject.Direction _dir)
	{
		size_tile = _size;
		direction = _dir;
		if(direction == Direction.up_right)
		{
			objects [2].gameObject.SetActive (true);
			objects [1].transform.localPosition = new Vector3 (0, 0, 100f + (size_tile - 1f) * 100f);
			objects [2].transform.localScale = new Vector3 (1f, 1f, size_tile - 1 + 0.1f);
		}
		else if(direction == Direction.down_right)
		{
			objects [3].gameObject.SetActive (true);
			objects [1].transform.localPosition = new Vector3 (100f + (size_tile - 1f) * 100f, 0 , 0);
			objects [3].transform.localScale = new Vector3 (size_tile - 1 + 0.1f, 1f , 1f );

		}
		else if(direction == Direction.down_left)
		{
			objects [4].gameObject.SetActive (true);
			objects [1].transform.localPosition = new Vector3 (0, 0,-100f + (size_tile - 1f) * -100f);
			objects [4].transform.localScale = new Vector3 (1f, 1f, size_tile - 1 + 0.1f);
		}
		else 
		{
			// Every other direction, which Start handles as up_left, extends along -x.
			objects [5].gameObject.SetActive (true);
			objects [1].transform.localPosition = new Vector3 (-100f + (size_tile - 1f) * -100f, 0 , 0);
			objects [5].transform.localScale = new Vector3 (size_tile - 1 + 0.1f, 1f , 1f );

		}

		// The int cast truncates toward zero, so any size above -2 and up to -1 hides objects[6]
		// and lowers the shared count.
		if ((int)size_tile == -1) 
		{
			objects [6].gameObject.SetActive (false);
			MoveTile.MOVE_TILE_CNT--;

		}
	}
	/// <summary>
	/// Towers show only when the size is at least 1.5. Random.Range(0, 2) with ints returns 0 or 1,
	/// so each offset is 0 or 100 units.
	/// </summary>
	void Start () {

		if(size_tile < 1.5f)
		{
			randomTower [0].transform.parent.gameObject.SetActive (false);
		}
		else
		{
			randomTower [0].transform.parent.gameObject.SetActive (true);
		}

		switch (direction) {
		case Direction.up_right:
			randomTower [0].transform.parent.localPosition = new Vector3 (-300f - Random.Range(0, 2) * 100f, 0, 200f + Random.Range(0, 2) * 100f);
			break;
		case Direction.down_right:
			randomTower [0].transform.parent.localPosition = new Vector3 (0, 0, 200f+ Random.Range(0, 2) * 100f);
			break;
		case Direction.down_left:
			randomTower [0].transform.parent.localPosition = new Vector3 (300f + Random.Range(0, 2) * 100f, 0, 200f);
			break;
		case Direction.up_left:
			randomTower [0].transform.parent.localPosition = new Vector3 (0, 0, -200f -Random.Range(0, 2) * 100f);
			break;
		}		

	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Tweeners 3 to 7 restart from zero scale. A tile longer than 1 also grows tweener 8 and hides
	/// sprite[1] until OnFinish turns it back on, while a unit-length tile shows it at once.
	/// </summary>
	public void StartTween()
	{
		for (int i = 3; i < 8; i++) {
			tweeners [i].transform.localScale = new Vector3 (0, 0, 0);
			tweeners [i].enabled = true;
		}

		if (size_tile > 1f) {
			tweeners [8].transform.localScale = new Vector3 (0f, 0, 0);
			tweeners [8].enabled = true;
			sprite [1].enabled = false;		
		} else {
			tweeners [14].enabled = true;
			sprite [1].enabled = true;
		}
	}

	public void SetScale()
	{
	}

	public void OnFinish()
	{
		sprite [1].enabled = true;
	}

	/// <summary>
	/// Tiles of exactly -1 skip removal. The sprites are reparented under this tile first so they
	/// follow its tweens; sprite[2] moves only while the tower group is active.
	/// </summary>
	public void StartEndTween()
	{
		if (size_tile == -1f) {
			return;
		}
		sprite [0].transform.parent = transform;
		sprite [1].transform.parent = transform;
		if (randomTower [0].transform.parent.gameObject.activeSelf == true) {
			sprite [2].transform.parent = transform;
		}
		tweeners [1].enabled = true;
		tweeners [2].enabled = true;
		tweeners [0].enabled = true;
		tweeners [12].enabled = true;
		tweeners [13].enabled = true;
		tweeners [11].enabled = true;
		tweeners [10].Play (false);
		tweeners [9].enabled = true;
	}

	public void OnFinishRandomTower()
	{
		randomTower [0].gameObject.SetActive (false);
	}

	public void OnFinishTweenScale()
	{
		tweeners [11].transform.parent.gameObject.SetActive (false);	
	}

	/// <summary>
	/// Destroys the GameObject after a 4 second delay, not immediately.
	/// </summary>
	public void DeleteObject()
	{
		DestroyObject (gameObject, 4f);
	}

}
