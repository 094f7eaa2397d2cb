/*
 * Drives the main menu scene through its clicks and checks what each screen, popup, saved setting
 * and log line shows afterwards. Each test starts from the clean state set by Play and then from
 * the main menu, which the constructor loads. Flags such as network reachability, store and ad
 * outcomes, and sign-in failure are set before the clicks they are meant to affect. Every Click
 * already waits a second, so the asserts read the screen after the menu has reacted.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Runs after the Play constructor has reset the shared state, so the scene loads on a clean
	/// save.
	/// </summary>
	public MenuTests()
	{
		Load("MainMenu");
	}

	[Fact]
	public void TitleFadesInAndAPressGoesToChapterSelect()
	{
		// Five seconds is long enough for both title elements to reach full alpha, compared to two
		// decimal places.
		Wait(5f);
		Assert.Equal(1f, Find<Image>("Logo").color.a, 2);
		Assert.Equal(1f, Find<Text>("TouchToStart").color.a, 2);
		Assert.False(Shown("HUD"));

		Click("PressStart");

		Assert.True(Shown("HUD"));
		Assert.False(Shown("StartScreen"));

		// The object is inactive when the component is added, so Awake has not run; Hide and then
		// Show must still activate the object and leave the logo fully white.
		GameObject title = new GameObject("Title", typeof(RectTransform));
		title.SetActive(false);
		MainMenuStartScreen notAwake = title.AddComponent<MainMenuStartScreen>();
		notAwake.logo = title.AddComponent<Image>();
		notAwake.touchToStartText = title.AddComponent<Text>();
		notAwake.Hide(true);
		notAwake.Show(true);
		Assert.True(title.activeSelf);
		Assert.Equal(Color.white, notAwake.logo.color);
	}

	[Fact]
	public void SettingsOpenItsPanelsAndClose()
	{
		Click("PressStart");
		Click("Settings");
		Assert.True(Shown("SettingsMain"));
		Assert.False(Shown("HUD"));

		// Support does not open a panel, so the only sign of it is the logged OpenURL call.
		Click("Support");
		Assert.Contains("OpenURL: https://", Log);
		Click("Credits");
		Assert.True(Shown("CreditsPanel"));
		Assert.False(Shown("SettingsMain"));
		Click("CreditsClose");
		Click("Language");
		Assert.True(Shown("LanguagePanel"));
		Click("LanguageClose");
		Click("SettingsCinematics");
		Assert.True(Shown("CinematicsScreen"));
		Click("CinematicsClose");
		// Play resets showDebugMenu to false, so this true can only come from the toggle.
		Click("Debug");
		Click("DebugToggle");
		Assert.True(Defines.showDebugMenu);
		Assert.Equal("Debug menu on", Text("DebugState"));
		Click("DebugClose");
		Assert.True(Shown("SettingsMain"));

		Click("SettingsClose");
		Assert.False(Shown("SettingsScreen"));
		Assert.True(Shown("HUD"));
		Assert.Contains("Analytics: mainmenu_settings visited for", Log);
	}

	[Fact]
	public void SettingsFromTheTitleGoBackToTheTitle()
	{
		bool blocked = false;
		// Only blocks raised with the ShowSettings identifier change the flag; any other
		// identifier leaves it as it was.
		MainMenuEvents.BlockInputEventHandler watch = (isBlocked, identifier, message) => blocked = identifier == "ShowSettings" ? isBlocked : blocked;
		MainMenuEvents.blockInputEvent += watch;
		Click("Settings");
		Assert.False(Shown("StartScreen"));
		Assert.True(blocked);
		Click("SettingsClose");
		// The handler is removed before the asserts because the event is static and would
		// otherwise outlive this test.
		MainMenuEvents.blockInputEvent -= watch;
		Assert.True(Shown("PressStart"));
		Assert.False(Shown("HUD"));
		Assert.False(blocked);
	}

	[Fact]
	public void TogglesMuteAndSetQualityAcrossScenes()
	{
		Click("Settings");
		// Each mute button flips its own key: Music twice goes 1 then back to 0, while sfxMuted
		// stays 0 until Sfx is pressed.
		Click("Music");
		Assert.Equal(1, PlayerPrefs.GetInt("musicMuted"));
		Assert.Equal(0, PlayerPrefs.GetInt("sfxMuted"));
		// Play starts every test at quality level 2, and one press drops it to 0.
		Click("Quality");
		Assert.Equal(0, QualitySettings.GetQualityLevel());
		Click("Music");
		Assert.Equal(0, PlayerPrefs.GetInt("musicMuted"));
		Click("Sfx");
		Assert.Equal(1, PlayerPrefs.GetInt("sfxMuted"));

		// The pause menu in the game scene must show what the main menu saved: the music and sound
		// buttons' toggled states, and the low-quality label for level 0.
		Load("Game");
		Click("Pause");
		Assert.True(Find<ToggleIconButton>("Music").DirtyToggled);
		Assert.False(Find<ToggleIconButton>("Sfx").DirtyToggled);
		Assert.Equal("Low quality", Find<ToggleTextButton>("Quality").label.textComponent.text);
		Click("Quality");
		Assert.Equal(2, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void ResetProgressAsksAndWipesOnYesOnly()
	{
		PlayerPrefs.SetString("completedLevels", "0");
		PlayerPrefs.SetString("starListp2", "0:3");
		// The pack list is replaced by a single pack p2, so the wipe is checked against that
		// pack's own star key, starListp2.
		Find<MainMenuUIManager>("MainMenuUI").levelPackPanel.packs = new[] { new LevelPackData { packID = "p2" } };
		Click("Settings");

		Click("ResetProgress");
		Assert.Equal("This wipes all your progress. Are you sure?", PopupText);
		// Cancel must close the popup and leave the saved levels untouched.
		Click("PopupCancel");
		Assert.Null(PopupText);
		Assert.Equal("0", PlayerPrefs.GetString("completedLevels"));

		Click("ResetProgress");
		Click("PopupOK");
		Assert.Equal(string.Empty, PlayerPrefs.GetString("completedLevels"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("starListp2"));
		Assert.True(Shown("PressStart"));
		Assert.False(Shown("SettingsScreen"));
	}

	[Fact]
	public void PopupsShowOneTwoOrThreeButtonsAndCallBack()
	{
		int pressed = 0;
		// The header is given as a key and shows as its localized text, while the body text is not
		// a key and shows unchanged.
		UIEvents.ShowPopupEventEvent(new PopupData { header = "ID_POPUP_HEADER_INFORMATION", text = "Ready text", okButtonText = "ID_POPUP_OK" });
		Wait(1f);
		Assert.Equal("Information", Text("PopupHeader"));
		Assert.Equal("Ready text", PopupText);
		Assert.False(Shown("PopupCancel"));
		Click("PopupOK");
		Assert.False(Shown("PopupOK"));

		Sprite icon = new Sprite();
		// A cancel icon must land on the Cancel button's Icon child, and pressing Cancel runs
		// cancelCallback, which sets pressed to 2.
		UIEvents.ShowPopupEventEvent(new PopupData { text = "Two", okButtonText = "ID_POPUP_YES", cancelIcon = icon, cancelCallback = () => pressed = 2 });
		Wait(1f);
		Assert.Same(icon, Find<UIButton>("PopupCancel").transform.Find("Icon").GetComponent<Image>().sprite);
		Click("PopupCancel");
		Assert.Equal(2, pressed);

		// With three button texts the OK button is not shown, the third button carries its own
		// label, and pressing it runs thirdCallback.
		UIEvents.ShowPopupEventEvent(new PopupData { text = "Three", okButtonText = "A", cancelButtonText = "B", thirdButtonText = "C", thirdCallback = () => pressed = 3 });
		Wait(1f);
		Assert.False(Shown("PopupOK"));
		Assert.Equal("C", Find<UIButton>("PopupThird").label.textComponent.text);
		Click("PopupThird");
		Assert.Equal(3, pressed);
		Assert.False(Shown("PopupThird"));
	}

	[Fact]
	public void ShopWarnsWithoutNetwork()
	{
		// The reachability set here overrides the local-network value Play sets, so the shop
		// refuses to open.
		Application.internetReachability = NetworkReachability.NotReachable;
		Click("Settings");
		Click("Shop");
		Assert.Equal("There is no network connection, so the shop cannot open.", PopupText);
		Assert.False(Shown("ShopPanel"));
	}

	[Fact]
	public void ShopPurchasesEndUnpaidUnlessPaid()
	{
		Click("Settings");
		Click("Shop");
		Assert.Equal("5 hints", Find<PurchaseHintButton>("BuyHints").amountLabel.text);
		Assert.Equal(string.Empty, Find<UIButton>("BuyHints").label.textComponent.text);

		// Without payNextPurchase the purchase fails: no hints are added and the shop blocker is
		// gone again.
		Click("BuyHints");
		Assert.Contains("OnPurchaseFailed", Log);
		Assert.Equal(0, HintManager.GetHints());
		Assert.False(Shown("ShopBlocker"));

		// The flag pays only the next purchase, which adds 5 hints and reports the new total in a
		// popup and in the owned label.
		UnityPurchasing.payNextPurchase = true;
		Click("BuyHints");
		Assert.Equal(5, HintManager.GetHints());
		Assert.Equal("5 hints were added. You have 5 hints now.", PopupText);
		Assert.Equal("5 hints", Text("HintsOwned"));

		Click("PopupOK");
		Click("Restore");
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Log);
	}

	[Fact]
	public void UnreachableStoreOffersARetry()
	{
		UnityPurchasing.storeUnreachable = true;
		// Clearing the controller again undoes any store setup done while the constructor loaded
		// the menu, so the direct InitializePurchasing call below meets the unreachable store.
		typeof(IAPManager).GetField("m_StoreController", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		Click("Settings");
		Click("Shop");
		Object.FindObjectOfType<IAPManager>().InitializePurchasing();
		Wait(1f);
		Assert.Equal("The store could not be reached. Try again?", PopupText);
		Assert.True(Find<UIButton>("BuyHints").Disabled);

		// The store becomes reachable before the retry, so OK initializes it and enables the buy
		// button.
		UnityPurchasing.storeUnreachable = false;
		Click("PopupOK");
		Assert.True(IAPManager.IsInitialized());
		Assert.False(Find<UIButton>("BuyHints").Disabled);
	}

	[Fact]
	public void RewardedAdAddsAHintOrSaysWhyNot()
	{
		Click("Settings");
		Click("Shop");
		Click("WatchAd");
		Assert.Equal(1, HintManager.GetHints());
		Assert.Equal("Thank you for watching. You have 1 hints now.", PopupText);
		Click("PopupOK");

		// After one successful ad adds a hint, a failed video and then a missing video each show
		// their own popup, and the count stays at 1.
		ISManager.adsFail = true;
		Click("WatchAd");
		Assert.Equal("The video could not be played. Try again later.", PopupText);
		Click("PopupOK");

		ISManager.rewardedAvailable = false;
		Click("WatchAd");
		Assert.Equal("There is no video to watch right now. Try again later.", PopupText);
		Assert.Equal(1, HintManager.GetHints());
	}

	[Fact]
	public void AchievementsUIListsWhenSignedInElseAPopup()
	{
		Assert.True(GameServicesManager.isConnected);
		Click("PressStart");
		Click("Achievements");
		Assert.Contains("Achievements: none", Log);

		PlayGamesPlatform.Instance.signInFails = true;
		// The old manager is destroyed so the reloaded menu makes a new one, which signs in with
		// signInFails set and stays signed out.
		Object.Destroy(GameServicesManager.instance.gameObject);
		Load("MainMenu");
		Click("PressStart");
		Click("Achievements");
		Assert.Equal("You are not signed in to the game service.", PopupText);
	}

	[Fact]
	public void LevelPacksAndCinematicsOpenFromTheMenu()
	{
		// Sets a save with completedLevels "14" before the pack and cinematics screens are opened.
		PlayerPrefs.SetString("completedLevels", "14");
		Click("PressStart");
		Click("LevelPacks");
		Assert.False(Shown("HUD"));
		Assert.Contains("Level packs: Default levels", Log);
		Click("LevelPackInfo");
		Assert.False(Shown("LevelPackPanel"));
		Assert.Equal("Default levels", Text("LevelPackTitle"));
		Click("LevelPackInfoClose");
		Assert.True(Shown("LevelPackPanel"));
		Click("LevelPacksClose");
		Assert.True(Shown("HUD"));

		Click("Cinematics");
		Assert.Equal("Intro, Chapter 1", Text("CinematicsList"));
		Click("CinematicsClose");
		Assert.True(Shown("HUD"));
	}
}
