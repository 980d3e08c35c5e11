// Stand-in for the in-app purchase plug-in (Assets.External.InAppPurchase.IAPManager) over the platform
// store. No store takes payment here: every purchase answers unpaid through PurchaseFailCB, and a restore
// finds nothing paid. Only a test's own call, TestMarkNextPurchasePaid, makes the next purchase of a
// product succeed; the game never calls it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Assets.External.InAppPurchase
{
    public class IAPManager
    {
        public enum IAPType
        {
            CONSUMABLE,
            NON_CONSUMABLE
        }

        public class IAPItem
        {
            public string ProductId;
            public string GoogleSku;
            public IAPType Type;
        }

        public event Action<string> PurchaseSuccessCB;
        public event Action<Product> PurchaseSuccessDetailCB;
        /// <summary>Product id, the failure's reason, and the callback that continues a promotional purchase (none here).</summary>
        public event Action<string, string, Action> PurchaseFailCB;

        // The store account: purchases a test marked paid, and the non-consumables bought with them.
        // Kept for the process, as the account outlives one manager.
        private static readonly List<string> _paidByTest = new List<string>();
        private static readonly HashSet<string> _ownedNonConsumables = new HashSet<string>();

        private readonly Dictionary<string, IAPItem> _items = new Dictionary<string, IAPItem>();
        private readonly Dictionary<string, Product> _products = new Dictionary<string, Product>();
        private bool _initialized;
        private Action _triggerPromotionCB;

        /// <summary>
        /// Test only: the next purchase of this product is paid. The game never calls this.
        /// </summary>
        public static void TestMarkNextPurchasePaid(string productId)
        {
            _paidByTest.Add(productId);
        }

        /// <summary>
        /// Registers the products with the store. The stand-in store has no listing, so the local price
        /// string is empty and the game shows its own configured price.
        /// </summary>
        public void Init(List<IAPItem> itemList, string key)
        {
            foreach (var item in itemList)
            {
                _items[item.ProductId] = item;
                _products[item.ProductId] = new Product(new ProductDefinition(item.ProductId), new ProductMetadata(string.Empty), null);
            }
            _initialized = true;
            Debug.Log("IAPManager: store initialized with " + _products.Count + " products");
        }

        public Product GetProductByProductId(string productId)
        {
            Product product;
            return productId != null && _products.TryGetValue(productId, out product) ? product : null;
        }

        public void Purchase(string productId)
        {
            IAPItem item;
            if (!_initialized || productId == null || !_items.TryGetValue(productId, out item))
            {
                Fail(productId, "ProductUnavailable");
                return;
            }
            if (!_paidByTest.Remove(productId))
            {
                Fail(productId, "PaymentDeclined: no store takes payment");
                return;
            }
            if (item.Type == IAPType.NON_CONSUMABLE)
            {
                _ownedNonConsumables.Add(productId);
            }
            Deliver(productId);
        }

        /// <summary>
        /// Hands the owned non-consumables to the game again; with nothing paid, nothing is restored.
        /// </summary>
        public void RestorePurchases(Action<bool> restoreCB)
        {
            if (!_initialized)
            {
                Debug.Log("IAPManager: restore failed, store not initialized");
                if (restoreCB != null) restoreCB(false);
                return;
            }
            var restored = 0;
            foreach (var productId in new List<string>(_ownedNonConsumables))
            {
                if (_items.ContainsKey(productId))
                {
                    Deliver(productId);
                    restored++;
                }
            }
            Debug.Log("IAPManager: restore finished, " + restored + " purchases restored");
            if (restoreCB != null) restoreCB(true);
        }

        /// <summary>No promotional purchase from the store is waiting, so there is nothing to continue.</summary>
        public void ContinuePromotionalPurchases()
        {
            Debug.Log("IAPManager: no promotional purchase to continue");
        }

        /// <summary>Kept for when the store starts a promotional purchase, which the stand-in store never does.</summary>
        public void SetTriggerPromotionCB(Action cb)
        {
            _triggerPromotionCB = cb;
        }

        private void Deliver(string productId)
        {
            var listed = _products[productId];
            var product = new Product(listed.definition, listed.metadata, Guid.NewGuid().ToString("N"));
            Debug.Log("IAPManager: purchase of " + productId + " paid, transaction " + product.transactionID);
            if (PurchaseSuccessCB != null) PurchaseSuccessCB(productId);
            if (PurchaseSuccessDetailCB != null) PurchaseSuccessDetailCB(product);
        }

        private void Fail(string productId, string reason)
        {
            Debug.Log("IAPManager: purchase of " + productId + " failed: " + reason);
            if (PurchaseFailCB != null) PurchaseFailCB(productId, reason, null);
        }
    }
}
