/*
 * Drives the shop screen's hint counter, store-connection warning and purchase blocker from global
 * events, subscribing while enabled and unsubscribing when disabled. A failed store connection
 * opens a popup that offers to retry initialization, and the blocker is shown while a purchase
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopUIManager : MonoBehaviour
{
	public MainMenuSettings mainMenu;
	public PauseScreenManager pauseScreen;
	public IAPManager IAPManager;
	public Text currentHintLabel;
	public SceneBlocker blocker;

	private string currLanguage = string.Empty;

	void Start()
	{
		UpdateHintLabel();
	}

	void OnEnable()
	{
		SystemEvents.purchaseSystemEvent += OnPurchaseSystemEvent;
		GameEvents.hintUpdateEvent += OnHintUpdate;
		StoreEvents.startPurchaseEvent += ShowBlocker;
		StoreEvents.purchaseEndedEvent += HideBlocker;

		// currLanguage starts empty, so the first enable refreshes the label; later enables
		// refresh it only after a language change.
		if (Localization.Language != currLanguage)
		{
			currLanguage = Localization.Language;
			UpdateHintLabel();
		}
	}

	void OnPurchaseSystemEvent (bool ready)
	{
		if (ready)
		{
		}
		else
		{
			PopupData data = new PopupData();
			data.header = "ID_POPUP_HEADER_WARNING";
			data.text = "ID_POPUP_NO_STORE_CONNECTION";
			data.okButtonText = "ID_POPUP_YES";
			data.okCallback = IAPManager.InitializePurchasing;
			data.cancelButtonText = "ID_POPUP_NO";

			// Cancel closes the main-menu shop when that reference is set, otherwise the pause
			// menu.
			if (mainMenu != null)
			{
				data.cancelCallback = mainMenu.HideShop;
			}
			else if (pauseScreen != null)
			{
				data.cancelCallback = pauseScreen.ClosePauseMenu;
			}

			UIEvents.ShowPopupEventEvent(data);
		}
	}

	void OnDisable()
	{
		GameEvents.hintUpdateEvent -= OnHintUpdate;
		SystemEvents.purchaseSystemEvent -= OnPurchaseSystemEvent;
		StoreEvents.startPurchaseEvent -= ShowBlocker;
		StoreEvents.purchaseEndedEvent -= HideBlocker;
	}

	void OnHintUpdate(int totalHints)
	{
		// The passed total is ignored; the label rereads HintManager.
		UpdateHintLabel();
	}

	void UpdateHintLabel()
	{
		currentHintLabel.text = Localization.GetLocalizedString("ID_HINTS_AMOUNT", HintManager.GetHints());
	}

	void ShowBlocker()
	{
		blocker.Show(false);
	}

	void HideBlocker()
	{
		blocker.Hide(true);
	}
}
