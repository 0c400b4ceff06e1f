/*
 * Sells five consumable coin packs through Unity IAP and credits them to Game.noOfCoinsLeft. Start
 * restores the persisted IAP flag and, if the shared static controller is unset, schedules
 * InitializePurchasing five seconds later. OnInitialized stores the controller and extension
 * provider, and IsInitialized requires both before a purchase or restore may proceed. After
 * PurchaseProduct, the store calls back ProcessPurchase, which maps the product id to a coin
 * amount. It then reports the purchase to AppsFlyerHandler, credits the coins, refreshes the
 * screen for the current scene, persists the flag and game settings, and returns Complete.
 * Restoring transactions is attempted only on iOS and macOS players.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using ChartboostSDK;

public class InAppHandler : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Public fields, so values set in the inspector replace these defaults. The same fields are
    /// used both to register products and to match them in ProcessPurchase.
    /// </summary>
    public string coinPack1IAPIdentifier = "com.example.slots777.kungfu.coinpack1";
    public string coinPack2IAPIdentifier = "com.example.slots777.kungfu.coinpack2";
    public string coinPack3IAPIdentifier = "com.example.slots777.kungfu.coinpack3";
    public string coinPack4IAPIdentifier = "com.example.slots777.kungfu.coinpack4";
    public string coinPack5IAPIdentifier = "com.example.slots777.kungfu.coinpack5";
    /// <summary>
    /// Set true when a purchase starts and cleared when ProcessPurchase or OnPurchaseFailed runs.
    /// </summary>
    private bool purchaseUnderProcess;
    /// <summary>
    /// Static, so an initialized store outlives this instance. Start skips initialization while it
    /// is set.
    /// </summary>
    private static IStoreController controller = null;
    private static IExtensionProvider extensionProvider;
    /// <summary>
    /// 0 or 1; becomes 1 after any processed purchase and is persisted under "Has Done IAP".
    /// </summary>
    public static int hasDoneIap = 0;
    #region Singleton
    static InAppHandler _ins;
    public static InAppHandler Ins
    {
        get
        {
            if (_ins == null)
            {
                _ins = FindObjectOfType<InAppHandler>();
            }
            return _ins;
        }
    }
    #endregion Singleton

    private void Start()
    {
        gameObject.name = "InAppHandler";
        // Passes the current value as the default, so on a first run with no stored key it stays
        // 0.
        hasDoneIap = PlayerPrefs.GetInt("Has Done IAP", hasDoneIap);
        if (controller == null)
        {
            // The method is invoked by its name string after 5 seconds; renaming
            // InitializePurchasing would stop this call without a compile error.
            Invoke("InitializePurchasing", 5);
        }
    }

    public void InitializePurchasing()
    {
        print("--InitializePurchasing--");
        // Prevents registering products and initializing Unity IAP a second time.
        if (IsInitialized())
        {
            print("IsInitialized!");
            return;
        }
        // Each pack is Consumable, so it can be bought repeatedly.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(coinPack1IAPIdentifier, ProductType.Consumable);
        builder.AddProduct(coinPack2IAPIdentifier, ProductType.Consumable);
        builder.AddProduct(coinPack3IAPIdentifier, ProductType.Consumable);
        builder.AddProduct(coinPack4IAPIdentifier, ProductType.Consumable);
        builder.AddProduct(coinPack5IAPIdentifier, ProductType.Consumable);
        // Initialization is asynchronous. The outcome arrives through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return controller != null && extensionProvider != null;
    }

    public void PurchaseProduct(string _productId)
    {
        if (IsInitialized())
        {
            // WithID returns null for an id that was not registered; that case falls to the
            // failure log.
            Product product = controller.products.WithID(_productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                purchaseUnderProcess = true;
                // The outcome arrives later, through ProcessPurchase or OnPurchaseFailed.
                controller.InitiatePurchase(product);
            }
            else
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
        else
            Debug.Log("BuyProductID FAIL. Not initialized.");
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restore goes through the Apple extension, so it is attempted only on iPhone and OSX
        // players; other platforms just log.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started..");

            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((bool result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
    }

    public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)
    {
        Debug.Log("OnInitialized: PASS");
        controller = _controller;
        extensionProvider = _extensions;
    }

    /// <summary>
    /// Only logs. The controller stays null, so purchases and restores keep failing the
    /// IsInitialized check.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason _error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + _error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args)
    {
        Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", _args.purchasedProduct.definition.id));
        // An id matching no pack leaves coin at 0, yet it is still reported and still sets the
        // flag. For example, coinpack3 credits 80000 and sends "Purchase 80000".
        int coin = 0;
        string productId = _args.purchasedProduct.definition.id;
        if (productId == coinPack1IAPIdentifier)
        {
            coin = 10000;
        }
        else if (productId == coinPack2IAPIdentifier)
        {
            coin = 30000;
        }
        else if (productId == coinPack3IAPIdentifier)
        {
            coin = 80000;
        }
        else if (productId == coinPack4IAPIdentifier)
        {
            coin = 250000;
        }
        else if (productId == coinPack5IAPIdentifier)
        {
            coin = 550000;
        }
        AppsFlyerHandler.purchaseCoin(coin);
        Game.noOfCoinsLeft += coin;
        // The coin total is updated first, so the refreshed screen shows the new balance.
        UpdateGUI();
        hasDoneIap = 1;
        PlayerPrefs.SetInt("Has Done IAP", hasDoneIap);
        Game.SaveGameSettings();
        purchaseUnderProcess = false;
        // Complete tells Unity IAP the purchase is finished, so the store does not deliver it
        // again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product _product, PurchaseFailureReason _failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", _product.definition.storeSpecificId, _failureReason));
        purchaseUnderProcess = false;
    }

    internal void UpdateGUI()
    {
        // The scene name picks which screen singleton to refresh: the main screen on "Main Menu",
        // and the GUI manager in any other scene.
        if (Application.loadedLevelName == "Main Menu")
        {
            Debug.Log("hackyhack: call lobby");
            MainScreen.instance.UpdateGUI();
        }
        else
        {
            GUIManager.instance.UpdateGUI();
        }
    }
}
