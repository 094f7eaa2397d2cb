using UnityEngine;

/// <summary>
/// Tracks the level being played and its moves against the level's three star limits. Lives
/// across scene loads.
/// </summary>
public class TrackingManager : MonoBehaviour
{
	protected static TrackingManager _tracker;

	public int currChapter;
	public int currLevel;
	public int moves;
	public int[] stars = new int[Defines.maxStarsPerLevel];
	public bool haveReplayData;
	public bool runChapterAnimation;
	public float averageFPS;

	public static TrackingManager tracker
	{
		get
		{
			if (_tracker == null)
			{
				_tracker = new GameObject("TrackingManager").AddComponent<TrackingManager>();
			}
			return _tracker;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void OnEnable()
	{
		GameEvents.registerMoveEvent += HandleRegisterMoveEvent;
		GameEvents.undoMoveEvent += HandleUndoMoveEvent;
	}

	void OnDisable()
	{
		GameEvents.registerMoveEvent -= HandleRegisterMoveEvent;
		GameEvents.undoMoveEvent -= HandleUndoMoveEvent;
	}

	/// <summary>
	/// Index of the star limit still ahead: 0 while every star can be had, 3 once the last is
	/// reached.
	/// </summary>
	public int currStar
	{
		get
		{
			int star = 0;
			while (star < stars.Length && moves >= stars[star])
			{
				star++;
			}
			return star;
		}
	}

	public int movesLeft
	{
		get { return currStar < stars.Length ? stars[currStar] - moves : 0; }
	}

	public int totalStars
	{
		get { return PlayerPrefsManager.instance.GetTotalStars(); }
	}

	void HandleRegisterMoveEvent(bool reset, bool atExit)
	{
		moves = reset ? 0 : moves + 1;
		MovesUpdated(atExit, reset);
	}

	void HandleUndoMoveEvent()
	{
		if (moves > 0)
		{
			moves--;
		}
		MovesUpdated(false, false);
	}

	void MovesUpdated(bool atExit, bool reset)
	{
		Debug.Log("Moves: " + moves + (currStar < stars.Length ? ", " + movesLeft + " left for " + (stars.Length - currStar) + " stars" : ", no stars left to lose"));
		GameEvents.OnMovesUpdatedEvent(moves, atExit, reset);
	}
}
