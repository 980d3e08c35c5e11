using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's wrapper over the AppsFlyer SDK: identifies the app and the player, tracks the game's
/// events and its paid purchases, and holds the tracking links that the cross-promotion buttons open.
/// </summary>
public class AppsFlyerService
{
    public const string EVLTrackingLinkURL = "https://promo.example/evl";
    public const string IXNETECTrackingLinkURL = "https://promo.example/ixnetec";

    /// <summary>
    /// A paid purchase: the store's product, and the price, currency, quantity and SKU from the store
    /// table.
    /// </summary>
    public class TrackIapEventParams
    {
        public Product Product;
        public string Currency;
        public string Quantity;
        public string Revenue;
        public string Sku;
    }

    public void Init()
    {
        AppsFlyer.setAppID(Application.identifier);
        AppsFlyer.setCustomerUserID(SystemInfo.deviceUniqueIdentifier);
    }

    public void TrackEvent(string eventName, Dictionary<string, string> eventValues)
    {
        AppsFlyer.trackRichEvent(eventName, eventValues);
    }

    /// <summary>
    /// Tracks the purchase as revenue, with the store's transaction id as the order id.
    /// </summary>
    public void ValidateIap(TrackIapEventParams iapParams)
    {
        var eventValues = new Dictionary<string, string>();
        eventValues["af_revenue"] = iapParams.Revenue;
        eventValues["af_currency"] = iapParams.Currency;
        eventValues["af_quantity"] = iapParams.Quantity;
        eventValues["af_content_id"] = iapParams.Sku;
        if (iapParams.Product != null)
        {
            eventValues["af_order_id"] = iapParams.Product.transactionID;
        }
        AppsFlyer.trackRichEvent("af_purchase", eventValues);
    }
}
