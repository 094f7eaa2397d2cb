/*
 * Moves the character between rooms in response to spawn, room-click and undo events. MoveTo gets
 * the shortest path from PathFinder, may reject it while a hint is showing or shorten it to the
 * moves left, and then passes it to CharacterAnimation. OnMoveUpdate is called per waypoint index
 * and OnMoveComplete at the end. Both update currentRoom and raise move or undo events. The fields
 * currentRoom, targetRoom, currentPath and undoMoves carry the state of one move across these
 * calls.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	bool hasSpawned = false;

	Room currentRoom = null;
	Room targetRoom = null;
	RoomConnection[] currentPath = null;

	public RoomManager roomManager = null;
	public CharacterAnimation characterAnimation = null;
	public float moveTimePerRoom = 0.6f;
	/// <summary>
	/// Set by the undo handler so that each room entered raises UndoMoveEvent instead of
	/// RegisterMoveEvent; it is cleared when a move is rejected or finishes.
	/// </summary>
	bool undoMoves = false;

	/// <summary>
	/// Show only records this flag, so the character is shown when Start runs; a call after Start
	/// has no effect here.
	/// </summary>
	bool showFromStart = false;

	void Start()
    {
        if (roomManager == null)
        {
	        roomManager = FindObjectOfType<RoomManager>();
	        Debug.LogWarning("No RoomManager set, search found: " + roomManager + ". Consider setting the reference manually instead", this);
        }

        if (characterAnimation == null)
        {
            characterAnimation = GetComponent<CharacterAnimation>();
	        Debug.LogWarning("No CharacterAnimation set, added: " + characterAnimation + ". Consider setting the reference manually instead", this);
        }

        if (showFromStart )
        {
            characterAnimation.Show();
        }
    }

    public void Show()
    {
        this.showFromStart = true;
    }

	/// <summary>
	/// Each subscription is removed in OnDisable, so a disabled character no longer reacts to these
	/// events.
	/// </summary>
	void OnEnable()
	{
		GameEvents.characterSpawnEvent += HandleCharacterSpawnEvent;
		InputEvents.roomClickedEvent += HandleCharacterMoveEvent;
		InputEvents.undoCharacterMoveEvent += HandleUndoCharacterMoveEvent;
	}

	void OnDisable()
	{
		GameEvents.characterSpawnEvent -= HandleCharacterSpawnEvent;
		InputEvents.roomClickedEvent -= HandleCharacterMoveEvent;
		InputEvents.undoCharacterMoveEvent -= HandleUndoCharacterMoveEvent;
	}

	void HandleCharacterSpawnEvent(Room room)
	{
		if (hasSpawned)
			return;

		currentRoom = room;		
		currentPath = null;

		// Parenting to the room makes the character follow the room's transform.
		transform.SetParent(currentRoom.transform);
		transform.position = room.transform.position;

		GameEvents.OnCharacterMoveEvent(currentRoom);
	}

	void HandleUndoCharacterMoveEvent(Room room)
	{
		if (room == currentRoom)
			return;

		undoMoves = true;
		// Passing false skips the path-found event for undo moves.
		MoveTo(room, false);
	}

	void HandleCharacterMoveEvent(Room room)
	{
		if (room == currentRoom)
			return;
		MoveTo(room);
	}
	void MoveTo(Room room, bool sendPathFoundEvent = true)
	{
		characterAnimation.FinishItemInteraction();

		currentPath = PathFinder.GetShortestPath(roomManager.rooms.ToArray(), currentRoom, room);

		// A null path means the room can't be reached; undoMoves is cleared so a later ordinary
		// move isn't reported as an undo.
		if (currentPath == null)
		{
			undoMoves = false;
			return;
		}


		if (Defines.uiState == UIEvents.UIState.hintShowing && !HintUIManager.instance.IsValidPath(currentRoom, room))
		{
			Debug.Log("Wrong room !");
			SoundManager.PlaySFXClip("Hint_wrong_char_move", 1f);
			characterAnimation.RunHintError();
			undoMoves = false;
			return;
		}

		int pathCnt = currentPath.Length;
		int movesLeft = TrackingManager.tracker.movesLeft;

		// With star 2 active, a path longer than the remaining moves is cut to its first movesLeft
		// connections. For example, with 5 connections and 3 moves left, the character stops at
		// the third connection's to room.
		if (pathCnt > movesLeft && TrackingManager.tracker.currStar == 2)
		{
			RoomConnection[] tempPath = new RoomConnection[movesLeft];
			Debug.Log("L : " + pathCnt + " Moves left : " + movesLeft + " currStar : " + TrackingManager.tracker.currStar);
			for (int i = 0; i < movesLeft; i++)
			{
				tempPath[i] = currentPath[i];
				Debug.Log(i + " :: from : " + tempPath[i].from + " :: to : " + tempPath[i].to);
			}
			room = tempPath[movesLeft - 1].to;
			currentPath = tempPath;
		}


		if (sendPathFoundEvent)
			GameEvents.OnPathFoundEvent(currentRoom, room);
		characterAnimation.ConnectionsToDirection(currentPath);
		targetRoom = room;
	}

    public void OnMoveUpdate(int waypointIndex, bool atExit = false)
    {
        // Raises events only when this waypoint enters a room other than the current one, so a
        // repeated index doesn't report the same room twice.
        if ((waypointIndex < currentPath.Length) && (currentRoom != currentPath[waypointIndex].to))
        {
            currentRoom = currentPath[waypointIndex].to;

            if (!undoMoves)
            {
                GameEvents.RegisterMoveEvent(false, atExit);
            }
            else
            {
                GameEvents.UndoMoveEvent();
            }

            GameEvents.OnCharacterMoveEvent(currentRoom);
        }

        transform.SetParent(currentRoom.transform);
        transform.localPosition = Vector3.zero;

        // At the last waypoint, input is unblocked and completion is reported with the room chosen
        // in MoveTo.
        if (waypointIndex ==(currentPath.Length - 1))
        {
            currentRoom = currentPath[waypointIndex].to;
            
            InputEvents.BlockInputEvent(false, "Character", "OnMoveUpdate");
            GameEvents.OnCharacterMoveCompleteEvent(targetRoom);
            undoMoves = false;
        }
    }

    public void OnMoveComplete()
	{
		// If the waypoint updates didn't reach the target, the character snaps there and one move
		// or undo event covers the rest of the move.
		if (currentRoom != targetRoom)
		{
			currentRoom = targetRoom;
			currentPath = null;

			transform.SetParent(currentRoom.transform);
            transform.localPosition = Vector3.zero;

            if (!undoMoves)
            {
            	Debug.Log("Register move :: Move Complete");

            GameEvents.RegisterMoveEvent (false, false);
			}
			else
			{
				GameEvents.UndoMoveEvent();
			}

			GameEvents.OnCharacterMoveEvent(currentRoom);
			undoMoves = false;
		}
	}

    public Room GetCurrentRoom()
    {
        return currentRoom;
    }
}
