/*
 * Shows a star total in a label and shifts this element's x from its Awake position, so wider text
 * moves it further left.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarHolder : MonoBehaviour {

	public Text totalStarsLabel;
	float originX;

	void Awake () {
		originX = GetComponent<RectTransform> ().anchoredPosition.x;
	}

	void Start () {
		
	}

	public void SetTotalStars(int stars)
	{
		totalStarsLabel.text = stars.ToString ();
		RectTransform rectT = GetComponent<RectTransform> ();
		Vector2 pos = rectT.anchoredPosition;
		// For example, a width of 100.4 rounds to 100, giving originX - 7.
		pos.x = originX + (93 - Mathf.Round (totalStarsLabel.preferredWidth));
		rectT.anchoredPosition = pos;
	}
}
