using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's hint button: spends a hint and shows the route to the exit until the next walk ends.
/// </summary>
public class HintUIManager : MonoBehaviour
{
	public static HintUIManager instance;

	public RoomManager roomManager;
	public Text hintLabel;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		GameEvents.hintUpdateEvent += UpdateLabel;
		GameEvents.onCharacterMoveCompleteEvent += HandleCharacterMoveCompleteEvent;
	}

	void OnDisable()
	{
		GameEvents.hintUpdateEvent -= UpdateLabel;
		GameEvents.onCharacterMoveCompleteEvent -= HandleCharacterMoveCompleteEvent;
	}

	void Start()
	{
		UpdateLabel(HintManager.GetHints());
	}

	void UpdateLabel(int totalHints)
	{
		hintLabel.text = totalHints.ToString();
	}

	public void ShowHint()
	{
		if (Defines.uiState == UIEvents.UIState.hintShowing)
		{
			return;
		}

		if (HintManager.GetHints() <= 0)
		{
			Debug.Log("No hints left");
			return;
		}

		HintManager.RemoveHints();
		UIEvents.UIStateEvent(UIEvents.UIState.hintShowing);

		Room current = null;
		foreach (Room room in roomManager.rooms)
		{
			if (room.hasCharacter) current = room;
		}
		RoomConnection[] path = PathFinder.GetShortestPath(roomManager.rooms.ToArray(), current, roomManager.GetExit());
		string route = string.Empty;
		if (path != null)
		{
			foreach (RoomConnection step in path)
			{
				route += " " + step.to.Position;
			}
		}
		Debug.Log("Hint: route to the exit" + (path == null ? " needs a row or column shifted" : route));
	}

	void HandleCharacterMoveCompleteEvent(Room room)
	{
		if (Defines.uiState == UIEvents.UIState.hintShowing)
		{
			UIEvents.UIStateEvent(UIEvents.UIState.hudShowing);
		}
	}

	/// <summary>
	/// True when the room lies on the shortest route from the given room to the exit.
	/// </summary>
	public bool IsValidPath(Room from, Room to)
	{
		RoomConnection[] path = PathFinder.GetShortestPath(roomManager.rooms.ToArray(), from, roomManager.GetExit());
		if (path == null)
		{
			return false;
		}
		foreach (RoomConnection step in path)
		{
			if (step.to == to) return true;
		}
		return false;
	}
}
