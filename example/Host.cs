// The host's part: builds the scene the Unity editor would hold (blank objects, no art), runs frames of 1/60 s
// and reads commands from standard input: frames N, click Btn_X, hold A N.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	public static void Main ()
	{
		PlayerLoop.Load (Build);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (line.Trim () != "") {
				Console.WriteLine (Run (line));
			}
		}
	}

	public static string Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int count = 0;
		if (words [0] == "frames" && words.Length == 2 && int.TryParse (words [1], out count)) {
			Frames (count);
		} else if (words [0] == "click" && words.Length == 2) {
			Click (words [1]);
		} else if (words [0] == "hold" && words.Length == 3 && Enum.TryParse (words [1], out KeyCode key) && int.TryParse (words [2], out count)) {
			Input.held.Add (key);
			Frames (count);
			Input.held.Clear ();
		} else {
			Console.WriteLine ("commands: frames N, click Btn_X, hold A N");
		}
		return Status ();
	}

	static void Frames (int count)
	{
		for (int i = 0; i < count; i++) {
			PlayerLoop.Frame ();
		}
	}

	// As NGUI delivers a tap: press, release and click to the button, then the button's message to UImanager.
	static void Click (string name)
	{
		var button = GameObject.Find (name);
		if (button == null) {
			Console.WriteLine ("no button " + name + " is shown");
			return;
		}
		button.SendMessage ("OnPress", true);
		button.SendMessage ("OnPress", false);
		button.SendMessage ("OnClick");
		Object.FindObjectOfType<UImanager> ().OnBtnEvent (button);
		PlayerLoop.Frame ();
	}

	public static string Status ()
	{
		var ui = Object.FindObjectOfType<UImanager> ();
		var unit = ui.unit.transform;
		var forward = unit.forward;
		var next = ui.unit.currentTile?.nextMoveTile?.nextTile;
		float heading = (MathF.Atan2 (forward.x, forward.z) * 180f / MathF.PI + 360f) % 360f;
		return $"frame {PlayerLoop.frameCount} score {GameManager.GAME_SCORE} over {GameManager.GAME_OVER} unit {unit.position} heading {heading:0} on {unit.parent?.name ?? "-"} next {next?.direction} | "
			+ string.Join (" | ", ui.labels.Select (l => l.text));
	}

	static Transform Make (string name, Transform parent, bool active = true)
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.SetActive (active);
		return go.transform;
	}

	static T Add<T> (string name, Transform parent, bool active = true) where T : Component, new()
	{
		return Make (name, parent, active).gameObject.AddComponent<T> ();
	}

	static UITweener Tween (string name, Transform parent, Component receiver = null, string call = null, bool play = false)
	{
		var tween = Add<TweenScale> (name, parent);
		tween.eventReceiver = receiver?.gameObject;
		tween.callWhenFinished = call;
		tween.enabled = play;
		return tween;
	}

	static T Panel<T> (string name, Transform parent) where T : UIObject, new()
	{
		var panel = Add<T> (name, parent, false);
		panel.tweener_active = new [] { Tween (name + "Show", panel.transform, panel, "OnFinish") };
		panel.tweener_deactive = new UITweener [0];
		panel.uiobject_active = new UIObject [0];
		panel.uiobject_dective = new UIObject [0];
		return panel;
	}

	// A button holds its sprite as a child, as the game's sprites[i].transform.parent expects.
	static UISprite Button (string name, Transform parent, bool active = true)
	{
		var button = Add<UIbuttonSprite> (name, parent, active);
		button.spriteName = new [] { name, name + "_pressed" };
		button.tweenTarget = Add<UISprite> (name + "Sprite", button.transform);
		return button.tweenTarget;
	}

	static UILabel Label (string name, Transform parent)
	{
		return Add<UILabel> (name, parent);
	}

	public static void Build ()
	{
		var camera = Add<Camera> ("Camera", null);
		var gameManager = Add<GameManager> ("GameManager", null);
		var sound = Add<SoundManager> ("SoundManager", null);
		sound.audioSource = sound.gameObject.AddComponent<AudioSource> ();
		sound.clips = new [] { "spin", "note", "gameover", "unlock", "gold", "click" }.Select (n => new AudioClip { name = n }).ToArray ();
		var colorManager = Add<ColorManager> ("ColorManager", null);
		colorManager.mapCamera = camera;
		Add<testGPGMenu> ("GPG", null);

		var unit = Add<UnitMovement> ("Unit", null);
		unit.enabled = false;
		unit.cameraTransform = camera.transform;
		unit.caemraTracker = Make ("CameraTracker", unit.transform);
		unit.caemraTracker.localPosition = new Vector3 (0, 600, -600);
		unit.colorManager = colorManager;
		unit.sprites = new [] { Add<UISprite> ("Body", unit.transform) };
		unit.tweenPos = new [] { Add<TweenPosition> ("Fall", unit.transform) };
		unit.tweenPos [0].to = new Vector3 (0, -300, 0);
		unit.tweenPos [0].enabled = false;
		unit.tweeners = new [] { Tween ("Appear", unit.transform), Tween ("ScorePulse", unit.transform) };
		unit.effectDeck = new [] { Add<ParticleObject> ("Effect", null, false) };
		unit.shopItem = Add<ShopItem> ("Item", unit.transform);
		unit.shopItem.effectType = ShopItem.EffectType.AnimationType;
		unit.shopItem.tips = new [] { Make ("Tip", unit.shopItem.transform) };
		unit.shopItem.animationItem = Add<AnimationItem> ("Animation", unit.transform);
		unit.shopItem.animationItem.tweeners = new [] { Tween ("Step", unit.transform), Tween ("Land", unit.transform) };

		var map = Add<MapCreator> ("Map", null);
		unit.mapCreator = map;
		map.unit = unit;
		map.moveTileTemplate = Add<MoveTile> ("Piece", map.transform, false);
		map.moveTileTemplate.objects = new [] { Make ("Look0", map.moveTileTemplate.transform), Make ("Look1", map.moveTileTemplate.transform, false) };
		var tile = map.tileTemplate = Add<TileObject> ("Tile", map.transform, false);
		tile.objects = Enumerable.Range (0, 7).Select (i => Make ("Part" + i, tile.transform, i < 2 || i == 6)).ToArray ();
		tile.sprite = Enumerable.Range (0, 3).Select (i => Add<UISprite> ("Sprite" + i, tile.objects [0])).ToArray ();
		// 3 to 8 and 14 pop the tile in; the others play its exit. 9 is the tower's, 11 hides its group.
		var tower = Make ("Tower", tile.transform);
		var group = Make ("Group", tile.transform);
		tile.tweeners = new UITweener [15];
		for (int i = 0; i < 15; i++) {
			string call = i == 9 ? "OnFinishRandomTower" : i == 11 ? "OnFinishTweenScale" : i == 8 || i == 14 ? "OnFinish" : null;
			tile.tweeners [i] = Tween ("Tween" + i, i == 9 ? tower : i == 11 ? group : tile.transform, call == null ? null : tile, call);
			if (i < 3 || (i > 8 && i < 14)) {
				((TweenScale)tile.tweeners [i]).from = Vector3.one;
				((TweenScale)tile.tweeners [i]).to = Vector3.zero;
			}
		}
		tile.randomTower = new [] { (TweenScale)tile.tweeners [9] };

		var ui = Add<UImanager> ("UI", null);
		unit.uimanager = ui;
		ui.unit = unit;
		ui.gameMananger = gameManager;
		ui.mainCamera = camera;
		var title = Panel<UIObject> ("Title", ui.transform);
		var game = Panel<UIObject> ("Game", ui.transform);
		var over = Panel<UIObject> ("GameOver", ui.transform);
		var shop = ui.shopManager = Panel<ShopMananger> ("Units", ui.transform);
		ui.uiObjects = new UIObject [] { title, game, over, shop };
		game.uiobject_dective = new [] { title };
		over.uiobject_dective = new [] { game };
		shop.tweener_active = shop.tweener_active.Append (Tween ("ShareReady", shop.transform, ui, "OnFinishShareTweenUnit")).ToArray ();

		Button ("Btn_Play", ui.transform);
		foreach (var name in new [] { "Btn_Leaderboard", "Btn_Mute", "Btn_NoAds", "Btn_Review", "Btn_Facebook" }) {
			Button (name, title.transform);
		}
		var unitButton = Button ("Btn_Unit", title.transform).transform.parent;
		Button ("Btn_Screen", game.transform);
		Button ("Btn_Retry", over.transform);
		Button ("Btn_Home", over.transform);
		Button ("Btn_Home", shop.transform);
		Button ("Btn_Share", over.transform);
		Button ("Btn_Share_Unit", shop.transform);
		var newUnit = Add<UISprite> ("NewUnitShow", ui.transform, false);
		Tween ("NewUnitPop", newUnit.transform, ui, "OnNewUnitFinish", true);
		var gift = Add<UISprite> ("GiftOpen", ui.transform, false);
		Tween ("GiftPop", gift.transform, ui, "OnGiftFinish", true);
		var giftReward = Make ("GiftReward", over.transform, false);
		var goldLine = Make ("GoldLine", over.transform, false);
		ui.sprites = new [] {
			Button ("Btn_New_unit", over.transform, false), newUnit, Button ("Btn_Free_Gift", over.transform, false), gift,
			Add<UISprite> ("GiftBox", Make ("Box", giftReward)), Button ("Btn_Reward", over.transform, false)
		};
		ui.labels = new [] { Label ("Score", game.transform), Label ("Best", over.transform), Label ("Gold", goldLine), Label ("GiftGold", giftReward), Label ("Last", over.transform) };
		ui.tweeners = new [] {
			Tween ("Unused0", ui.transform), Tween ("GameOverZoom", ui.transform), Tween ("GameOverIn", over.transform, ui, "OnFinishShareTween"),
			Tween ("NewBest", over.transform), Tween ("NearGoal", goldLine), Tween ("Unused5", ui.transform),
			Tween ("Badge", unitButton), Tween ("BadgeGlow", unitButton)
		};
		// The zoom's y scale runs 1400 to 2000: the game-over camera size 700 to 1000.
		((TweenScale)ui.tweeners [1]).from = ui.tweeners [1].transform.localScale = new Vector3 (1, 1400, 1);
		((TweenScale)ui.tweeners [1]).to = new Vector3 (1, 2000, 1);
		ui.tweeners [6].gameObject.SetActive (false);
		ui.tweeners [7].gameObject.SetActive (false);
	}
}
