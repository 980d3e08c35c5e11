/*
 * Shows a reward popup in one of two layouts. The first Init shows a single currency, with its
 * icon and an amount, under a title chosen by EarnType. The second shows a row for each currency
 * in a store product bundle. Both layouts store a callback, which runs after the confirm button
 * closes the panel. Show and Close also reopen and close the SDK banner, and Update spins the
 * background images every frame.
 */
using System;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class EarnCurrencyPanelView : BasePanelView
    {
        public Text TitleText;
        public GameObject RotateBg;
        public Image CurrencyIcon;
        public Text AmountText;

        public Image BundleCoinCurrencyIcon;
        public Image BundleLearningCurrencyIcon;
        public Text BundleCoinAmountText;
        public Text BundleLearningAmountText;
        public Text BundleGemAmountText;
        public Text BundleTokenAmountText;
        public Text BundleKeyAmountText;

        public GameObject BundleCoin;
        public GameObject BundleLearning;
        public GameObject BundleGem;
        public GameObject BundleToken;
        public GameObject BundleKey;

        public GameObject BundleCoinRotateBg;
        public GameObject BundleLearningRotateBg;
        public GameObject BundleGemRotateBg;
        public GameObject BundleTokenRotateBg;
        public GameObject BundleKeyRotateBg;

        /// <summary>
        /// Replaced on every Init. A callback stored by an earlier showing therefore cannot fire
        /// for a later one.
        /// </summary>
        private Action _cb;

        /// <summary>
        /// The currency is named by a string such as "Coin" or "Token". Its translated display name
        /// is put into the title template.
        /// </summary>
        public void Init(string currencyType, long amount, EarnType earnType, Action cb = null)
        {
            var currencyTypeText = UserService.GetTranslatedNewMessage(CurrencyType.GetKey(currencyType));

            // IAP and DuplicatedTrader titles turn the "[NEW_LINE]" marker into a real line break;
            // the other three templates are formatted without that replace. An EarnType with no
            // case here leaves TitleText holding whatever it showed before.
            switch (earnType)
            {
                case EarnType.IAP:
                    TitleText.text = string.Format(UserService.GetTranslatedNewMessage("UI_EarnCurrency_PurchaseSuccess"), currencyTypeText).Replace("[NEW_LINE]", "\n");
                    break;
                case EarnType.DuplicatedTrader:
                    TitleText.text = string.Format(UserService.GetTranslatedNewMessage("UI_EarnCurrency_TraderGain"), currencyTypeText).Replace("[NEW_LINE]", "\n");
                    break;
                case EarnType.OfflineVault:
                    TitleText.text = string.Format(UserService.GetTranslatedNewMessage("UI_EarnCurrency_TraderEarn"), currencyTypeText);
                    break;
                case EarnType.Others:
                    TitleText.text = string.Format(UserService.GetTranslatedNewMessage("UI_EarnCurrency_Acquired"), currencyTypeText);
                    break;
                case EarnType.DuplicatedEventItem:
                    TitleText.text = string.Format(UserService.GetTranslatedNewMessage("UI_EarnCurrency_Duplicate"), currencyTypeText);
                    break;
            }

            CurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(currencyType));
            // The amount always gets a leading plus sign, so a value of 0 shows "+" followed by
            // the shortened zero.
            AmountText.text = "+" + amount.ShortenNumberText();
            UpdateTranslateText();

            // Of all the earn types, only a duplicate trader reward sends an analytics event.
            if (earnType == EarnType.DuplicatedTrader)
            {
                TapjoyManager.TrackEvent("get_trader_duplicate");
            }

            // Hides every bundle row and shows the single-currency icon and its spinning
            // background, undoing anything a bundle showing may have left on.
            BundleCoin.SetActive(false);
            BundleGem.SetActive(false);
            BundleToken.SetActive(false);
            BundleLearning.SetActive(false);
            BundleKey.SetActive(false);
            CurrencyIcon.gameObject.SetActive(true);
            RotateBg.gameObject.SetActive(true);

            _cb = cb;
        }

        /// <summary>
        /// The bundle layout. It first hides the single-currency icon and every row, then turns on
        /// one row for each bundle entry whose currency it recognises.
        /// </summary>
        public void Init(int consumableBundleStoreProductId, Action cb = null)
        {
            BundleCoin.SetActive(false);
            BundleGem.SetActive(false);
            BundleToken.SetActive(false);
            BundleLearning.SetActive(false);
            BundleKey.SetActive(false);
            CurrencyIcon.gameObject.SetActive(false);
            RotateBg.gameObject.SetActive(false);

            _cb = cb;

            // The title template gets an empty currency name, because several currencies may
            // follow.
            TitleText.text = string.Format(UserService.GetTranslatedNewMessage("UI_EarnCurrency_PurchaseSuccess"), string.Empty).Replace("[NEW_LINE]", "\n");
            // Entries with a currency string not listed below are skipped. If two entries share a
            // currency, the later one overwrites that row's amount.
            foreach (StoreProductBundle consumableBundle in UserService.GetStoreProductBundleList(consumableBundleStoreProductId))
            {
                if (consumableBundle.CurrencyType == "Coin")
                {
                    BundleCoin.gameObject.SetActive(true);
                    BundleCoinAmountText.text = "+" + consumableBundle.Amount.ShortenNumberText();
                    BundleCoinCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName());
                }
                else if (consumableBundle.CurrencyType == "Learning")
                {
                    BundleLearning.gameObject.SetActive(true);
                    BundleLearningAmountText.text = "+" + consumableBundle.Amount.ShortenNumberText();
                    BundleLearningCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetLearningIconName());
                }
                else if (consumableBundle.CurrencyType == "Gem")
                {
                    // Gem, Token and Key rows set only the amount, so their icons stay as the
                    // prefab has them. Coin and Learning icons come from UserService.
                    BundleGem.gameObject.SetActive(true);
                    BundleGemAmountText.text = "+" + consumableBundle.Amount.ShortenNumberText();
                }
                else if (consumableBundle.CurrencyType == "Token")
                {
                    BundleToken.gameObject.SetActive(true);
                    BundleTokenAmountText.text = "+" + consumableBundle.Amount.ShortenNumberText();
                }
                else if (consumableBundle.CurrencyType == "Key")
                {
                    BundleKey.gameObject.SetActive(true);
                    BundleKeyAmountText.text = "+" + consumableBundle.Amount.ShortenNumberText();
                }
            }
        }

        /// <summary>
        /// Maps a currency string to a plural label, and returns an empty string for any other
        /// value.
        /// </summary>
        private string GetCurrencyText(string currencyType)
        {
            switch (currencyType)
            {
                case "Coin":
                    return "Coins";
                case "Gem":
                    return "Gems";
                case "Learning":
                    return "Books";
                case "Token":
                    return "Stars";
                case "Key":
                    return "Key";
            }

            return string.Empty;
        }

        /// <summary>
        /// Closes first, so the callback runs with the panel and banner already closed.
        /// </summary>
        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();

            if (_cb != null)
            {
                _cb.Invoke();
            }
        }

        /// <summary>
        /// The rotation is per frame, not per second. At 60 frames a second the background turns 30
        /// degrees a second, clockwise.
        /// </summary>
        public void Update()
        {
            RotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 0.5f);
            // Each bundle background reads RotateBg's angle after it has been updated this frame.
            // The bundle backgrounds therefore turn in step with RotateBg, half a degree behind
            // it.
            BundleCoinRotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 0.5f);
            BundleLearningRotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 0.5f);
            BundleGemRotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 0.5f);
            BundleTokenRotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 0.5f);
        }

        /// <summary>
        /// Reopens the SDK banner whenever the panel is shown. Close below hides it again.
        /// </summary>
        public override void Show(bool transition = true)
        {
            base.Show(transition);
            UnityCallSDK.Instance.ReOpenBanner();
        }

        public override void Close(bool transition = true)
        {
            base.Close(transition);
            UnityCallSDK.Instance.CloseBanner();
        }
    }
}
