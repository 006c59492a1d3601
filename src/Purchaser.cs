/*
 * Connects the scene to Unity IAP as the store listener for a single non-consumable product.
 * InitializePurchasing starts initialization asynchronously. The store then calls OnInitialized,
 * which stores the controller and extension provider in static fields, or OnInitializeFailed.
 * IsInitialized gates buying, ownership checks and restore, so these only act after OnInitialized
 * has run. A successful purchase is recorded as productPurchased = 1 in PlayerPrefs, which
 * showButton and PurchaseTesting read back.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These fields are static and set only in OnInitialized, so they outlive this object and any
    /// scene reload.
    /// </summary>
    private static IStoreController m_StoreController;          
    private static IExtensionProvider m_StoreExtensionProvider; 

    public static string removeAdsID = "removeapss";

    public GameObject removeAdsButton;

    static string kProductNameAppleSubscription = "com.unity3d.subscription.new";
    static string kProductNameGooglePlaySubscription = "com.unity3d.subscription.original";

    void Awake()
    {
        // Finding more than one object tagged Purchaser means another instance already exists.
        // Destroy only takes effect at the end of the frame.
        var objs = GameObject.FindGameObjectsWithTag("Purchaser");
        if (objs.Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
        // Initialization completes later in OnInitialized, so this check can report true only when
        // a controller from an earlier initialization is already stored.
        if (isPurchased(removeAdsID))
        {
            PlayerPrefs.SetInt("productPurchased", 1);
        }
    }

    /// <summary>
    /// Finds the button by its object name and does nothing if there is none. A preference of 1
    /// hides it, 0 shows it, and any other value leaves it as it is.
    /// </summary>
    void showButton()
    {
        removeAdsButton = GameObject.Find("RemoveAdsButton");
        if (removeAdsButton == null)
        {
            return;
        }
        if (PlayerPrefs.GetInt("productPurchased") == 1)
        {
            removeAdsButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("productPurchased") == 0)
        {
            removeAdsButton.SetActive(true);
        }
    }

    /// <summary>
    /// Registers removeAdsID as a non-consumable product on the standard module. Initialize answers
    /// through OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(removeAdsID, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    /// <summary>
    /// Starts buying the removeAdsID product. The outcome arrives later through ProcessPurchase or
    /// OnPurchaseFailed.
    /// </summary>
    public void AdsRemoved()
    {
        BuyProductID(removeAdsID);
        Debug.Log("ad calling");
    }
    public void BuyConsumable()
    {
    }

    public void BuyNonConsumable()
    {
    }

    public void BuySubscription()
    {
    }

    /// <summary>
    /// For a non-consumable product, a non-null receipt means the product is owned. The method
    /// returns false before initialization or when the store has no product with this id.
    /// </summary>
    private bool isPurchased(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product == null)
            {
                return false;
            }
            return product.receipt != null;
        }
        return false;
    }

    /// <summary>
    /// The purchase is started only when the store is initialized and the product exists and is
    /// available. InitiatePurchase returns at once, and the result comes back through the listener
    /// callbacks.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    /// <summary>
    /// Restoring is attempted only on iPhone and macOS players. Restored purchases come back
    /// through ProcessPurchase, and the callback's result only reports that the restore request
    /// finished.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var appleRestore = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

            appleRestore.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    /// <summary>
    /// Compares product ids ordinally, so case matters, and sets the persisted flag for
    /// removeAdsID. Returning Complete tells the store the transaction is finished, and an
    /// unrecognized product is completed too.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, removeAdsID, StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("productPurchased", 1);
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
        }
        
           else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            }
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

}
