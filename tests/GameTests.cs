/*
 * Drives the game's scene through a scripted host and checks what it prints to the console, the
 * player data and the static game flags. The constructor sends console output into a buffer, wipes
 * stored prefs, resets static counters, loads the scene and runs two frames. Tests then issue host
 * commands such as clicks, holds and frame counts. Said drains the captured text, so each
 * assertion sees only what was printed since the last drain. Until, LoseRun and Steer advance
 * frames until a condition holds, so tests reach game over or a score without fixed waits.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the example's scene on fresh storage, as a first launch of the game.
public class GameTests
{
	/// <summary>
	/// Collects everything written to Console once the constructor redirects it; assertions look
	/// for markers such as "sound spin" or "ad: banner" in this text.
	/// </summary>
	readonly StringWriter output = new StringWriter ();

	public GameTests ()
	{
		Console.SetOut (output);
		// Cleared before the scene loads so gold, best score and gift countdown start from nothing
		// in every test.
		PlayerPrefs.DeleteAll ();
		// Static fields outlive a test instance, so the round counter is reset by hand.
		PlayerInfo.PLAY_CNT_CURRENT = 0;
		// Reflection sets the non-public static First_Play to false; being static, it would
		// otherwise carry over from the previous test.
		typeof(UImanager).GetField ("First_Play", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		PlayerLoop.Load (Host.Build);
		// Two frames let the scene's startup code run before any test asserts.
		Host.Run ("frames 2");
	}

	/// <summary>
	/// Found anew on every access instead of cached, so it returns whatever instance the scene
	/// holds at that moment.
	/// </summary>
	static UImanager UI => Object.FindObjectOfType<UImanager> ();
	static UnitMovement Unit => UI.unit;
	/// <summary>
	/// GameObject.Find returns only active objects, so a hidden button counts as not shown.
	/// </summary>
	static bool Shown (string name) => GameObject.Find (name) != null;

	string Said ()
	{
		var text = output.ToString ();
		// Clearing the builder means the next call returns only text printed after this one.
		output.GetStringBuilder ().Clear ();
		return text;
	}

	static void Until (Func<bool> done, int max = 3000)
	{
		// done is checked before each frame, so no frame runs if it already holds; after max
		// frames the loop gives up even if done never turns true.
		for (int i = 0; i < max && !done (); i++) {
			PlayerLoop.Frame ();
		}
	}

	// Plays with no taps until the first turning piece ends the run, then lets the game-over panel settle.
	static void LoseRun ()
	{
		Host.Run ("click Btn_Play");
		Until (() => GameManager.GAME_OVER);
		Host.Run ("frames 40");
	}

	/// <summary>
	/// Remembers whether the previous frame already saw the unit on a piece, so the taps are sent
	/// once per piece and not on every frame.
	/// </summary>
	bool tapped;

	// Taps as a player would while the unit is on a piece: as many quarter turns as the next tile needs.
	void Steer (int score)
	{
		Until (() => {
			// The unit counts as on a piece while its transform is parented to the next move tile.
			bool onPiece = Unit.transform.parent == Unit.currentTile.nextMoveTile.transform;
			if (onPiece && !tapped) {
				var f = Unit.transform.forward;
				// Atan2(x, z) is the angle from +z in radians; times 2/π and rounded it becomes
				// quarter turns from -2 to 2. For example, forward (1,0,0) gives π/2, so heading
				// 1.
				int heading = (int)MathF.Round (MathF.Atan2 (f.x, f.z) * 2f / MathF.PI);
				// Taps = (target - heading + 8) % 4, where the +8 keeps the left side
				// non-negative. For example, direction 0 with heading -1 gives 9 % 4 = 1 tap, and
				// direction 1 with heading 2 gives 7 % 4 = 3 taps.
				for (int i = 0; i < ((int)Unit.currentTile.nextMoveTile.nextTile.direction - heading + 8) % 4; i++) {
					Host.Run ("click Btn_Screen");
				}
			}
			// Set after tapping and reset once the unit leaves the piece, which arms the taps for
			// the next piece.
			tapped = onPiece;
			return GameManager.GAME_SCORE >= score || GameManager.GAME_OVER;
		});
	}

	[Fact]
	public void TitleThenPlayStartsTheRunAndPlayAgainSpins ()
	{
		Assert.True (UI.uiObjects [0].isActive);
		Host.Run ("click Btn_Play");
		Assert.True (Unit.gameStarted && UI.uiObjects [1].isActive);
		Assert.Contains ("ad: banner", Said ());
		// A second Btn_Play click during the run is expected to spin rather than restart.
		Host.Run ("click Btn_Play");
		Assert.Contains ("sound spin", Said ());
	}

	[Fact]
	public void SteeredRunScoresLaysAndRemovesTilesAndChangesColourAt20 ()
	{
		var colour = Object.FindObjectOfType<Camera> ().backgroundColor;
		var first = Unit.currentTile;
		Host.Run ("click Btn_Play");
		// 19 stays below the threshold, so the background colour must not have changed yet; 21
		// then crosses 20.
		Steer (19);
		Assert.Equal (colour, Object.FindObjectOfType<Camera> ().backgroundColor);
		Steer (21);
		Assert.False (GameManager.GAME_OVER);
		Assert.NotEqual (colour, Object.FindObjectOfType<Camera> ().backgroundColor);
		Assert.False (first.gameObject.activeInHierarchy);
		int ahead = 0;
		var last = Unit.currentTile;
		// Each tile reaches the following one through nextMoveTile.nextTile; the walk counts tiles
		// ahead of the unit until one has no move tile.
		for (; last.nextMoveTile != null; last = last.nextMoveTile.nextTile) {
			ahead++;
		}
		Assert.InRange (ahead, 5, 6);
		// The newest tile is still scaling in, so its scale is below 1.
		Assert.True (last.tweeners [3].transform.localScale.x < 1f);
		Assert.Contains ("sound note", Said ());
		var camera = Object.FindObjectOfType<Camera> ().transform;
		var start = camera.position;
		Host.Run ("frames 1");
		// Only x and z are compared: the camera's horizontal squared distance to caemraTracker
		// must shrink over one frame.
		var before = start - Unit.caemraTracker.position;
		var after = camera.position - Unit.caemraTracker.position;
		Assert.True (after.x * after.x + after.z * after.z < before.x * before.x + before.z * before.z);
	}

	[Fact]
	public void UnturnedPieceEndsTheRunAndGameOverShowsLastAndBest ()
	{
		var tile = Unit.currentTile;
		LoseRun ();
		int straight = 0;
		// With no taps the run ends at the first piece that turns, so this counts the straight
		// tiles before it.
		for (; tile.nextMoveTile.nextTile.direction == tile.direction; tile = tile.nextMoveTile.nextTile) {
			straight++;
		}
		int first = GameManager.GAME_SCORE;
		// For example, 3 straight tiles must give a score of 7.
		Assert.Equal (2 * straight + 1, first);
		// On the first run there is no earlier score, so the best label reads NEW BEST! and the
		// last label reads LAST 0.
		Assert.Equal (new [] { "NEW BEST!", "LAST 0" }, new [] { UI.labels [1].text, UI.labels [4].text });
		Host.Run ("click Btn_Retry");
		Host.Run ("frames 1");
		Assert.True (Unit.gameStarted);
		Until (() => GameManager.GAME_OVER);
		Host.Run ("frames 40");
		Assert.Equal ("LAST " + first, UI.labels [4].text);
		// The second run's best label depends on whether it beat the first score.
		Assert.Equal (GameManager.GAME_SCORE > first ? "NEW BEST!" : "BEST " + first, UI.labels [1].text);
	}

	[Fact]
	public void HomeReloadsToTheTitle ()
	{
		LoseRun ();
		Host.Run ("click Btn_Home");
		Host.Run ("frames 1");
		Assert.True (UI.uiObjects [0].isActive && !Unit.gameStarted && !GameManager.GAME_OVER);
	}

	[Fact]
	public void HundredGoldUnlocksANewUnitAfterAGameOver ()
	{
		Host.Run ("hold A 120");
		Assert.Equal (120, PlayerInfo.GetGold ());
		LoseRun ();
		Assert.True (UI.tweeners [6].gameObject.activeSelf);
		Assert.False (Shown ("Btn_Free_Gift"));
		Host.Run ("click Btn_New_unit");
		Host.Run ("frames 60");
		// 120 gold minus the 100 spent on the unit leaves 20.
		Assert.Equal (20, PlayerInfo.GetGold ());
		Assert.NotNull (ShopMananger.LAST_CHARACTER_NAME);
		Assert.True (UI.shopManager.isActive);
		Host.Run ("click Btn_Share_Unit");
		Assert.Contains ("I unlocked " + ShopMananger.LAST_CHARACTER_NAME, Said ());
		// Sharing must leave no Texture2D in Texture2D.live.
		Assert.Empty (Texture2D.live);
	}

	[Fact]
	public void UnitPanelClosesWhenARunStarts ()
	{
		Host.Run ("click Btn_Unit");
		Host.Run ("frames 40");
		Assert.True (UI.shopManager.isActive && !UI.uiObjects [0].isActive);
		Host.Run ("click Btn_Play");
		Host.Run ("frames 40");
		Assert.False (Shown ("Units"));
		Assert.True (UI.uiObjects [1].isActive);
	}

	[Fact]
	public void FreeGiftGivesTenToThirtyGoldAndRestartsItsCountdown ()
	{
		LoseRun ();
		Host.Run ("click Btn_Free_Gift");
		// Retry clicked before the panel settles has no effect, so GAME_OVER is still true.
		Host.Run ("click Btn_Retry");
		Assert.True (GameManager.GAME_OVER);
		Host.Run ("frames 40");
		// Gift gold comes in steps of five from 10 to 30.
		Assert.Contains (PlayerInfo.GetGold (), new [] { 10, 15, 20, 25, 30 });
		Assert.Equal (PlayerInfo.GetGold ().ToString (), UI.labels [3].text);
		Assert.Equal (14, PlayerInfo.GetFreeGiftCnt ());
	}

	[Fact]
	public void RewardAdInRoundThreeGivesGold ()
	{
		// Starting the counter at 2 makes this run the third round.
		PlayerInfo.PLAY_CNT_CURRENT = 2;
		LoseRun ();
		Assert.False (Shown ("Btn_Free_Gift"));
		Host.Run ("click Btn_Reward");
		Host.Run ("frames 40");
		Assert.Contains ("ad: reward video", Said ());
		Assert.InRange (PlayerInfo.GetGold (), 10, 30);
	}

	[Fact]
	public void ShareSendsTheScoreOnlyOnceTheGameOverPanelIsIn ()
	{
		Host.Run ("click Btn_Play");
		Until (() => GameManager.GAME_OVER);
		Host.Run ("click Btn_Share");
		Host.Run ("click Btn_Retry");
		Assert.True (GameManager.GAME_OVER);
		Assert.DoesNotContain ("share", Said ());
		Host.Run ("frames 40");
		Host.Run ("click Btn_Share");
		Assert.Contains ("share Bridge: I crossed " + GameManager.GAME_SCORE + " bridges!", Said ());
		Assert.Empty (Texture2D.live);
	}

	[Fact]
	public void LeaderboardSignsInWhenSignedOutThenShowsTheBest ()
	{
		PlayGamesPlatform.Activate ();
		Host.Run ("click Btn_Leaderboard");
		Assert.Contains ("dialog", Said ());
		Assert.True (Social.localUser.authenticated);
		LoseRun ();
		Host.Run ("click Btn_Home");
		Host.Run ("frames 40");
		Host.Run ("click Btn_Leaderboard");
		Assert.Contains ("leaderboard YOUR_LEADERBOARD_ID: " + PlayerInfo.GetBestScore () + "\n", Said ());
	}

	[Fact]
	public void MuteSilencesEverySound ()
	{
		Host.Run ("click Btn_Mute");
		Said ();
		LoseRun ();
		Assert.DoesNotContain ("sound", Said ());
	}

	[Fact]
	public void NoAdsAsksTheStoreAndOnlyAPaidPurchaseStopsAds ()
	{
		Host.Run ("click Btn_NoAds");
		Assert.Contains ("not paid", Said ());
		Assert.False (PlayerInfo.GetPurchaseRemoveAd ());
		IAPManager.OnPurchaseSucceeded ();
		// With the purchase recorded, even the round that would show an interstitial prints no ad
		// line.
		PlayerInfo.PLAY_CNT_CURRENT = 3;
		LoseRun ();
		Assert.DoesNotContain ("ad:", Said ());
	}

	[Fact]
	public void ReviewAndFacebookCallOut ()
	{
		Host.Run ("click Btn_Review");
		Host.Run ("click Btn_Facebook");
		// Expects the market link first, then any number of lines, then the facebook page.
		Assert.Matches ("open market://.*\n(.*\n)*facebook page", Said ());
	}

	[Fact]
	public void ButtonShowsThePressedSpriteWhileHeldAndClicksUnlessMute ()
	{
		var button = Object.FindObjectsOfType<UIbuttonSprite> ().First (b => b.name == "Btn_Review");
		button.gameObject.SendMessage ("OnPress", true);
		Assert.Equal ("Btn_Review_pressed", button.tweenTarget.spriteName);
		button.gameObject.SendMessage ("OnPress", false);
		Assert.Equal ("Btn_Review", button.tweenTarget.spriteName);
		Host.Run ("click Btn_Review");
		Assert.Contains ("sound click", Said ());
		button.isMute = true;
		Host.Run ("click Btn_Review");
		Assert.DoesNotContain ("sound click", Said ());
	}

	[Fact]
	public void PanelsShowAndHideWithTheirTweensAndCascade ()
	{
		var title = UI.uiObjects [0];
		var game = UI.uiObjects [1];
		game.StartTween ();
		// The title stays active while the game panel tweens in, but its isActive is already
		// false; 40 frames later the title object is switched off.
		Assert.True (title.gameObject.activeSelf && !title.isActive);
		Host.Run ("frames 40");
		Assert.True (game.gameObject.activeSelf && !title.gameObject.activeSelf);
		game.EndTween ();
		Host.Run ("frames 40");
		Assert.False (game.gameObject.activeSelf || title.isActive);
	}

	[Fact]
	public void TileLaysOutByDirectionAndSizePopsInAndLeaves ()
	{
		var template = Object.FindObjectOfType<MapCreator> ().tileTemplate;
		var tile = (TileObject)Object.Instantiate (template);
		tile.Init (3, BaseObject.Direction.down_left);
		// For size 3 going down_left, objects[1] sits at z -300, and objects[4] is shown instead
		// of objects[2].
		Assert.Equal (-300f, tile.objects [1].localPosition.z);
		Assert.True (tile.objects [4].gameObject.activeSelf && !tile.objects [2].gameObject.activeSelf);
		tile.gameObject.SetActive (true);
		tile.StartTween ();
		Host.Run ("frames 40");
		Assert.Equal (1f, tile.tweeners [3].transform.localScale.x);
		Assert.True (tile.randomTower [0].transform.parent.gameObject.activeSelf);
		Assert.Contains (tile.randomTower [0].transform.parent.localPosition.x, new [] { 300f, 400f });
		tile.StartEndTween ();
		tile.DeleteObject ();
		Host.Run ("frames 40");
		Assert.Equal (0f, tile.tweeners [0].transform.localScale.x);
		// After the end tween the tile is still active; it is switched off only after 210 more
		// frames.
		Assert.True (tile.gameObject.activeInHierarchy);
		Host.Run ("frames 210");
		Assert.False (tile.gameObject.activeInHierarchy);

		int pieces = MoveTile.MOVE_TILE_CNT;
		var gap = (TileObject)Object.Instantiate (template);
		// Size -1 hides objects[6] and takes one away from MoveTile.MOVE_TILE_CNT.
		gap.Init (-1, BaseObject.Direction.up_right);
		Assert.False (gap.objects [6].gameObject.activeSelf);
		Assert.Equal (pieces - 1, MoveTile.MOVE_TILE_CNT);
	}

	[Fact]
	public void TurningAPieceBeforeTheUnitEntersEndsTheRunWithoutItsScore ()
	{
		Host.Run ("click Btn_Play");
		// Tapping at once turns the piece before the unit reaches it, so the run ends with score
		// 0.
		Host.Run ("click Btn_Screen");
		Until (() => GameManager.GAME_OVER);
		Assert.Equal (0, GameManager.GAME_SCORE);
	}

	[Fact]
	public void EnteringFromATileOfSizeMinusOneDoesNotScore ()
	{
		Host.Run ("click Btn_Play");
		// A current tile of size -1 still lets the unit ride onto the piece, but adds no score.
		Unit.currentTile.size_tile = -1f;
		Host.Run ("frames 1");
		Assert.Equal (Unit.currentTile.nextMoveTile.transform, Unit.transform.parent);
		Assert.True (Unit.currentTile.nextMoveTile.objects [1].gameObject.activeSelf);
		Assert.Equal (0, GameManager.GAME_SCORE);
	}

	[Fact]
	public void FifthRoundShowsAnInterstitialAndRestartsTheCycle ()
	{
		PlayerInfo.PLAY_CNT_CURRENT = 3;
		LoseRun ();
		Assert.Contains ("ad: interstitial", Said ());
		// After the interstitial the counter is set to -1, and no reward button is offered.
		Assert.Equal (-1, PlayerInfo.PLAY_CNT_CURRENT);
		Assert.False (Shown ("Btn_Reward"));
	}

	[Fact]
	public void GiftCountdownCountsOneRoundAtATime ()
	{
		// A countdown of 2 drops to 1 after one run, and the gift button stays hidden while it is
		// above zero.
		PlayerInfo.SetFreeGiftCnt (2);
		LoseRun ();
		Assert.Equal (1, PlayerInfo.GetFreeGiftCnt ());
		Assert.False (Shown ("Btn_Free_Gift"));
	}

	[Fact]
	public void SpinIsIgnoredBeforeTheStartAndAfterGameOver ()
	{
		// OnSpin before Play makes no sound; after game over, Btn_Play is silent as well.
		Unit.OnSpin ();
		Assert.DoesNotContain ("sound spin", Said ());
		LoseRun ();
		Host.Run ("click Btn_Play");
		Assert.DoesNotContain ("sound spin", Said ());
	}
}
