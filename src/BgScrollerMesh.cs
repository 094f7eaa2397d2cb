/*
 * Moves the object left from its start position at a steady speed, wrapping the offset every
 * tileSize so the motion loops.
 */
using UnityEngine;

public class BgScrollerMesh : MonoBehaviour {

	public float scrollSpeed;
	public float tileSize;
	private Vector3 startPosition;
	private Transform TR;
	private GameObject GO;
	private float scrollSpeedMultiplier;
	
	public bool isEnabled = true;

	// Use this for initialization
	void Start () {
		TR = transform;
		GO = gameObject;
		startPosition = TR.localPosition;
		// Read once here, so later changes to the shared multiplier are not picked up.
		scrollSpeedMultiplier = Defines.bgScrollSpeedMultiplier;
	}

	// Update is called once per frame
	void Update () {
		if (GO.activeInHierarchy && isEnabled) {
			// Keeps the offset in [0, tileSize): speed 2, multiplier 1 and tileSize 10 at time 6
			// give Repeat(12, 10) = 2.
			float newPosition = Mathf.Repeat(Time.time * (scrollSpeed*scrollSpeedMultiplier), tileSize);
			TR.localPosition = startPosition + Vector3.left * newPosition;
		}
	}
}
