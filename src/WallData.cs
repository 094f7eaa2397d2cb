/// <summary>
/// A room side: Open lets the character through when the facing side of the neighbour is open too.
/// </summary>
public class WallData
{
	public enum State
	{
		Closed,
		Open
	}
}
