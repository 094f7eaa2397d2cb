/*
 * Sets up the in-game UI and keeps it in step with the game. Awake initializes the fader and popup
 * manager and activates every panel. Start runs the fader and announces the HUD state. While
 * enabled, the component maps each game state to a UI state and an input block, and mirrors the
 * move count.
 */
using UnityEngine;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
	public GameObject HUD;
	public GameObject Editor;
	public GameObject pauseMenu;
	public GameObject resultScreen;
	public LoadingFader fader;
	public PopupManager popupManager;
	public NumberRenderer movesCounter;

	void OnEnable()
	{
		GameEvents.gameStateEvent += HandleGameStateEvent;
		GameEvents.onMovesUpdatedEvent += HandleMovesUpdatedEvent;
	}

	void OnDisable()
	{
		GameEvents.gameStateEvent -= HandleGameStateEvent;
		GameEvents.onMovesUpdatedEvent -= HandleMovesUpdatedEvent;
	}

	void Awake()
	{
		fader.Initialize();
		popupManager.Init();
		// Every panel is activated here, so components inside them get their Awake and OnEnable
		// calls even if they are hidden later.
		HUD.SetActive(true);
		Editor.SetActive(true);
		pauseMenu.SetActive(true);
		resultScreen.SetActive(true);
	}

	void Start()
	{
		fader.FadeOut(0.1f, 0.8f);
		UIEvents.UIStateEvent(UIEvents.UIState.hudShowing);
	}

	void HandleGameStateEvent (GameEvents.GameState state)
	{
		// States without a case here change nothing.
		switch (state)
		{
			case GameEvents.GameState.Playing:
				UIEvents.UIStateEvent(UIEvents.UIState.hudShowing);
				InputEvents.BlockInputEvent(false, "UIManager", "HandleGameStateEvent :: " + state);
			break;

			case GameEvents.GameState.Paused:
				UIEvents.UIStateEvent(UIEvents.UIState.pauseMenuShowing);
				InputEvents.BlockInputEvent(true, "UIManager", "HandleGameStateEvent :: GameState.Paused");
			break;

			// Cinematic blocks input but announces no UI state.
			case GameEvents.GameState.Cinematic:
				InputEvents.BlockInputEvent(true, "UIManager", "HandleGameStateEvent :: GameState.Cinematic");
			break;

			case GameEvents.GameState.InResultScreen:
				UIEvents.UIStateEvent(UIEvents.UIState.resultScreenShowing);
				InputEvents.BlockInputEvent(true, "UIManager", "HandleGameStateEvent :: GameState.InResultScreen");
			break;

			case GameEvents.GameState.EditMode:
				UIEvents.UIStateEvent(UIEvents.UIState.editModeShowing);
				InputEvents.BlockInputEvent(true, "UIManager", "HandleGameStateEvent :: GameState.EditMode");
			break;
		}
	}

	void HandleMovesUpdatedEvent(int moves, bool atExit, bool reset)
	{
		// Only the move count is shown; atExit and reset are ignored.
		movesCounter.Number = moves;
	}

	void OnDestroy()
	{
		popupManager.WillBeDestroyed();
	}
}
