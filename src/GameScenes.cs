/*
 * Builds each scene in code and registers the builders with SceneManager under MainMenu, Game and
 * LoadingScene, so that loading a name creates that scene's camera, managers, canvas and UI. It
 * sets every script's public references and binds each button's click to a script method. Register
 * has to run before the first scene loads, and its sceneLoaded handler then starts the main menu's
 * first state or sends the loading scene on to the scene it was given. The helpers at the end
 * create children without moving them into world space, give UI objects a RectTransform, and wrap
 * buttons, labels, panels and hiders so each builder reads as a list of parts. Objects used as
 * templates are built under an inactive Prefabs object.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes and builds each in code as Unity would load it, with the
/// objects its scripts need, their fields wired and their buttons' clicks pointed at the scripts.
/// </summary>
public static class GameScenes
{
	public static void Register()
	{
		SceneManager.Register("MainMenu", BuildMainMenu);
		SceneManager.Register("Game", BuildGame);
		SceneManager.Register("LoadingScene", BuildLoadingScene);
		// Removing before adding leaves a single subscription even if Register runs more than
		// once.
		SceneManager.sceneLoaded -= HandleSceneLoaded;
		SceneManager.sceneLoaded += HandleSceneLoaded;
	}

	static void HandleSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		if (scene.name == "MainMenu")
		{
			// Every load of the main menu, not just the first, puts it back in the PressStart
			// state.
			MainMenuEvents.MainMenuStateEvent(MainMenuEvents.MainMenuState.PressStart);
		}
		else if (scene.name == "LoadingScene")
		{
			// The loading scene is only a step: as soon as it has loaded, the scene stored in
			// LoadingSceneManager.sceneToLoad is loaded.
			SceneManager.LoadScene(LoadingSceneManager.sceneToLoad);
		}
	}

	#region scenes
	static void BuildMainMenu()
	{
		// Each builder makes its own camera, because loading a scene builds it from nothing.
		MakeCamera();
		new GameObject("GameServicesManager", typeof(GameServicesManager));
		new GameObject("SoundManager", typeof(SoundManager));
		IAPManager iap = MakeIAP();
		MainMenuAnalyticsManager analytics = new GameObject("Analytics").AddComponent<MainMenuAnalyticsManager>();
		// The canvas has no parent, and every UI part of the scene hangs under it.
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;

		BgScrollerUI scroller = Add<BgScrollerUI>("Background", canvas);
		scroller.scrollSpeed = 20f;
		scroller.childImage = Add<Image>("BackgroundTile", scroller.transform).rectTransform;

		MainMenuStartScreen start = Add<MainMenuStartScreen>("StartScreen", canvas);
		start.bg = Add<Image>("TitleBackground", start.transform);
		start.logo = Add<Image>("Logo", start.transform);
		start.touchToStartText = Label("TouchToStart", start.transform, Localization.GetLocalizedString("ID_PRESS_START"));
		// The start button calls ButtonDown and then HideStartScreen, in that order, from one
		// listener.
		start.pressStartButton = MakeButton("PressStart", start.transform, () =>
		{
			start.ButtonDown();
			start.HideStartScreen();
		}).gameObject;
		MainMenuUIManager ui = Add<MainMenuUIManager>("MainMenuUI", canvas);
		ui.StartScreen = start;

		ui.HUD = Panel<MainMenuHUD>("HUD", canvas);
		ui.HUD.starHolder = Add<StarHolder>("StarHolder", ui.HUD.transform);
		ui.HUD.starHolder.totalStarsLabel = Label("TotalStars", ui.HUD.starHolder.transform);
		MakeButton("LevelPacks", ui.HUD.transform, ui.ShowLevelPackScreen);
		MakeButton("Cinematics", ui.HUD.transform, ui.ShowCinematics);
		// The lambda reads GameServicesManager.instance when the button is clicked, not while the
		// scene is built.
		MakeButton("Achievements", ui.HUD.transform, () => GameServicesManager.instance.ShowGameService());
		ui.settingsButton = MakeButton("Settings", canvas, ui.ShowSettings).gameObject;

		// The settings screen gets an Image because its hider is given that Image on the next
		// lines.
		MainMenuSettings settings = Make("SettingsScreen", canvas, typeof(RectTransform), typeof(Image)).AddComponent<MainMenuSettings>();
		settings.settingsHider = Hider(settings.gameObject);
		settings.settingsHider.image = settings.GetComponent<Image>();
		// An empty array, not null, so code that loops over the hiders finds nothing to do.
		settings.hiders = new UIHider[0];
		settings.analyticsManager = analytics;
		settings.mainPanel = Panel<UIPanel>("SettingsMain", settings.transform);
		Transform main = settings.mainPanel.transform;
		MakeButton("SettingsClose", main, ui.HideSettings);
		MakeButton("Support", main, settings.ShowSupport);
		MakeButton("Credits", main, settings.ShowCredits);
		MakeButton("Language", main, settings.ShowLanguage);
		MakeButton("SettingsCinematics", main, settings.ShowCinematics);
		MakeButton("Debug", main, settings.ShowDebugMenu);
		MakeButton("Shop", main, settings.ShowShop);
		MakeButton("ResetProgress", main, settings.ResetProgress);
		settings.musicToggleButton = IconToggle("Music", main, settings.MuteMusic);
		settings.sfxToggleButton = IconToggle("Sfx", main, settings.MuteSFX);
		settings.qualityToggleButton = QualityToggle(main, settings.ToggleQuality);
		settings.supportPanel = SubPanel("SupportPanel", settings.transform, "SupportClose", settings.HideSupport);
		settings.creditsPanel = SubPanel("CreditsPanel", settings.transform, "CreditsClose", settings.HideCredits);
		settings.languagePanel = SubPanel("LanguagePanel", settings.transform, "LanguageClose", settings.HideLanguage);
		// The language panel starts inactive; the support, credits and shop panels are left
		// active.
		settings.languagePanel.gameObject.SetActive(false);
		settings.shopPanel = SubPanel("ShopPanel", settings.transform, "ShopClose", settings.HideShop);
		// The shop script is added to the shop panel's own object, and it is linked back to the
		// settings screen.
		MakeShop(settings.shopPanel.gameObject, settings.shopPanel.transform, iap).mainMenu = settings;

		// The same debug panel is referenced by both the settings screen and the menu UI manager.
		MainMenuDebugPanel debug = Panel<MainMenuDebugPanel>("DebugPanel", settings.transform);
		debug.stateLabel = Label("DebugState", debug.transform);
		MakeButton("DebugToggle", debug.transform, debug.ToggleDebugMenu);
		MakeButton("DebugClose", debug.transform, settings.HideDebugMenu);
		settings.debugMenu = debug;
		ui.debugPanel = debug;

		MainMenuCinematicsScreen cinematics = Panel<MainMenuCinematicsScreen>("CinematicsScreen", canvas);
		cinematics.listLabel = Label("CinematicsList", cinematics.transform);
		cinematics.background = Add<Image>("CinematicsBackground", cinematics.transform).gameObject;
		// No click is bound to this button here.
		cinematics.closeButton = MakeUIButton<UIButton>("CinematicsClose", cinematics.transform, null);
		settings.cinematicsPanel = cinematics;
		ui.cinematicsScreen = cinematics;

		LevelPackPanel packs = Panel<LevelPackPanel>("LevelPackPanel", canvas);
		packs.packs = new[] { new LevelPackData { packID = "Default", title = "Default levels" } };
		packs.listLabel = Label("LevelPackList", packs.transform);
		// Only one pack is defined, and the info button always opens the first entry in the array,
		// read when it is clicked.
		MakeButton("LevelPackInfo", packs.transform, () => ui.ShowLevelPackInfoScreen(packs.packs[0]));
		MakeButton("LevelPacksClose", packs.transform, ui.HideLevelPackScreen);
		settings.levelPackPanel = packs;
		ui.levelPackPanel = packs;

		ui.levelPackInfoPanel = Panel<LevelPackInfoPanel>("LevelPackInfoPanel", canvas);
		ui.levelPackInfoPanel.titleLabel = Label("LevelPackTitle", ui.levelPackInfoPanel.transform);
		MakeButton("LevelPackInfoClose", ui.levelPackInfoPanel.transform, ui.HideLevelPackInfoScreen);

		ui.SettingsScreen = settings;
		// Built last, so it is the canvas's last child and Unity UI draws it above the screens
		// made before it.
		ui.popupManger = MakePopup(canvas);
	}

	static void BuildGame()
	{
		MakeCamera();
		// The SoundManager is kept in a variable so it can be handed to ChapterHandler below.
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		IAPManager iap = MakeIAP();
		Transform prefabs = new GameObject("Prefabs").transform;
		// Deactivated before anything is built under it, so the templates below never wake, update
		// or render as long as they stay children of this object.
		prefabs.gameObject.SetActive(false);

		RoomManager rooms = new GameObject("RoomManager").AddComponent<RoomManager>();
		LevelManager levels = new GameObject("LevelManager").AddComponent<LevelManager>();
		levels.roomManager = rooms;
		levels.levelHolder = new GameObject("Level").transform;
		levels.roomPrefab = MakeRoomPrefab(prefabs);
		levels.characterPrefab = MakeCharacterPrefab(prefabs);

		ChapterHandler chapters = new GameObject("ChapterHandler").AddComponent<ChapterHandler>();
		chapters.soundManager = sound;
		chapters.levelManager = levels;
		chapters.backgroundHolder = new GameObject("Backgrounds").transform;
		// One background template per chapter: with Defines.totalChapters at 5, the loop builds
		// "Chapter 1 Background" through "Chapter 5 Background".
		chapters.backgroundPrefabs = new GameObject[Defines.totalChapters];
		for (int i = 0; i < chapters.backgroundPrefabs.Length; i++)
		{
			chapters.backgroundPrefabs[i] = MakeBackground("Chapter " + (i + 1) + " Background", prefabs);
		}
		chapters.levelPackBackgroundPrefab = MakeBackground("Level Pack Background", prefabs);

		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		// The FPS counter is placed on the canvas itself and later handed to the result screen.
		LorviroFPSCounter fps = canvas.gameObject.AddComponent<LorviroFPSCounter>();
		UIManager ui = Add<UIManager>("UI", canvas);
		ui.fader = Add<LoadingFader>("Fader", canvas);
		ui.fader.cover = Make("FaderCover", ui.fader.transform, typeof(RectTransform), typeof(CanvasGroup), typeof(Image)).GetComponent<CanvasGroup>();
		ui.Editor = Make("Editor", canvas, typeof(RectTransform));

		ui.HUD = Make("HUD", canvas, typeof(RectTransform));
		// The pause button sends the Paused game state directly; no script method sits between the
		// click and the event.
		MakeButton("Pause", ui.HUD.transform, () => GameEvents.GameStateEvent(GameEvents.GameState.Paused));
		HintUIManager hint = Add<HintUIManager>("HintUI", ui.HUD.transform);
		hint.roomManager = rooms;
		hint.hintLabel = Label("HintCount", hint.transform);
		MakeButton("Hint", hint.transform, hint.ShowHint);
		NumberRenderer movesCounter = Add<NumberRenderer>("MovesCounter", ui.HUD.transform);
		movesCounter.label = Label("MovesLabel", movesCounter.transform);
		movesCounter.numMesh = Add<NumberMesh>("MovesMesh", movesCounter.transform);
		// The two digit renderers are listed tens first, then ones.
		movesCounter.numMesh.digits = new[] { Add<MeshRenderer>("Tens", movesCounter.numMesh.transform), Add<MeshRenderer>("Ones", movesCounter.numMesh.transform) };
		ui.movesCounter = movesCounter;
		ActiveBlockersLabel blockers = Add<ActiveBlockersLabel>("BlockersLabel", ui.HUD.transform);
		blockers.label = blockers.gameObject.AddComponent<Text>();
		// The blockers label starts hidden; ActiveBlockersLabel.ToggleVisibility flips it.
		blockers.gameObject.SetActive(false);

		InputManager input = new GameObject("InputManager").AddComponent<InputManager>();
		input.roomManager = rooms;
		// The input manager gets the blockers label, which shows a count and one line for each
		// blocker.
		input.blockerLabel = blockers;
		input.loadingFader = ui.fader;

		PauseScreenManager pause = Add<PauseScreenManager>("PauseMenu", canvas);
		ui.pauseMenu = pause.gameObject;
		// The pause script's own object serves both as the UI's pause menu and as its screen
		// holder.
		pause.pauseScreenHolder = pause.gameObject;
		pause.LoadingScreenFader = ui.fader;
		// The pause screen gets its own AnalyticsManager, added to the pause object.
		pause.analyticsManager = pause.gameObject.AddComponent<AnalyticsManager>();
		// Hider reuses a CanvasGroup if the object has one and adds one otherwise.
		pause.pauseHider = Hider(Make("PauseBackground", pause.transform, typeof(RectTransform), typeof(Image)));
		pause.pauseHider.image = pause.pauseHider.GetComponent<Image>();
		pause.hiders = new UIHider[0];
		pause.pauseMenuPanel = Panel<UIPanel>("PausePanel", pause.transform);
		Transform panel = pause.pauseMenuPanel.transform;
		pause.CurrLevelLabel = Label("PauseLevel", panel);
		pause.DeviceIDLabel = Label("DeviceID", panel);
		MakeButton("Resume", panel, pause.ClosePauseMenu);
		MakeButton("Reset", panel, pause.ResetLevel);
		MakeButton("Menu", panel, pause.BackToMainMenu);
		MakeButton("PauseShop", panel, pause.OpenShop);
		MakeButton("PauseDebug", panel, pause.OpenDebugMenu);
		pause.previouseLevelButton = MakeIconButton("Previous", panel, pause.LoadPreviouseLevel);
		pause.nextLevelButton = MakeIconButton("Next", panel, pause.LoadNextLevel);
		pause.musicToggleButton = IconToggle("Music", panel, pause.MuteMusic);
		pause.sfxToggleButton = IconToggle("Sfx", panel, pause.MuteSfx);
		pause.qualityToggleButton = QualityToggle(panel, pause.ToggleQuality);
		pause.storeMenuPanel = Panel<UIPanel>("StorePanel", pause.transform);
		pause.shopHolder = Make("Shop", pause.transform, typeof(RectTransform));
		// As in the main menu, the shop script is added to the host object (here the pause
		// screen), while its labels and buttons go under the shop holder.
		MakeShop(pause.gameObject, pause.shopHolder.transform, iap).pauseScreen = pause;
		MakeButton("ShopClose", pause.shopHolder.transform, pause.CloseShop);
		pause.debugScreenHolder = Make("DebugScreen", pause.transform, typeof(RectTransform));
		Button debugClose = MakeButton("DebugClose", pause.debugScreenHolder.transform, pause.CloseDebugMenu);
		// The trigger is given the very button it sits on.
		debugClose.gameObject.AddComponent<BackEventTrigger>().button = debugClose;

		ResultScreenManager result = Add<ResultScreenManager>("ResultScreen", canvas);
		ui.resultScreen = result.gameObject;
		result.LoadingScreenFader = ui.fader;
		result.fpsCounter = fps;
		result.resultScreenHolder = Make("ResultHolder", result.transform, typeof(RectTransform));
		Transform holder = result.resultScreenHolder.transform;
		result.hiders = new[] { Hider(Make("ResultPanel", holder, typeof(RectTransform))) };
		result.CurrLevelLabel = Label("ResultLevel", holder);
		// One display per possible star: maxStarsPerLevel is 3, so the loop makes "Star 1" to
		// "Star 3" with starNumber 0 to 2.
		result.stars = new BigStarDisplay[Defines.maxStarsPerLevel];
		for (int i = 0; i < result.stars.Length; i++)
		{
			BigStarDisplay star = Add<BigStarDisplay>("Star " + (i + 1), holder);
			star.starNumber = i;
			star.emptyStarImage = Add<Image>("EmptyStar", star.transform);
			star.fullStarImage = Add<Image>("FullStar", star.transform);
			star.starGlow = Add<Image>("Glow", star.transform);
			star.flasher = Add<Image>("Flasher", star.transform);
			result.stars[i] = star;
		}
		result.saveReplayDataButton = MakeButton("SaveReplay", holder, result.SaveReplayData).gameObject;
		result.saveReplayWarningLabel = Label("ReplayWarning", holder, "Replay data exists").gameObject;
		result.cubeChar = Add<CubeCharResultScreenAnim>("CubeChar", holder);
		// The model is a child with a RectTransform, so the jump animation's local offsets are
		// measured from the CubeChar object.
		result.cubeChar.model = Make("CubeModel", result.cubeChar.transform, typeof(RectTransform)).transform;
		result.debugMenu = Add<ResultScreenDebugMenu>("ResultDebug", holder);
		result.debugMenu.cubeChar = result.cubeChar.gameObject;
		MakeButton("ResultDebugClose", result.debugMenu.transform, result.HideDebugMenu);
		MakeButton("ResultDebugOpen", holder, result.ShowDebugMenu);
		result.nextLevelButton = MakeIconButton("ResultNext", holder, result.LoadNextLevel);
		// 1 is the position in the icons array that MakeIconButton fills with the sprite named
		// NextIcon.
		result.nextLevelButton.UpdateIcon(1);
		MakeButton("ResultReset", holder, result.ResetLevel);
		MakeButton("ResultMenu", holder, () => result.BackToMainMenu());

		ui.popupManager = MakePopup(canvas);
	}

	static void BuildLoadingScene()
	{
		MakeCamera();
		// The loading scene holds only a camera and a "Loading" label; HandleSceneLoaded moves on
		// from it straight away.
		Label("Loading", Make("Canvas", null, typeof(RectTransform)).transform, "Loading");
	}
	#endregion

	#region parts
	static void MakeCamera()
	{
		GameObject go = new GameObject("Main Camera", typeof(Camera));
		// The MainMenuCamera tag is what Camera.main looks up. Placed at z = -10 and looking along
		// +z by default, the camera faces the origin.
		go.tag = "MainCamera";
		go.transform.position = new Vector3(0f, 0f, -10f);
	}

	static IAPManager MakeIAP()
	{
		IAPManager iap = new GameObject("IAPManager").AddComponent<IAPManager>();
		// A single consumable product, listed with the same ID for the store and for Android,
		// worth 5.
		iap.products = new[] { new IAPProduct { productID = "hints_5", AndroidProductID = "hints_5", type = ProductType.Consumable, amount = 5 } };
		return iap;
	}

	static ShopUIManager MakeShop(GameObject host, Transform holder, IAPManager iap)
	{
		// The shop script goes on the host object, but its parts go under the holder, which in the
		// game scene is a different object.
		ShopUIManager shop = host.AddComponent<ShopUIManager>();
		shop.IAPManager = iap;
		shop.currentHintLabel = Label("HintsOwned", holder);
		// The shop's blocker panel starts hidden.
		shop.blocker = Panel<SceneBlocker>("ShopBlocker", holder);
		shop.blocker.gameObject.SetActive(false);
		MakeHintButton("BuyHints", holder, "hints_5", 5);
		MakeHintButton("WatchAd", holder, "AD", 1);
		MakeButton("Restore", holder, iap.RestorePurchases);
		return shop;
	}

	static void MakeHintButton(string name, Transform parent, string productID, int hints)
	{
		// Built with no click, so Purchase can be added as a listener once the PurchaseHintButton
		// component exists.
		UIButton button = MakeUIButton<UIButton>(name, parent, null);
		PurchaseHintButton purchase = button.gameObject.AddComponent<PurchaseHintButton>();
		button.button.onClick.AddListener(purchase.Purchase);
		purchase.purchaseButton = button;
		purchase.generalProductID = productID;
		purchase.hintsToBuy = hints;
		purchase.amountLabel = Label("Amount", button.transform);
		purchase.loadingSpinner = Panel<UISpinner>("Spinner", button.transform);
	}

	static PopupManager MakePopup(Transform canvas)
	{
		PopupManager popup = Add<PopupManager>("Popup", canvas);
		popup.bgHider = Hider(Make("PopupBackground", popup.transform, typeof(RectTransform), typeof(Image)));
		// The cast holds because the object was created with a RectTransform.
		popup.holder = (RectTransform)Make("PopupHolder", popup.transform, typeof(RectTransform), typeof(CanvasGroup)).transform;
		popup.hiders = new[] { Hider(popup.holder.gameObject) };
		popup.headerLabel = LocalizedLabel("PopupHeader", popup.holder);
		popup.textLabel = LocalizedLabel("PopupText", popup.holder);
		popup.okButton = MakeUIButton<UIButton>("PopupOK", popup.holder, null);
		popup.okButtonHider = Hider(popup.okButton.gameObject);
		popup.okButtonIcon = Add<Image>("Icon", popup.okButton.transform);
		popup.cancelButton = MakeUIButton<UIButton>("PopupCancel", popup.holder, null);
		popup.CancelButtonHider = Hider(popup.cancelButton.gameObject);
		popup.cancelButtonIcon = Add<Image>("Icon", popup.cancelButton.transform);
		// The plain OK button starts hidden, and the three-button row below starts with all its
		// buttons hidden.
		popup.okButton.gameObject.SetActive(false);

		ThreeButtonHolder three = Add<ThreeButtonHolder>("PopupThreeButtons", popup.holder);
		three.okButton = MakeUIButton<UIButton>("PopupThreeOK", three.transform, null);
		three.cancelButton = MakeUIButton<UIButton>("PopupThreeCancel", three.transform, null);
		three.thirdButton = MakeUIButton<UIButton>("PopupThird", three.transform, null);
		// Each of the three buttons gets its own hider, kept in OK, cancel, third order.
		three.buttons = new[] { Hider(three.okButton.gameObject), Hider(three.cancelButton.gameObject), Hider(three.thirdButton.gameObject) };
		foreach (UIHider button in three.buttons)
		{
			button.gameObject.SetActive(false);
		}
		popup.threeButtonHolder = three;
		return popup;
	}

	static GameObject MakeRoomPrefab(Transform parent)
	{
		Room room = Make("Room", parent, typeof(BoxCollider)).AddComponent<Room>();
		room.roomCollider = room.GetComponent<BoxCollider>();
		// The room's collider is a square of Room.roomSize on each side and 0.2 deep.
		room.roomCollider.size = new Vector3(Room.roomSize, Room.roomSize, 0.2f);
		room.collectible = Make("Collectible", room.transform, typeof(BoxCollider));
		room.collectible.tag = "Collectible";
		// The collectible sits at half a unit on each axis from the room's origin, with a smaller
		// collider of its own; its tag marks it out from the room's collider.
		room.collectible.transform.localPosition = new Vector3(0.5f, 0.5f, 0.5f);
		room.collectible.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.2f);
		return room.gameObject;
	}

	static GameObject MakeCharacterPrefab(Transform parent)
	{
		Character character = Make("Character", parent).AddComponent<Character>();
		CharacterAnimation animation = character.gameObject.AddComponent<CharacterAnimation>();
		animation.character = character;
		animation.model = Make("Model", character.transform).transform;
		// The model starts inactive; Show turns it on and scales it up from zero.
		animation.model.gameObject.SetActive(false);
		// Character and CharacterAnimation reference each other, and Walk reads moveTimePerRoom
		// from the Character.
		character.characterAnimation = animation;
		return character.gameObject;
	}

	/// <summary>
	/// Three scrolling layers whose colours BGHolder darkens at the exit, and a turning detail
	/// shown on high quality only.
	/// </summary>
	static GameObject MakeBackground(string name, Transform parent)
	{
		BGHolder background = Make(name, parent).AddComponent<BGHolder>();
		// Render queues 3000, 3010 and 3020 rise from back to front, so the back layer draws
		// first. The front layer's scroll speed, 1.5, is three times the back layer's 0.5.
		background.backRenderQueue = Layer("Back", background.transform, 3000, 0.5f);
		background.middleRenderQueue = Layer("Middle", background.transform, 3010, 1f);
		background.frontRenderQueue = Layer("Front", background.transform, 3020, 1.5f);
		background.middleRenderQueue.gameObject.AddComponent<UVAnimator>().colorOffset = new Vector2(0.01f, 0f);
		// The front layer's mesh gets four UVs, one for each corner of a quad.
		background.frontRenderQueue.gameObject.AddComponent<MeshFilter>().mesh.uv = new[] { Vector2.zero, new Vector2(1f, 0f), new Vector2(0f, 1f), Vector2.one };
		UVHelper uv = background.frontRenderQueue.gameObject.AddComponent<UVHelper>();
		uv.excludes = new int[0];
		uv.tiling = new Vector2(2f, 1f);
		GameObject detail = Make("HighQualityDetail", background.transform, typeof(MeshRenderer));
		// This detail is excluded on low quality and keeps turning about the z axis.
		detail.AddComponent<QualityEnabler>().enabledOnLow = false;
		detail.AddComponent<Rotator>().speed = new Vector3(0f, 0f, 10f);
		return background.gameObject;
	}

	static RenderQueue Layer(string name, Transform parent, int queue, float speed)
	{
		// Every layer is a MeshRenderer with a RenderQueue that has no extra renderers, and a mesh
		// scroller with a tile size of 20.
		RenderQueue layer = Make(name, parent, typeof(MeshRenderer)).AddComponent<RenderQueue>();
		layer.additionalRenderers = new Renderer[0];
		layer.renderQueue = queue;
		BgScrollerMesh scroller = layer.gameObject.AddComponent<BgScrollerMesh>();
		scroller.scrollSpeed = speed;
		scroller.tileSize = 20f;
		return layer;
	}
	#endregion

	#region UI helpers
	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		// The GameObject constructor adds each listed component; passing no types gives a bare
		// object with just a Transform.
		GameObject go = new GameObject(name, types);
		if (parent != null)
		{
			// worldPositionStays false keeps the child's local position, rotation and scale as
			// they are, so it is not shifted to make up for the parent's transform.
			go.transform.SetParent(parent, false);
		}
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		// Adding RectTransform first turns the object into a UI object before the component itself
		// is added.
		return Make(name, parent, typeof(RectTransform)).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		// The text defaults to empty, and Host.ListTexts skips empty texts.
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static LocalizedText LocalizedLabel(string name, Transform parent)
	{
		LocalizedText label = Add<LocalizedText>(name, parent);
		// The LocalizedText drives a Text that sits on its own object.
		label.textComponent = label.gameObject.AddComponent<Text>();
		return label;
	}

	static Button MakeButton(string name, Transform parent, UnityAction click)
	{
		Button button = Make(name, parent, typeof(RectTransform), typeof(Image)).AddComponent<Button>();
		// A null click is allowed; callers such as MakeHintButton add their listener once they
		// have built the component it needs.
		if (click != null)
		{
			button.onClick.AddListener(click);
		}
		return button;
	}

	static T MakeUIButton<T>(string name, Transform parent, UnityAction click) where T : UIButton
	{
		Button button = MakeButton(name, parent, click);
		T uiButton = button.gameObject.AddComponent<T>();
		uiButton.button = button;
		// The graphic is the Image that MakeButton created, which is why MakeIconButton and
		// IconToggle can cast it back to Image.
		uiButton.graphic = button.GetComponent<Image>();
		uiButton.label = LocalizedLabel("Label", button.transform);
		return uiButton;
	}

	static IconButton MakeIconButton(string name, Transform parent, UnityAction click)
	{
		IconButton button = MakeUIButton<IconButton>(name, parent, click);
		button.icon = (Image)button.graphic;
		button.icons = new[] { new Sprite { name = "MenuIcon" }, new Sprite { name = "NextIcon" } };
		return button;
	}

	static ToggleIconButton IconToggle(string name, Transform parent, UnityAction<bool> onToggle)
	{
		ToggleIconButton toggle = MakeUIButton<ToggleIconButton>(name, parent, null);
		toggle.icon = (Image)toggle.graphic;
		// Sprite names are built from the button's name; "Music", for example, gives "MusicOn" and
		// "MusicOff".
		toggle.onIcon = new Sprite { name = name + "On" };
		toggle.offIcon = new Sprite { name = name + "Off" };
		toggle.onToggle = onToggle;
		return toggle;
	}

	static ToggleTextButton QualityToggle(Transform parent, UnityAction<bool> onToggle)
	{
		ToggleTextButton toggle = MakeUIButton<ToggleTextButton>("Quality", parent, null);
		// The on and off texts are localization IDs, not the words that are shown.
		toggle.onText = "ID_QUALITY_HIGH";
		toggle.offText = "ID_QUALITY_LOW";
		toggle.onToggle = onToggle;
		return toggle;
	}

	static T Panel<T>(string name, Transform parent) where T : UIPanel
	{
		GameObject go = Make(name, parent, typeof(RectTransform), typeof(CanvasGroup));
		T panel = go.AddComponent<T>();
		// The group is the CanvasGroup that was created along with the object, so every panel has
		// one.
		panel.group = go.GetComponent<CanvasGroup>();
		return panel;
	}

	static UIPanel SubPanel(string name, Transform parent, string closeName, UnityAction close)
	{
		UIPanel panel = Panel<UIPanel>(name, parent);
		MakeButton(closeName, panel.transform, close);
		return panel;
	}

	static UIHider Hider(GameObject go)
	{
		UIHider hider = go.AddComponent<UIHider>();
		// Panels already carry a CanvasGroup, which is reused; any other object gets a new one.
		hider.group = go.GetComponent<CanvasGroup>() ?? go.AddComponent<CanvasGroup>();
		return hider;
	}
	#endregion
}
