/*
 * Runs the press-start screen. Awake picks a localized logo and makes the logo and prompt text
 * transparent. Show(false) fades and zooms them in; Hide(false) fades everything out and
 * deactivates the object when the text fade ends. Each tween is stored so Hide can kill a running
 * transition first. A start tap counts only if ButtonDown ran first and no navigation or UI
 * interaction event cleared the flag since. HideStartScreen then raises the ChapterSelect state.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

public class MainMenuStartScreen : MonoBehaviour {
	public Image logo;
	public Text touchToStartText;

	public Image bg;
	public GameObject pressStartButton;

	public Sprite JpLogo;
	public Sprite KrLogo;
	public Sprite ChSimplLogo;
	public Sprite ChTradLogo;

	private GameObject GO;

	private bool mouseWasDown = false;
	private RectTransform logoRect;

	private Tween bgAlphaTween;
	private Tween logoScaleTween;
	private Tween logoAlphaTween;
	private Tween textAlphaTween;

	#region MonoBehaviour Functions
	void Awake () {
		// Starting fully transparent means Show(false)'s fades begin from invisible.
		logo.color = ColorUtil.ClearWhite;
		touchToStartText.color = ColorUtil.ClearWhite;
		logoRect = logo.rectTransform;

		// Only these four languages swap the sprite; any other language keeps the assigned logo.
		// SetNativeSize resizes the image to the new sprite's size.
		if (Localization.Language == "Japanese") {
			logo.sprite = JpLogo;
			logo.SetNativeSize();
		} else if (Localization.Language == "ChineseSimplified") {
			logo.sprite = ChSimplLogo;
			logo.SetNativeSize();
		} else if (Localization.Language == "ChineseTraditional") {
			logo.sprite = ChTradLogo;
			logo.SetNativeSize();
		} else if (Localization.Language == "Korean") {
			logo.sprite = KrLogo;
			logo.SetNativeSize();
		}

		GO = this.gameObject;
	}

	void OnEnable() {
		MainMenuEvents.navigationMovedEvent += NavigationMovedEvent;
		MainMenuEvents.uiInteractionEvent += UiInteractionEvent;
	}

	void OnDisable() {
		MainMenuEvents.navigationMovedEvent -= NavigationMovedEvent;
		MainMenuEvents.uiInteractionEvent -= UiInteractionEvent;
	}
	#endregion
	/// <summary>
	/// With the default 5 seconds, the logo waits 1 s, then scales from 0.95 to 1 and fades in over
	/// 4 s. The text waits 2 s and fades in over 3 s, so all three end at 5 s.
	/// </summary>
	void PressStartZoom(float time = 5) {
		float IN_TIME = 1f;
		float TEXT_IN_TIME = 2f;
		logoRect.localScale = new Vector3(0.95f, 0.95f, 1f);

		logoScaleTween = logoRect.DOScale(Vector3.one, time - IN_TIME).SetDelay(IN_TIME).SetEase(Ease.InOutCubic);
		logoAlphaTween = logo.DOFade(1f, time - IN_TIME).SetDelay(IN_TIME).SetEase(Ease.InOutCubic);

		textAlphaTween = touchToStartText.DOFade(1f, time - TEXT_IN_TIME).SetDelay(TEXT_IN_TIME).SetEase(Ease.InOutCubic);
	}

	void PressStartZoomOut(float time = 0.4f) {
		bgAlphaTween = bg.DOFade(0f, time).SetEase(Ease.InCubic);

		Vector3 scale = new Vector3(1.1f, 1.1f, 0f);
		logoScaleTween = logoRect.DOScale(scale, time).SetEase(Ease.OutCubic);
		logoAlphaTween = logo.DOFade(0f, time).SetEase(Ease.OutCubic);
		// All four tweens share one duration, so only the text fade carries the completion that
		// deactivates the object.
		textAlphaTween = touchToStartText.DOFade(0f, time).SetEase(Ease.OutCubic).OnComplete(() => { this.GO.SetActive(false); });
	}

	/// <summary>
	/// Kill stops each tween where it is, without jumping to its end. Nulling the fields keeps a
	/// later call from killing them again.
	/// </summary>
	void KillTweens() {
		if (bgAlphaTween != null) bgAlphaTween.Kill();
		if (logoScaleTween != null) logoScaleTween.Kill();
		if (logoAlphaTween != null) logoAlphaTween.Kill();
		if (textAlphaTween != null) textAlphaTween.Kill();

		bgAlphaTween = null;
		logoScaleTween = null;
		logoAlphaTween = null;
		textAlphaTween = null;
	}

	/// <summary>
	/// Any navigation or UI interaction after ButtonDown clears the flag, so the release that
	/// follows isn't taken as a start tap.
	/// </summary>
	private void NavigationMovedEvent() {
		mouseWasDown = false;
	}

	private void UiInteractionEvent() {
		mouseWasDown = false;
	}

	public void Show(bool instant = true) {
		gameObject.SetActive(true);

		// The instant path sets the colours directly and leaves the logo's scale as it was.
		if (instant) {
			logo.color = Color.white;
			touchToStartText.color = Color.white;
		} else {
			PressStartZoom();
		}
	}

	public void Hide(bool instant = true) {
		// Killing first stops a running zoom-in from fading the logo back in while the zoom-out
		// runs.
		KillTweens();

		if (instant) {
			gameObject.SetActive(false);
		} else {
			PressStartZoomOut(0.4f);
		}
	}

	public void ButtonDown() {
		mouseWasDown = true;
	}

	public void HideStartScreen() {
		// Requires a prior ButtonDown that hasn't been cancelled by a navigation or UI interaction
		// event.
		if (!mouseWasDown) {
			return;
		}

		pressStartButton.SetActive(false);
		SoundManager.PlaySFXClip("UI_TowerButton_1", 1f);

		// The 2-second time goes out to every mainMenuStateEvent listener, including
		// MainMenuUIManager, which animates this screen out.
		MainMenuEvents.MainMenuStateEvent(MainMenuEvents.MainMenuState.ChapterSelect, 2f);
	}
}
