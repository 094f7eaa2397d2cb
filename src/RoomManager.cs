using UnityEngine;

/// <summary>
/// Holds the level's grid of rooms and settles a drag: past half a room, or flicked, the row or
/// column shifts one place and the end room wraps round; otherwise it snaps back.
/// </summary>
public class RoomManager : MonoBehaviour
{
	public ArrayMap<Room> rooms;

	void OnEnable()
	{
		InputEvents.dragEvent += HandleDragEvent;
	}

	void OnDisable()
	{
		InputEvents.dragEvent -= HandleDragEvent;
	}

	/// <summary>
	/// Takes a new grid, indexed [col, row], and puts each room on its place.
	/// </summary>
	public void SetRooms(ArrayMap<Room> newRooms)
	{
		rooms = newRooms;
		for (int row = 0; row < rooms.GetHeight(); row++)
		{
			for (int col = 0; col < rooms.GetWidth(); col++)
			{
				PlaceRoom(rooms[col, row], row, col);
			}
		}
	}

	void PlaceRoom(Room room, int row, int col)
	{
		Vector3 place = new Vector3((col - (rooms.GetWidth() - 1) / 2f) * Room.roomSize, ((rooms.GetHeight() - 1) / 2f - row) * Room.roomSize, 0f);
		room.Place(new RoomPos(row, col), place);
	}

	public Room[] GetRow(int row)
	{
		Room[] line = new Room[rooms.GetWidth()];
		for (int col = 0; col < line.Length; col++)
		{
			line[col] = rooms[col, row];
		}
		return line;
	}

	public Room[] GetColumn(int col)
	{
		Room[] line = new Room[rooms.GetHeight()];
		for (int row = 0; row < line.Length; row++)
		{
			line[row] = rooms[col, row];
		}
		return line;
	}

	public Room GetExit()
	{
		foreach (Room room in rooms)
		{
			if (room.item == ItemData.Type.Exit) return room;
		}
		return null;
	}

	void HandleDragEvent(Room target, bool isDragging, bool flicked)
	{
		if (isDragging || rooms == null)
		{
			return;
		}

		Vector2 offset = target.Offset;
		bool horizontal = Mathf.Abs(offset.x) >= Mathf.Abs(offset.y);
		float amount = horizontal ? offset.x : offset.y;
		Room[] line = horizontal ? GetRow(target.Position.row) : GetColumn(target.Position.col);

		if (Mathf.Abs(amount) < 0.01f || (Mathf.Abs(amount) < Room.roomSize / 2f && !flicked))
		{
			foreach (Room room in line)
			{
				room.Move(Vector2.zero);
			}
			return;
		}

		// Rows count down the screen, so a drag upwards moves a column's rooms to lower rows.
		int step = (amount > 0) == horizontal ? 1 : -1;
		for (int i = 0; i < line.Length; i++)
		{
			int newIndex = (i + step + line.Length) % line.Length;
			bool wrap = newIndex != i + step;
			if (horizontal)
			{
				rooms[newIndex, target.Position.row] = line[i];
				PlaceRoom(line[i], target.Position.row, newIndex);
			}
			else
			{
				rooms[target.Position.col, newIndex] = line[i];
				PlaceRoom(line[i], newIndex, target.Position.col);
			}
			GameEvents.OnRoomGotNewPosEvent(line[i], line[i].Position);
			GameEvents.OnRoomMoveEvent(line[i], wrap);
		}

		if (horizontal)
		{
			GameEvents.OnRowMovedEvent(target.Position.row, step > 0 ? InputManager.Direction.Right : InputManager.Direction.Left);
		}
		else
		{
			GameEvents.OnColMovedEvent(target.Position.col, step > 0 ? InputManager.Direction.Down : InputManager.Direction.Up);
		}
		GameEvents.RegisterMoveEvent();
		Debug.Log("Rooms: " + Describe());
	}

	/// <summary>
	/// The grid row by row, rows split by " / ".
	/// </summary>
	public string Describe()
	{
		string[] rows = new string[rooms.GetHeight()];
		for (int row = 0; row < rows.Length; row++)
		{
			rows[row] = string.Join(" ", System.Array.ConvertAll(GetRow(row), room => room.Describe()));
		}
		return string.Join(" / ", rows);
	}
}
