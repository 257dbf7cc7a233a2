/*
 * Connects Unity IAP for one non-consumable product and reports purchase results to the
 * PlayerController on the object named "Player". Start begins initialization only while the static
 * controller is unset. OnInitialized stores the controller and extensions, and IsInitialized
 * checks both, so price lookups and purchases do nothing until that callback has run. BuyByKey
 * starts a purchase, and the store answers through ProcessPurchase or OnPurchaseFailed, which call
 * BuySuccess or BuyFailed on the player.
 */
using System;
using UnityEngine;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Registered as NonConsumable in InitializePurchasing. Every store lookup in this class uses
    /// this id.
    /// </summary>
    public static string ITEM_NOADS = "net.au.game.bblast.noads";

    /// <summary>
    /// These fields are static, so an IAPManager created later sees an already initialized store,
    /// and Start then skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // Reference to the Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // Reference to store-specific Purchasing subsystems.
    /// <summary>
    /// Awake overwrites this, so it refers to the most recently awakened IAPManager.
    /// </summary>
    public static IAPManager Instance { get; set; }
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
            return;

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        //Product
        builder.AddProduct(ITEM_NOADS, ProductType.NonConsumable);
        // Initialization is asynchronous. The result arrives later through OnInitialized or
        // OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyByKey(string key)
    {
        if (key == "noads")
        {
            BuyProductID(ITEM_NOADS);
        }
    }

    /// <summary>
    /// Returns true only when the store is initialized and returns a price string. Before
    /// initialization GetLocalizedPrice returns null, so this reports false.
    /// </summary>
    public bool HasNoAdsProduct()
    {
        return GetLocalizedPrice("noads")!=null;
    }

    public string GetLocalizedPrice(string id) {
        // Only the key "noads" is recognized. Any other id, or an uninitialized store, returns
        // null.
        if (IsInitialized() && id== "noads") {
            return m_StoreController.products.WithID(ITEM_NOADS).metadata.localizedPriceString;
        }

        return null;
    }

    // Buy
    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);
            // When the product is missing or unavailable, the method only logs. The player is not
            // sent BuyFailed on this path.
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

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        GameObject player = GameObject.Find("Player");
        // RefreshExtraUi is called only when the player's status is Reloading at the moment the
        // store finishes initializing.
        if (player && player.GetComponent<PlayerController>().status ==PlayerController.PlayerState.Reloading) {
            player.GetComponent<PlayerController>().RefreshExtraUi();
        }

        Debug.Log("price " + m_StoreController.products.WithID(ITEM_NOADS).metadata.localizedPrice);
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Complete is returned on both branches, so the store finishes the transaction even for an
    /// unknown product or when no "Player" object exists to receive BuySuccess.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        GameObject player = GameObject.Find("Player");
        if (String.Equals(args.purchasedProduct.definition.id, ITEM_NOADS, StringComparison.Ordinal))
        {
            if (player) {
                player.GetComponent<PlayerController>().BuySuccess("noads");
            }
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            if (player)
            {
                player.GetComponent<PlayerController>().BuyFailed();
            }
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        GameObject player = GameObject.Find("Player");

        if (player)
        {
            player.GetComponent<PlayerController>().BuyFailed();
        }
    }
}
