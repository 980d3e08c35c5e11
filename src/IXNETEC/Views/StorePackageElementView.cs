/*
 * Shows one free gift-package row and fills its gem, learning and token amounts from the product's
 * bundle list. Packages unlock in a chain: the first is always available, and each later one
 * unlocks once the previous package's player preference holds a non-empty value. A claim plays an
 * SDK video, stores the package's preference in the callback, then starts the IAP purchase and
 * broadcasts ButtonBGChange. Every listening row then recomputes its background and lock state.
 * Init registers that listener and Dispose removes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Melsatra;

using IXNETEC.Business;
using IXNETEC.Services;
using System;

namespace IXNETEC.Views
{
    public class StorePackageElementView : BaseElementView, IStoreElementView
    {
        public StoreProduct StoreProduct { get; set; }

        public Text NameText;
        public Text GemText;
        public Text TokenText;
        public Text LearningText;
        public Text CostText;

        public Image Background;
        /// <summary>
        /// Whether this row's package is unlocked; UpdateButtonBackground sets it, OnBuyButtonClick
        /// reads it, and it defaults to false.
        /// </summary>
        private bool flag;

        public void Init(StoreProduct storeProduct)
        {
            // make elements evenly spread out without gap in the middle
            UpdateScrollRect();
            StoreProduct = storeProduct;


            // Only the three known currency types are shown. A bundle of any other type is
            // skipped, and a type with no bundle keeps its previous text.
            foreach (var storeProductBundle in UserService.GetStoreProductBundleList(storeProduct.StoreProductId))
            {
                if (storeProductBundle.CurrencyType == "Gem")
                {
                    GemText.text = storeProductBundle.Amount.ToString();
                }
                else if (storeProductBundle.CurrencyType == "Learning")
                {
                    LearningText.text = storeProductBundle.Amount.ToString();
                }
                else if (storeProductBundle.CurrencyType == "Token")
                {
                    TokenText.text = storeProductBundle.Amount.ToString();
                }
            }

            UpdateTranslateText();
            UpdateButtonBackground();
            // Listening lets this row unlock as soon as another row's claim broadcasts
            // ButtonBGChange.
            Messager.AddListener(GameEvent.ButtonBGChange, UpdateButtonBackground);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removes the listener added in Init, so a disposed row no longer receives broadcasts.
            Messager.RemoveListener(GameEvent.ButtonBGChange, UpdateButtonBackground);
        }

        private void UpdateButtonBackground()
        {
            // Each SKU checks the preference written when the package before it was claimed. Once
            // claiming pack_1 stores a value under NuliDaPin, pack_2's check finds it non-empty
            // and sets flag to true.
            switch (StoreProduct.Sku)
            {
                case "ixnetec_gem_pack_1":
                    flag = true;
                    break;
                case "ixnetec_gem_pack_2":
                    if (String.IsNullOrEmpty(PlayerPrefs.GetString(PlayerPrefsIDS.NuliDaPin)))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }                    
                    break;
                case "ixnetec_gem_pack_3":
                    if (String.IsNullOrEmpty(PlayerPrefs.GetString(PlayerPrefsIDS.BaiShouQiJia)))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    break;
                case "ixnetec_gem_pack_4":
                    if (String.IsNullOrEmpty(PlayerPrefs.GetString(PlayerPrefsIDS.ShaoYouMingQi)))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    break;
                case "ixnetec_gem_pack_5":
                    if (String.IsNullOrEmpty(PlayerPrefs.GetString(PlayerPrefsIDS.QiYeJingYing)))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    break;
                case "ixnetec_gem_pack_6":
                    if (String.IsNullOrEmpty(PlayerPrefs.GetString(PlayerPrefsIDS.HuangShiGuiZu)))
                    {
                        flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    break;
            }
            // Unlocked rows get the blue button sprite and locked rows the grey one; an SKU not
            // listed keeps flag's previous value.
            switch (flag)
            {
                case false:
                    Background.sprite = ViewManager.UIAtlas.GetSprite("button_menu_grey");
                    break;
                case true:
                    Background.sprite = ViewManager.UIAtlas.GetSprite("button_menu_blue");
                    break;
            }
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            if (StoreProduct != null)
            {
                NameText.text = UserService.GetTranslatedNewMessage(StoreProduct.Name);
                // The cost label is one fixed text for every package, whatever price the product
                // has configured.
                CostText.text = "免费领取";
            }
        }

        public void Resubscribe()
        {
            // Package rows hold no subscriptions of their own, so resubscribing only clears
            // existing disposables.
            ClearDisposables();
        }

        private void GetPackage()
        {
            var iAPService = SC.Resolve<IAPService>();

            // The purchase and the broadcast only happen when no purchase is already running;
            // IsPurchasing is set first so repeated calls are ignored.
            if (!iAPService.IsPurchasing)
            {
                iAPService.IsPurchasing = true;
                iAPService.Purchase(StoreProduct.Sku);
                Debug.Log("my专属log---------买买买");
                // Broadcasting after the purchase call makes every package row run
                // UpdateButtonBackground again, which unlocks the next package in the chain.
                Messager.Broadcast(GameEvent.ButtonBGChange);
            }
        }

        public void OnBuyButtonClick()
        {
            Debug.LogError("my专属测试log-------" + StoreProduct.Sku + "----" + UserService.GetTranslatedNewMessage(StoreProduct.Name));
            // Only IAP packages react. The first SKU's video is always offered, while later SKUs
            // need flag and otherwise show a fixed message instead.
            if (StoreProduct.PurchaseType == "IAP")
            {
                switch (StoreProduct.Sku)
                {
                    case "ixnetec_gem_pack_1":
                        UnityCallSDK.Instance.Video_WordHard(() =>
                        {
                            // The preference is written before GetPackage, so the broadcast it
                            // sends already sees this package as claimed.
                            PlayerPrefs.SetString(PlayerPrefsIDS.NuliDaPin, "true");
                            GetPackage();
                        });
                        break;
                    case "ixnetec_gem_pack_2":
                        if (flag)
                        {
                            UnityCallSDK.Instance.Video_StartFromScratchGift(() =>
                            {
                                PlayerPrefs.SetString(PlayerPrefsIDS.BaiShouQiJia, "true");
                                GetPackage();
                            });
                        }
                        else
                        {
                            DialogMgr._Instance.ShowDialog("领取努力打拼套装后才能领取");
                        }
                        break;
                    case "ixnetec_gem_pack_3":
                        if (flag)
                        {
                            UnityCallSDK.Instance.Video_FamousGift(() =>
                            {
                                PlayerPrefs.SetString(PlayerPrefsIDS.ShaoYouMingQi, "true");
                                GetPackage();
                            });
                        }
                        else
                        {
                            DialogMgr._Instance.ShowDialog("领取白手起家套装后才能领取");
                        }
                        break;
                    case "ixnetec_gem_pack_4":
                        if (flag)
                        {
                            UnityCallSDK.Instance.Video_EnterpriseEliteGift(() =>
                            {
                                PlayerPrefs.SetString(PlayerPrefsIDS.QiYeJingYing, "true");
                                GetPackage();
                            });
                        }
                        else
                        {
                            DialogMgr._Instance.ShowDialog("领取稍有名气套装后才能领取");
                        }
                        break;
                    case "ixnetec_gem_pack_5":
                        if (flag)
                        {
                            UnityCallSDK.Instance.Video_RoyalNoblesGift(() =>
                            {
                                PlayerPrefs.SetString(PlayerPrefsIDS.HuangShiGuiZu, "true");
                                GetPackage();
                            });
                        }
                        else
                        {
                            DialogMgr._Instance.ShowDialog("领取企业精英套装后才能领取");
                        }
                        break;
                    case "ixnetec_gem_pack_6":
                        if (flag)
                        {
                            UnityCallSDK.Instance.Video_UnprecedentedGift(() =>
                            {
                                PlayerPrefs.SetString(PlayerPrefsIDS.KongQianJueHou, "true");
                                GetPackage();
                            });
                        }
                        else
                        {
                            DialogMgr._Instance.ShowDialog("领取皇室贵族套装后才能领取");
                        }
                        break;
                }
            }
        }
    }
}
