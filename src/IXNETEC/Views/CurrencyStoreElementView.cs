/*
 * Shows one purchasable store product as a grid entry and starts its in-app purchase. Init stores
 * the product, takes the icon from the icon atlas, sets the price text and then fills the
 * translated name. UpdateTranslateText can be called again after a language change, and it leaves
 * the name alone until a product is set. The buy handler acts only for IAP products. It sets the
 * service's IsPurchasing flag before calling Purchase, so further taps are ignored while that flag
 * stays true.
 */
using System;
using System.Linq.Expressions;
using Melsatra;
using IXNETEC.Business;
using IXNETEC.Services;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class CurrencyStoreElementView : BaseView
    {
        public StoreProduct StoreProduct { get; set;}
		
        public Image ProductIcon;
        public Text NameText;		
        public Button BuyButton;
        public Text CostText;
		
        public void Init(StoreProduct storeProduct)
        {
            this.StoreProduct = storeProduct;
			
            this.ProductIcon.sprite = ViewManager.IconAtlas.GetSprite(storeProduct.Icon);
            var costString = SC.Resolve<IAPService>().GetIapLocalePriceString(this.StoreProduct.Sku);
            // When the IAP service gives no localized price (null or empty), the text falls back
            // to a dollar figure built from PurchaseCost plus a translated suffix. For example, a
            // cost of 5 shows "$5 " followed by the suffix.
            if (string.IsNullOrEmpty(costString))
                this.CostText.text = "$" + this.StoreProduct.PurchaseCost.ToString() + " " + UserService.GetTranslatedNewMessage("UI_StoreBundle_USD");
            else
                this.CostText.text = costString;
            this.UpdateTranslateText();
        }
		
        public void UpdateTranslateText()
        {
            this.UpdateTranslateFontSize();
			
            if (this.StoreProduct != null)
            {
                var productString = UserService.GetTranslatedNewMessage(this.StoreProduct.Description);
                // Translated descriptions mark line breaks with the [NEW_LINE] token, which
                // becomes a real newline here.
                this.NameText.text = productString.Replace("[NEW_LINE]", "\n");

            }
        }
		
        public void OnBuyButtonClick()
        {
            // Products of any other purchase type do nothing on tap.
            if (StoreProduct.PurchaseType == "IAP")
            {
                var iapService = SC.Resolve<IAPService>();
                if (!iapService.IsPurchasing)
                {
                    iapService.IsPurchasing = true;
                    iapService.Purchase(StoreProduct.Sku);
                }
            }
        }
    }
}
