using UnityEngine;

public class GameManager : MonoBehaviour {

	public static int GAME_SCORE = 0;
	public static bool GAME_OVER = false;

	void Awake () {
		// Statics outlive a reload, so each scene starts a fresh run.
		GAME_SCORE = 0;
		GAME_OVER = false;
	}

	public void Retry()
	{
		Application.LoadLevel (0);
	}
}
