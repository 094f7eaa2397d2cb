/*
 * Coordinates the main menu's screens from mainMenuStateEvent. PressStart animates the start
 * screen in and hides the HUD. ChapterSelect or LevelSelect shows the HUD and animates the start
 * screen out. Other states only update currState, and the stored state decides what closing the
 * settings returns to. Awake hides the HUD, start screen and settings, then initializes the popup,
 * debug and level-pack panels.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System.Collections;

using DG.Tweening;

public class MainMenuUIManager : MonoBehaviour {
	public MainMenuHUD HUD;
	public MainMenuStartScreen StartScreen;
	public MainMenuSettings SettingsScreen;

	public GameObject settingsButton;
	public PopupManager popupManger;
	public MainMenuDebugPanel debugPanel;
	public MainMenuCinematicsScreen cinematicsScreen;

	public LevelPackPanel levelPackPanel;
	public LevelPackInfoPanel levelPackInfoPanel;

	/// <summary>
	/// Holds the enum's default value until the first state event arrives.
	/// </summary>
	private MainMenuEvents.MainMenuState currState;

	#region MonoBehaviour Functions
	void OnEnable() {
		MainMenuEvents.mainMenuStateEvent += HandleMainMenuState;
	}

	void OnDisable() {
		MainMenuEvents.mainMenuStateEvent -= HandleMainMenuState;
	}

	void Awake() {
		HideHud();

		if (StartScreen != null) {
			StartScreen.Hide(true);
		}

		SettingsScreen.Hide();
		// PopupManager.Init is guarded by a flag, so calling it here and from its own Awake
		// subscribes only once. Calling it here lets the popup listen even if its object is
		// inactive and its Awake hasn't run.
		popupManger.Init();
		debugPanel.Init();
		levelPackPanel.Init();
		levelPackInfoPanel.Init();
	}
	#endregion

	private void HandleMainMenuState(MainMenuEvents.MainMenuState state, float time, Hashtable data) {
		currState = state;

		if (currState == MainMenuEvents.MainMenuState.PressStart) {
			if (StartScreen != null) {
				StartScreen.Show(false);
			}
			HideHud();
		} else if (currState == MainMenuEvents.MainMenuState.ChapterSelect || currState == MainMenuEvents.MainMenuState.LevelSelect) {
			ShowHud();

			if (StartScreen != null) {
				StartScreen.Hide(false);
			}
		}
	}

	public void SetTotalStars(int stars) {
		HUD.SetTotalStars(stars);
	}

	public void HideHud() {
		HUD.Hide(true);
	}

	public void ShowHud() {
		HUD.Show(true);
	}

	public void ShowSettings() {
		// The block is keyed "ShowSettings" both here and in HideSettings, so the unblock matches
		// this block.
		MainMenuEvents.BlockInputEvent(true, "ShowSettings", "Showing Settings");

		settingsButton.SetActive(false);
		SettingsScreen.Show();

		// At the press-start stage the start screen is hidden instantly instead of the HUD;
		// HideSettings restores whichever one was hidden.
		if (currState == MainMenuEvents.MainMenuState.PressStart) {
			StartScreen.Hide(true);
		} else {
			HideHud();
		}
	}

	public void HideSettings() {
		SettingsScreen.Hide();
		settingsButton.SetActive(true);
		MainMenuEvents.BlockInputEvent(false, "ShowSettings", "Hide Settings");

		if (currState == MainMenuEvents.MainMenuState.PressStart) {
			StartScreen.Show(true);
		} else {
			ShowHud();
		}
	}

	public void ShowCinematics() {
		MainMenuEvents.BlockInputEvent(true, "ShowCinematics", "Showing cinematics");

		HideHud();
		cinematicsScreen.Show(HideCinematics);
	}

	public void HideCinematics() {
		MainMenuEvents.BlockInputEvent(false, "ShowCinematics", "Hide cinematics");

		ShowHud();
		cinematicsScreen.Hide();
	}

	public void ShowLevelPackScreen() {
		HideHud();
		levelPackPanel.Show();
	}

	public void HideLevelPackScreen() {
		ShowHud();
		levelPackPanel.Hide(false);
	}

	public void ShowLevelPackInfoScreen(LevelPackData data) {
		levelPackPanel.Hide(false, false);
		levelPackInfoPanel.Show(data);
	}

	public void HideLevelPackInfoScreen() {
		levelPackInfoPanel.Hide();
		levelPackPanel.Show(false);
	}

	/// <summary>
	/// Raising UiInteractionEvent clears MainMenuStartScreen's pending press, so a tap on another
	/// button doesn't also start the game.
	/// </summary>
	public void ButtonDown() {
		MainMenuEvents.UiInteractionEvent();
	}

	/// <summary>
	/// PopupManager also unsubscribes in its own OnDestroy. Removing a handler that is already gone
	/// does nothing, so the double call is harmless.
	/// </summary>
	void OnDestroy() {
		popupManger.WillBeDestroyed();
		debugPanel.WillBeDestroyed();
	}
}
