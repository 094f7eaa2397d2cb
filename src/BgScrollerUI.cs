/*
 * Scrolls a UI background endlessly to the right by moving this rect and a same-size child placed
 * one tile to its left, wrapping after one tile width.
 */
using UnityEngine;

public class BgScrollerUI : MonoBehaviour
{
	public float scrollSpeed;
	public RectTransform childImage;
	private float tileSize; 
	private Vector3 startPosition;
	private Transform TR;            
	private GameObject GO;
 
	void Start () 
	{
		TR = transform;
		GO = gameObject;

		// Scale to match with screen
		var resolution = new Vector2(Screen.width, Screen.height);
		var rect = GetComponent<RectTransform>();
		var currSizeDelta = rect.sizeDelta;

		// Scales both dimensions by screen height over rect height, keeping the aspect; e.g.
		// 1024x512 on a 1080-pixel-high screen becomes about 2160x1080.
		var ratio = resolution.y / currSizeDelta.y;
		var newSize = currSizeDelta * ratio;
		rect.sizeDelta = newSize;

		tileSize = newSize.x;
		childImage.sizeDelta = newSize;
		childImage.localPosition = new Vector3(-newSize.x, 0f, 0f);

		startPosition = TR.localPosition;
	}

	void Update () 
	{
		if(GO.activeInHierarchy)
		{
			// Repeat wraps into [0, tileSize), so when this rect jumps back to the start it lands
			// where the child just was, hiding the seam.
			float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSize);
			TR.localPosition = startPosition + (Vector3.right * newPosition);
		}
	}
}
