/*
 * Central screen controller. OnBtnEvent records a pressed button's name, and the next Update
 * dispatches it to game, shop, ad, share and leaderboard calls. Update also refreshes the score
 * and, after game over, zooms the camera from a tween's scale and checks the new-unit offer.
 * GameOver fills the result panel and chooses reward, interstitial or gift prompts by play count
 * and gold. touchEventLock blocks presses during reward animations, and the On...Finish callbacks
 * release it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UImanager : MonoBehaviour {

	public GameManager gameMananger;
	public ShopMananger shopManager;
	public UILabel[] labels;
	public UISprite[] sprites;
	public UnitMovement unit;
	public UITweener[] tweeners;
	public UIObject[] uiObjects;
	public Camera mainCamera;

	string btnMessage = string.Empty;
	bool isEnableShare = false;
	bool isEnableShareUnit = false;
	/// <summary>
	/// Set by GameOver and cleared by OnFinishShareTween; while it is set, every queued button is
	/// dropped.
	/// </summary>
	bool inputDisalble = false;
	bool checkGoldState = false;

	/// <summary>
	/// Static, so it outlives this instance. Start reads it to begin play directly, and Btn_Home
	/// clears it.
	/// </summary>
	static bool First_Play = false;

	/// <summary>
	/// Set during the new-unit and gift animations; OnBtnEvent ignores presses until
	/// OnNewUnitFinish or OnGiftFinish clears it.
	/// </summary>
	bool touchEventLock = false;
	bool clicked = false;
	// Use this for initialization
	void Start () {
		if (First_Play) {
			unit.GameStart ();
			uiObjects [1].StartTween ();
		} else {
			uiObjects [0].StartTween ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Holding A adds 1 gold every frame.
		if (Input.GetKey (KeyCode.A)) 
		{
			PlayerInfo.AddPlayGold (1);
		}

		labels [0].text = GameManager.GAME_SCORE.ToString ();


		if (GameManager.GAME_OVER == true) {
			// Maps the y scale of tweener 1 to camera size: a scale of 1400 gives 700 and 2000
			// gives 1000.
			mainCamera.orthographicSize = (tweeners[1].transform.localScale.y - 1400) / 600f * 300 + 700f;
			CheckGoldAagin ();
		}

		// Once play has begun, an open shop is closed and the in-game panel is shown.
		if (unit.gameStarted == true && GameManager.GAME_OVER == false && shopManager.isActive) 
		{
			shopManager.EndTween ();
			uiObjects [1].StartTween ();
		}
		
		// Only one press is handled per frame; a second press before Update runs just overwrites
		// btnMessage.
		if (clicked) 
		{
			clicked = false;

			// The press is discarded, not deferred, because clicked is already cleared.
			if (inputDisalble) {
				return;
			}

			switch (btnMessage) 
			{
			case "Btn_Play":

				// GameStart returns false when play has already begun, so a later Play press acts
				// as a spin.
				if (unit.GameStart () == false) {
					StartSpin ();
				} 
				else 
				{
					uiObjects [1].StartTween ();
					First_Play = true;

					AdMananger.ShowBanner ();
				}
				break;
			case "Btn_Screen":
				
				StartSpin ();
				
				break;
			case "Btn_Retry":
				
				gameMananger.Retry ();
				
				break;
			case "Btn_Home":
				// Clearing the flag makes the next Start show the title panel instead of starting
				// play.
				First_Play = false;
				gameMananger.Retry ();
				break;
			case "Btn_Unit":
				uiObjects [3].StartTween ();
				uiObjects [0].EndTween ();
				uiObjects [2].EndTween ();
				break;
			// Hides the offer and shows the animated unit sprite where the button was. Input stays
			// locked until OnNewUnitFinish.
			case "Btn_New_unit":
					uiObjects [1].EndTween ();
					uiObjects [2].EndTween ();
				touchEventLock = true;
				sprites [0].transform.parent.gameObject.SetActive (false);
				sprites [1].gameObject.SetActive (true);
				sprites [1].transform.position = sprites [0].transform.position;
				SoundManager.PlaySound(3, 1f);
				break;
			case "Btn_Review":
				OnClickReivew ();
				break;
			case "Btn_Share_Unit":
				if (isEnableShareUnit) {
					StartCoroutine(TakeSnapshot_Unit());

				}
				break;
			case "Btn_Share":
				if (isEnableShare) {
					StartCoroutine(TakeSnapshot());
				}
				break;
			case "Btn_Facebook":
				ShowTelbetorFacebook ();
				break;
			case "Btn_Mute":
				PlayerInfo.SetSoundOn (!PlayerInfo.GetSoundOn ());
				break;
			case "Btn_Reward":
				sprites [5].transform.parent.gameObject.SetActive (false);
				AdMananger.ShowRewardAd ();
				break;
			// Stores a gift count of 14; GameOver shows the gift button again only when
			// GetFreeGiftCnt returns 0.
			case "Btn_Free_Gift":
				sprites [2].transform.parent.gameObject.SetActive (false);
				sprites [3].transform.position = sprites [2].transform.position;
				sprites [3].gameObject.SetActive (true);
				touchEventLock = true;
				SoundManager.PlaySound(3, 1f);
				PlayerInfo.SetFreeGiftCnt (14);
				break;
			case "Btn_Leaderboard":
				testGPGMenu.OnLeaderBoard ();
				break;
			case "Btn_NoAds":
				// The purchase starts only while the remove-ads flag is unset.
				if(PlayerInfo.GetPurchaseRemoveAd() == false)
				{
					IAPManager.PurchaseRemoveAds();	
				}
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Lifts the input block set by GameOver and allows Btn_Share.
	/// </summary>
	public void OnFinishShareTween()
	{
		inputDisalble = false;
		isEnableShare = true;
	}

	public void OnFinishShareTweenUnit()		
	{
		isEnableShareUnit = true;
	}

	public void ShowTelbetorFacebook()
	{
		PluginMgr_Android.ShowTelbetorFacebook ();
	}

	/// <summary>
	/// Gold is shown out of 100, the same threshold that CheckGoldAagin and GameOver compare
	/// against.
	/// </summary>
	public void LateUpdate()
	{
		labels [2].text = PlayerInfo.GetGoldDisplay () + "/100";
	}

	/// <summary>
	/// Ends the Btn_New_unit sequence by adding the unit through the shop and releasing the touch
	/// lock.
	/// </summary>
	public void OnNewUnitFinish()
	{
		shopManager.AddUnit ();
		touchEventLock = false;
	}

	/// <summary>
	/// Random.Range(2, 7) with ints returns 2 to 6, so the gift is 10, 15, 20, 25 or 30 gold. The
	/// reward label is moved to where the gift sprite was.
	/// </summary>
	public void OnGiftFinish()
	{
		touchEventLock = false;
		sprites [4].transform.parent.parent.gameObject.SetActive (true);
		sprites [4].transform.parent.parent.transform.position = sprites [3].transform.position;
		int randValue = Random.Range (2, 7) * 5;
		SoundManager.PlaySound(4, 1f);

		labels [3].text = randValue.ToString();
		PlayerInfo.AddPlayGold (randValue);
	}

	/// <summary>
	/// A reward ad pays out exactly as a free gift does.
	/// </summary>
	public void OnRewardFinish()
	{
		OnGiftFinish ();
	}

	/// <summary>
	/// Runs every frame after game over but acts only once, through checkGoldState. It triggers
	/// when gold is above 99 and the reward button is hidden, and the new-unit button shows only if
	/// the shop allows one.
	/// </summary>
	void CheckGoldAagin()
	{
		if (checkGoldState == false && PlayerInfo.GetGold () > 99) {


			if (sprites [5].transform.parent.gameObject.activeSelf == false) 
			{
				checkGoldState = true;
				labels [2].transform.parent.gameObject.SetActive (false);
				if (shopManager.IsEnableNewUnit () == true) {
					sprites [0].transform.parent.gameObject.SetActive (true);
				}
			}
		}
	}

	/// <summary>
	/// Both badge objects show when the shop reports a mission count above zero.
	/// </summary>
	public void CheckNotification()
	{
		bool isActive = shopManager.CheckMission () > 0;
		tweeners [6].gameObject.SetActive (isActive);
		tweeners [7].gameObject.SetActive (isActive);
	}

	public void GameOver()
	{
		inputDisalble = true;

		labels [4].text = Localize.LocalizeData_static [5].GetLocalizeString () + PlayerInfo.GetLastScore ();

		// SetBestScore returns true for a new best, which gets its own label and tweener 3.
		bool isNewBest = PlayerInfo.SetBestScore (GameManager.GAME_SCORE);

		if (isNewBest) 
		{	
			labels [1].text = Localize.LocalizeData_static[3].GetLocalizeString();
			tweeners [3].enabled = true;	
		}
		else
		{
			labels [1].text = Localize.LocalizeData_static[2].GetLocalizeString() + PlayerInfo.GetBestScore ();


		}
		CheckNotification ();
		tweeners [1].enabled = true;
		tweeners [2].enabled = true;

		uiObjects [2].StartTween ();

		bool isAddAd = false;
		// After the reset to -1, the next increment gives 0. Counts 0 to 2 add nothing, 3 offers
		// the reward button if an ad is ready, and 4 shows an interstitial and resets the count.
		PlayerInfo.PLAY_CNT_CURRENT++;
		if(PlayerInfo.PLAY_CNT_CURRENT % 5 == 3)
		{
			if(AdMananger.IsRewardEnable ())
			{
				isAddAd = true;
				sprites[5].transform.parent.gameObject.SetActive (true);
			}
			
		}
		else if(PlayerInfo.PLAY_CNT_CURRENT % 5 == 4)
		{
			AdMananger.ShowInterstitialAd ();
			PlayerInfo.PLAY_CNT_CURRENT = -1;
		} 

		// With no reward offer and gold under 100, the gold counter shows, and tweener 4 runs when
		// gold is 90 to 99. The gift button appears once the count reaches 0.
		if(isAddAd == false)
		{
			if(PlayerInfo.GetGold() < 100 )
			{
				if(PlayerInfo.GetGold() > 89 )
				{
					tweeners [4].enabled = true;
				}	
				labels [2].transform.parent.gameObject.SetActive (true);
				PlayerInfo.SetFreeGiftCnt ();
				if(PlayerInfo.GetFreeGiftCnt () == 0)
				{
					sprites [2].transform.parent.gameObject.SetActive (true);
				}
			
			}
		

		}

	}

	/// <summary>
	/// Ignored after game over; UnitMovement.OnSpin also ignores spins before play starts.
	/// </summary>
	public void StartSpin()
	{                                                                                                   
		if (GameManager.GAME_OVER) {
			return;
		}

		unit.OnSpin ();
	}

	/// <summary>
	/// Only records the GameObject's name, and Update matches it against the case strings exactly.
	/// </summary>
	public void OnBtnEvent(GameObject obj)
	{
		if (touchEventLock) {
			return;
		}
		btnMessage = obj.name;
		clicked = true;
	}

	void OnClickReivew () {
		Application.OpenURL ("market://details?id=YOUR_APP_PACKAGE");
	}
		
	/// <summary>
	/// Waits for end of frame so ReadPixels captures the finished screen, then shares it with a
	/// localized message naming the last unit and destroys the texture. It does nothing when no
	/// unit name is set.
	/// </summary>
	public IEnumerator TakeSnapshot_Unit () {

		yield return new WaitForEndOfFrame ();

		if (ShopMananger.LAST_CHARACTER_NAME != null) {

			int width = Screen.width;
			int height = Screen.height;

			Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);

			screenShot.ReadPixels(new Rect(0f, 0f, width, height), 0, 0);
			string url = "https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE";
			string message = Localize.LocalizeData_static [8].GetLocalizeString () + ShopMananger.LAST_CHARACTER_NAME + Localize.LocalizeData_static [9].GetLocalizeString () + url;
			PluginMgr_Android.ShareMedia ("Bridge", message, screenShot);
			Destroy (screenShot);
		}

	}
		
	/// <summary>
	/// Same capture as TakeSnapshot_Unit, but the message carries the score and there is no name
	/// check.
	/// </summary>
	public IEnumerator TakeSnapshot () {

		yield return new WaitForEndOfFrame ();

		int width = Screen.width;
		int height = Screen.height;
		Texture2D screenShot = new Texture2D (width, height, TextureFormat.RGB24, false);
		screenShot.ReadPixels (new Rect (0f, 0f, width, height), 0, 0);

		string url = "https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE";
		string message = Localize.LocalizeData_static[0].GetLocalizeString() + GameManager.GAME_SCORE + Localize.LocalizeData_static[1].GetLocalizeString() + url;
		PluginMgr_Android.ShareMedia ("Bridge", message, screenShot);
		Destroy (screenShot);

		
	}


}
