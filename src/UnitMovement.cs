/*
 * Moves the player unit along a chain of tiles. Each LateUpdate advances it at a speed that eases
 * toward 350, first along the current tile and then across that tile's connecting move tile. The
 * unit is reparented to each piece so it moves on local axes. At each hand-off the rotation before
 * and after is compared, and a turn over 30 degrees ends the game. Tile changes add score, extend
 * the map and start removal animations. OnSpin and Update drive the shared INPUT_ROTATION, which
 * Awake resets along with UNIT_POSITION.
 */
using UnityEngine;

public class UnitMovement : MonoBehaviour {

	[HideInInspector] public TileObject currentTile;
	public MapCreator mapCreator;
	public Transform cameraTransform;
	public Transform caemraTracker;
	public TweenPosition[] tweenPos;
	public UISprite[] sprites;
	public static Vector3 UNIT_POSITION = Vector3.zero;
	public UITweener[] tweeners;
	public UImanager uimanager;
	public ShopItem shopItem;
	public ColorManager colorManager;
	public bool gameStarted = false;
	/// <summary>
	/// False while the unit is on a tile, true while it crosses that tile's next move tile.
	/// </summary>
	bool state = false;
	/// <summary>
	/// True when the unit entered the move tile on its negative-z side, which sets both its facing
	/// and the exit test.
	/// </summary>
	bool isMinus = false;
	public static Quaternion INPUT_ROTATION = Quaternion.Euler (0, 0, 0);

	/// <summary>
	/// Target yaw, stepping through 0, 90, 180 and 270.
	/// </summary>
	float input_angle = 0;

	public ParticleObject[] effectDeck;

	int effect_cnt = 0;

	bool isNeedEffect = false;

	bool isPressedKey = false;
	/// <summary>
	/// The statics outlive the instance, so they are reset for each new unit.
	/// </summary>
	void Awake () {
		UNIT_POSITION = new Vector3 (0f, 0f, 0f);
		INPUT_ROTATION = Quaternion.Euler (0, 0, 0);
	}

	/// <summary>
	/// Returns false if play has already started; otherwise it enables this component, which starts
	/// LateUpdate movement, along with tweener 0.
	/// </summary>
	public bool GameStart()
	{
		if (gameStarted) {
			return false;
		}
		gameStarted = true;
		enabled= true;
		tweeners [0].enabled = true;
		return true;
	}


	public void OnSpin()
	{
		if(!gameStarted)
		{
			return;
		}
		// Each spin adds 90 degrees and wraps, so 270 + 90 gives 0.
		input_angle += 90f;
		input_angle %= 360f;
		SoundManager.PlaySound (0, 1f);

	}

	/// <summary>
	/// Spawns a copy of effectDeck[0] at each tip of a Missile-type item, facing the unit's
	/// forward, under the template's parent.
	/// </summary>
	void UnitEffect()
	{
		isNeedEffect = false;
		if (shopItem != null) 
		{
			if (shopItem.effectType == ShopItem.EffectType.Missile) 
			{
				foreach (var tmpSoket in shopItem.tips) 
				{
					var effect = (ParticleObject)Instantiate (effectDeck [0]);
					effect.transform.parent = effectDeck [0].transform.parent;
					effect.transform.position = tmpSoket.transform.position;
					effect.gameObject.SetActive (true);
					effect.transform.forward = transform.forward;
				}
			}	
		}
	}

