using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Slides and fades a UI element into view and out of it again, on unscaled time so that it also
/// works while the game is paused. With fadeImage set, the background image fades along.
/// </summary>
public class UIHider : MonoBehaviour
{
	public CanvasGroup group;
	public Image image;
	public Vector2 hideOffset = new Vector2(0f, -200f);
	public float time = 0.25f;
	public bool fadeImage;

	private bool placed;
	private Vector2 shownPosition;
	private Sequence tween;

	/// <summary>
	/// Where the element stands when shown, taken the first time the hider moves it.
	/// </summary>
	Vector2 ShownPosition()
	{
		if (!placed)
		{
			placed = true;
			shownPosition = ((RectTransform)transform).anchoredPosition;
		}
		return shownPosition;
	}

	public void Show()
	{
		gameObject.SetActive(true);
		Animate(ShownPosition(), 1f, Vector3.one, time);
	}

	/// <summary>
	/// A time below 0 takes the hider's own time; direction -1 hides to the other side.
	/// </summary>
	public void Hide(float hideTime = -1f, float direction = 1f)
	{
		Animate(ShownPosition() + hideOffset * direction, 0f, transform.localScale, hideTime < 0f ? time : hideTime);
		if (hideTime == 0f)
		{
			gameObject.SetActive(false);
		}
		else
		{
			tween.OnComplete(() => gameObject.SetActive(false));
		}
	}

	void Animate(Vector2 position, float alpha, Vector3 scale, float duration)
	{
		if (tween != null)
		{
			tween.Kill();
		}
		tween = DOTween.Sequence();
		tween.Insert(0f, transform.DOLocalMove(position, duration));
		tween.Insert(0f, transform.DOScale(scale, duration));
		if (group != null)
		{
			tween.Insert(0f, group.DOFade(alpha, duration));
		}
		if (fadeImage && image != null)
		{
			tween.Insert(0f, image.DOFade(alpha, duration));
		}
		tween.SetUpdate(true);
		if (duration == 0f)
		{
			tween.Kill(true);
		}
	}
}
