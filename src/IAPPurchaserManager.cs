/*
 * Sets up Unity IAP once per run and turns completed purchases into saved state. Awake registers
 * the four products and starts initialization. OnInitialized stores the controller that the Buy
 * methods need. ProcessPurchase saves the ads flag, or adds gold to the saved TotalGold. A copy
 * that arrives with a reloaded scene destroys itself, so the first instance and its controller
 * persist. Results are shown through MainUIManager's GoldPurchaseOrNotCo only while the menu is
 * open.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Single persistent store controller: one non-consumable that removes the ads and three
/// consumable gold bundles. Purchases are reported on the menu's gold panel.
/// </summary>
public class IAPPurchaserManager : MonoBehaviour, IStoreListener
{
    public const string RemoveAdsProductId = "com.example.stunt.removeads";
    public const string GoldBundleOneProductId = "com.example.stunt.goldbundle1";
    public const string GoldBundleSecondProductId = "com.example.stunt.goldbundle2";
    public const string GoldBundleThirdProductId = "com.example.stunt.goldbundle3";

    // Gold bricks in each bundle.
    public const int GoldBundleOne = 100;
    public const int GoldBundleSecond = 300;
    public const int GoldBundleThird = 1000;

    private static IAPPurchaserManager instance;
    private IStoreController storeController;

    public static IAPPurchaserManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("IAPPurchaserManager").AddComponent<IAPPurchaserManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        // Products must be added before Initialize. ProcessPurchase matches these ids ordinally,
        // so an id in any other case falls through.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(RemoveAdsProductId, ProductType.NonConsumable);
        builder.AddProduct(GoldBundleOneProductId, ProductType.Consumable);
        builder.AddProduct(GoldBundleSecondProductId, ProductType.Consumable);
        builder.AddProduct(GoldBundleThirdProductId, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyNonConsumable()
    {
        BuyProductID(RemoveAdsProductId);
    }

    public void BuyGoldBundleOneConsumable()
    {
        BuyProductID(GoldBundleOneProductId);
    }

    public void BuyGoldBundleSecondConsumable()
    {
        BuyProductID(GoldBundleSecondProductId);
    }

    public void BuyGoldBundleThirdConsumable()
    {
        BuyProductID(GoldBundleThirdProductId);
    }

    /// <summary>
    /// Until OnInitialized has run, storeController is null and a press only logs; nothing is
    /// queued for later.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (storeController != null)
        {
            storeController.InitiatePurchase(productId);
        }
        else
        {
            Debug.Log("Store not initialized, " + productId + " cannot be bought");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    /// <summary>
    /// Each consumable delivery adds its gold again. An id not listed here changes nothing but is
    /// still reported Complete, so Unity IAP treats it as handled.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        if (String.Equals(id, RemoveAdsProductId, StringComparison.Ordinal))
        {
            // The saved flag is what GameManager.IsAdRemoved reads in every scene from now on.
            PlayerPrefs.SetString("AdsRemoved", "Yes");
            AdsManager.Instance.HideBanner();
            // The button to hide depends on the scene that is open: PlayUIManager's in Play,
            // MainUIManager's elsewhere.
            if (SceneManager.GetActiveScene().name.Equals("Play"))
            {
                ((PlayUIManager)FindObjectOfType(typeof(PlayUIManager))).IAPButton.SetActive(false);
            }
            else
            {
                ((MainUIManager)FindObjectOfType(typeof(MainUIManager))).IAPButton.SetActive(false);
            }
        }
        else if (String.Equals(id, GoldBundleOneProductId, StringComparison.Ordinal))
        {
            AddGold(GoldBundleOne);
        }
        else if (String.Equals(id, GoldBundleSecondProductId, StringComparison.Ordinal))
        {
            AddGold(GoldBundleSecond);
        }
        else if (String.Equals(id, GoldBundleThirdProductId, StringComparison.Ordinal))
        {
            AddGold(GoldBundleThird);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        ShowResult("PURCHASE FAILED. TRY AGAIN");
    }

    void AddGold(int gold)
    {
        // TotalGold is saved first, since GoldPurchaseOrNotCo refreshes the label from it.
        PlayerPrefs.SetInt("TotalGold", PlayerPrefs.GetInt("TotalGold") + gold);
        // D2 pads to at least two digits, so 100, 300 and 1000 print unchanged, for example "300
        // GOLD BRICKS PURCHASED".
        ShowResult(gold.ToString("D2") + " GOLD BRICKS PURCHASED");
    }

    void ShowResult(string message)
    {
        // With no MainUIManager, as in Play, the gold is still saved but no message appears.
        MainUIManager mum = (MainUIManager)FindObjectOfType(typeof(MainUIManager));
        if (mum != null)
        {
            mum.StartCoroutine(nameof(MainUIManager.GoldPurchaseOrNotCo), message);
        }
    }
}
