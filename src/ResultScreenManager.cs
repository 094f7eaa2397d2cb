/*
 * Runs the end-of-level result screen. A level-complete event switches the game state to
 * InResultScreen, and a later resultScreenShowing UI state shows the stars, decides whether the
 * next button leads to the next level, the main menu or a chapter cutscene, sets the level label
 * and raises the save event; any other UI state hides the screen. The next, reset and menu buttons
 * share the buttonPressed lock so only one action runs per showing. Next and menu may first show
 * an interstitial ad when the clear streak passes adLevelFrequency, and the ad callbacks re-enter
 * the same routing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using UnityEngine.Events;

public class ResultScreenManager : MonoBehaviour {

    public GameObject resultScreenHolder;
    public BigStarDisplay[] stars;
    public GameObject saveReplayDataButton;
    public GameObject saveReplayWarningLabel;
    public ResultScreenDebugMenu debugMenu;

    public IconButton nextLevelButton;
    public Text CurrLevelLabel;
    public CubeCharResultScreenAnim cubeChar;
    public LoadingFader LoadingScreenFader;

    public int adLevelFrequency = 4;

    public LorviroFPSCounter fpsCounter;

    [Space]
    public UIHider[] hiders;

    bool resultScreenShowing;
    /// <summary>
    /// Both routing flags are reset each time the screen opens; when both stay false the next
    /// button loads the next level.
    /// </summary>
    bool nextGoesToMainMenu;
    bool nextGoesToCutscene;
    bool longOutroShown;
    /// <summary>
    /// Set by the first accepted button action and cleared when the screen opens again, so double
    /// taps do not start two transitions.
    /// </summary>
    bool buttonPressed;

    void OnEnable ()
    {
        UIEvents.uiStateEvent += HandleUIStateEvent;
        GameEvents.levelCompleteEvent += HandleLevelCompleteEvent;
    }

    void OnDisable ()
    {
        UIEvents.uiStateEvent -= HandleUIStateEvent;
        GameEvents.levelCompleteEvent -= HandleLevelCompleteEvent;
    }

    void Awake()
    {
        // Read once per Awake; it only decides whether the all-stars check can send the player to
        // the menu.
        longOutroShown = PlayerPrefs.GetInt("LongOutroShown", 0) == 1;
        HideDebugMenu();
        LoadingScreenFader.Initialize();
    }

	void HandleUIStateEvent (UIEvents.UIState state)
    {
        // Any UI state other than resultScreenShowing takes the hide branch below.
        resultScreenShowing = (state == UIEvents.UIState.resultScreenShowing);
        int starsGot = 0;
        // Show result screen
        if (resultScreenShowing)
        {
            nextGoesToMainMenu = false;
            nextGoesToCutscene = false;
            nextLevelButton.UpdateIcon(1);

            // Checked before the routing flags are worked out, so nextGoesToCutscene is still
            // false here and the preload depends only on the clear streak.
            if (ShouldWatchAd())
            {
                ISManager.LoadInterstitial(); // Preload the ad while the players enjoy the result screen
            }

            buttonPressed = false;

            foreach(BigStarDisplay star in stars)
            {
                // Each star starts its own animation and reports whether it was earned; the count
                // later goes to the cube character.
                if (star.UpdateDisplay())
                {
                    starsGot++;
                }
            }
            
            if (Defines.showDebugMenu && ConfigurationManager.EditorEnabled)
            {
                // Botlike level
                if (TrackingManager.tracker.moves <= TrackingManager.tracker.stars[0])
                {
                    // Saving replay data is offered only when moves meet stars[0], and the warning
                    // label appears when the tracker already holds replay data.
                    saveReplayDataButton.SetActive(true);
                    if (TrackingManager.tracker.haveReplayData)
                    {
                        saveReplayWarningLabel.SetActive(true);
                    }
                    else
                    {
                        saveReplayWarningLabel.SetActive(false);
                    }
                }
                else
                {
                    saveReplayDataButton.SetActive(false);
                    saveReplayWarningLabel.SetActive(false);
                }
            }
            else
            {
                saveReplayDataButton.SetActive(false);
                saveReplayWarningLabel.SetActive(false);
            }

            // check cutscene
            if (TrackingManager.tracker.currLevel == Defines.levelsPerChapters - 1)
            {
                // Levels are zero-based, so the last level of a chapter is levelsPerChapters - 1;
                // a first clear goes to the cutscene and, for default levels, unlocks the
                // achievement whose enum value equals the chapter index.
                if (!PlayerPrefsManager.instance.IsLevelCleared(TrackingManager.tracker.currChapter, TrackingManager.tracker.currLevel))
                {
                    TrackingManager.tracker.runChapterAnimation = true;
                    nextGoesToCutscene = true;
                    nextLevelButton.UpdateIcon(0);
                    if (LevelPackManager.isDefaultLevels)
                    {
                        GameServicesManager.instance.UnlockAchievement((GameServicesManager.WSAchievements) TrackingManager.tracker.currChapter);
                    }
                    Debug.Log("Last level in chapter");
                }
                else if (!PlayerPrefsManager.instance.IsNextLevelAvailable(TrackingManager.tracker.currChapter, TrackingManager.tracker.currLevel))
                {
                    // A replayed last level whose next level is still unavailable sends the player
                    // back to the menu instead.
                    TrackingManager.tracker.runChapterAnimation = true;
                    nextGoesToMainMenu = true;
                    nextLevelButton.UpdateIcon(0);
                    Debug.Log("Last level in chapter again after locked chapter");
                }
            }

            string chapterLevelString = string.Empty;
            if (LevelPackManager.isDefaultLevels)
            {
                // Labels are one-based: chapter 0, level 4 shows "1-5" for default levels, and
                // custom packs show only "5".
                chapterLevelString = (TrackingManager.tracker.currChapter + 1) + "-" + (TrackingManager.tracker.currLevel + 1);
            }
            else
            {
                chapterLevelString = (TrackingManager.tracker.currLevel + 1).ToString();
            }
            CurrLevelLabel.text = chapterLevelString;

            // Raised after the cleared-level check above, so that check runs before this save
            // event.
            SystemEvents.SaveLevelDataEvent();

            int totalStars = TrackingManager.tracker.totalStars;
            // Applies only until the long outro has been shown; with every star collected the
            // button goes to the menu, unless a cutscene is already queued, which keeps priority.
            if (!longOutroShown && totalStars >= Defines.totalLevels * Defines.maxStarsPerLevel)
            {
                TrackingManager.tracker.runChapterAnimation = true;
                nextGoesToMainMenu = !nextGoesToCutscene;
                nextLevelButton.UpdateIcon(0);
                Debug.Log("Got all the stars in the game");
            }

            // Outside generic debug builds, finishing the final level of the final chapter with no
            // other route set also returns to the menu.
            if (!Defines.showGenericDebugObjects && TrackingManager.tracker.currLevel == Defines.levelsPerChapters - 1
                && TrackingManager.tracker.currChapter == Defines.totalChapters - 1
                && !nextGoesToCutscene && !nextGoesToMainMenu)
            {
                Debug.Log("Last level in the last chapter with not all stars");
                TrackingManager.tracker.runChapterAnimation = true;
                nextGoesToMainMenu = true;
                nextLevelButton.UpdateIcon(0);
            }

            // Next level button is always interactable in the result screen
            nextLevelButton.Disabled = false;

            foreach (UIHider hider in hiders)
            {
                // Entries may be null, so each is checked before use.
                if (hider != null)
                {
                    hider.Show();
                }
            }

            // Escape is routed to GoBack only while the screen shows and is removed again in the
            // hide branch.
            GameEvents.escapePressedEvent += GoBack;
        }
        else 
        {
            // The cube character's star count is cleared only when the holder was visible before
            // this hide.
            if (resultScreenHolder.activeInHierarchy)
            {
                cubeChar.SetStars(0);
            }

            foreach (UIHider hider in hiders)
            {
                if (hider != null)
                {
                    hider.Hide(0);
                }
            }

            GameEvents.escapePressedEvent -= GoBack;
        }

        resultScreenHolder.SetActive(resultScreenShowing);
        
        // Called after the holder is activated, with the count gathered from the star displays
        // above.
        if (resultScreenShowing) cubeChar.SetStars(starsGot);
    }

    void GoBack()
    {
        Debug.Log("Result screen menu go back");
        BackToMainMenu();
    }

    void HandleLevelCompleteEvent ()
    {
        // The screen is not shown here; it opens when a resultScreenShowing UI state arrives.
        GameEvents.GameStateEvent(GameEvents.GameState.InResultScreen);
    }

    /// <summary>
    /// Route order: plain next level, else menu, else cutscene.
    /// </summary>
    public void LoadNextLevel()
    {
        if (buttonPressed) return;
        buttonPressed = true;

        // The streak is registered on every accepted press, including the re-entry from the ad
        // callback.
        PlayerPrefsManager.instance.RegisterClearStreak();
        if (ShouldWatchAd())
        {
            Debug.Log("Show ad for next level");
            if (ISManager.CanShowInterstitialVideo("LevelStreakAd"))
            {
                buttonPressed = false; // Unlocking it cause now it will still be locked
                // NextLevelAdWatched calls LoadNextLevel again, which is why the lock is released
                // first; on success the streak is reset before that call re-registers and
                // re-checks it.
                ISManager.ShowInterstitialAd("LevelStreakAd", NextLevelAdWatched);
                return;
            }
            else
            {
                Debug.Log("No more ads to show");
            }

        }

        // The average is stored in the tracker before the analytics event is raised, then reset
        // for the next level.
        TrackingManager.tracker.averageFPS = fpsCounter.GetAverageFPS();
        fpsCounter.ResetAverageFPS();

        SystemEvents.SendAnalyticsDataEvent();

        if (!nextGoesToMainMenu && !nextGoesToCutscene)
        {
            // Time scale is set back to 1 before each level load, reset or scene load in this
            // class.
            Time.timeScale = 1;
            SystemEvents.NextLevelEvent();
        }
        else if (nextGoesToMainMenu)
        {
            BackToMainMenu(true);
        }
        else if (nextGoesToCutscene)
        {
            if (LevelPackManager.isDefaultLevels)
            {
                StartLoadingCutScene();
            }
            else
            {
                // Custom level packs skip the cutscene: the chapter animation flag set earlier is
                // cleared and the player goes to the menu.
                TrackingManager.tracker.runChapterAnimation = false; // unset flag
                BackToMainMenu(true);
            }
        }
    }

    public void ResetLevel()
    {
        if (buttonPressed) return;
        buttonPressed = true;

        // Resetting shows no ad and leaves the clear streak alone; only the FPS average is
        // discarded.
        fpsCounter.ResetAverageFPS();

        Time.timeScale = 1;
        SystemEvents.LevelResetEvent();
    }

    public void BackToMainMenu(bool forceLoad = false)
    {
        // forceLoad skips the lock and the ad check; the routing and the ad callbacks use it,
        // while GoBack takes the checked path.
        if (!forceLoad)
        {
            if (buttonPressed) return;
            buttonPressed = true;

            PlayerPrefsManager.instance.RegisterClearStreak();
            if (ShouldWatchAd())
            {
                Debug.Log("Show ad for back to menu");
                if (ISManager.CanShowInterstitialVideo("LevelStreakAd"))
                {
                    buttonPressed = false; // Unlocking it cause now it will still be locked
                    ISManager.ShowInterstitialAd("LevelStreakAd", BackToMenuAdWatched);
                    return;
                }
                else
                {
                    Debug.Log("No more ads to show");
                }
            }
        }

        // The scene load runs as the fader's callback.
        LoadingScreenFader.FadeIn(LoadLoadingScene, true, 0.25f, false);
    }

    void LoadLoadingScene()
    {
        Time.timeScale = 1;
        // Default levels return to MainMenu and level packs to LevelPackScene, both by way of
        // LoadingScene.
        LoadingSceneManager.sceneToLoad = LevelPackManager.isDefaultLevels? "MainMenu" : "LevelPackScene";
        SceneManager.LoadScene("LoadingScene");
    }

    public void StartLoadingCutScene()
    {
        LoadingScreenFader.FadeIn(LoadCutScene, true, 0.25f, false);
    }
    
    void LoadCutScene()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("CutscenePlayer");
    }



    public void SaveReplayData()
    {
        SystemEvents.SaveReplayDataEvent();
        // The button hides after one save so the same replay is not raised twice.
        saveReplayDataButton.SetActive(false);
    }

    public void ShowDebugMenu()
    {
        debugMenu.Show();
    }

    public void HideDebugMenu()
    {
        debugMenu.Hide();
    }

    public bool ShouldWatchAd()
    {
        Debug.Log("Ad check clear streak: " + PlayerPrefsManager.instance.GetClearStreak()
            + ", ad frequency: " + adLevelFrequency + ", skip because of cutscene: " + nextGoesToCutscene);
        // The comparison is strict: with the default frequency of 4, a streak of 5 or more shows
        // an ad, and never when a cutscene comes next.
        return (PlayerPrefsManager.instance.GetClearStreak() > adLevelFrequency && !nextGoesToCutscene);
    }

    void BackToMenuAdWatched(bool success)
    {
        // Only a watched ad resets the streak; a failed ad still continues to the menu.
        if (success)
        {
            PlayerPrefsManager.instance.ResetClearStreak();
        }
        BackToMainMenu(true);
    }

    void NextLevelAdWatched(bool success)
    {
        if (success)
        {
            PlayerPrefsManager.instance.ResetClearStreak();
        }
        LoadNextLevel();
    }
}
