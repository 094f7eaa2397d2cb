/*
 * Runs the main menu's settings screen: a main panel that trades places with sub-panels (debug,
 * cinematics, credits, language, shop). Opening a sub-panel hides the main panel, and closing it
 * shows the main panel again. Show and Hide also fade a shared UIHider and report entering and
 * leaving to an optional analytics manager. Leaving is reported only after Show has run once. The
 * audio and quality toggles are seeded at Start and forward changes through SystemEvents and
 * QualityManager. ClearData wipes stored progress for the default levels and each level pack, then
 * reloads the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuSettings : MonoBehaviour {
	public UIPanel mainPanel;
	public MainMenuDebugPanel debugMenu;
	public UIPanel supportPanel;
	public MainMenuCinematicsScreen cinematicsPanel;
	public UIPanel creditsPanel;
	public UIPanel shopPanel;
	public UIPanel languagePanel;
	public MainMenuAnalyticsManager analyticsManager;
	public LevelPackPanel levelPackPanel;
	public ToggleIconButton musicToggleButton;
	public ToggleIconButton sfxToggleButton;
	public ToggleTextButton qualityToggleButton;

	public UIHider[] hiders;
	public UIHider settingsHider;

	private GameObject GO;

	/// <summary>
	/// Set by Show and never cleared, so Hide reports leaving the settings only once the screen has
	/// really been opened. MainMenuUIManager.Awake calls Hide at startup, and this flag keeps that
	/// call from being reported.
	/// </summary>
	private bool haveBeenOpened;

	#region MonoBehaviour Functions
	/// <summary>
	/// Sub-panels are hidden with a zero duration so they start out of view with no visible
	/// animation.
	/// </summary>
	void Awake() {
		GO = this.gameObject;

		debugMenu.Hide();
		supportPanel.Hide(0f);
		cinematicsPanel.Hide(0f);
		creditsPanel.Hide(0f);
		shopPanel.Hide(0f);
	}

	void Start() {
		// PlayerPrefs.GetInt returns 0 for a missing key, so both audio toggles start on until a
		// non-zero mute flag has been stored.
		musicToggleButton.DirtyToggled = PlayerPrefs.GetInt("musicMuted") == 0;
		sfxToggleButton.DirtyToggled = PlayerPrefs.GetInt("sfxMuted") == 0;
		qualityToggleButton.DirtyToggled = QualityManager.qualityState == QualityManager.QualityState.high;
	}

	#endregion
	#region UI Transitions

	public void Show() {
		haveBeenOpened = true;
		if (analyticsManager != null) {
			analyticsManager.StartMainMenuSettingsTracking();
		}

		GO.SetActive(true);
		settingsHider.fadeImage = true;
		settingsHider.Show();
		ShowMainMenu();
	}

	public void Hide() {
		// GO is filled lazily because Hide may run before this component's own Awake, for example
		// when MainMenuUIManager.Awake calls it.
		if (GO == null) {
			GO = this.gameObject;
		}

		settingsHider.fadeImage = false;
		settingsHider.Hide();
		HideMainMenu();

		if (haveBeenOpened && analyticsManager != null) {
			// The pack suffix is empty for the default levels and otherwise "_" plus the pack ID;
			// for example, pack ID "p1" gives "_p1".
			analyticsManager.LeaveMainMenuSettings(LevelPackManager.isDefaultLevels ? string.Empty : "_" + LevelPackManager.currPackData.packID);
		}
	}

	public void ShowMainMenu() {
		mainPanel.Show();
	}

	public void HideMainMenu() {
		mainPanel.Hide();
	}

	public void ShowDebugMenu() {
		debugMenu.Show();
		HideMainMenu();
	}

	public void HideDebugMenu() {
		debugMenu.Hide();
		ShowMainMenu();
	}
	#endregion

	public void ResetProgress() {
		// Only the ok button is wired to ClearData. The popup has no cancel callback, so answering
		// no leaves the data untouched.
		UIEvents.ShowPopupEventEvent(new PopupData() { header = "ID_POPUP_HEADER_WARNING", text = "ID_CLEAR_DATA_WARNING", okButtonText = "ID_POPUP_YES", cancelButtonText = "ID_POPUP_NO", okCallback = ClearData });
	}

	public void ClearData() {
		// Progress is cleared by overwriting keys rather than deleting them. Other stored keys,
		// such as the mute flags read in Start, are kept.
		PlayerPrefs.SetString("completedLevels", string.Empty);
		PlayerPrefs.SetString("starList", string.Empty);

		PlayerPrefs.SetInt("currentlevel", 0);
		PlayerPrefs.SetInt("VideoShown", 0);
		PlayerPrefs.SetInt("OutroShown", 0);
		PlayerPrefs.SetInt("LongOutroShown", 0);

		// Each pack's keys are the base key with the pack ID appended, so pack "p1" clears
		// "completedLevelsp1" and "starListp1".
		string[] levelPackIDs = levelPackPanel.GetLevelPackIDs();
		for (int i = 0, isize = levelPackIDs.Length; i < isize; i++) {
			string packID = levelPackIDs[i];
			PlayerPrefs.SetString("completedLevels" + packID, string.Empty);
			PlayerPrefs.SetString("starList" + packID, string.Empty);
		}

		// Saving before the reload writes the cleared values to disk, so the reloaded scene reads
		// the reset progress.
		PlayerPrefs.Save();

		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void PlayVideo() {
		// Resets only the VideoShown flag that ClearData also clears, then reloads the current
		// scene.
		PlayerPrefs.SetInt("VideoShown", 0);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void ShowSupport() {
		Application.OpenURL("https://support.example/warpshift/");
	}

	public void HideSupport() {
		supportPanel.Hide(0f);
		ShowMainMenu();
	}

	public void ShowCinematics() {
		// HideCinematics is passed as the callback, so the cinematics panel can bring the main
		// panel back by itself.
		cinematicsPanel.Show(HideCinematics, false);
		HideMainMenu();
	}

	public void HideCinematics() {
		cinematicsPanel.Hide(0f);
		ShowMainMenu();
	}

	public void ShowCredits() {
		creditsPanel.Show();
		HideMainMenu();
	}

	public void HideCredits() {
		creditsPanel.Hide(0f);
		ShowMainMenu();
	}

	public void ShowLanguage() {
		languagePanel.Show();
		HideMainMenu();
	}

	public void HideLanguage() {
		languagePanel.Hide(0f);
		ShowMainMenu();
	}

	public void ShowShop() {
		// With no network reach, only a one-button warning popup appears; the main panel stays and
		// no store tracking starts.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			UIEvents.ShowPopupEventEvent(new PopupData() { header = "ID_POPUP_HEADER_WARNING", text = "ID_POPUP_NO_NETWORK_CONNECTION", okButtonText = "ID_POPUP_OK" });
		} else {
			if (analyticsManager != null) {
				analyticsManager.StartMainMenuStoreTracking();
			}

			shopPanel.Show();
			HideMainMenu();
		}
	}

	public void HideShop() {
		shopPanel.Hide(0f);
		ShowMainMenu();

		if (analyticsManager != null) {
			// Leaving the store is reported with the same pack suffix that Hide uses when leaving
			// the settings.
			analyticsManager.LeaveMainMenuStore(LevelPackManager.isDefaultLevels ? string.Empty : "_" + LevelPackManager.currPackData.packID);
		}
	}

	public void MuteMusic(bool mute) {
		// The incoming flag is negated before it goes to MuteEvent, for music here and for SFX in
		// MuteSFX.
		SystemEvents.MuteEvent(!mute, SoundManager.AudioType.music);
	}

	public void MuteSFX(bool mute) {
		SystemEvents.MuteEvent(!mute, SoundManager.AudioType.sfx);
	}

	public void ToggleQuality(bool highQuality) {
		QualityManager.SetQuality(highQuality);
	}
}
