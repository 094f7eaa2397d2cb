using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

/// <summary>
/// Shared modal dialog, opened through UIEvents.showPopupEventEvent.
/// </summary>
public class PopupManager : MonoBehaviour {
	public UIPanel popup;
	public Button okButton;
	public Button cancelButton;
	public Button thirdButton;

	public Text text;

	public Image okIcon;
	public Image cancelIcon;

	#region MonoBehaviour
	void OnEnable() {
		UIEvents.showPopupEventEvent += ShowPopup;
	}

	void OnDisable() {
		UIEvents.showPopupEventEvent -= ShowPopup;
	}
	#endregion

	public void Init() {
	}

	private void ShowPopup(PopupData data) {
		if (okButton != null) {
			// Buttons are reused, so old callbacks are cleared first. A popup then never fires a
			// callback from an earlier popup.
			okButton.onClick.RemoveAllListeners();
			if (data.okCallback == null) {
				// With no callback the button just closes the popup. A callback that is given has
				// to hide the popup itself.
				okButton.onClick.AddListener(() => { ButtonClicked(); });
			} else {
				okButton.onClick.AddListener(data.okCallback);
			}
		}

		if (cancelButton != null) {
			cancelButton.onClick.RemoveAllListeners();
			if (data.cancelCallback == null) {
				cancelButton.onClick.AddListener(() => { ButtonClicked(); });
			} else {
				cancelButton.onClick.AddListener(data.cancelCallback);
			}
		}

		if (thirdButton != null) {
			thirdButton.onClick.RemoveAllListeners();
			thirdButton.onClick.AddListener(data.thirdCallback);
		}

		text.text = LocalizedStrings.GetString(data.text);

		// An empty key gives an empty label and is not looked up.
		okButton.GetComponentInChildren<Text>().text = data.okButtonText == string.Empty ? string.Empty : LocalizedStrings.GetString(data.okButtonText);
		okIcon.gameObject.SetActive(data.okIcon != null);
		okIcon.sprite = data.okIcon;

		cancelButton.GetComponentInChildren<Text>().text = data.cancelButtonText == string.Empty ? string.Empty : LocalizedStrings.GetString(data.cancelButtonText);
		cancelIcon.gameObject.SetActive(data.cancelIcon != null);
		cancelIcon.sprite = data.cancelIcon;

		// The third button shows only when it has a callback.
		thirdButton.gameObject.SetActive(data.thirdCallback != null);
		thirdButton.GetComponentInChildren<Text>().text = data.thirdButtonText == string.Empty ? string.Empty : LocalizedStrings.GetString(data.thirdButtonText);

		popup.Show();
		// Clears any pending title-screen press so that the popup's tap does not also start the
		// game.
		MainMenuEvents.UiInteractionEvent();
	}


	private void ButtonClicked() {
		popup.Hide(0f);
	}

	public void WillBeDestroyed() {
		GameEvents.escapePressedEvent -= ButtonClicked;
		UIEvents.showPopupEventEvent -= ShowPopup;
	}
}

/// <summary>
/// Texts are localization keys. Empty button texts leave the button label blank.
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
