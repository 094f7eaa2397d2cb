using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// A cover over the whole screen: fades in before a scene change, then calls back, and fades out
/// when a scene starts.
/// </summary>
public class LoadingFader : MonoBehaviour
{
	public CanvasGroup cover;

	private Tween tween;

	/// <summary>
	/// Scenes start covered.
	/// </summary>
	public void Initialize()
	{
		cover.gameObject.SetActive(true);
		cover.alpha = 1f;
	}

	public void FadeIn(UnityAction callback, bool ignoreTimeScale = false, float time = 0.8f, bool blockInput = true)
	{
		if (blockInput)
		{
			InputEvents.BlockInputEvent(true, "LoadingFader", "FadeIn");
		}
		cover.gameObject.SetActive(true);
		Fade(1f, time, 0f, ignoreTimeScale).OnComplete(() => callback());
	}

	public void FadeOut(float delay = 0f, float time = 0.8f)
	{
		Fade(0f, time, delay, false).OnComplete(() =>
		{
			cover.gameObject.SetActive(false);
			InputEvents.BlockInputEvent(false, "LoadingFader", "FadeOut");
		});
	}

	Tween Fade(float alpha, float time, float delay, bool ignoreTimeScale)
	{
		if (tween != null)
		{
			tween.Kill();
		}
		tween = cover.DOFade(alpha, time).SetDelay(delay).SetUpdate(ignoreTimeScale);
		return tween;
	}
}
