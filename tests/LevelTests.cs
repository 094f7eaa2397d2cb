/*
 * Plays the Game scene end to end under xUnit. Each test drives taps, drags, keys and button
 * clicks through the Play base class, moves simulated time forward with Wait, and then checks four
 * things: the tracker's counters, the Grid string, the Log and which panels are shown. Grid lists
 * rows as groups separated by " / ", and the row and column shifts below show how that string
 * changes. xUnit builds a new instance for every test, so the constructor reloads the scene each
 * time and every test starts on level 1-1 with no moves. PlayerPrefs written inside a test come
 * after that load, so they affect only screens that read them later.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
	/// <summary>
	/// Static shortcut to the tracker that holds the current level, star, move counts and star
	/// totals the assertions read.
	/// </summary>
	static TrackingManager Tracker
	{
		get { return TrackingManager.tracker; }
	}

	public LevelTests()
	{
		Load("Game");
	}

	/// <summary>
	/// Raises the load event with a zero-based chapter and level, so (0, 1) is shown as 1-2. The
	/// half-second wait lets the new grid settle before the test taps or drags.
	/// </summary>
	void LoadLevel(int chapter, int level)
	{
		SystemEvents.LoadLevelEvent(chapter, level);
		Wait(0.5f);
	}

	/// <summary>
	/// Level 1-1 needs four steps to reach room 2,2, and they finish within 2.5 seconds. The result
	/// panel stays hidden at that point and appears only after three more seconds.
	/// </summary>
	[Fact]
	public void ATapWalksTheShortestOpenRouteAndTheExitEndsTheLevel()
	{
		Assert.Contains("Level 1-1: RDs RL DL / U - UD / - - Ue", Log);
		Assert.Contains("Music: Music_chapter_1", Log);
		TapRoom(2, 2);
		Wait(2.5f);
		Assert.Equal(4, Tracker.moves);
		Assert.True(Find<Room>("Room 2,2").hasCharacter);
		Assert.Contains("Background at exit", Log);
		Assert.False(Shown("ResultHolder"));
		Wait(3f);
		Assert.True(Shown("ResultHolder"));
	}

	/// <summary>
	/// On level 1-2, room 2,1 has no open route, so the tap is ignored: the move count stays 0 and
	/// the grid is unchanged. An undo aimed at that room must not get in the way of a later tap on
	/// a reachable room.
	/// </summary>
	[Fact]
	public void ARoomWithNoOpenRouteIsIgnored()
	{
		LoadLevel(0, 1);
		TapRoom(2, 1);
		Wait(3f);
		Assert.Equal(0, Tracker.moves);
		Assert.Equal("Rs DL - / UD - RL / - Ue -", Grid);
		InputEvents.UndoCharacterMoveEvent(Find<Room>("Room 2,1"));
		TapRoom(0, 1);
		Wait(1.5f);
		Assert.Equal(1, Tracker.moves);
	}

	/// <summary>
	/// The five taps alternate between rooms 1,0 and 0,0 (i = 0, 2, 4 give 1,0) and cost five
	/// moves. That leaves star 2 with one move left. The next tap at 2,2 therefore gets a single
	/// step, to room 0,0, giving six moves in total, and no result screen appears.
	/// </summary>
	[Fact]
	public void AtTheLastStarLimitTheWalkIsCut()
	{
		for (int i = 0; i < 5; i++)
		{
			TapRoom(i % 2 == 0 ? 1 : 0, 0);
			Wait(1f);
		}
		Assert.Equal(2, Tracker.currStar);
		Assert.Equal(1, Tracker.movesLeft);

		TapRoom(2, 2);
		Wait(4f);
		Assert.Equal(6, Tracker.moves);
		Assert.True(Find<Room>("Room 0,0").hasCharacter);
		Assert.False(Shown("ResultHolder"));
	}

	/// <summary>
	/// Chapters are zero-based in LoadLevel but one-based in the clone and music names, so chapter
	/// 1 loads "Chapter 2". After the loop, the first chapter's background is gone. Reloading
	/// chapter 0 must rebuild it with the front mesh's second UV at (2, 0).
	/// </summary>
	[Fact]
	public void ChapterBackgroundAndMusicFollowTheLevel()
	{
		Assert.NotNull(Find<BGHolder>("Chapter 1 Background(Clone)"));
		for (int chapter = 1; chapter < Defines.totalChapters; chapter++)
		{
			LoadLevel(chapter, 0);
			Assert.NotNull(Find<BGHolder>("Chapter " + (chapter + 1) + " Background(Clone)"));
			Assert.Contains("Music: Music_chapter_" + (chapter + 1), Log);
		}
		Assert.Null(Find<BGHolder>("Chapter 1 Background(Clone)"));
		LoadLevel(0, 0);
		Assert.Equal(new Vector2(2f, 0f), Find<BGHolder>("Chapter 1 Background(Clone)").frontRenderQueue.GetComponent<MeshFilter>().mesh.uv[1]);
	}

	/// <summary>
	/// The 60-unit drag is too short: the grid is unchanged, the room's offset is back at zero and
	/// no move is counted. The 200-unit drag shifts the middle row one place right with wrap, so
	/// [UD, -, RL] becomes [RL, UD, -], and it counts as one move.
	/// </summary>
	[Fact]
	public void ADragPastHalfARoomShiftsTheRowWithWrapAndAShortOneSnapsBack()
	{
		LoadLevel(0, 1);
		Host.Touch(200, 600, 260, 600, 30, true);
		Assert.Equal("Rs DL - / UD - RL / - Ue -", Grid);
		Assert.Equal(Vector3.zero, (Vector3)Find<Room>("Room 1,0").Offset);
		Assert.Equal(0, Tracker.moves);

		Host.Touch(200, 600, 400, 600, 30, true);
		Assert.Equal("Rs DL - / RL UD - / - Ue -", Grid);
		Assert.Equal(1, Tracker.moves);

		TapRoom(2, 1);
		Wait(5.5f);
		Assert.True(Shown("ResultHolder"));
	}

	/// <summary>
	/// The short four-frame flick moves the third column one place with wrap: [-, RL, -] becomes
	/// [RL, -, -]. The mouse drag that follows runs over 31 frames, from y 800 down to 600,
	/// releasing on the last frame, and restores the original column.
	/// </summary>
	[Fact]
	public void AFlickShiftsAColumnOnePlace()
	{
		LoadLevel(0, 1);
		Host.Touch(600, 600, 600, 640, 4, false);
		Assert.Equal("Rs DL RL / UD - - / - Ue -", Grid);
		for (int i = 0; i <= 30; i++)
		{
			Input.SetMouse(new Vector3(600, 800 - 200 * i / 30f, 0), i < 30);
			Engine.Frame(Host.Frame);
		}
		Assert.Equal("Rs DL - / UD - RL / - Ue -", Grid);
	}

	/// <summary>
	/// The touch has moved 180 units and is still held when the blocker arrives. Ending it
	/// afterwards must not shift the row, leave an offset, or count a move.
	/// </summary>
	[Fact]
	public void ABlockerCancelsADrag()
	{
		LoadLevel(0, 1);
		Input.SetTouch(new Vector2(200, 600), TouchPhase.Began);
		Engine.Frame(Host.Frame);
		Input.SetTouch(new Vector2(380, 600), TouchPhase.Moved);
		Engine.Frame(Host.Frame);
		InputEvents.BlockInputEvent(true, "Test", "cancel the drag");
		Wait(0.5f);
		Input.SetTouch(new Vector2(380, 600), TouchPhase.Ended);
		Wait(0.5f);
		Assert.Equal("Rs DL - / UD - RL / - Ue -", Grid);
		Assert.Equal(Vector3.zero, (Vector3)Find<Room>("Room 1,0").Offset);
		Assert.Equal(0, Tracker.moves);
	}

	/// <summary>
	/// On level 1-3, tapping room 1,1 keeps the game in Playing. The screen tap at (450, 650)
	/// switches it to PuzzleMode, and Escape returns it to Playing.
	/// </summary>
	[Fact]
	public void ATapOnACollectibleEntersPuzzleModeAndBackLeavesIt()
	{
		LoadLevel(0, 2);
		TapRoom(1, 1);
		Assert.Equal(GameEvents.GameState.Playing, Defines.gameState);
		Tap(450, 650);
		Assert.Equal(GameEvents.GameState.PuzzleMode, Defines.gameState);
		Key(KeyCode.Escape);
		Assert.Equal(GameEvents.GameState.Playing, Defines.gameState);
	}

	/// <summary>
	/// R resets the level, clearing the moves and restoring the start grid. R with the second
	/// argument set unloads the level instead. N and B step the level up and down, L shows the
	/// blockers label, and Menu reaches the main menu after a second.
	/// </summary>
	[Fact]
	public void KeysResetStepThroughLevelsAndLeave()
	{
		TapRoom(1, 0);
		Wait(1f);
		Key(KeyCode.R);
		Assert.Equal(0, Tracker.moves);
		Assert.Equal("RDs RL DL / U - UD / - - Ue", Grid);
		Key(KeyCode.R, true);
		Assert.Contains("Level unloaded", Log);
		Key(KeyCode.N);
		Assert.Equal(1, Tracker.currLevel);
		Key(KeyCode.B);
		Assert.Equal(0, Tracker.currLevel);
		Key(KeyCode.L);
		Assert.True(Shown("BlockersLabel"));
		Key(KeyCode.Menu);
		Wait(1f);
		Assert.NotNull(Object.FindObjectOfType<MainMenuUIManager>());
	}

	/// <summary>
	/// Pausing stops time and registers a blocker under the name UIManager. Both step buttons are
	/// disabled on 1-1 while no level is completed. Setting the store state also stops time, and
	/// ClosePauseMenu undoes that.
	/// </summary>
	[Fact]
	public void PauseFreezesTimeAndEscapeResumes()
	{
		InputManager input = Object.FindObjectOfType<InputManager>();
		Click("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(input.GetActiveBlockers().ContainsKey("UIManager"));
		Assert.Equal("1-1", Text("PauseLevel"));
		Assert.True(Find<IconButton>("Previous").Disabled);
		Assert.True(Find<IconButton>("Next").Disabled);
		Click("PauseShop");
		Assert.True(Shown("Shop"));
		Click("ShopClose");
		Click("PauseDebug");
		Assert.True(Shown("DebugScreen"));
		Click("DebugClose");
		Key(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PausePanel"));
		Assert.False(input.GetActiveBlockers().ContainsKey("UIManager"));

		UIEvents.UIStateEvent(UIEvents.UIState.storeScreenShowing);
		Assert.Equal(0f, Time.timeScale);
		Find<PauseScreenManager>("PauseMenu").ClosePauseMenu();
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Marking level 0 as completed before pausing is what enables Next. Next, Previous and Reset
	/// each resume time, and the menu button does too.
	/// </summary>
	[Fact]
	public void PauseMenuStepsResetsAndGoesToTheMenu()
	{
		PlayerPrefs.SetString("completedLevels", "0");
		Click("Pause");
		Assert.False(Find<IconButton>("Next").Disabled);
		Click("Next");
		Assert.Equal(1, Tracker.currLevel);
		Assert.Equal(1f, Time.timeScale);
		Click("Pause");
		Click("Previous");
		Assert.Equal(0, Tracker.currLevel);
		TapRoom(1, 0);
		Wait(1f);
		Click("Pause");
		Click("Reset");
		Assert.Equal(0, Tracker.moves);
		Click("Pause");
		Click("Menu");
		Wait(1f);
		Assert.NotNull(Object.FindObjectOfType<MainMenuUIManager>());
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Reset replays the same level, and Next moves on. The clear streak reads 1 after the first
	/// Next.
	/// </summary>
	[Fact]
	public void TheResultScreenRatesSavesAndGoesOn()
	{
		TapRoom(2, 2);
		Wait(5.5f);
		Assert.Equal("1-1", Text("ResultLevel"));
		Assert.Contains("Result: 3 stars", Log);
		Assert.True(PlayerPrefsManager.instance.IsLevelCleared(0, 0));
		Assert.Equal(3, Tracker.totalStars);
		Click("ResultReset");
		Assert.False(Shown("ResultHolder"));
		Assert.Equal(0, Tracker.currLevel);
		TapRoom(2, 2);
		Wait(5.5f);
		Click("ResultNext");
		Assert.False(Shown("ResultHolder"));
		Assert.Equal(1, Tracker.currLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("clearStreak"));
	}

	/// <summary>
	/// Clearing 1-15, the last level of chapter 1, unlocks that chapter's achievement and turns
	/// ResultNext into a menu icon. Clicking it requests the cutscene scene, which the scene stub
	/// has no builder for, so it only logs a load error.
	/// </summary>
	[Fact]
	public void TheChapterEndGoesToTheCutsceneAndUnlocksItsAchievement()
	{
		LoadLevel(0, 14);
		TapRoom(1, 0);
		Wait(1f);
		Host.Touch(200, 600, 400, 600, 30, true);
		TapRoom(0, 0);
		Wait(4f);
		Assert.Contains("Last level in chapter", Log);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_CHAPTER1", PlayGamesPlatform.Instance.unlocked);
		Assert.Equal("MenuIcon", Find<IconButton>("ResultNext").icon.sprite.name);
		Click("ResultNext");
		Assert.Contains("Scene 'CutscenePlayer' couldn't be loaded", Log);
	}

	/// <summary>
	/// Range(0, totalLevels - 1) marks every level except the last as completed with three stars.
	/// Clearing the last level then completes the star count. The local Clear makes three drags and
	/// then taps the exit. The second clear of the same level leads to the main menu instead of the
	/// cutscene.
	/// </summary>
	[Fact]
	public void TheLastLevelGoesToItsCutsceneAndPlayedAgainWithAllStarsToTheMenu()
	{
		PlayerPrefs.SetString("completedLevels", string.Join(",", Enumerable.Range(0, Defines.totalLevels - 1)));
		PlayerPrefs.SetString("starList", string.Join(",", Enumerable.Range(0, Defines.totalLevels - 1).Select(i => i + ":3")));
		LoadLevel(4, 14);
		void Clear()
		{
			Host.Touch(600, 400, 600, 600, 30, true);
			Host.Touch(200, 800, 200, 600, 30, true);
			Host.Touch(600, 800, 400, 800, 30, true);
			TapRoom(1, 0);
			Wait(5f);
		}
		Clear();
		Assert.Contains("YOUR_ACHIEVEMENT_ID_CHAPTER5", PlayGamesPlatform.Instance.unlocked);
		Assert.Contains("Got all the stars in the game", Log);
		Click("ResultReset");
		Clear();
		Assert.Contains("Last level in chapter again after locked chapter", Log);
		Click("ResultNext");
		Wait(1f);
		Assert.NotNull(Object.FindObjectOfType<MainMenuUIManager>());
	}

	/// <summary>
	/// With the streak preset to 5, moving on shows an interstitial before the next level, and the
	/// streak reads 1 afterwards.
	/// </summary>
	[Fact]
	public void AnInterstitialShowsOnceTheStreakPassesTheFrequency()
	{
		PlayerPrefs.SetInt("clearStreak", 5);
		TapRoom(2, 2);
		Wait(5.5f);
		Click("ResultNext");
		Assert.Contains("Show ad for next level", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("clearStreak"));
		Assert.Equal(1, Tracker.currLevel);
	}

	/// <summary>
	/// With no hints the button only logs, and the HUD stays showing. After one hint is added,
	/// using it is recorded for level 0,0 and only the hinted room is accepted: room 1,0 is refused
	/// with no move, while room 0,1 makes the move and returns the HUD.
	/// </summary>
	[Fact]
	public void AHintIsSpentAndAWrongRoomRefused()
	{
		Click("Hint");
		Assert.Contains("No hints left", Log);
		Assert.Equal(UIEvents.UIState.hudShowing, Defines.uiState);
		Click("Pause");
		Click("PauseShop");
		Click("ShopClose");
		HintManager.AddHints(1);
		Click("PauseShop");
		Assert.Equal("1 hints", Text("HintsOwned"));
		Click("ShopClose");
		Click("Resume");
		Assert.Equal("1", Text("HintCount"));
		Click("Hint");
		Assert.Equal("0", Text("HintCount"));
		Assert.True(HintManager.HasUsedHint(0, 0));
		Assert.Equal(UIEvents.UIState.hintShowing, Defines.uiState);

		TapRoom(1, 0);
		Wait(1f);
		Assert.Contains("Wrong room !", Log);
		Assert.Equal(0, Tracker.moves);
		TapRoom(0, 1);
		Wait(1f);
		Assert.Equal(1, Tracker.moves);
		Assert.Equal(UIEvents.UIState.hudShowing, Defines.uiState);
	}

	/// <summary>
	/// Blockers are kept by name: removing First leaves Second blocking input, and "all" removes
	/// both. A tap while a blocker named CancelableBlocker is set raises the cancel event exactly
	/// once and makes no move. The handler is unsubscribed before the wait, so later ticks cannot
	/// change the count.
	/// </summary>
	[Fact]
	public void BlockersAreNamedClearedAllAtOnceAndCancelable()
	{
		InputManager input = Object.FindObjectOfType<InputManager>();
		InputEvents.BlockInputEvent(true, "First", "one");
		InputEvents.BlockInputEvent(true, "Second", "two");
		Assert.Contains("First : one", input.blockerLabel.label.text);
		TapRoom(0, 1);
		Wait(1f);
		Assert.Equal(0, Tracker.moves);
		InputEvents.BlockInputEvent(false, "First");
		Assert.False(input.inputEnabled);
		InputEvents.BlockInputEvent(false, "all");
		Assert.True(input.inputEnabled);

		int canceled = 0;
		GameEvents.CancelActionEventHandler cancel = () => canceled++;
		GameEvents.cancelActionEvent += cancel;
		InputEvents.BlockInputEvent(true, "CancelableBlocker");
		TapRoom(0, 1);
		GameEvents.cancelActionEvent -= cancel;
		Assert.Equal(1, canceled);
		Wait(1f);
		Assert.Equal(0, Tracker.moves);
	}
}
