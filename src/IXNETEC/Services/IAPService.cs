/*
 * Wraps an IAPManager for store purchases. Init must run first: it builds the product list from
 * the user service's store products of purchase type "IAP" and subscribes bundle tracking. Bundle
 * SKUs reported as bought are kept in a set that is loaded lazily from a comma-joined PlayerPrefs
 * string. Purchase on a recorded bundle reports success at once without going to the store.
 * Callers register one success, detail and fail callback each, and ClearAllDelegate unsubscribes
 * the ones last remembered.
 */
using System;
using System.Collections.Generic;
using Assets.External.InAppPurchase;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.Purchasing;

namespace IXNETEC.Services
{
    public class IAPService
    {
        public bool IsPurchasing;

        private IAPManager _iapManager;
        private UserService _userService;

        /// <summary>
        /// A lazy cache of the PlayerPrefs bundle list; it is null until BoughtBundleSet is first
        /// read.
        /// </summary>
        private HashSet<string> _boughtBundleSet;

        private HashSet<string> BoughtBundleSet
        {
            get
            {
                // The set loads once, and after that only AddBundleIdToSet changes it. A stored
                // "a,b" gives {"a","b"}. An empty stored string gives one empty entry.
                if (_boughtBundleSet == null)
                {
                    _boughtBundleSet = new HashSet<string>();
                    var boughtBundles = PlayerPrefs.GetString(BundleKey, null);
                    if (boughtBundles != null)
                    {
                        var bought = boughtBundles.Split(',');
                        foreach (var b in bought)
                        {
                            _boughtBundleSet.Add(b);
                        }
                    }
                }
                return _boughtBundleSet;
            }
        }

        private const string BundleKey = "stored_bundle";

        private Action<string> _purchaseSuccessAction;
        private Action<string, string, Action> _purchaseFailAction;
        private Action<Product> _purchaseSuccessDetailAction;

        public void Init(UserService userService)
        {
            // Later calls return here, so a second Init with another user service changes nothing.
            if (_iapManager != null)
            {
                //Already initialized
                return;
            }
            
            _iapManager = new IAPManager();
            var iapItemList = new List<IAPManager.IAPItem>();
            foreach (var sp in userService.StoreProductList)
            {
                // Only "IAP" products go to the manager, and ProductId and GoogleSku both get the
                // SKU.
                if (sp.PurchaseType == "IAP")
                {
                    iapItemList.Add(new IAPManager.IAPItem
                    {
                        ProductId = sp.Sku,
                        GoogleSku = sp.Sku,
                        Type = sp.IsNonConsumable() ? IAPManager.IAPType.NON_CONSUMABLE : IAPManager.IAPType.CONSUMABLE
                    });
                }
            }
            _userService = userService;
            // This is subscribed before the manager's Init, so any success the manager reports
            // from inside Init already reaches it.
            _iapManager.PurchaseSuccessCB += RestoreAndroidPacket;

            _iapManager.Init(iapItemList, IXNETECApplicationDetails.CurrentDetails.AndroidIapKey);
        }
        
        /// <summary>
        /// Processs the bundle for android
        /// </summary>
        /// <param name="productId"></param>
        private void RestoreAndroidPacket(string productId)
        {
            // The product ID is looked up in the user service. Because Init sets ProductId to the
            // Sku, the Sku recorded for a "Bundle" matches later Purchase IDs.
            var p = _userService.GetStoreProductByProductId(productId);
            if (p.ProductType == "Bundle")
            {
                AddBundleIdToSet(p.Sku);
            }
        }

        /// <summary>
        /// Bundles, which can not theoretically be consumed, are stored in the PlayerPrefs
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        private bool HasBoughtBundle(string productId)
        {
            return BoughtBundleSet.Contains(productId);
        }

        private void AddBundleIdToSet(string productId)
        {
            // On each new ID the whole set is written back as one comma-joined string, for example
            // {"a","b"} becomes "a,b" (order as the HashSet yields it).
            if (!HasBoughtBundle(productId))
            {
                BoughtBundleSet.Add(productId);
                var s = new string[BoughtBundleSet.Count];
                BoughtBundleSet.CopyTo(s);
                var outCome = String.Join(",", s);
                PlayerPrefs.SetString(BundleKey, outCome);
            }
        }

        public string GetIapLocalePriceString(string productId)
        {
            // This returns null when the manager has no product for the ID.
            var product = _iapManager.GetProductByProductId(productId);
            if (product == null)
            {
                return null;
            }
            return product.metadata.localizedPriceString;
        }

        public void Purchase(string productId)
        {
            // A recorded bundle calls the success action directly, so AddPurchaseSuccessAction
            // must have been called before this.
            if (HasBoughtBundle(productId))
            {
                _purchaseSuccessAction(productId);
                return;
            }
            _iapManager.Purchase(productId);
        }

        /// <summary>
        /// Restore the purchases
        /// </summary>
        public void Restore(Action<bool> restoreCB)
        {
            _iapManager.RestorePurchases(restoreCB);
        }

        public void ContinuePromotionalPurchases()
        {
            _iapManager.ContinuePromotionalPurchases();
        }

        public void SetTriggerContinuePromotionalPurchase(Action cb)
        {
            _iapManager.SetTriggerPromotionCB(cb);
        }

        public void AddPurchaseSuccessAction(Action<string> purchaseSuccessAction)
        {
            // A second call adds another handler to the manager but remembers only the newest, so
            // ClearAllDelegate removes only that one. The same rule holds for the detail and fail
            // actions.
            _purchaseSuccessAction = purchaseSuccessAction;
            _iapManager.PurchaseSuccessCB += _purchaseSuccessAction;
        }
        public void AddPurchaseSuccessDetailAction(Action<Product> purchaseSuccessDetailAction)
        {
            _purchaseSuccessDetailAction = purchaseSuccessDetailAction;
            _iapManager.PurchaseSuccessDetailCB += _purchaseSuccessDetailAction;
        }

        public void AddPurchaseFailAction(Action<string, string, Action> purchaseFailAction)
        {
            _purchaseFailAction = purchaseFailAction;
            _iapManager.PurchaseFailCB += _purchaseFailAction;
        }

        public void ClearAllDelegate()
        {
            // Before Init there is nothing to unsubscribe, so the call does nothing.
            if (_iapManager == null)
            {
                return;
            }
            
            if (_purchaseSuccessAction != null)
            {
                // RestoreAndroidPacket stays subscribed, so bundle tracking goes on after
                // clearing.
                _iapManager.PurchaseSuccessCB -= _purchaseSuccessAction;
            }
            if (_purchaseFailAction != null)
            {
                _iapManager.PurchaseFailCB -= _purchaseFailAction;
            }
            if (_purchaseSuccessDetailAction != null)
            {
                _iapManager.PurchaseSuccessDetailCB -= _purchaseSuccessDetailAction;
            }
        }
        
    }
}
