/*
 * Keeps progress in PlayerPrefs through a singleton that is created on first use and survives
 * scene loads. Levels get a flat ID of chapter * levelsPerChapters + level. Cleared levels, used
 * hints and stars are comma-separated lists whose keys get the current pack ID appended outside
 * the default levels. Hints and the clear streak use fixed keys shared by all packs. The save
 * level data event drives saving from the tracker's chapter, level, moves and star limits.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved progress: hints, used hints, cleared levels with their stars, and the clear streak.
/// Level lists are comma separated under keys that end in the pack ID for a level pack.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour
{
	protected static PlayerPrefsManager _instance;

	public static PlayerPrefsManager instance
	{
		get
		{
			if (_instance == null)
			{
				// With no instance yet, a new GameObject carrying this component is made.
				_instance = new GameObject("PlayerPrefsManager").AddComponent<PlayerPrefsManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		SystemEvents.saveLevelDataEvent += SaveLevelData;
	}

	void OnDisable()
	{
		SystemEvents.saveLevelDataEvent -= SaveLevelData;
	}

	#region levels
	string Key(string key)
	{
		return LevelPackManager.isDefaultLevels ? key : key + LevelPackManager.currPackData.packID;
	}

	static string LevelID(int chapter, int level)
	{
		// With 10 levels per chapter, chapter 1 level 3 gives "13".
		return (chapter * Defines.levelsPerChapters + level).ToString();
	}

	/// <summary>
	/// Entries of a comma-separated list; starList entries read "level:stars".
	/// </summary>
	List<string> ReadList(string key)
	{
		string value = PlayerPrefs.GetString(Key(key));
		// An empty value gives an empty list, since splitting it would yield one empty entry.
		return value == string.Empty ? new List<string>() : new List<string>(value.Split(','));
	}

	void WriteList(string key, List<string> list)
	{
		PlayerPrefs.SetString(Key(key), string.Join(",", list.ToArray()));
	}

	public bool IsLevelCleared(int chapter, int level)
	{
		return ReadList("completedLevels").Contains(LevelID(chapter, level));
	}

	public bool IsNextLevelAvailable(int chapter, int level)
	{
		return IsLevelCleared(chapter, level) && LevelManager.GetNextLevel(chapter, level) != null;
	}

	public int GetStars(int chapter, int level)
	{
		foreach (string entry in ReadList("starList"))
		{
			string[] parts = entry.Split(':');
			// The first entry for the level wins; a missing level counts as 0 stars.
			if (parts[0] == LevelID(chapter, level)) return int.Parse(parts[1]);
		}
		return 0;
	}

	public int GetTotalStars()
	{
		int total = 0;
		foreach (string entry in ReadList("starList"))
		{
			total += int.Parse(entry.Split(':')[1]);
		}
		return total;
	}

	/// <summary>
	/// Marks the tracked level cleared and keeps its best star count.
	/// </summary>
	void SaveLevelData()
	{
		TrackingManager tracker = TrackingManager.tracker;
		string id = LevelID(tracker.currChapter, tracker.currLevel);
		int stars = 0;
		// One star for each limit the move count does not exceed: limits {5,7,9} with 7 moves give
		// 2 stars.
		foreach (int limit in tracker.stars)
		{
			if (tracker.moves <= limit) stars++;
		}
		int best = GetStars(tracker.currChapter, tracker.currLevel);
		// A worse run never lowers the saved count.
		if (best > stars)
		{
			stars = best;
		}

		List<string> cleared = ReadList("completedLevels");
		if (!cleared.Contains(id))
		{
			cleared.Add(id);
			WriteList("completedLevels", cleared);
		}

		List<string> starList = ReadList("starList");
		// The old entry is removed before adding, so each level has one entry.
		starList.RemoveAll(entry => entry.Split(':')[0] == id);
		starList.Add(id + ":" + stars);
		WriteList("starList", starList);
		// Save flushes all pending PlayerPrefs writes, including any made earlier by the hint and
		// streak setters.
		PlayerPrefs.Save();
		Debug.Log("Level " + id + " saved with " + stars + " stars");
	}
	#endregion

	#region hints
	public int GetHints()
	{
		return PlayerPrefs.GetInt("hints");
	}

	public void SaveHints(int hints)
	{
		PlayerPrefs.SetInt("hints", hints);
	}

	public bool HasUsedHint(int chapter, int level)
	{
		return ReadList("usedHints").Contains(LevelID(chapter, level));
	}

	public void SaveUsedHint(int chapter, int level)
	{
		List<string> used = ReadList("usedHints");
		// Added without a duplicate check.
		used.Add(LevelID(chapter, level));
		WriteList("usedHints", used);
	}
	#endregion

	#region clear streak
	public void RegisterClearStreak()
	{
		PlayerPrefs.SetInt("clearStreak", GetClearStreak() + 1);
	}

	public int GetClearStreak()
	{
		return PlayerPrefs.GetInt("clearStreak");
	}

	public void ResetClearStreak()
	{
		PlayerPrefs.SetInt("clearStreak", 0);
	}
	#endregion
}
