/*
 * Shows a modal popup for each showPopupEventEvent. It uses two-button mode (ok, with an optional
 * cancel, each labelled by text or icon) or three-button mode when thirdButtonText is set. The
 * holder grows by how much the body text's preferred height exceeds its starting height, plus 275
 * in three-button mode. The callbacks from PopupData are stored and run right after Hide starts a
 * fade-and-grow exit. HideComplete then snaps the button hiders out. Init runs only once, so it
 * can be called from outside before Awake.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupManager : MonoBehaviour {

    public RectTransform holder;
    public LocalizedText headerLabel;
    public LocalizedText textLabel;
    public UIButton okButton;
    public UIButton cancelButton;
    [Space]
    public Image okButtonIcon;
    public Image cancelButtonIcon;
    public UIHider bgHider;
    public UIHider okButtonHider;
    public UIHider CancelButtonHider;
    public UIHider[] hiders;
    [Space]
    public ThreeButtonHolder threeButtonHolder;

    bool initialized;
    /// <summary>
    /// Persists between popups: each two-button branch sets it, and three-button mode turns it off.
    /// </summary>
    private bool showCancelButton = true;
    UnityAction okCallback;
    UnityAction cancelCallback;
    UnityAction thirdCallback;
    Vector2 holderStartSize;
    float textStartHeight;
    CanvasGroup holderCnvsGroup;
    RectTransform okBtnRectTr;
    Tween holderFadeTween;
    Tween holderScaleTween;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        // Awake and MainMenuUIManager.Awake both call Init. Without this guard OnShowPopup would
        // subscribe twice and each popup would be built twice.
        if (initialized) return;

        initialized = true;

        UIEvents.showPopupEventEvent += OnShowPopup;

        okButton.SetClickAction(OkButtonClicked);
        cancelButton.SetClickAction(CancelButtonClicked);
        threeButtonHolder.SetButtonActions(OkButtonClicked, CancelButtonClicked, ThirdButtonClicked);

        okBtnRectTr = okButton.rectTransform;

        // The buttons stay non-interactable until a popup shows them, and Hide disables them
        // again, so taps during the animations are ignored.
        okButton.interactable = false;
        cancelButton.interactable = false;

        //Set hider positions so they're out of view.
        CancelButtonHider.Hide(0, -1);

        // Base sizes are captured before any popup resizes the holder. Each popup's size is
        // computed from them, so growth doesn't build up.
        holderStartSize = holder.sizeDelta;
        textStartHeight = textLabel.textComponent.rectTransform.rect.height;
        holderCnvsGroup = holder.GetComponent<CanvasGroup>();
    }

    public void WillBeDestroyed()
    {
        UIEvents.showPopupEventEvent -= OnShowPopup;
    }

    void OnDestroy()
    {
        WillBeDestroyed();
    }

    void OnShowPopup(PopupData data)
    {
        Debug.Log("Popup show");
        if (holderFadeTween != null)
        {
            // Kill(true) finishes a running hide at once and fires its OnComplete. The previous
            // popup's HideComplete cleanup therefore runs before this one is set up.
            holderFadeTween.Kill(true);
            holderFadeTween = null;
        }
        if (holderScaleTween != null)
        {
            holderScaleTween.Kill(true);
            holderScaleTween = null;
        }

        gameObject.SetActive(true);

        headerLabel.UpdateLabel(data.header, false);
        textLabel.UpdateLabel(data.text, false);

        bool twoButtonMode = true;
        // PopupData defaults every text to string.Empty, so only a caller that sets
        // thirdButtonText gets three-button mode.
        if (data.thirdButtonText != string.Empty)
        {
            twoButtonMode = false;
            showCancelButton = false;
        }

        // For example, a preferred text height of 180 with a start height of 100 adds 80 in
        // two-button mode and 355 in three-button mode. Text shorter than the start height makes
        // the value negative, so the holder shrinks.
        float extraSize = Mathf.Ceil(textLabel.textComponent.preferredHeight - textStartHeight
            + (twoButtonMode ? 0 : 275));
        Vector2 size = holderStartSize;
        size.y = holderStartSize.y + extraSize;
        holder.sizeDelta = size;

        if (twoButtonMode)
        {

            if (data.okButtonText != string.Empty)
            {
                okButton.SetLabel(data.okButtonText);
                if (okButtonIcon != null) okButtonIcon.gameObject.SetActive(false);
            }
            else if (data.okIcon != null && okButtonIcon != null)
            {
                okButton.SetLabel(string.Empty);
                okButtonIcon.sprite = data.okIcon;
                okButtonIcon.SetNativeSize();
                SetIconPosBasedOnPivot(okButtonIcon);
                okButtonIcon.gameObject.SetActive(true);
            }
            // The ok callback is replaced on every popup, even with null, so a previous popup's
            // callback is never reused.
            okCallback = data.okCallback;

            if (data.cancelButtonText != string.Empty)
            {
                showCancelButton = true;
                cancelButton.SetLabel(data.cancelButtonText);
                cancelCallback = data.cancelCallback;
                Vector2 anchoredPos = okBtnRectTr.anchoredPosition;
                // With a cancel button present, ok moves to x 119. Without one, it is centred at
                // half the holder width, for example 300 for a 600-wide holder.
                anchoredPos.x = 119;
                okBtnRectTr.anchoredPosition = anchoredPos;

                if (cancelButtonIcon != null) cancelButtonIcon.gameObject.SetActive(false);
            }
            else if (data.cancelIcon != null && cancelButtonIcon != null)
            {
                cancelButtonIcon.sprite = data.cancelIcon;
                cancelButtonIcon.SetNativeSize();
                SetIconPosBasedOnPivot(cancelButtonIcon);
                cancelButtonIcon.gameObject.SetActive(true);
                showCancelButton = true;
                cancelButton.SetLabel(string.Empty);
                cancelCallback = data.cancelCallback;
                Vector2 anchoredPos = okBtnRectTr.anchoredPosition;
                anchoredPos.x = 119;
                okBtnRectTr.anchoredPosition = anchoredPos;
            }
            else
            {
                showCancelButton = false;
                Vector2 anchoredPos = okBtnRectTr.anchoredPosition;
                anchoredPos.x = Mathf.Round(holder.rect.width/2);
                okBtnRectTr.anchoredPosition = anchoredPos;
            }

        }
        else
        {
            threeButtonHolder.SetButtonTexts(data.okButtonText, data.cancelButtonText, data.thirdButtonText);
            okCallback = data.okCallback;
            thirdCallback = data.thirdCallback;
            cancelCallback = data.cancelCallback;
        }
        
        bgHider.Show();
        if (showCancelButton)
        {
            CancelButtonHider.Show();
            cancelButton.interactable = true;
        }
        foreach (UIHider hider in hiders)
        {
            hider.Show();
        }
        if (twoButtonMode)
        {
            okButtonHider.Show();
            okButton.interactable = true;
        }
        else
        {
            threeButtonHolder.Show();
        }

        SoundManager.PlaySFXClip("UI_show_popup", 1);
    }

    public void Hide()
    {
        Debug.Log("Popup hide");
        SoundManager.PlaySFXClip("UI_hide_popup", 1);

        okButton.interactable = false;
        cancelButton.interactable = false;
        threeButtonHolder.DisableButtons();

        bgHider.Hide();

        // When the game is paused (time scale 0), SetUpdate(true) runs the tweens on unscaled time
        // so the popup can still close.
        holderFadeTween = holderCnvsGroup.DOFade(0, 0.2f).SetEase(Ease.OutQuad).SetUpdate(Time.timeScale == 0);
        float holderScaleTo = 1.2f;
        // Fades to 0 and grows to 1.2 over 0.2 s. Only the scale tween calls HideComplete, since
        // both end together.
        holderScaleTween = holder.DOScale(new Vector3(holderScaleTo, holderScaleTo, 1), 0.2f).SetEase(Ease.OutQuad).SetUpdate(Time.timeScale == 0).OnComplete(HideComplete);
    }

    void HideComplete()
    {
        holderFadeTween = null;
        holderScaleTween = null;
        Debug.Log("Popup hide complete");
        threeButtonHolder.Hide(0);

        okButtonHider.Hide(0);
        CancelButtonHider.Hide(0);
        foreach (UIHider hider in hiders)
        {
            hider.Hide(0);
        }
    }

    void OkButtonClicked()
    {
        // Hide runs before the callback, so a callback that opens another popup goes through
        // OnShowPopup, which completes this hide first.
        Hide();
        if (okCallback != null) okCallback.Invoke();
    }

    void CancelButtonClicked()
    {
        Hide();
        if (cancelCallback != null) cancelCallback.Invoke();
    }

    void ThirdButtonClicked()
    {
        Hide();
        if (thirdCallback != null) thirdCallback.Invoke();
    }

    /// <summary>
    /// Offsets the icon so the sprite's visual centre sits on the anchor. For example, width 100
    /// with pivot x 20 gives 0.2, so pos.x = round(0.3 × 100) = 30. A centred pivot leaves the
    /// offset at 0.
    /// </summary>
    void SetIconPosBasedOnPivot(Image image)
    {
        Vector2 pos = Vector2.zero;
        Sprite sprite = image.sprite; 
        float pivotPosX = sprite.pivot.x / sprite.rect.width;
        if (pivotPosX != 0.5f)
        {
            pos.x = Mathf.Round((0.5f - pivotPosX) * sprite.rect.width);
        }
        float pivotPosY = sprite.pivot.y / sprite.rect.height;
        if (pivotPosY != 0.5f)
        {
            pos.y = Mathf.Round((0.5f - pivotPosY) * sprite.rect.height);
        }
        image.rectTransform.anchoredPosition = pos;
    }
}

/// <summary>
/// Describes one popup: texts default to string.Empty and callbacks and icons to null, and
/// OnShowPopup keys its modes off those defaults.
/// </summary>
public class PopupData {
	public string header = string.Empty;
	public string text = string.Empty;

	public string okButtonText = string.Empty;
	public string cancelButtonText = string.Empty;
	public string thirdButtonText = string.Empty;

	public UnityEngine.Events.UnityAction okCallback;
	public UnityEngine.Events.UnityAction cancelCallback;
	public UnityEngine.Events.UnityAction thirdCallback;

	public Sprite okIcon;
	public Sprite cancelIcon;
}
