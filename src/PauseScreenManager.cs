/*
 * Runs the in-game pause and store overlays from uiStateEvent. Both overlay states freeze time,
 * reset the one-shot button guard, show their panel and hook Escape to GoBack. Any other state
 * hides both panels and unhooks Escape. Reset, next, previous, main-menu and close each work once
 * per opening through buttonPressed. BackToMainMenu restores the time scale only in
 * LoadLoadingSceen, after the loading fade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PauseScreenManager : MonoBehaviour {
	public GameObject pauseScreenHolder;
	public GameObject debugScreenHolder;
	public GameObject shopHolder;
	public LoadingFader LoadingScreenFader;

	public Text CurrLevelLabel;
	public Text DeviceIDLabel;

	public ToggleIconButton musicToggleButton;
	public ToggleIconButton sfxToggleButton;
	public ToggleTextButton qualityToggleButton;

	public IconButton previouseLevelButton;
	public IconButton nextLevelButton;

	public UIHider[] hiders;
	public UIHider pauseHider;
	public UIPanel pauseMenuPanel;
	public UIPanel storeMenuPanel;
	public AnalyticsManager analyticsManager;

	private UIEvents.UIState currState;
	private bool buttonPressed;

	#region MonoBehaviour Functions
	void OnEnable() {
		UIEvents.uiStateEvent += HandleUIStateEvent;
	}

	void OnDisable() {
		UIEvents.uiStateEvent -= HandleUIStateEvent;
	}

	void Awake() {
		LoadingScreenFader.Initialize();
		// Turning the debug holder on here lets components under it run their Awake before Start
		// turns it off again.
		debugScreenHolder.SetActive(true);
	}

	void Start () {
		musicToggleButton.DirtyToggled = PlayerPrefs.GetInt("musicMuted") == 0;
		sfxToggleButton.DirtyToggled = PlayerPrefs.GetInt("sfxMuted") == 0;
		qualityToggleButton.DirtyToggled = QualityManager.qualityState == QualityManager.QualityState.high;

		debugScreenHolder.SetActive(false);
		shopHolder.SetActive(false);
	}
	#endregion

	private void ShowMenuBackground() {
	}

	private void HandleUIStateEvent(UIEvents.UIState state) {
		currState = state;

		if (currState == UIEvents.UIState.pauseMenuShowing) {
			buttonPressed = false;
			// A time scale of 0 freezes scaled-time updates while paused. PopupManager.Hide
			// switches its tweens to unscaled time in that case.
			Time.timeScale = 0;

			bool isFirstLevel = true;
			bool isLastlevel = true;

			if (LevelPackManager.isDefaultLevels) {
				// Default levels count as first only at chapter 0, level 0. Packs ignore the
				// chapter, so level 0 of any pack is first, while chapter 1, level 0 of the
				// default levels is not.
				isFirstLevel = TrackingManager.tracker.currChapter == 0 && TrackingManager.tracker.currLevel == 0;
			} else if (TrackingManager.tracker.currLevel > 0) {
				isFirstLevel = false;
			}

			isLastlevel = !PlayerPrefsManager.instance.IsNextLevelAvailable(TrackingManager.tracker.currChapter, TrackingManager.tracker.currLevel);

			string current = string.Empty;

			if (LevelPackManager.isDefaultLevels) {
				// Labels are 1-based: default chapter 0, level 4 reads "1-5", and pack level 4
				// reads "5".
				current = (TrackingManager.tracker.currChapter + 1).ToString() + "-" + (TrackingManager.tracker.currLevel + 1).ToString();
			} else {
				current = (TrackingManager.tracker.currLevel + 1).ToString();
			}

			CurrLevelLabel.text = current;
			DeviceIDLabel.text = SystemInfo.deviceModel + " " + SystemInfo.operatingSystem;

			previouseLevelButton.Disabled = isFirstLevel;
			Debug.Log("Is Next level unlocked : " + PlayerPrefsManager.instance.IsNextLevelAvailable(TrackingManager.tracker.currChapter, TrackingManager.tracker.currLevel));
			nextLevelButton.Disabled = isLastlevel;

			pauseHider.fadeImage = true;
			pauseHider.Show();

			storeMenuPanel.Hide(0f);
			pauseMenuPanel.Show();
			// Removing the handler before adding it keeps repeated state events from subscribing
			// GoBack twice. Removing an absent handler is a no-op.
			GameEvents.escapePressedEvent -= GoBack;
			GameEvents.escapePressedEvent += GoBack;
		} else if (currState == UIEvents.UIState.storeScreenShowing) {
			buttonPressed = false;
			Time.timeScale = 0;
			analyticsManager.StartStoreTracking();

			pauseHider.fadeImage = true;
			pauseHider.Show();

			pauseMenuPanel.Hide(0f);
			storeMenuPanel.Show();
			GameEvents.escapePressedEvent -= GoBack;
			GameEvents.escapePressedEvent += GoBack;
		} else {
			pauseHider.fadeImage = false;
			pauseHider.Hide();

			pauseMenuPanel.Hide();
			storeMenuPanel.Hide();
			GameEvents.escapePressedEvent -= GoBack;
		}
	}

	private void GoBack() {
		Debug.Log("Pause menu go back");
		ClosePauseMenu();
	}

	public void ResetLevel() {
		// The flag is reset only when the pause menu or the store is shown again. This stops double
		// taps from firing two level changes.
		if (buttonPressed) {
			return;
		}

		buttonPressed = true;
		ResumeGame();
		SystemEvents.LevelResetEvent();
	}

	public void LoadNextLevel() {
		if (buttonPressed) {
			return;
		}

		buttonPressed = true;
		ResumeGame();
		SystemEvents.NextLevelEvent();
	}

	public void LoadPreviouseLevel() {
		if (buttonPressed) {
			return;
		}

		buttonPressed = true;
		ResumeGame();
		SystemEvents.PreviouseLevelEvent();
	}

	/// <summary>
	/// The time scale stays at 0 during the loading fade and is restored in LoadLoadingSceen just
	/// before the scene changes.
	/// </summary>
	public void BackToMainMenu() {
		if (buttonPressed) {
			return;
		}

		buttonPressed = true;
		LoadingScreenFader.FadeIn(LoadLoadingSceen, true, 0.25f);
	}

	void LoadLoadingSceen() {
		Time.timeScale = 1f;
		// The static field tells LoadingScene where to go next: "MainMenu" for the default levels
		// and "LevelPackScene" for a pack.
		LoadingSceneManager.sceneToLoad = LevelPackManager.isDefaultLevels ? "MainMenu" : "LevelPackScene";
		SceneManager.LoadScene("LoadingScene");
	}

	public void ClosePauseMenu() {
		if (buttonPressed) {
			return;
		}

		buttonPressed = true;

		// Store tracking started in the storeScreenShowing branch is closed only when closing from
		// that state.
		if (currState == UIEvents.UIState.storeScreenShowing) {
			analyticsManager.LeaveStore();
		}

		ResumeGame();
		GameEvents.GameStateEvent(GameEvents.GameState.Playing);
	}

	public void ResumeGame() {
		Time.timeScale = 1f;
	}

	public void MuteAudio() {
		SystemEvents.MuteEvent(!SoundManager.currentlyMuted, SoundManager.AudioType.all);
	}

	public void MuteMusic(bool mute) {
		SystemEvents.MuteEvent(!mute, SoundManager.AudioType.music);
	}

	public void MuteSfx(bool mute) {
		SystemEvents.MuteEvent(!mute, SoundManager.AudioType.sfx);
	}

	public void ToggleQuality(bool highQuality) {
		QualityManager.SetQuality(highQuality);
	}

	public void OpenShop() {
		shopHolder.SetActive(true);
	}

	public void CloseShop() {
		shopHolder.SetActive(false);
	}

	public void OpenDebugMenu() {
		debugScreenHolder.SetActive(true);
	}

	public void CloseDebugMenu() {
		debugScreenHolder.SetActive(false);
	}
}
