/// <summary>
/// What a room holds besides its walls.
/// </summary>
public class ItemData
{
	public enum Type
	{
		None,
		Exit,
		Collectible
	}
}
