using System.Collections.Generic;

/// <summary>
/// Breadth-first search over neighbouring rooms whose facing sides are both open.
/// </summary>
public static class PathFinder
{
	static readonly int[] rowSteps = { -1, 0, 1, 0 };
	static readonly int[] colSteps = { 0, 1, 0, -1 };

	/// <summary>
	/// The fewest steps from one room to another, or null where no route joins them.
	/// </summary>
	public static RoomConnection[] GetShortestPath(Room[] rooms, Room from, Room to)
	{
		Dictionary<RoomPos, Room> grid = new Dictionary<RoomPos, Room>();
		foreach (Room room in rooms)
		{
			grid[room.Position] = room;
		}

		Dictionary<Room, Room> cameFrom = new Dictionary<Room, Room>();
		Queue<Room> queue = new Queue<Room>();
		cameFrom[from] = null;
		queue.Enqueue(from);

		while (queue.Count > 0)
		{
			Room room = queue.Dequeue();
			if (room == to)
			{
				List<RoomConnection> path = new List<RoomConnection>();
				for (Room step = to; cameFrom[step] != null; step = cameFrom[step])
				{
					path.Insert(0, new RoomConnection(cameFrom[step], step));
				}
				return path.Count > 0 ? path.ToArray() : null;
			}

			for (int side = 0; side < 4; side++)
			{
				Room next;
				RoomPos pos = new RoomPos(room.Position.row + rowSteps[side], room.Position.col + colSteps[side]);
				if (room.IsOpen(side) && grid.TryGetValue(pos, out next) && next.IsOpen((side + 2) % 4) && !cameFrom.ContainsKey(next))
				{
					cameFrom[next] = room;
					queue.Enqueue(next);
				}
			}
		}
		return null;
	}
}
