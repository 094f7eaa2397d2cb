/*
 * Builds playable levels from a text asset that is parsed once into a static list shared by every
 * instance. Each load takes down the previous rooms and character, fills a column-by-row room grid
 * from the level's tokens, hands it to the room manager and spawns the character in the start
 * room. System events drive loading, reloading and stepping through levels in file order. A
 * completed move onto an exit room blocks input and raises level completion after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads levels from the level file into the room grid, spawns the character, and handles the
/// system's next, previous, reset and unload events. Reaching the exit ends the level.
/// </summary>
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// One parsed level: zero-based chapter and level, the three star move limits from its header
	/// line, and its room token rows in file order.
	/// </summary>
	public class LevelData
	{
		public int chapter;
		public int level;
		public int[] stars;
		public List<string[]> rows = new List<string[]>();
	}

	public RoomManager roomManager;
	public GameObject roomPrefab;
	public GameObject characterPrefab;
	public Transform levelHolder;
	/// <summary>
	/// Seconds between the exit event and the level complete event.
	/// </summary>
	public float levelCompleteDelay = 2.5f;

	/// <summary>
	/// Static, so the file is parsed at most once per run and shared by all instances; filled on
	/// first use through Levels.
	/// </summary>
	private static List<LevelData> levels;
	private LevelData currLevel;
	/// <summary>
	/// The spawned character of the current level; UnloadLevel destroys it.
	/// </summary>
	private Character character;

	void OnEnable()
	{
		SystemEvents.loadLevelEvent += LoadLevel;
		SystemEvents.levelResetEvent += ReloadLevel;
		SystemEvents.levelUnloadEvent += HandleLevelUnloadEvent;
		SystemEvents.nextLevelEvent += LoadNextLevel;
		SystemEvents.previouseLevelEvent += LoadPreviouseLevel;
		GameEvents.onCharacterMoveCompleteEvent += HandleCharacterMoveCompleteEvent;
	}

	void OnDisable()
	{
		SystemEvents.loadLevelEvent -= LoadLevel;
		SystemEvents.levelResetEvent -= ReloadLevel;
		SystemEvents.levelUnloadEvent -= HandleLevelUnloadEvent;
		SystemEvents.nextLevelEvent -= LoadNextLevel;
		SystemEvents.previouseLevelEvent -= LoadPreviouseLevel;
		GameEvents.onCharacterMoveCompleteEvent -= HandleCharacterMoveCompleteEvent;
	}

	void Start()
	{
		// Chapter and level are zero-based here and in the tracker; names show them one-based.
		LoadLevel(TrackingManager.tracker.currChapter, TrackingManager.tracker.currLevel);
	}

	#region level file
	static List<LevelData> Levels
	{
		get
		{
			if (levels == null)
			{
				levels = Parse(Resources.Load<TextAsset>("Levels").text);
			}
			return levels;
		}
	}

	/// <summary>
	/// Each line is split on spaces and tabs, and blank lines and lines starting with # are
	/// skipped. A "level" line starts a new level, and any other line becomes a room row of the
	/// last level. Example: "level 0 2 5 7 9" gives chapter 0, level 2 and stars {5,7,9}, loaded as
	/// 1-3.
	/// </summary>
	static List<LevelData> Parse(string text)
	{
		List<LevelData> list = new List<LevelData>();
		foreach (string line in text.Split('\n'))
		{
			string[] words = line.Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
			{
				continue;
			}
			if (words[0] == "level")
			{
				list.Add(new LevelData { chapter = int.Parse(words[1]), level = int.Parse(words[2]), stars = new[] { int.Parse(words[3]), int.Parse(words[4]), int.Parse(words[5]) } });
			}
			else
			{
				list[list.Count - 1].rows.Add(words);
			}
		}
		return list;
	}

	/// <summary>
	/// Index in file order, or -1 when no header matches; next and previous walk this order, not
	/// chapter numbers.
	/// </summary>
	static int IndexOf(int chapter, int level)
	{
		return Levels.FindIndex(data => data.chapter == chapter && data.level == level);
	}

	/// <summary>
	/// The level after the given one in the file, or null at the last.
	/// </summary>
	public static LevelData GetNextLevel(int chapter, int level)
	{
		int index = IndexOf(chapter, level);
		return index >= 0 && index + 1 < Levels.Count ? Levels[index + 1] : null;
	}
	#endregion

	public void LoadLevel(int chapter, int level)
	{
		string levelName = (chapter + 1) + "-" + (level + 1);
		int index = IndexOf(chapter, level);
		if (index < 0)
		{
			Debug.LogError("No level " + levelName + " in the level file");
			SystemEvents.LevelLoadEvent(SystemEvents.LevelLoadEventType.Failed, levelName);
			return;
		}

		// Started is raised before the old level is taken down; Failed is raised without touching
		// the current level.
		SystemEvents.LevelLoadEvent(SystemEvents.LevelLoadEventType.Started, levelName);
		UnloadLevel();
		currLevel = Levels[index];

		TrackingManager.tracker.currChapter = chapter;
		TrackingManager.tracker.currLevel = level;
		// The clone keeps later writes to the tracker's array from changing the parsed level data.
		TrackingManager.tracker.stars = (int[])currLevel.stars.Clone();
		GameEvents.RegisterMoveEvent(true);

		// Width is the token count of the first row and height the row count, indexed [col, row];
		// three rows of four tokens give width 4, height 3.
		ArrayMap<Room> rooms = new ArrayMap<Room>(currLevel.rows[0].Length, currLevel.rows.Count);
		Room startRoom = null;
		for (int row = 0; row < rooms.GetHeight(); row++)
		{
			for (int col = 0; col < rooms.GetWidth(); col++)
			{
				string token = currLevel.rows[row][col];
				Room room = Instantiate(roomPrefab).GetComponent<Room>();
				room.transform.SetParent(levelHolder, false);
				for (int side = 0; side < 4; side++)
				{
					// A side is open when the token contains its letter from Room.sideNames, so
					// "URs" is open up and right and holds the start.
					room.walls[side] = token.Contains(Room.sideNames[side]) ? WallData.State.Open : WallData.State.Closed;
				}
				// When a token has both e and c, the room becomes an exit.
				room.item = token.Contains("e") ? ItemData.Type.Exit : token.Contains("c") ? ItemData.Type.Collectible : ItemData.Type.None;
				room.collectible.SetActive(room.item == ItemData.Type.Collectible);
				if (token.Contains("s"))
				{
					// With several s tokens the last one scanned wins; with none, startRoom stays
					// null for the spawn event.
					startRoom = room;
				}
				rooms[col, row] = room;
			}
		}
		roomManager.SetRooms(rooms);

		character = Instantiate(characterPrefab).GetComponent<Character>();
		character.roomManager = roomManager;
		character.Show();
		GameEvents.CharacterSpawnEvent(startRoom);

		Debug.Log("Level " + levelName + ": " + roomManager.Describe());
		SystemEvents.LevelLoadEvent(SystemEvents.LevelLoadEventType.Completed, levelName);
		// Input is unblocked and the state set to Playing only after the grid and character exist.
		InputEvents.BlockInputEvent(false, "LevelManager", "LoadLevel");
		GameEvents.GameStateEvent(GameEvents.GameState.Playing);
	}

	void UnloadLevel()
	{
		// Stopping coroutines cancels a pending CompleteLevel, so an old level's completion cannot
		// fire after a reload or switch.
		StopAllCoroutines();
		if (character != null)
		{
			Destroy(character.gameObject);
		}
		if (roomManager.rooms != null)
		{
			foreach (Room room in roomManager.rooms)
			{
				Destroy(room.gameObject);
			}
			// Clearing the grid makes a second unload skip the rooms and makes RoomManager ignore
			// drag events.
			roomManager.rooms = null;
		}
	}

	void ReloadLevel()
	{
		LoadLevel(TrackingManager.tracker.currChapter, TrackingManager.tracker.currLevel);
	}

	/// <summary>
	/// Hard reset: the level is taken down, then built again from the file.
	/// </summary>
	void HandleLevelUnloadEvent()
	{
		UnloadLevel();
		Debug.Log("Level unloaded");
		ReloadLevel();
	}

	void LoadNextLevel()
	{
		// Stays on the current level when it is last in the file.
		LevelData next = GetNextLevel(currLevel.chapter, currLevel.level);
		if (next == null)
		{
			Debug.Log("No level after this one");
			return;
		}
		LoadLevel(next.chapter, next.level);
	}

	void LoadPreviouseLevel()
	{
		int index = IndexOf(currLevel.chapter, currLevel.level);
		// Index 0 is the first level in the file.
		if (index == 0)
		{
			Debug.Log("No level before this one");
			return;
		}
		LoadLevel(Levels[index - 1].chapter, Levels[index - 1].level);
	}

	void HandleCharacterMoveCompleteEvent(Room room)
	{
		if (room.item == ItemData.Type.Exit)
		{
			// Input stays blocked from here; the next LoadLevel unblocks it.
			InputEvents.BlockInputEvent(true, "LevelManager", "Exit reached");
			GameEvents.ExitReachedEvent();
			StartCoroutine(CompleteLevel());
		}
	}

	IEnumerator CompleteLevel()
	{
		yield return new WaitForSeconds(levelCompleteDelay);
		GameEvents.LevelCompleteEvent();
	}
}
