/*
 * Jobs J1–J12: start and menus, through the scripts as their scenes join them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests for the start screen, menus, world and level select, the house carousel, the slide-in
/// panels, the level cheat and the sound toggles. Every test begins with Play.Fresh, either
/// directly or through Play.Scene or a helper here, so PlayerPrefs and static menu state from an
/// earlier test do not carry over.
/// </summary>
public class MenuTests {

	/// <summary>
	/// Builds the Preview scene with a GameNameLanguage title that holds both language sprites. It
	/// then runs one frame and returns the Image on the object named Preview. The one-element array
	/// hands the title back to the caller, because the component only exists once the build
	/// callback has run.
	/// </summary>
	static Image PreviewWithTitle(GameNameLanguage[] title) {
		Host.Load("Preview", () => {
			Program.BuildPreview();
			title[0] = Play.Add<GameNameLanguage>("Title");
			title[0].gameObject.AddComponent<Image>();
			// The sprites are set inside the build callback, before Host.Frame below, so both are
			// in place when the title picks its language.
			title[0].en = new Sprite { name = "title_en" };
			title[0].ru = new Sprite { name = "title_ru" };
		});
		Host.Frame();
		return GameObject.Find("Preview").GetComponent<Image>();
	}

	[Fact]
	public void J1_LaunchPreview() {
		Play.Fresh();
		// Russian system language on fresh prefs. The test expects the Russian preview and title
		// sprites and a launch count that starts at 1.
		Host.systemLanguage = SystemLanguage.Russian;
		GameNameLanguage[] title = new GameNameLanguage[1];
		Image preview = PreviewWithTitle(title);
		Assert.Equal(1, PlayerPrefs.GetInt("GameLaunchedCount"));
		// The key is created on first launch; the next test shows that an existing value of 1 is
		// left alone.
		Assert.True(PlayerPrefs.HasKey("ReviveButtonPressed"));
		Assert.Equal("preview_ru", preview.sprite.name);
		Assert.Equal("title_ru", title[0].GetComponent<Image>().sprite.name);
		Assert.True(Play.Logged("Analytics: session started"));
		// The scene is still Preview at 4.9 s and MainMenu at 5.1 s, which pins the switch inside
		// that 0.2 s window.
		Host.Run(4.9f);
		Assert.Equal("Preview", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LaterLaunchesAddOneAndOtherLanguagesShowEnglish() {
		Play.Fresh();
		// German is neither Russian nor English, so both sprites are expected to fall back to the
		// English ones.
		Host.systemLanguage = SystemLanguage.German;
		// A stored count of 4 becomes 5 after this launch.
		PlayerPrefs.SetInt("GameLaunchedCount", 4);
		PlayerPrefs.SetInt("ReviveButtonPressed", 1);
		GameNameLanguage[] title = new GameNameLanguage[1];
		Assert.Equal("preview_en", PreviewWithTitle(title).sprite.name);
		Assert.Equal("title_en", title[0].GetComponent<Image>().sprite.name);
		Assert.Equal(5, PlayerPrefs.GetInt("GameLaunchedCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("ReviveButtonPressed"));
	}

	[Fact]
	public void SplashLoadsGameAfterSevenSeconds() {
		// The scene is still Splash at 6.9 s and has become Game at 7.1 s.
		Play.Scene("Splash", () => Play.Add<Splash>("Splash"));
		Host.Run(6.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	/// <summary>
	/// Sets the launch count on fresh prefs, then loads MainMenu with an inactive RateUs window
	/// wired into ShowRateUsWindow. With dontShow set, DontShowRateUs is called after the load but
	/// before the first frame, so the opt-out is stored before the prompt check runs. Returns the
	/// window so the caller can read activeSelf.
	/// </summary>
	static GameObject RateUs(int launches, bool dontShow = false) {
		Play.Fresh();
		PlayerPrefs.SetInt("GameLaunchedCount", launches);
		GameObject window = null;
		Host.Load("MainMenu", () => {
			window = Host.Make("RateUs", null, typeof(ReviveButtonPressed));
			// The window starts inactive, so activeSelf afterwards shows whether the prompt opened
			// it.
			window.SetActive(false);
			Play.Add<ShowRateUsWindow>("Rate").rateUsWindow = window;
		});
		if(dontShow) window.GetComponent<ReviveButtonPressed>().DontShowRateUs();
		Host.Frame();
		return window;
	}

	[Fact]
	public void J2_RateUsPrompt() {
		// Counts 3, 11 and 22 must each open the window and raise the count by one, for example 3
		// to 4. RateUs calls Fresh on each pass, so the three passes share no state.
		foreach(int launches in new[] { 3, 11, 22 }) {
			Assert.True(RateUs(launches).activeSelf);
			Assert.Equal(launches + 1, PlayerPrefs.GetInt("GameLaunchedCount"));
		}
	}

	[Fact]
	public void RateUsStaysClosedOnOtherCountsAndAfterDontShow() {
		// With a count of 4 the window stays shut, and unlike the prompted counts in J2 the count
		// is not raised.
		Assert.False(RateUs(4).activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("GameLaunchedCount"));
		// A count of 3 would prompt, but the earlier DontShowRateUs call keeps the window closed.
		Assert.False(RateUs(3, true).activeSelf);
	}

	/// <summary>
	/// Builds a Menu scene with a Back object carrying SimulateOnClick and OnFocusLost. It can
	/// optionally add a Button that counts its clicks and a ManagerMenu object. It presses Escape
	/// and, when a button exists, also delivers a lost-focus message, then returns the number of
	/// clicks.
	/// </summary>
	static int BackKeyScene(bool withButton, bool managerMenu) {
		int clicks = 0;
		Play.Scene("Menu", () => {
			GameObject back = Host.Make("Back", null, typeof(SimulateOnClick), typeof(OnFocusLost));
			if(withButton) back.AddComponent<Button>().onClick.AddListener(() => clicks++);
			if(managerMenu) Host.Make("ManagerMenu", null);
		});
		// The first frame starts the components before the key press reaches them.
		Host.Frame();
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		// Calls OnApplicationFocus(false) on Back directly, which is the call the engine makes
		// when the app loses focus.
		if(withButton) GameObject.Find("Back").SendMessage("OnApplicationFocus", false);
		return clicks;
	}

	[Fact]
	public void J3_BackKeyAndFocus() {
		Play.Fresh();
		// Registers a scene named Other. The first Escape in Game is expected to load it, and a
		// second Escape in Other leads back to Game.
		Host.AddScene("Other", () => Play.Add<Other>("Other"));
		Host.Load("Game", () => Play.Add<Game>("Game"));
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("Other", Application.loadedLevelName);
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("Game", Application.loadedLevelName);
		// J3 expects two clicks from the Escape press plus the focus message when no ManagerMenu
		// is present.
		Assert.Equal(2, BackKeyScene(true, false));
	}

	[Fact]
	public void BackKeyQuitsWithoutButtonAndManagerMenuBlocksBoth() {
		// With a ManagerMenu object present, neither the Escape press nor the focus message clicks
		// the button, and the host does not quit.
		Assert.Equal(0, BackKeyScene(true, true));
		Assert.False(Host.quit);
		// Without a button, Escape is expected to quit instead.
		BackKeyScene(false, false);
		Assert.True(Host.quit);
	}

	[Fact]
	public void J4_MenuButtons() {
		GameObject menus = null, mimic = null, both = null, off = null, on = null;
		Play.Scene("MainMenu", () => {
			menus = Host.Make("Menus", null, typeof(LastActiveMenu));
			foreach(string child in new[] { "MainMenuContainer", "ShopContainer", "Logo" }) Host.Make(child, menus);
			mimic = Host.Make("Mimic", null, typeof(Animation), typeof(ButtonMimic), typeof(OOPSControl), typeof(Load_Level), typeof(ExitGame), typeof(GoToURL));
			off = Host.Make("Off", null);
			on = Host.Make("On", null);
			on.SetActive(false);
			both = Host.Make("Both", null);
			mimic.GetComponent<ButtonMimic>().gameObjectsToDisable = new[] { off, both };
			mimic.GetComponent<ButtonMimic>().gameObjectsToEnable = new[] { on, both };
		});
		// Called after the load but before the first frame, so ShopContainer is the stored menu
		// name when LastActiveMenu starts. Play.Fresh resets that static name to
		// MainMenuContainer. The expected result is Shop shown and MainMenuContainer hidden, while
		// Logo is left active.
		menus.GetComponent<LastActiveMenu>().SetCurrentMenuToLastActive("ShopContainer");
		Host.Frame();
		Assert.False(menus.transform.FindChild("MainMenuContainer").gameObject.activeSelf);
		Assert.True(menus.transform.FindChild("ShopContainer").gameObject.activeSelf);
		Assert.True(menus.transform.FindChild("Logo").gameObject.activeSelf);

		// The click only starts the PushButton animation; the object lists are applied once
		// OnMimicAnimationFinished arrives.
		mimic.GetComponent<ButtonMimic>().OnClickMimic();
		Assert.True(mimic.animation.IsPlaying("PushButton"));
		mimic.SendMessage("OnMimicAnimationFinished");
		// Both appears in both lists and ends active, so enabling is applied after disabling.
		Assert.True(!off.activeSelf && on.activeSelf && both.activeSelf);

		mimic.GetComponent<GoToURL>().GoToURLMethod("details?id=game");
		Assert.True(Play.Logged("OpenURL market://details?id=game"));
		mimic.GetComponent<OOPSControl>().DisableMyself();
		Assert.False(mimic.activeSelf);
		// ExitGame only sets Host.quit, so the test keeps running and can still use Load_Level
		// afterwards.
		mimic.GetComponent<ExitGame>().ExitTheGame();
		Assert.True(Host.quit);
		mimic.GetComponent<Load_Level>().LoadLevel("2_3");
		Host.Frame();
		Assert.Equal("2_3", Application.loadedLevelName);
	}

	[Fact]
	public void J5_LocalizedTexts() {
		Play.Fresh();
		// Japanese system language, yet the expected texts are English, so unsupported languages
		// fall back to English strings.
		Host.systemLanguage = SystemLanguage.Japanese;
		Text failed = null;
		LevelPreview preview = null;
		// The scene name 2_7 is what LevelPreview turns into the level name "Misty Woods" and the
		// label "Level 7".
		Host.Load("2_7", () => {
			failed = Play.Add<Text>("Failed");
			failed.gameObject.AddComponent<GetStringByALias>().alias = "Level_Failed";
			preview = Play.Add<LevelPreview>("Preview");
			preview.levelName = Play.Add<Text>("Name");
			preview.levelId = Play.Add<Text>("Id");
		});
		Host.Frame();
		Assert.Equal("Level failed", failed.text);
		Assert.Equal("Misty Woods", preview.levelName.text);
		Assert.Equal("Level 7", preview.levelId.text);
		// Both texts are expected to start fully transparent, with alpha 0.
		Assert.Equal(0, preview.levelName.color.a);
		Assert.Equal(0, preview.levelId.color.a);
	}

	[Fact]
	public void UnknownAliasesAndLevelNamesFallBack() {
		// Credits is not a level name, so LevelPreview is expected to log an unknown level.
		Play.Scene("Credits", () => {
			LevelPreview preview = Play.Add<LevelPreview>("Preview");
			preview.levelName = Play.Add<Text>("Name");
			preview.levelId = Play.Add<Text>("Id");
		});
		Host.Frame();
		Assert.True(Play.Logged("loading unknown level"));
		// An alias with no entry comes back unchanged from GetString.
		Assert.Equal("No_Such_Alias", Syladex.Localization.GetString("No_Such_Alias"));
	}

	/* Counts the times the object it sits on is shown. */
	class Shown : MonoBehaviour {
		/// <summary>
		/// Counts OnEnable calls, so J6 can prove the Locked state object was never switched on,
		/// not even for a moment.
		/// </summary>
		public int times;
		void OnEnable() { times++; }
	}

	/// <summary>
	/// Makes a WorldInformation with 26 levels, four output texts and two state objects, Locked at
	/// index 0 and Unlocked at index 1. Both states start inactive, so only what the world code
	/// switches on is visible. The object name is the world number.
	/// </summary>
	static WorldInformation World(string name) {
		WorldInformation world = Play.Add<WorldInformation>(name);
		world.worldLevelCount = 26;
		world.scoreNumber = Play.Add<Text>("Score", world.gameObject);
		world.levelsNumber = Play.Add<Text>("Levels", world.gameObject);
		world.starNumber = Play.Add<Text>("Stars", world.gameObject);
		world.starsNeeded = Play.Add<Text>("Needed", world.gameObject);
		world.states = new[] { Host.Make("Locked", world.gameObject, typeof(Shown)), Host.Make("Unlocked", world.gameObject) };
		foreach(GameObject state in world.states) state.SetActive(false);
		return world;
	}

	[Fact]
	public void J6_WorldSelect() {
		WorldInformation[] worlds = new WorldInformation[3];
		Play.Fresh();
		// World 1 gets 20 levels at 3 stars and 1000 score each; world 2 gets 4 levels at 2 stars;
		// world 3 gets nothing.
		for(int i = 1; i <= 20; i++) {
			PlayerPrefs.SetInt("1_" + i + "_stars", 3);
			PlayerPrefs.SetInt("1_" + i + "_score", 1000);
		}
		for(int i = 1; i <= 4; i++) PlayerPrefs.SetInt("2_" + i + "_stars", 2);
		Host.Load("WorldSelect", () => {
			// Tagged MainCamera so that Camera.main resolves to this object and its ScoreTracker.
			Host.Make("Main Camera", null, typeof(Camera), typeof(ScoreTracker)).tag = "MainCamera";
			for(int w = 0; w < 3; w++) worlds[w] = World((w + 1).ToString());
		});
		Host.Frame();
		Assert.Equal(WorldInformation.WorldState.Unlocked, worlds[0].worldState);
		// World 1: 20 × 3 = 60 stars, "20/26" levels and 20 × 1000 = 20000 score.
		Assert.Equal("60", worlds[0].starNumber.text);
		Assert.Equal("20/26", worlds[0].levelsNumber.text);
		Assert.Equal("20000", worlds[0].scoreNumber.text);
		Assert.Equal(WorldInformation.WorldState.Unlocked, worlds[1].worldState);
		Assert.True(worlds[1].states[1].activeSelf && !worlds[1].states[0].activeSelf);
		Assert.Equal(0, worlds[1].states[0].GetComponent<Shown>().times);
		// World 2 is unlocked with 4 × 2 = 8 stars, and its Locked object was never enabled.
		Assert.Equal("8", worlds[1].starNumber.text);
		// World 3's locked state and the stars it needs are checked only after a second frame.
		Host.Frame();
		Assert.Equal(WorldInformation.WorldState.Locked, worlds[2].worldState);
		Assert.Equal("7", worlds[2].starsNeeded.text);
	}

	[Fact]
	public void J7_LevelStars() {
		Level_Stars[] levels = new Level_Stars[3];
		Play.Fresh();
		// Only 1_3 has a stored value, 2 stars; 1_1 and 1_2 have no key at all.
		PlayerPrefs.SetInt("1_3_stars", 2);
		Host.Load("House", () => {
			string[] names = { "1_1", "1_2", "1_3" };
			for(int i = 0; i < 3; i++) {
				levels[i] = Play.Add<Level_Stars>(names[i]);
				levels[i].particles = Play.Add<ParticleSystem>("Particles", levels[i].gameObject);
				levels[i].stars = new GameObject[3];
				for(int s = 0; s < 3; s++) {
					levels[i].stars[s] = Host.Make("Star", levels[i].gameObject);
					levels[i].stars[s].SetActive(false);
				}
			}
		});
		Host.Frame();
		// A missing key is expected to become 0 for the first level, which stays active with
		// particles on. For 1_2 it becomes -1 and that level is hidden.
		Assert.Equal(0, PlayerPrefs.GetInt("1_1_stars"));
		Assert.True(levels[0].gameObject.activeSelf && levels[0].particles.enableEmission);
		Assert.Equal(-1, PlayerPrefs.GetInt("1_2_stars"));
		Assert.False(levels[1].gameObject.activeSelf);
		// Two stored stars switch on the first two star objects, and the particles are off.
		Assert.Equal(new[] { true, true, false }, Array.ConvertAll(levels[2].stars, s => s.activeSelf));
		Assert.False(levels[2].particles.enableEmission);
	}

	/// <summary>
	/// Loads World1 with a CheckIfZoomable house, its requirement string, its all-stars flag, an
	/// inactive lock, a star-count text and a starsNeeded object. It does not call Fresh, so prefs
	/// set by the caller survive the load.
	/// </summary>
	static CheckIfZoomable House(string requirement, bool needAllStars) {
		CheckIfZoomable house = null;
		Host.Load("World1", () => {
			house = Play.Add<CheckIfZoomable>("House");
			house.levelRequirements = requirement;
			house.needAllStars = needAllStars;
			house.house_lock = Host.Make("Lock", null);
			house.house_lock.SetActive(false);
			house.starsNeeded = Host.Make("StarsNeeded", null);
			house.starsAmmount = Play.Add<Text>("StarsAmount");
		});
		Host.Frame();
		return house;
	}

	[Fact]
	public void J8_HouseLockAndSecretLevel() {
		Play.Fresh();
		// With requirement "5" on fresh prefs, the lock is shown and the house object itself is
		// deactivated.
		CheckIfZoomable locked = House("5", false);
		Assert.True(locked.house_lock.activeSelf);
		Assert.False(locked.gameObject.activeSelf);

		Play.Fresh();
		// All 25 levels of world 1 at 3 stars gives 75/75. The expected result is that the secret
		// level 1_26 is created at 0 and starsNeeded is hidden.
		for(int i = 1; i <= 25; i++) PlayerPrefs.SetInt("1_" + i + "_stars", 3);
		CheckIfZoomable secret = House("1", true);
		Assert.True(secret.gameObject.activeSelf);
		Assert.Equal("75/75", secret.starsAmmount.text);
		Assert.False(secret.starsNeeded.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("1_26_stars"));
		Assert.True(PlayerPrefs.HasKey("1_26_stars"));
	}

	[Fact]
	public void SecretLevelStaysShutBelowAllStarsAndOpensFromLocked() {
		Play.Fresh();
		// Level 9 at 2 stars gives 24 × 3 + 2 = 74/75, so starsNeeded stays visible and 1_26 is
		// not created.
		for(int i = 1; i <= 25; i++) PlayerPrefs.SetInt("1_" + i + "_stars", i == 9 ? 2 : 3);
		CheckIfZoomable house = House("1", true);
		Assert.Equal("74/75", house.starsAmmount.text);
		Assert.True(house.starsNeeded.activeSelf);
		Assert.False(PlayerPrefs.HasKey("1_26_stars"));
		PlayerPrefs.SetInt("1_9_stars", 3);
		// Marking 1_26 as -1 after level 9 reaches 3 shows that a full star count also reopens a
		// secret level that is already stored as locked.
		PlayerPrefs.SetInt("1_26_stars", -1);
		House("1", true);
		Assert.Equal(0, PlayerPrefs.GetInt("1_26_stars"));
	}

	/// <summary>
	/// Stores the focus index under FocusOn:1, then builds a 7680-wide content of six houses 1280
	/// apart, at x = 0, -1280, … -6400. Scroll changes are routed to Swipe, and the scene gets a
	/// counter text and two arrow buttons, left at index 0.
	/// </summary>
	static FixedScroll Carousel(int focus) {
		FixedScroll carousel = null;
		Play.Fresh();
		PlayerPrefs.SetInt("FocusOn:1", focus);
		Host.Load("World1", () => {
			ScrollRect view = Play.Add<ScrollRect>("ScrollView");
			carousel = Host.Make("Houses", view.gameObject, typeof(RectTransform), typeof(FixedScroll)).GetComponent<FixedScroll>();
			carousel.GetComponent<RectTransform>().sizeDelta = new Vector2(7680, 800);
			view.content = carousel.GetComponent<RectTransform>();
			view.onValueChanged.AddListener(v => carousel.Swipe());
			carousel.scrollView = view;
			carousel.housesCounter = Play.Add<Text>("Counter");
			carousel.pointerArrows = new[] { Host.Make("Left", null, typeof(Animation), typeof(Button)).GetComponent<Button>(), Host.Make("Right", null, typeof(Animation), typeof(Button)).GetComponent<Button>() };
			for(int i = 0; i < 6; i++) carousel.housePositions[i] = new Vector2(-1280 * i, 0);
		});
		Host.Frame();
		return carousel;
	}

	[Fact]
	public void J9_HouseCarousel() {
		FixedScroll carousel = Carousel(2);
		RectTransform content = carousel.GetComponent<RectTransform>();
		// Focus 2 places the content at -1280 × 2 = -2560, and the counter is 1-based, showing
		// "3/6".
		Assert.Equal(-2560, content.anchoredPosition.x);
		Assert.Equal("3/6", carousel.housesCounter.text);
		content.anchoredPosition += new Vector2(-1280, 0);
		// Invoking onValueChanged by hand runs Swipe, as a real drag would. A drag of one full
		// house width lands on -3840 and shows "4/6".
		carousel.scrollView.onValueChanged.Invoke(content.anchoredPosition);
		Assert.Equal("4/6", carousel.housesCounter.text);
		Assert.Equal(-3840, content.anchoredPosition.x);

		// The left button glides back one house within 0.6 s and clears isScrolling.
		carousel.ButtonPress("left");
		Host.Run(0.6f);
		Assert.False(carousel.isScrolling);
		Assert.Equal("3/6", carousel.housesCounter.text);
		Assert.Equal(-2560, content.anchoredPosition.x);

		HouseCounter counter = Play.Add<HouseCounter>("HouseCounter");
		counter.gameObject.AddComponent<Text>();
		// With max 2, the test expects two calls of 1 to end at "2/2".
		counter.max = 2;
		Host.Frame();
		counter.CurrentHouseCounter(1);
		counter.CurrentHouseCounter(1);
		Assert.Equal("2/2", counter.GetComponent<Text>().text);
	}

	[Fact]
	public void CarouselArrowsFollowTheEndsAndSmallDriftGlides() {
		FixedScroll carousel = Carousel(0);
		// At focus 0 the left arrow is expected to be disabled.
		Assert.False(carousel.pointerArrows[0].interactable);
		RectTransform content = carousel.GetComponent<RectTransform>();
		// A drift of only 100 units starts a glide that ends on the second house, "2/6", with both
		// arrows enabled again.
		content.anchoredPosition += new Vector2(-100, 0);
		carousel.scrollView.onValueChanged.Invoke(content.anchoredPosition);
		Assert.True(carousel.isScrolling);
		Host.Run(0.6f);
		Assert.Equal("2/6", carousel.housesCounter.text);
		Assert.True(carousel.pointerArrows[0].interactable && carousel.pointerArrows[1].interactable);
	}

	[Fact]
	public void ZoomAndForegroundSlide() {
		FixedScroll carousel = Carousel(0);
		ScaleHouse house = Host.Make("House", null, typeof(RectTransform), typeof(ScaleHouse)).GetComponent<ScaleHouse>();
		house.ScrollView = carousel.gameObject;
		house.ZoomIn = Play.Add<Button>("ZoomIn");
		house.ZoomOut = Play.Add<Button>("ZoomOut");
		house.LevelTree = Host.Make("LevelTree", null);
		ForegroundSlide slide = Host.Make("Foreground", null, typeof(RectTransform), typeof(ForegroundSlide)).GetComponent<ForegroundSlide>();
		slide.containerBackground = Host.Make("Background", null, typeof(RectTransform)).GetComponent<RectTransform>();
		Host.Frame();
		Assert.False(house.LevelTree.activeSelf);
		house.ChangeState("Increasing");
		slide.ChangeState("Increasing");
		// After 2 s of Increasing, the house is expected at scale 1.3 with LevelTree shown and
		// ZoomIn hidden. The foreground's right offset should be about 200 to 203, and its slide
		// back to Idle.
		Host.Run(2);
		Assert.Equal(1.3f, house.transform.localScale.x, 3);
		Assert.True(house.LevelTree.activeSelf && !house.ZoomIn.gameObject.activeSelf);
		Assert.InRange(slide.GetComponent<RectTransform>().offsetMax.x, 200, 203);
		Assert.Equal(ForegroundSlide.SlideStatus.Idle, slide.slideStatus);
		// The ZoomOut button and a Decreasing slide reverse this: scale 1, LevelTree hidden,
		// offset between -3 and 0.
		house.ZoomOut.onClick.Invoke();
		slide.ChangeState("Decreasing");
		Host.Run(2);
		Assert.Equal(1, house.transform.localScale.x, 3);
		Assert.False(house.LevelTree.activeSelf);
		Assert.InRange(slide.GetComponent<RectTransform>().offsetMax.x, -3, 0);
	}

	[Fact]
	public void J10_SlideInPanels() {
		SettingsButton settings = null;
		SyladexGames games = null;
		Play.Scene("MainMenu", () => {
			settings = Play.Add<SettingsButton>("Settings");
			settings.ButtonContainer = Host.Make("Container", null, typeof(Animation));
			games = Host.Make("Games", null, typeof(Animation), typeof(SyladexGames)).GetComponent<SyladexGames>();
			games.screenShadow = Host.Make("Shadow", null);
			games.screenShadow.SetActive(false);
		});
		Host.Frame();
		// The first call opens both panels: both SlideIn animations play and the shadow appears.
		settings.Interacted(true);
		games.Interacted(true);
		Host.Frame();
		Assert.True(settings.ButtonContainer.animation.IsPlaying("SettingsSlideIn"));
		Assert.True(games.animation.IsPlaying("SyladexSlideIn") && games.screenShadow.activeSelf);
		// A second call right after opening leaves both interacted flags false.
		settings.Interacted(true);
		games.Interacted(true);
		Assert.False(settings.interacted || games.interacted);
		Host.Frame();
		// Only the third call, after another frame, plays both slide-out animations, hides the
		// shadow and marks settings as Hiden.
		settings.Interacted(true);
		games.Interacted(true);
		Host.Frame();
		Assert.Equal("SettingsSlideOut", settings.ButtonContainer.animation.lastPlayed);
		Assert.Equal(SettingsButton.ContainerState.Hiden, settings.containerState);
		Assert.True(games.animation.IsPlaying("SyladexSlideOut") && !games.screenShadow.activeSelf);
	}

	[Fact]
	public void J11_UnlockAllLevels() {
		Play.Scene("Cheat", () => Play.Add<UnlockAllLevels>("Unlock"));
		Host.Frame();
		// Sample levels from worlds 1 to 3, including the secret 3_26, must all hold 3 stars.
		foreach(string level in new[] { "1_1", "2_13", "3_26" }) Assert.Equal(3, PlayerPrefs.GetInt(level + "_stars"));
	}

	[Fact]
	public void J12_SoundSettings() {
		MuteControl sfx = null, ost = null;
		AudioSource music = null;
		// Index 0 is the sprite for sound on and index 1 for sound off.
		Sprite[] sprites = { new Sprite { name = "on" }, new Sprite { name = "off" } };
		Play.Scene("MainMenu", () => {
			sfx = Host.Make("SFX", null, typeof(Image), typeof(MuteControl)).GetComponent<MuteControl>();
			ost = Host.Make("OST", null, typeof(Image), typeof(MuteControl)).GetComponent<MuteControl>();
			sfx.SFX = ost.OST = true;
			sfx.buttonStatesImg = ost.buttonStatesImg = sprites;
			music = Host.Make("Music", null, typeof(AudioSource), typeof(CheckIfCanPlay)).GetComponent<AudioSource>();
			music.GetComponent<CheckIfCanPlay>().checkOST = true;
		});
		// The first toggle writes MuteSFX as 0 and creates the MuteOST key. A second OST toggle
		// stores 1, shows "off" and, after a frame, mutes the music through CheckIfCanPlay. A
		// third toggle reverses both.
		sfx.MuteSFX();
		ost.MuteOST();
		Assert.Equal(0, PlayerPrefs.GetInt("MuteSFX"));
		Assert.True(PlayerPrefs.HasKey("MuteOST"));
		ost.MuteOST();
		sfx.MuteSFX();
		Host.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("MuteOST"));
		Assert.Equal("off", ost.GetComponent<Image>().sprite.name);
		Assert.True(music.mute);
		ost.MuteOST();
		Host.Frame();
		Assert.Equal("on", ost.GetComponent<Image>().sprite.name);
		Assert.False(music.mute);
	}
}
