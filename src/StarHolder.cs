using UnityEngine;
using UnityEngine.UI;

public class StarHolder : MonoBehaviour {

	public Text totalStarsLabel;

	void Start () {
		
	}

	public void SetTotalStars(int stars)
	{
		totalStarsLabel.text = stars.ToString ();
		RectTransform rectT = GetComponent<RectTransform> ();
		Vector2 pos = rectT.anchoredPosition;
		// Shift is cumulative: each call moves the badge again from its current position, not from
		// a fixed origin.
		pos.x += (93 - Mathf.Round (totalStarsLabel.preferredWidth));
		rectT.anchoredPosition = pos;
	}
}
