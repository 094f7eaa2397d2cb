/*
 * Drives one hint-purchase button that either sells a store product through IAPManager or, when
 * generalProductID is "AD", offers a rewarded video. OnEnable picks the mode and, in store mode,
 * ties the button's enabled state to IAPManager readiness through the purchase system event.
 * EnableButton toggles the spinner, the label and Disabled, and when enabling fills the price and
 * hint-count labels through UpdateData. Purchase acts only while the button is enabled, and the
 * video callback grants hintsToBuy hints and reports the new total in a popup.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;


public class PurchaseHintButton : MonoBehaviour {

    bool isEnabled;
    public int hintsToBuy;
    public string generalProductID;

    public Text amountLabel;

    public UIButton purchaseButton;

    public UISpinner loadingSpinner;

    bool isAd = false;
    string currLanguage = string.Empty;

    void Start()
    {
        isAd = (generalProductID == "AD");
    }

    void OnEnable()
    {
        // Recomputed here because Unity calls OnEnable before Start, so the value from Start is
        // not yet set on the first enable.
        isAd = (generalProductID == "AD");

        if (!isAd)
        {
            if (IAPManager.IsInitialized())
            {
                EnableButton(true);
            }
            else
            {
                EnableButton(false);
            }
            SystemEvents.purchaseSystemEvent += OnPurchaseSystemEvent;
        }
        else
        {
            amountLabel.text = string.Empty;
            EnableButton(true);
        }

        // Localization update
        if (Localization.Language != currLanguage)
        {
            // currLanguage starts empty, so the first enable refreshes the amount label and later
            // enables refresh it only after a language change.
            currLanguage = Localization.Language;
            UpdateHintAmountLabel();
        }
    }

    void OnDisable()
    {
        SystemEvents.purchaseSystemEvent -= OnPurchaseSystemEvent;
        loadingSpinner.Hide();
    }

    void OnPurchaseSystemEvent(bool ready)
    {
        if (ready)
        {
            EnableButton(true);
        }
        else
        {
            EnableButton(false);
        }
    }

    public void EnableButton(bool enabled)
    {
        isEnabled = enabled;
        if (enabled)
        {
            loadingSpinner.Hide();
            purchaseButton.Disabled = false;
            UpdateData();
        }
        else
        {
            // While disabled the spinner stands in for the price and the label is blanked with a
            // single space.
            loadingSpinner.Show(false);
            purchaseButton.SetLabel(" ");
            purchaseButton.Disabled = true;
        }
    }

    void UpdateData()
    {
        if (!isAd)
        {
            ProductMetadata data = IAPManager.GetProductData(generalProductID);
            // Without product data the price label is cleared and the hint-count label is left as
            // it was.
            if (data == null)
            {
                Debug.LogWarning("Could not get product data for: " + generalProductID);
                purchaseButton.SetLabel(string.Empty);
                return;
            }

            purchaseButton.SetLabel(data.localizedPriceString);
        }
        else
        {
            purchaseButton.SetLabel("ID_AD_WATCH_AD");
        }

        UpdateHintAmountLabel();
    }

    void UpdateHintAmountLabel()
    {
        if (!isAd)
        {
            amountLabel.text = Localization.GetLocalizedString("ID_HINTS_AMOUNT", new object[] { hintsToBuy });
        }
    }

    public void Purchase()
    {
        // isEnabled mirrors the last EnableButton call, so taps made while the store is not ready
        // only log.
        if (isEnabled)
        {
            if (!isAd)
            {
                IAPManager.BuyProductID(generalProductID);
            }
            else
            {
                // If no rewarded video is available for the "HintReward" placement, a popup
                // explains it and no hints are granted.
                if (ISManager.CanShowRewardVideo("HintReward"))
                {
                    ISManager.ShowVideoAd("HintReward", VideoAdWatched);
                }
                else
                {
                    UIEvents.ShowPopupEventEvent(new PopupData
                    {
                        header = "ID_AD_NO_VIDEOS_PUP_HEADER",
                        text = "ID_AD_NO_VIDEOS_PUP_MESSAGE",
                        okButtonText = "ID_POPUP_OK"
                    });
                    
                }
            }
        }
        else
        {
            Debug.Log("Purchase System isn't ready yet");
        }
    }

    void VideoAdWatched(bool success)
    {
        if (success)
        {
            // Hints are added before the popup so the formatted message shows the updated total.
            HintManager.AddHints(hintsToBuy);
            
            UIEvents.ShowPopupEventEvent(new PopupData
            {
                header = "ID_AD_WATCH_AD",
                text = Localization.GetLocalizedString("ID_AD_POPUP_IAP_SUCCESS_MESSAGE", new object[] { HintManager.GetHints() }),
                okButtonText = "ID_POPUP_OK"
            });
        }
        else
        {
            UIEvents.ShowPopupEventEvent(new PopupData
            {
                header = "ID_AD_NO_VIDEOS_PUP_HEADER",
                text = "ID_AD_ERROR_VIDEOS_PUP_MESSAGE",
                okButtonText = "ID_POPUP_OK"
            });
        }
    }
}
