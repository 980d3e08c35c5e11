/*
 * Shows a timed store bundle offer. Init loads product art by product id, fills the value and
 * price labels, and subscribes to the bundle's remaining time so the countdown label refreshes and
 * the panel closes when time runs out. Update spins a background each frame, and the buy button
 * hands the product SKU to the IAP service.
 */
using IXNETEC.Business;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Services;

namespace IXNETEC.Views
{
    public class StoreProductBundlePanelView : BasePanelView
    {
        public UserStoreProductBundle UserStoreProductBundle { get; set; }

        public GameObject RotateBg;
        public GameObject ProductContainer;
        public Text RemainTimeText;
        public Text ValueText;
        public Text BuyButtonText;
        public Text BundleNameText;

        private const string RemainStr = "UI_StoreBundle_Remaining";
        private const string ValueStr = "UI_StoreBundle_Value";
        public void Init(UserStoreProductBundle userStoreProductBundle)
        {
            UserStoreProductBundle = userStoreProductBundle;
            // The prefab path ends with the StoreProductId, so each product needs its own prefab
            // in that folder. When none is found, the cast yields null and the panel shows no
            // product art.
            var productPrefab = Resources.Load("Views/UI/StoreProductBundle/StoreProductBundle" + UserStoreProductBundle.StoreProductId) as GameObject;
            if (productPrefab != null)
            {
                var productGameObject = Instantiate(productPrefab);
                // SetParent keeps the world position by default, so the next two lines reset the
                // anchored position to zero and the scale to one to seat the art in the container.
                productGameObject.GetComponent<RectTransform>().SetParent(ProductContainer.transform);
                productGameObject.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
                productGameObject.transform.localScale = Vector3.one;
                productGameObject.GetComponent<BasePanelView>().UpdateTranslateText();
            }
            string value = UserService.GetTranslatedNewMessage(ValueStr);
            // The localized value template gets one argument. For example, a BundleValue of 20
            // becomes "$20 " followed by the translated currency word.
            ValueText.text = string.Format(value, "$" + UserStoreProductBundle.StoreProduct.BundleValue + " " + UserService.GetTranslatedNewMessage("UI_StoreBundle_USD"));

            BuyButtonText.text = "$" + UserStoreProductBundle.StoreProduct.PurchaseCost + " " + UserService.GetTranslatedNewMessage("UI_StoreBundle_USD");

            AddDisposable(PropertyWeakSubscription.Subscribe(
                UserStoreProductBundle, () => UserStoreProductBundle.RemainTime, OnRemainTimeChanged));
            // Called once here so the countdown shows before any change is reported.
            OnRemainTimeChanged();
            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            BundleNameText.text = UserService.GetTranslatedNewMessage(UserStoreProductBundle.StoreProduct.Name);
        }

        public void OnRemainTimeChanged()
        {
            string remain = UserService.GetTranslatedNewMessage(RemainStr);
            RemainTimeText.text = string.Format(remain, Converters.UnitTimerText(UserStoreProductBundle.RemainTime));
            // Reaching zero closes the panel, so the offer disappears on its own.
            if (UserStoreProductBundle.RemainTime == 0)
            {
                Close();
            }
        }

        public void OnBuyButtonClick()
        {
            SoundManager.PlayButtonBuy();
            var iapService = SC.Resolve<IAPService>();
            // IsPurchasing blocks a second purchase request while one is pending; it is set here
            // and not cleared in this view.
            if (!iapService.IsPurchasing)
            {
                iapService.IsPurchasing = true;
                iapService.Purchase(UserStoreProductBundle.StoreProduct.Sku);
            }
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }


        public void Update()
        {
            // Subtracts one degree of z per frame, so the spin speed follows the frame rate.
            RotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 1);
        }

    }
}
