/*
 * Wraps Google Play in-app billing through the Prime31 plugin in a singleton that survives scene
 * loads. Start initialises the plugin, and once billing is reported as supported the four
 * purchasable SKUs are queried and the returned list is kept in Products. The Buy methods start a
 * purchase only after billing is supported and products are loaded. A bought heart pack is
 * consumed straight away, and only the consume callback credits the hearts to TotalHearts. Product
 * ids are sent and compared in lower case.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppPurchasing : MonoBehaviour
{
    /// <summary>
    /// Only the first instance is kept; any later copy destroys its own GameObject in Awake.
    /// </summary>
    private static InAppPurchasing instance;

    private bool isBillingSupported;

    private List<Prime31.GoogleSkuInfo> products;
    /// <summary>
    /// Set by the first successful inventory query and never reset, so later queries are skipped.
    /// </summary>
    private bool hasProducts;

    private string iap200Hearts = "GoGoFast200Hearts";
    private string iap1200Hearts = "GoGoFast1200Hearts";
    private string iap3000Hearts = "GoGoFast3000Hearts";
    private string iapNoAds = "GoGoFastNoAds";
    /// <summary>
    /// This id is not among the SKUs queried in GetProducts.
    /// </summary>
    private string iapRestorePurchases = "GoGoFastRestorePurchases";

    public static InAppPurchasing Instance
    {
        get { return instance; }
    }
    public List<Prime31.GoogleSkuInfo> Products
    {
        get { return products; }
    }
    public string IAP200Hearts
    {
        get { return iap200Hearts; }
    }
    public string IAP1200Hearts
    {
        get { return iap1200Hearts; }
    }
    public string IAP3000Hearts
    {
        get { return iap3000Hearts; }
    }
    public string IAPNoAds
    {
        get { return iapNoAds; }
    }
    public string IAPRestorePurchases
    {
        get { return iapRestorePurchases; }
    }
    public bool HasProducts
    {
        get { return hasProducts; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // DontDestroyOnLoad only applies to root objects, so a parented instance is left to go
        // with its scene.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }
    private void OnEnable()
    {
        // Listens to all the IAB events
        Prime31.GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
        Prime31.GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        Prime31.GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
    }
    private void OnDisable()
    {
        // Stop listening to IAB events
        Prime31.GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
        Prime31.GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
        Prime31.GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
        Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
    }

    void Start()
    {
        InitGoogleIAB();
    }
    /// <summary>
    /// On each scene load, retries initialisation if billing was never confirmed, otherwise asks
    /// for products again, which GetProducts skips once they are loaded.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        if (!isBillingSupported)
        {
            InitGoogleIAB();
        }
        else
        {
            GetProducts();
        }
    }
    public void Buy200Hearts()
    {
        // Both flags must be set, so a press before initialisation and the inventory query finish
        // does nothing.
        if (isBillingSupported & hasProducts)
        {
            Prime31.GoogleIAB.purchaseProduct(iap200Hearts.ToLower());
        }
    }
    public void Buy1200Hearts()
    {
        if (isBillingSupported & hasProducts)
        {
            Prime31.GoogleIAB.purchaseProduct(iap1200Hearts.ToLower());
        }
    }
    public void Buy3000Hearts()
    {
        if (isBillingSupported & hasProducts)
        {
            Prime31.GoogleIAB.purchaseProduct(iap3000Hearts.ToLower());
        }
    }
    public void BuyNoAds()
    {
        if (isBillingSupported & hasProducts)
        {
            Prime31.GoogleIAB.purchaseProduct(iapNoAds.ToLower());
        }
    }
    /// <summary>
    /// Follows the same path as a scene load: initialise if needed, else query inventory; once
    /// products are loaded, nothing new is requested.
    /// </summary>
    public void RestorePurchases()
    {
        if (!isBillingSupported)
        {
            InitGoogleIAB();
        }
        else
        {
            GetProducts();
        }
    }
    private void InitGoogleIAB()
    {
        // initialize the plugin with your public key from the Google Developer portal
        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        // Success comes back through billingSupportedEvent, which sets isBillingSupported and
        // queries the products.
        Prime31.GoogleIAB.init(publicKey);
    }
    private void GetProducts()
    {
        if (!hasProducts)
        {
            // Lower-cased so the ids match those used for purchase and consume.
            string[] skus = {
                                iap200Hearts.ToLower(),
                                iap1200Hearts.ToLower(),
                                iap3000Hearts.ToLower(),
                                iapNoAds.ToLower()
                            };
            Prime31.GoogleIAB.queryInventory(skus);
        }
    }

    private void BillingSupportedEvent()
    {
        isBillingSupported = true;
        GetProducts();
    }
    private void QueryInventorySucceededEvent(List<Prime31.GooglePurchase> purchases, List<Prime31.GoogleSkuInfo> skus)
    {
        // Only the first result is stored, and the purchases list passed in is not looked at here.
        if (!hasProducts)
        {
            hasProducts = true;
            products = skus;
        }
    }
    private void PurchaseSucceededEvent(Prime31.GooglePurchase purchase)
    {
        // Each heart pack is consumed right after purchase, and hearts are added only when the
        // consume succeeds.
        if (purchase.productId == iap200Hearts.ToLower())
        {
            // requesting restore from an item that isn't consumed will not work.
            Prime31.GoogleIAB.consumeProduct(iap200Hearts.ToLower());
        }
        if (purchase.productId == iap1200Hearts.ToLower())
        {
            // requesting restore from an item that isn't consumed will not work.
            Prime31.GoogleIAB.consumeProduct(iap1200Hearts.ToLower());
        }
        if (purchase.productId == iap3000Hearts.ToLower())
        {
            // requesting restore from an item that isn't consumed will not work.
            Prime31.GoogleIAB.consumeProduct(iap3000Hearts.ToLower());
        }
        if (purchase.productId == iapNoAds.ToLower())
        {
        }
    }
    private void ConsumePurchaseSucceededEvent(Prime31.GooglePurchase purchase)
    {
        // Credits 200, 1200 or 3000 hearts by product id; the ids differ, so at most one branch
        // matches.
        if (purchase.productId == iap200Hearts.ToLower())
        {
            TotalHearts.Instance.AddMoreHearts(200);
        }
        if (purchase.productId == iap1200Hearts.ToLower())
        {
            TotalHearts.Instance.AddMoreHearts(1200);
        }
        if (purchase.productId == iap3000Hearts.ToLower())
        {
            TotalHearts.Instance.AddMoreHearts(3000);
        }
    }
}
