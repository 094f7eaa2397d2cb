using UnityEngine;
using DG.Tweening;

/// <summary>
/// A screen or panel that fades in when shown and out when hidden, on unscaled time.
/// </summary>
public class UIPanel : MonoBehaviour
{
	public CanvasGroup group;
	public float time = 0.25f;

	private Tween tween;

	/// <summary>
	/// A time below 0 takes the panel's own time.
	/// </summary>
	public void Show(float showTime = -1f)
	{
		gameObject.SetActive(true);
		Fade(1f, showTime, null);
	}

	public void Hide(float hideTime = -1f)
	{
		Fade(0f, hideTime, () => gameObject.SetActive(false));
	}

	public virtual void Show(bool instant)
	{
		Show(instant ? 0f : -1f);
	}

	public virtual void Hide(bool instant)
	{
		Hide(instant ? 0f : -1f);
	}

	void Fade(float alpha, float fadeTime, TweenCallback done)
	{
		if (tween != null)
		{
			tween.Kill();
		}
		tween = group.DOFade(alpha, fadeTime < 0f ? time : fadeTime).SetUpdate(true).OnComplete(done);
		if (fadeTime == 0f)
		{
			tween.Kill(true);
		}
	}
}
