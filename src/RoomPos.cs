/// <summary>
/// Grid place of a room; row 0 is the top row.
/// </summary>
public struct RoomPos
{
	public int row;
	public int col;

	public RoomPos(int row, int col)
	{
		this.row = row;
		this.col = col;
	}

	public override string ToString()
	{
		return row + "," + col;
	}
}
