/*
 * Keeps the hint count in static state and stores it through PlayerPrefsManager. AddHints and
 * RemoveHints first re-read the stored value, then adjust it, save it and raise HintUpdateEvent,
 * so the stored count takes precedence over the field. RemoveHints also records that a hint was
 * used on the chapter and level currently held by TrackingManager.
 */
using UnityEngine;

/// <summary>
/// Hint manager.
/// </summary>
public static class HintManager
{
  public static int currentHints = 0;

  /// <summary>
  /// With the default amount of 0 it only re-reads, saves and broadcasts the current count.
  /// </summary>
  public static int AddHints (int amount = 0)
  {
    currentHints = GetHints();
    currentHints+= amount;
    SaveHints();

    GameEvents.HintUpdateEvent(currentHints);

    return currentHints;
  }

  public static int RemoveHints (int amount=1)
  {
    currentHints = GetHints();
    currentHints -= amount;
    SaveHints();

    // The level is recorded only on its first hint, so later hints on it write nothing more.
    if(!HasUsedHint(TrackingManager.tracker.currChapter,TrackingManager.tracker.currLevel))
    {
      PlayerPrefsManager.instance.SaveUsedHint(TrackingManager.tracker.currChapter,TrackingManager.tracker.currLevel);
    }

    GameEvents.HintUpdateEvent(currentHints);

    return currentHints;
  }
  
  public static int GetHints ()
  {
    currentHints = PlayerPrefsManager.instance.GetHints();
    return currentHints;
  }
  
  private static void SaveHints ()
  {
    PlayerPrefsManager.instance.SaveHints(currentHints);
  }
  
  public static bool HasUsedHint (int chapter, int level)
  {
    return PlayerPrefsManager.instance.HasUsedHint(chapter,level);
  }
  
  public static bool CanUseHintForLevel (int chapter, int level)
  {
    return true;
  }
}