	// Update is called once per frame
	public void Update () {
		// Slerp uses speed times deltaTime as its factor. At 60 fps that is about 0.21, or about
		// 0.07 after game over.
		float spinSpeed = 12.5f;
		if (GameManager.GAME_OVER == true)
		{
			spinSpeed= 4f;

		}
		INPUT_ROTATION = Quaternion.Slerp (INPUT_ROTATION, Quaternion.Euler (0, input_angle, 0), spinSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Starts at 0 and keeps its value across frames.
	/// </summary>
	float speed = 0;
	void Move()
	{
		bool isCheckRotation = false;

		Vector3 checkPosition = transform.position;
		Quaternion checkRotation =transform.rotation;

		TileObject removeTile = null;
		TileObject createTile = null;

		// Eases exponentially toward 350. With deltaTime 0.02 each frame closes 6% of the gap, so
		// the first frame from 0 gives 21.
		speed += Time.deltaTime * 3f * (350f - speed);

		bool isPlaySound = false;
		float soundPath = 0;


		if(state == false)
		{
			transform.parent = currentTile.transform;
			Vector3 moveSpeed = new Vector3 (0, 0, speed) ;
			transform.Translate (moveSpeed * Time.deltaTime , Space.Self	);

			switch(currentTile.direction)
			{
			case BaseObject.Direction.up_right:
				// The unit leaves a tile once it is 45 units past the tile's end; for size 2 that
				// is beyond 245 along the tile's signed axis.
				if(currentTile.size_tile * 100f + 45f < transform.localPosition.z )
				{
					state = true;		
				}

				break;
			case BaseObject.Direction.down_right:
				if(currentTile.size_tile * 100f + 45f < transform.localPosition.x )
				{
					state = true;		
				}
				break;
			case BaseObject.Direction.down_left:
				if(currentTile.size_tile * 100f + 45f < -transform.localPosition.z )
				{
					state = true;		
				}
				break;
			case BaseObject.Direction.up_left:
				if(currentTile.size_tile * 100f + 45f < -transform.localPosition.x )
				{
					state = true;		
				}
				break;
			}

			// The world pose is saved before reparenting so the rotation check below compares the
			// old and new headings.
			if(state)
			{
				isPlaySound = true;
				soundPath = currentTile.nextMoveTile.soundIndex;
				isCheckRotation = true;
				checkPosition = transform.position;
				checkRotation = transform.rotation;
				transform.parent = currentTile.nextMoveTile.transform;
				// Only local z is kept, and its sign sets the facing: negative z faces 0 and
				// otherwise 180, so the unit heads across toward the other side.
				transform.localPosition = new Vector3(0f,0f , transform.localPosition.z);
				isMinus = (transform.localPosition.z < 0);
				currentTile.nextMoveTile.SetType (1);
		

				createTile = currentTile;

				if (isMinus) {
					transform.localEulerAngles = new Vector3 (0, 0, 0);
				} else {
					transform.localEulerAngles = new Vector3 (0, 180, 0);
				}
			}
		}
		else
		{
			transform.Translate (new Vector3 (0, 0, speed) * Time.deltaTime, Space.Self);
			bool isChange = false;
			// The unit leaves the move tile past half its size on the far side; for size 2 entered
			// from negative z, that is beyond z = 100.
			if(isMinus)
			{
				isChange = transform.localPosition.z > currentTile.nextMoveTile.size * 50;
			}
			else
			{
				isChange = transform.localPosition.z < currentTile.nextMoveTile.size * -50;
			}
			if(isChange)
			{
				isCheckRotation = true;
				checkPosition = transform.position;
				checkRotation = transform.rotation;
				currentTile.nextMoveTile.SetType (0);
				state = false;
				removeTile = currentTile;
				// Continues onto the tile the move tile leads to, snapping rotation to that tile's
				// direction and zeroing the cross-axis offset.
				currentTile = currentTile.nextMoveTile.nextTile;
				transform.parent = currentTile.transform;
				switch(currentTile.direction)
				{
				case BaseObject.Direction.up_right:

					transform.localEulerAngles = new Vector3 (0, 0, 0);
					transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);
					break;
				case BaseObject.Direction.down_right:
					transform.localEulerAngles = new Vector3 (0, 90, 0);
					transform.localPosition = new Vector3 (transform.localPosition.x,0, 0);
					break;
				case BaseObject.Direction.down_left:
					transform.localEulerAngles = new Vector3 (0, 180, 0);

					transform.localPosition = new Vector3 (0, 0, transform.localPosition.z);
					break;
				case BaseObject.Direction.up_left:
					transform.localEulerAngles = new Vector3 (0, 270, 0);

					transform.localPosition = new Vector3 (transform.localPosition.x, 0 ,0);
					break;

				}
			}
		}
		// A turn over 30 degrees restores the saved pose, hides sprite 0, starts tweenPos 0 and
		// ends the game before any score is added.
		if (isCheckRotation) {
			float rotationCheck = Quaternion.Angle (transform.rotation, checkRotation);

			if (rotationCheck > 30f) {
				transform.position = checkPosition;
				transform.rotation = checkRotation;
				
				sprites [0].enabled = false;
				tweenPos [0].enabled = true;
				GameOver ();
				return;
			}
		}
		if (isPlaySound) 
		{
			SoundManager.BGMPlay (soundPath);
			if (shopItem.effectType == ShopItem.EffectType.AnimationType) {
				shopItem.animationItem.PlayAnimation (0);
			}
		}

		// Entering a move tile scores only when the old tile's size is above -1, adds one map
		// piece and starts the old tile's removal. Leaving a move tile always scores and schedules
		// both pieces for destruction.
		if (createTile != null) {

			if (createTile.size_tile > -1) {
				AddScore ();
			}

			mapCreator.Add (false);

			createTile.StartEndTween ();
		}

		if (removeTile != null) {

			removeTile.nextMoveTile.DeleteObject ();
			removeTile.DeleteObject ();
			AddScore ();
			if (currentTile.size_tile > 0) {
				if (shopItem.effectType == ShopItem.EffectType.AnimationType) {
					shopItem.animationItem.PlayAnimation (1);
				}
			}
		}

	}

	/// <summary>
	/// Plays tweener 1 forward or in reverse by score parity, and changes the map colour at every
	/// multiple of 20.
	/// </summary>
	void AddScore()
	{
		GameManager.GAME_SCORE++;
		tweeners [1].enabled = true;
		tweeners [1].Play (GameManager.GAME_SCORE %2 == 1);

		if (GameManager.GAME_SCORE % 20 == 0) {
			colorManager.MapColorChange ();
		}

	}
	/// <summary>
	/// Sets the shared GAME_OVER flag, which stops LateUpdate movement and slows the spin in
	/// Update, then passes control to the UI.
	/// </summary>
	void GameOver()
	{
		currentTile.nextMoveTile.SetType (0);
		GameManager.GAME_OVER = true;
		SoundManager.PlaySound (2, 1f);
		uimanager.GameOver ();
	}

	/// <summary>
	/// Movement runs here until game over. The camera closes 1.75 times deltaTime of its gap to the
	/// tracker each frame, about 3% at 60 fps.
	/// </summary>
	void LateUpdate()
	{
		if (GameManager.GAME_OVER) {
			return;
		}

		Move ();

		UNIT_POSITION = transform.position;


		cameraTransform.transform.position += Time.deltaTime * 1.75f * (caemraTracker.position - cameraTransform.transform.position);

	}
}
