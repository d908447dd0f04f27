// Stands in for Prime31's Google Play In-App Billing plugin (GoogleIAB, GoogleIABManager, GoogleSkuInfo, GooglePurchase): no payment is ever completed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
  public class GoogleSkuInfo
  {
    public string productId;
    public override string ToString() { return "<GoogleSkuInfo> productId: " + productId; }
  }

  public class GooglePurchase
  {
    public string productId;
    public override string ToString() { return "<GooglePurchase> productId: " + productId; }
  }

  /// <summary>The events the billing service reports through.</summary>
  public static class GoogleIABManager
  {
    public static event Action billingSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

    internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
    internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
    internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
    internal static void ConsumePurchaseSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
  }

  /// <summary>Billing calls. Owned (paid, not consumed) skus are kept; only CompleteTestPurchase pays.</summary>
  public static class GoogleIAB
  {
    static bool initialized;
    static readonly List<string> owned = new List<string>();

    /// <summary>Billing is supported at once; the key is neither checked nor passed anywhere.</summary>
    public static void init(string publicKey)
    {
      initialized = true;
      Host.Log("GoogleIAB: billing supported");
      GoogleIABManager.BillingSupported();
    }

    /// <summary>Reports one GoogleSkuInfo per asked sku and the asked skus that are owned.</summary>
    public static void queryInventory(string[] skus)
    {
      if (!initialized) { Host.Log("GoogleIAB: queryInventory before init"); return; }
      var purchases = new List<GooglePurchase>();
      var infos = new List<GoogleSkuInfo>();
      foreach (string sku in skus)
      {
        infos.Add(new GoogleSkuInfo { productId = sku });
        if (owned.Contains(sku)) purchases.Add(new GooglePurchase { productId = sku });
      }
      GoogleIABManager.QueryInventorySucceeded(purchases, infos);
    }

    public static void purchaseProduct(string sku) { purchaseProduct(sku, ""); }

    /// <summary>No payment can be made here: the purchase is reported as not completed.</summary>
    public static void purchaseProduct(string sku, string developerPayload)
    {
      Host.Log("GoogleIAB: purchase of " + sku + " failed: payment not completed");
    }

    /// <summary>Consumes an owned sku (reported, then forgotten); anything else fails with a log line.</summary>
    public static void consumeProduct(string sku)
    {
      if (!owned.Remove(sku)) { Host.Log("GoogleIAB: consume of " + sku + " failed: not owned"); return; }
      Host.Log("GoogleIAB: consumed " + sku);
      GoogleIABManager.ConsumePurchaseSucceeded(new GooglePurchase { productId = sku });
    }

    /// <summary>Test only: completes a payment for sku (unless it is still owned) and reports the purchase.</summary>
    public static bool CompleteTestPurchase(string sku)
    {
      if (owned.Contains(sku)) { Host.Log("GoogleIAB: purchase of " + sku + " failed: item already owned"); return false; }
      owned.Add(sku);
      Host.Log("GoogleIAB: test purchase of " + sku + " paid");
      GoogleIABManager.PurchaseSucceeded(new GooglePurchase { productId = sku });
      return true;
    }

    /// <summary>Test only: forgets init and every owned sku.</summary>
    public static void Reset() { initialized = false; owned.Clear(); }
  }
}
