/*
 * Shows one star of the level result: the empty outline is turned on, and if the move count is
 * within this star's threshold one DOTween sequence pops in the full star with a sound and a white
 * flash while a second fades, spins and grows a glow behind it. UpdateDisplay returns whether the
 * star was earned, so a caller can count stars.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BigStarDisplay : MonoBehaviour
{
    public Image emptyStarImage;
    public Image fullStarImage;
    public Image starGlow;
    public Image flasher;
    public int starNumber;

    public bool UpdateDisplay()
    {
        bool starShown = false;

        emptyStarImage.gameObject.SetActive(true);

        starGlow.gameObject.SetActive(false);
        fullStarImage.gameObject.SetActive(false);
        // A star is earned when moves are at or below stars[starNumber]; with a threshold of 20,
        // 20 moves earn it and 21 do not.
        if (TrackingManager.tracker.moves <= TrackingManager.tracker.stars[starNumber])
        {
            Sequence starSeq = DOTween.Sequence();
            // The delay is (3 - starNumber) * 0.3 s: star 2 starts after 0.3 s and star 0 after
            // 0.9 s, so higher-numbered stars pop first.
            starSeq.AppendInterval((3 - starNumber) * 0.3f);
            starSeq.AppendCallback(ShowFullStar);
            starSeq.Append(fullStarImage.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.1f).SetEase(Ease.OutQuad));
            starSeq.Append(fullStarImage.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InQuad));

            // The glow is reset to clear and 0.6 scale on every call so each display starts from
            // the same look.
            starGlow.color = ColorUtil.ClearWhite;
            starGlow.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            starGlow.gameObject.SetActive(true);
            Sequence starGlowSeq = DOTween.Sequence();
            starGlowSeq.AppendInterval((3 - starNumber) * 0.3f);
            starGlowSeq.Append(starGlow.DOFade(0.1f, 0.1f).SetEase(Ease.OutQuad));
            starGlowSeq.Append(starGlow.DOFade(0f, 0.6f).SetEase(Ease.OutQuad));
            // Before these inserts Duration() is the delay plus the 0.7 s of fades, so the spin
            // and the scale each last 0.7 s; for star 1 that is 1.3 - 0.6.
            starGlowSeq.Insert(0, starGlow.transform.DOLocalRotate(new Vector3(0f, 0f, -45f), starGlowSeq.Duration() - (3 - starNumber) * 0.3f, RotateMode.LocalAxisAdd).SetDelay((3 - starNumber) * 0.3f).SetEase(Ease.Linear));
            starGlowSeq.Insert(0, starGlow.transform.DOScale(new Vector3(1.2f, 1.2f, 1f), starGlowSeq.Duration() - (3 - starNumber) * 0.3f).SetDelay((3 - starNumber) * 0.3f).SetEase(Ease.OutQuad));
            
            starShown = true;
        }
        return starShown;
    }

    private void ShowFullStar()
    {
        SoundManager.PlaySFXClip("UI_bigStar_" + (starNumber + 1), 1);

        fullStarImage.gameObject.SetActive(true);

        flasher.color = Color.white;
        flasher.gameObject.SetActive(true);
        flasher.DOFade(0f, 0.4f).SetEase(Ease.OutQuad).SetDelay(0.05f);
    }

    void AnimComplete()
    {
        emptyStarImage.gameObject.SetActive(false);
    }
}
