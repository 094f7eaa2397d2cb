using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.UI;

/// <summary>
/// IAP manager.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener 
{
  /// <summary>
  /// Each productID must equal the store definition id exactly, because ProcessPurchase matches
  /// them with an ordinal, case-sensitive comparison.
  /// </summary>
  public IAPProduct[] products;
  
  /// <summary>
  /// These are static, so they outlive this component. Once initialization succeeds, any later
  /// IAPManager skips setup in Start.
  /// </summary>
  private static IStoreController m_StoreController;          // The Unity Purchasing system.
  private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
  
  private static Action<bool> ait;
  
  private void Start ()
  {
    // If we haven't set up the Unity Purchasing reference
    if (m_StoreController == null) {
      // Begin to configure our connection to Purchasing
      InitializePurchasing();
    }
  }

  public void InitializePurchasing() 
  {
    // If we have already connected to Purchasing ...
    if (IsInitialized()) {
      // ... we are done here.
      return;
    }
    
    // With no products the purchasing system is never started, and PurchaseSystemEvent is raised
    // neither way.
    if(products == null || products.Length == 0)
    {
      Debug.LogWarning("No products specified");
      return;
    }
    
    // Create a builder, first passing in a suite of Unity provided stores.
    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
    
    for (int i = 0; i < products.Length; i++) 
    {
      IAPProduct product = products[i];
      IDs ids = new IDs();
      // Null or empty store IDs are skipped, so a product can carry an override for either store,
      // both, or neither.
      if(product.AppleProductID != null && product.AppleProductID != string.Empty)
      {
        ids.Add(product.AppleProductID, AppleAppStore.Name);
      }
      if(product.AndroidProductID != null && product.AndroidProductID != string.Empty)
      {
        ids.Add(product.AndroidProductID, GooglePlay.Name);
      }
      builder.AddProduct(product.productID, product.type, ids);
    }
    
    // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
    // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
    UnityPurchasing.Initialize(this, builder);
  }
  
  /// <summary>
  /// Both references are assigned together in OnInitialized, so a null in either one means
  /// initialization has not completed.
  /// </summary>
  public static bool IsInitialized() 
  {
    // Only say we are initialized if both the Purchasing references are set.
    return m_StoreController != null && m_StoreExtensionProvider != null;
  }
  
  /// <summary>
  /// Static so callers need no reference. It only works after some IAPManager has finished
  /// initializing, and every failure path just logs.
  /// </summary>
  public static void BuyProductID(string productId)
  {
    // If the stores throw an unexpected exception, use try..catch to protect my logic here.
    try 
    {
      // If Purchasing has been initialized ...
      if (IsInitialized()) 
      {
        // ... look up the Product reference with the general product identifier and the Purchasing 
        // system's products collection.
        Product product = m_StoreController.products.WithID(productId);
        
        // If the look up found a product for this device's store and that product is ready to be sold ... 
        if (product != null && product.availableToPurchase) 
        {
          // Raised only when a purchase is actually started. It is paired with PurchaseEndedEvent
          // from ProcessPurchase or OnPurchaseFailed.
          StoreEvents.StartPurchaseEvent();
          Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.

          m_StoreController.InitiatePurchase(product);
        }
        else 
        {
          Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
      }
      // Otherwise ...
      else 
      {
        // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or retrying initiailization.
        Debug.Log("BuyProductID FAIL. Not initialized.");
      }
    }
    // Complete the unexpected exception handling ...
    catch (System.Exception e) 
    {
      // ... by reporting any unexpected exception for later diagnosis.
      Debug.Log ("BuyProductID: FAIL. Exception during purchase. " + e);
    }
  }
  
 
  // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
  // Apple currently requires explicit purchase restoration for IAP.
  public void RestorePurchases() 
  {
    // If Purchasing has not yet been set up ...
    if (!IsInitialized()) 
    {
      // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
      Debug.Log("RestorePurchases FAIL. Not initialized.");
      return;
    }
    
    // If we are running on an Apple device ... 
    if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) 
    {
      // ... begin restoring purchases
      Debug.Log("RestorePurchases started ...");
      
      // Fetch the Apple store-specific subsystem.
      var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
      // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
      // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
      apple.RestoreTransactions((bool result) => {
        // The first phase of restoration. If no more responses are received on ProcessPurchase then 
        // no purchases are available to be restored.
        Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
      });
    }
    // Otherwise ...
    else 
    {
      // ... we are not running on an Apple device. No work is necessary to restore purchases.
      Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
    }
  }
  
  
  //  
  // --- IStoreListener
  //
  
  public void OnInitialized(IStoreController controller, IExtensionProvider extensions) 
  {
    // Purchasing has succeeded initializing. Collect our Purchasing references.
    Debug.Log("OnInitialized: PASS");
    
    // Overall Purchasing system, configured with products for this application.
    m_StoreController = controller;
    // Store specific subsystem, for accessing device-specific store features.
    m_StoreExtensionProvider = extensions;
    // Listeners receive true here and false from OnInitializeFailed.
    SystemEvents.PurchaseSystemEvent(true);
  }
  
  
  public void OnInitializeFailed(InitializationFailureReason error) 
  {
    // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
    Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    SystemEvents.PurchaseSystemEvent(false);
  }
  
  
  /// <summary>
  /// PurchaseEndedEvent fires before matching, so the purchase flow ends even for an unrecognized
  /// product. Both paths return Complete, which tells the store the transaction is finished.
  /// </summary>
  public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) 
  {
    Debug.Log("Processing purchase of " + args.purchasedProduct.definition.id);

    StoreEvents.PurchaseEndedEvent();

    foreach (IAPProduct product in products) 
    {
      if(String.Equals(args.purchasedProduct.definition.id, product.productID, StringComparison.Ordinal))
      {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id + ", type: " + product.type + ", amount: " + product.amount));
        // Hints are saved before the popup calls GetHints, so the message shows the new total; for
        // example, buying 5 while holding 3 shows 5 and 8.
        HintManager.AddHints(product.amount);
        UIEvents.ShowPopupEventEvent(new PopupData
                                                     {
          										                   header = "ID_POPOP_IAP_SUCCESS_HEADER",
          										                   text =  Localization.GetLocalizedString("ID_POPUP_IAP_SUCCESS_MESSAGE",product.amount,HintManager.GetHints()),
          										                   okButtonText = "ID_POPUP_OK"}
        ); 
        StoreEvents.PurchaseCompleteEvent();
        return PurchaseProcessingResult.Complete;
      }
    }
    Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
    return PurchaseProcessingResult.Complete;
  }
  
  public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) 
  {
    Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    StoreEvents.PurchaseEndedEvent();
  }

  public static ProductMetadata GetProductData(string id)
  {
    if(IsInitialized())
    {
      // Looked up by the generic product id, not a store-specific one.
      return m_StoreController.products.WithID(id).metadata;
    }
    else
    {
      Debug.Log("StoreController is not initialized");
      return null;
    }
  }

  public static ProductMetadata GetProductData(int index)
  {
    if(IsInitialized())
    {
      // Valid indices run from 0 to all.Length - 1; with 3 products, 0 to 2 are accepted. An
      // out-of-range index and an uninitialized store both return null.
      if(index < 0 || index >= m_StoreController.products.all.Length)
      {
        Debug.Log("Trying to get product info from " + index + " but there are only " + m_StoreController.products.all.Length + " products");
        return null;
      }

      return m_StoreController.products.all[index].metadata;
    }
    else
    {
      Debug.Log("StoreController is not initialized");
      return null;
    }
  }
}
