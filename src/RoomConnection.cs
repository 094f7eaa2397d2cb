/// <summary>
/// One step of a route, from a room to its open neighbour.
/// </summary>
public class RoomConnection
{
	public Room from;
	public Room to;

	public RoomConnection(Room from, Room to)
	{
		this.from = from;
		this.to = to;
	}
}
