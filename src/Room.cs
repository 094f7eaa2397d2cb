using UnityEngine;

/// <summary>
/// One room of the grid. Sides are indexed up, right, down, left; Move offsets the room from its
/// grid place while a row or column is dragged.
/// </summary>
public class Room : MonoBehaviour
{
	public static float roomSize = 2f;
	public static readonly string[] sideNames = { "U", "R", "D", "L" };

	public WallData.State[] walls = new WallData.State[4];
	public ItemData.Type item;
	public BoxCollider roomCollider;
	public GameObject collectible;
	public bool hasCharacter;

	private RoomPos position;
	private Vector3 gridPlace;

	void OnEnable()
	{
		GameEvents.onCharacterMoveEvent += HandleCharacterMoveEvent;
	}

	void OnDisable()
	{
		GameEvents.onCharacterMoveEvent -= HandleCharacterMoveEvent;
	}

	void HandleCharacterMoveEvent(Room room)
	{
		hasCharacter = room == this;
	}

	public RoomPos Position
	{
		get { return position; }
	}

	public bool hasCollectible
	{
		get { return item == ItemData.Type.Collectible; }
	}

	public Vector2 Offset
	{
		get { return transform.localPosition - gridPlace; }
	}

	/// <summary>
	/// Sets the grid position and puts the room on its place.
	/// </summary>
	public void Place(RoomPos pos, Vector3 place)
	{
		position = pos;
		name = "Room " + pos;
		gridPlace = place;
		Move(Vector2.zero);
	}

	public void Move(Vector2 offset)
	{
		transform.localPosition = gridPlace + (Vector3)offset;
	}

	public bool IsOpen(int side)
	{
		return walls[side] == WallData.State.Open;
	}

	public Vector3 GetCollectiblePosition()
	{
		return Camera.main.WorldToScreenPoint(collectible.transform.position);
	}

	/// <summary>
	/// Turning the room's own collider off lets a ray reach the collectible's collider behind it.
	/// </summary>
	public void SwitchColliders(bool enabled)
	{
		roomCollider.enabled = enabled;
	}

	/// <summary>
	/// Open sides as letters, then s for the character, e for the exit and c for a collectible.
	/// </summary>
	public string Describe()
	{
		string text = string.Empty;
		for (int side = 0; side < 4; side++)
		{
			if (IsOpen(side)) text += sideNames[side];
		}
		if (text == string.Empty) text = "-";
		if (hasCharacter) text += "s";
		if (item == ItemData.Type.Exit) text += "e";
		if (hasCollectible) text += "c";
		return text;
	}
}
