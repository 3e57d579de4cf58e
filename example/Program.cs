/*
 * The start: does the host's part that Unity would. It builds the objects of the preview, the main
 * menu and level 1_1 with their fields wired as the scenes would wire them (blank placeholder
 * sprites, clips and prefabs), runs frames, feeds the mouse and, as there is no physics engine,
 * sends the contacts a player's ball would make. It prints what the game shows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Soomla.Store;
using Soomla.Store.Ghostanoid;

public static class Program {

	/// <summary>
	/// Makes the object through Host.Make with T as its only listed component type, under parent
	/// when one is given, and returns the T read back from it.
	/// </summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component {
		return Host.Make(name, parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>
	/// Drives the whole run in scene order: preview, main menu, then level 1_1. Each stage is read
	/// only after frames have let the scene's scripts act, and the saved values are printed last.
	/// </summary>
	public static void Main() {
		// Each name is tied to the builder that creates that scene's objects, so Load and the
		// scripts' own level loads can find it by name.
		Host.AddScene("Preview", BuildPreview);
		Host.AddScene("MainMenu", BuildMainMenu);
		Host.AddScene("1_1", BuildLevel);
		Host.Load("Preview");
		// The launch count is printed after one frame, so whatever the preview stores on its first
		// frame is already counted.
		Host.Frame();
		Console.WriteLine("== Preview, launch " + PlayerPrefs.GetInt("GameLaunchedCount"));
		while(Application.loadedLevelName == "Preview") Host.Frame();

		// Time.time comes from the host's frames, so this is how long the preview ran in game
		// time, not on the wall clock.
		Console.WriteLine("== MainMenu after " + Time.time.ToString("F2") + " s");
		// A tenth of a second lets the menu's scripts fill the coins text before it is read.
		Host.Run(0.1f);
		Console.WriteLine("Coins shown: " + GameObject.Find("Coins").GetComponent<Text>().text);
		// Invoking onClick stands in for a tap and runs the listener wired in BuildMainMenu, which
		// asks the loader for 1_1.
		GameObject.Find("Play").GetComponent<Button>().onClick.Invoke();
		// Application.LoadLevel only records the pending scene. The load happens at the end of a
		// frame, so without this frame the name printed next would still be MainMenu.
		Host.Frame();

		Console.WriteLine("== Level " + Application.loadedLevelName);
		PlayLevel();
		Text score = GameObject.Find("Score").GetComponent<Text>();
		Console.WriteLine("Score shown: " + score.text + ", lives shown: " + GameObject.Find("Lives").GetComponent<Text>().text);
		Console.WriteLine("Complete menu: " + GameObject.Find("Result").GetComponent<Text>().text
			+ ", score " + GameObject.Find("CompleteScore").GetComponent<Text>().text
			+ ", stars " + Array.FindAll(new[] { "Star1", "Star2", "Star3" }, s => GameObject.Find(s) != null).Length
			+ ", coins won " + GameObject.Find("Gold").GetComponent<Text>().text);
		// GetInt gives 0 for a key never saved, so a 1_2 that was never played also reads 0 here.
		Console.WriteLine("Saved: 1_1_stars " + PlayerPrefs.GetInt("1_1_stars") + ", 1_1_score " + PlayerPrefs.GetInt("1_1_score")
			+ ", 1_2 open " + (PlayerPrefs.GetInt("1_2_stars") == 0) + ", coins " + StoreInventory.GetItemBalance("currency_coin"));
		// Quit calls PlayerPrefs.Save, so the balances and level results above are written back
		// when Host.prefsPath is set.
		Application.Quit();
	}

	/* Moves the mouse, releases it to launch the ball, then sends the ball's collision to each
	   block part in turn until the level ends. */
	static void PlayLevel() {
		// Half a second lets the level start up with the ball still waiting on the platform.
		Host.Run(0.5f);
		Host.PointAt(new Vector2(1, 0));
		// Press and release fall in different frames, so the scripts see a held button on one
		// frame and its release on a later one, as a real click would give.
		Host.MouseDown();
		Host.Frame();
		Host.MouseUp();
		// The ball is read half a second after release, once the launch has given it a velocity.
		Host.Run(0.5f);
		GameObject ball = GameObject.FindWithTag("PlayerBall");
		Console.WriteLine("Ball launched, velocity " + ball.GetComponent<Rigidbody2D>().velocity);
		Level_Data_Control level = Camera.main.GetComponent<Level_Data_Control>();
		// Passes over every block repeat until the state leaves Playing. A part is hit only while
		// it is active and its collider is enabled, and the state is checked again before each
		// hit, so no contact is sent once the level ends mid-pass.
		while(level.gameState == Level_Data_Control.GameState.Playing) {
			foreach(GameObject block in GameObject.FindGameObjectsWithTag("Block"))
				foreach(Transform part in block.transform)
					if(part.gameObject.activeSelf && part.collider2D.enabled && level.gameState == Level_Data_Control.GameState.Playing) {
						// There is no solver, so the contact is sent by hand. With no points
						// given, Collision2D uses the part's own position as the single contact
						// point.
						ball.SendMessage("OnCollisionEnter2D", new Collision2D(part.gameObject));
						// Each hit gets 0.3 s so the scripts can score it and spawn or remove
						// pieces before the next one.
						Host.Run(0.3f);
						Console.WriteLine("Hit " + block.name + "/" + part.name + ": score " + level.levelScore);
					}
		}
		// Four more seconds let the complete menu finish showing its results before Main reads
		// them.
		Host.Run(4f);
	}

	public static void BuildPreview() {
		ImagePreview preview = Add<ImagePreview>("Preview");
		preview.gameObject.AddComponent<Image>();
		preview.enPreview = new Sprite { name = "preview_en" };
		preview.ruPreview = new Sprite { name = "preview_ru" };
		// The analytics component goes on the preview's own object and is handed to it through the
		// field, as the scene would wire it.
		preview.googleAnalytics = preview.gameObject.AddComponent<GoogleAnalyticsV3>();
		Add<AdMobCacheHere>("AdMob");
	}

	public static void BuildMainMenu() {
		// The MainCamera tag is what Camera.main matches on.
		Add<Camera>("Main Camera").tag = "MainCamera";
		Add<Foo>("Store");
		Add<FIRST_TIME_GIFT>("Gift");
		Add<Text>("Coins", null).gameObject.AddComponent<ShowGoldAmmount>();
		AdMobShowHere ads = Add<AdMobShowHere>("Ads");
		ads.ShowBanner = true;
		ads.ShowInterstitial = true;
		ads.interSW = AdMobInterstial.InterstialShowWindow.MainMenu;
		Load_Level loader = Add<Load_Level>("Play");
		// This listener stands in for the button's scene wiring to the loader.
		loader.gameObject.AddComponent<Button>().onClick.AddListener(() => loader.LoadLevel("1_1"));
	}

	public static void BuildLevel() {
		// The level controllers share the camera's object, so PlayLevel can reach
		// Level_Data_Control through Camera.main.
		GameObject cam = Host.Make("Main Camera", null, typeof(Camera), typeof(Level_Data_Control), typeof(Drop_Items_Control), typeof(Ghost_Spawn_Control));
		cam.tag = "MainCamera";
		// At z -10 the camera sits in front of the play plane; ScreenToWorldPoint adds the screen
		// z to it.
		cam.transform.position = new Vector3(0, 0, -10);
		Add<EventSystem>("EventSystem");
		Level_Data_Control level = cam.GetComponent<Level_Data_Control>();

		GameObject canvas = Host.Make("Canvas", null, typeof(RectTransform));
		// 480 by 800 matches the stub Screen, so canvas and screen coordinates line up.
		canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(480, 800);
		level.canvasTransform = canvas.GetComponent<RectTransform>();
		Host.Make("InformationContainer", canvas, typeof(RectTransform));
		level.scoreDisplayText = Add<Text>("Score", canvas);
		level.livesText = Add<Text>("Lives", canvas);
		level.comboContainer = Host.Make("ComboContainer", canvas);
		level.GameMenu = Host.Make("GameMenu", canvas, typeof(IngameMenuControl));
		level.OOPSText = Host.Make("OOPS", canvas, typeof(Text), typeof(OOPSControl));
		level.OOPSText.SetActive(false);
		// The pop-up is a prefab kept for copying rather than an object placed in the scene.
		GameObject popup = Host.Prefab("ScorePopUp", typeof(RectTransform), typeof(Image), typeof(Score_POPUP));
		popup.GetComponent<Score_POPUP>().scoreText = Add<Text>("Text", popup);
		level.ScorePopUp = popup;

		GameObject complete = Host.Make("CompleteMenu", canvas, typeof(AudioSource), typeof(CompleteMenu), typeof(GoogleAnalyticsV3));
		CompleteMenu menu = complete.GetComponent<CompleteMenu>();
		menu.anal = complete.GetComponent<GoogleAnalyticsV3>();
		menu.resultText = Add<Text>("Result", complete);
		menu.ScoreText = Add<Text>("CompleteScore", complete);
		menu.goldText = Add<Text>("Gold", complete);
		menu.stars = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			menu.stars[i] = Host.Make("Star" + (i + 1), complete);
			menu.stars[i].SetActive(false);
		}
		menu.nextButton = Host.Make("Next", complete, typeof(Button));
		menu.restartButton = Host.Make("Restart", complete, typeof(Button));
		menu.menuButton = Host.Make("Menu", complete, typeof(Button));
		menu.winSound = new AudioClip { name = "win" };
		menu.failSound = new AudioClip { name = "fail" };
		menu.countSFX = Add<AudioSource>("CountSound", complete);
		AdMobShowHere levelEndAds = Add<AdMobShowHere>("Interstitial", complete);
		levelEndAds.ShowInterstitial = true;
		levelEndAds.interSW = AdMobInterstial.InterstialShowWindow.LevelEnd;
		menu.interestial = levelEndAds.gameObject;
		menu.interestial.SetActive(false);
		// The complete menu and its interstitial start hidden until the level ends.
		complete.SetActive(false);
		level.CompleteMenu = complete;

		GameObject platform = Host.Make("Player_Platform", null, typeof(Animation), typeof(Player_Platform_Control));
		platform.tag = "MasterPlatform";
		platform.transform.position = new Vector3(0, -4, 0);
		Player_Platform_Control control = platform.GetComponent<Player_Platform_Control>();
		control.platformSize = Player_Platform_Control.PlatformSize.Normal;
		control.platformState = Player_Platform_Control.PlatformControl.WaitingForBall;
		List<GameObject> sizes = new List<GameObject>();
		foreach(string size in new[] { "Small", "Normal", "Large" }) {
			// Each size is its own collider child, and only Normal starts active, matching
			// platformSize.
			GameObject p = Host.Make(size, platform, typeof(Collider2D), typeof(Platfoms_Colliders));
			p.tag = "PlayerPlatform";
			foreach(string side in new[] { "Left", "Right" })
				Host.Make(side + "Barrel", Host.Make(side + "Gun", Host.Make(side, p))).transform.localPosition = new Vector3(side == "Left" ? -0.4f : 0.4f, 0.2f, 0);
			p.SetActive(size == "Normal");
			sizes.Add(p);
		}
		control.platforms = sizes.ToArray();
		GameObject ammo = Host.Prefab("Ammo", typeof(Rigidbody2D), typeof(Collider2D), typeof(Item_Control));
		ammo.tag = "LaunchedAmmunition";
		// A kinematic body is skipped by Rigidbody2D.Step, so this template never falls or moves.
		ammo.GetComponent<Rigidbody2D>().isKinematic = true;
		ammo.GetComponent<Item_Control>().itemType = Item_Control.ItemType.Ammo;
		control.minigunAmmoTypes = new[] { ammo };

		GameObject ball = Host.Make("PlayerBall", null, typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource), typeof(Player_Ball_Control));
		ball.tag = "PlayerBall";
		// Step adds gravity times gravityScale each step, so a scale of 0 keeps the ball moving
		// only by its own velocity.
		ball.GetComponent<Rigidbody2D>().gravityScale = 0;
		Player_Ball_Control ballControl = ball.GetComponent<Player_Ball_Control>();
		ballControl.ballSpeed = Player_Ball_Control.BallSpeeds.Default;
		ballControl.ballSize = Player_Ball_Control.BallSizes.Medium;
		List<GameObject> states = new List<GameObject>();
		// The state children are created in this order, so balls[0] is Normal and balls[3] is
		// Supercharged.
		foreach(string state in new[] { "Normal", "Fire", "Shield", "Supercharged" }) states.Add(Host.Make(state, ball));
		ballControl.balls = states.ToArray();
		ballControl.ballArrow = Host.Make("ballArrow", ball, typeof(ballArrowControl));

		MakeBlock("Block1", new Vector3(-1.5f, 3, 0), 1, Block_Control.BlockPartBehavior.Explosion, 2);
		MakeBlock("Block2", new Vector3(0, 3, 0), 2, Block_Control.BlockPartBehavior.Serial, 3);
		MakeBlock("Block3", new Vector3(1.5f, 3, 0), 3, Block_Control.BlockPartBehavior.Explosion, 3);
	}

	/// <summary>
	/// Builds a tagged block with the given hit points and part behaviour, and one child part per
	/// count, each with a sprite, collider, body, sound and part script.
	/// </summary>
	public static Block_Control MakeBlock(string name, Vector3 position, int hitPoints, Block_Control.BlockPartBehavior behaviour, int parts) {
		GameObject block = Host.Make(name, null, typeof(Block_Control));
		block.tag = "Block";
		block.transform.position = position;
		Block_Control control = block.GetComponent<Block_Control>();
		control.hitPoints = hitPoints;
		control.partBehavior = behaviour;
		for(int i = 0; i < parts; i++) {
			GameObject part = Host.Make("Part" + (i + 1), block, typeof(SpriteRenderer), typeof(Collider2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(Block_Part_Control));
			// Parts start at -0.3 and step 0.3 apart: three parts sit at -0.3, 0 and 0.3, two at
			// -0.3 and 0.
			part.transform.localPosition = new Vector3(i * 0.3f - 0.3f, 0, 0);
			// Kinematic parts stay in place until a script changes that.
			part.GetComponent<Rigidbody2D>().isKinematic = true;
		}
		return control;
	}
}
