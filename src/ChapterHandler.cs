/*
 * Replaces the chapter background and sets the chapter audio when a level finishes loading and the
 * tracked chapter differs from the last one seen. Default levels get a background prefab per
 * chapter, while level packs share one prefab. The background is parented under backgroundHolder,
 * and GetCurrentBgHolder returns its BGHolder.
 */
using UnityEngine;

public class ChapterHandler: MonoBehaviour {
    public SoundManager soundManager;
    public GameObject[] backgroundPrefabs;
    public GameObject levelPackBackgroundPrefab;
    public Transform backgroundHolder;
    public LevelManager levelManager;

    /// <summary>
    /// A start value of -1 means the first completed load with a chapter of zero or above builds a
    /// background.
    /// </summary>
    public int currChapter = -1;
    private GameObject currBackground;

    private void OnEnable() {
        SystemEvents.levelLoadEvent += HandleLoadLevelEvent;
    }

    private void OnDisable() {
        SystemEvents.levelLoadEvent -= HandleLoadLevelEvent;
    }

    void Start () {
    }

    void HandleLoadLevelEvent(SystemEvents.LevelLoadEventType type, string name) {
        if(type == SystemEvents.LevelLoadEventType.Completed)
        {
            int newChapter = TrackingManager.tracker.currChapter;
            if(newChapter != currChapter) {
                currChapter = newChapter;
                UpdateBackground();
                UpdateAudio();
            }
        }


    }

    void UpdateBackground() {
        int oldChapter = currChapter;
        // A chapter beyond the prefab array, or one whose slot is empty, temporarily falls back to
        // prefab 0. For example, with 5 prefabs and chapter 7, prefab 0 is used.
        if(currChapter >= backgroundPrefabs.Length || backgroundPrefabs[currChapter] == null)
            currChapter = 0;
        if(currBackground != null) {
            GameObject.Destroy(currBackground);
        }

        Debug.Log("LevelPackManager.isDefaultLevels " + LevelPackManager.isDefaultLevels);
        currBackground = Instantiate(LevelPackManager.isDefaultLevels ? backgroundPrefabs[currChapter] : levelPackBackgroundPrefab);
        Transform bgT = currBackground.transform;
        // After parenting, zeroing the local position and setting unit scale place the background
        // at the holder's origin.
        bgT.parent = backgroundHolder;
        bgT.localPosition = Vector3.zero;
        bgT.localScale = Vector3.one;

        // This restores the tracked chapter. In the example above, UpdateAudio then receives 7
        // rather than 0, and the next comparison uses the real value.
        if(currChapter != oldChapter)
            currChapter = oldChapter;
    }

    public BGHolder GetCurrentBgHolder() {
        return currBackground.GetComponent<BGHolder>();
    }

    void UpdateAudio() {
        soundManager.SetChapter(currChapter);
    }
}
