/*
 * Drives four Unity UI views: a two-tab store panel, a single timed bundle offer, a preview panel
 * for a player custom item, and one selectable grid cell for such an item. NewStorePanelView
 * builds its element views from UserService.StoreProductList on the first Init only. Close clears
 * their disposables and each later Init resubscribes them, so Init and Close are expected to
 * alternate. NewStoreProductBundleView reads a UserStoreProductBundle in Init, closes itself when
 * its RemainTime reaches 0, and starts a purchase only from the callback handed to
 * UnityCallSDK.Instance.Video_Gift. PlayerCustomDetailPanelView and PlayerCustomElementView both
 * draw items from ViewManager.MapAtlas; the element view reports clicks through a callback its
 * owner passes to Init.
 */
using DG.Tweening;
using Melsatra;
using System;
using System.Collections.Generic;
using System.Linq;
using IXNETEC;
using IXNETEC.Business;
using IXNETEC.Services;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    #region NewStorePanelView
    /// <summary>
    /// Store panel with two tabs, each holding element views parented under its own content object,
    /// with one tab visible at a time.
    /// </summary>
    public class NewStorePanelView : BasePanelView
    {
        /// <summary>
        /// Values 0 and 1; because BuyGem is 0, it is also the default value of an unassigned
        /// TabIndex field.
        /// </summary>
        private enum TabIndex
        {
            BuyGem = 0,
            BuySpecial = 1
        }

        public GameObject BuyGemTab;
        public GameObject BuySpecialTab;
        public Image ImageBuyGemTabSelected;
        public Image ImageBuySpecialTabSelected;
        public GameObject BuyGemContent;
        public GameObject BuySpecialContent;
        public GameObject StoreElementViewPrefab;
        public GameObject StorePackageElementViewPrefab;

        /// <summary>
        /// Entries can be null, because CreateElementView returns null for skipped products, so
        /// every loop over these lists checks each entry.
        /// </summary>
        private List<IStoreElementView> _buyGemList;
        private List<IStoreElementView> _buySpecialList;
        /// <summary>
        /// Starts at BuyGem (the enum default), so the first ChangeTab(BuyGem) runs OnLeaveBuyGem
        /// and then OnEnterBuyGem.
        /// </summary>
        private TabIndex _currentTap;
        private bool _inited = false;

        /// <summary>
        /// Creates element views on the first call only. Later calls reuse the same views and only
        /// resubscribe them, so products added to or removed from StoreProductList after the first
        /// call do not change the lists.
        /// </summary>
        public void Init()
        {
            if (_inited == false)
            {
                _inited = true;
                // BuyGem
                var itemBuyGemStoreList = UserService.StoreProductList.Where(x => x.ProductType != "Bundle" && x.IsEnabled && x.Tab == 1).OrderBy(x => x.Sequence);
                // Keeps enabled products whose ProductType is not "Bundle" and whose Tab is 1,
                // sorted by ascending Sequence. ToList runs the lazy Select, so views are
                // instantiated and parented one by one in Sequence order.
                _buyGemList = itemBuyGemStoreList.Select(x => CreateElementView(x, TabIndex.BuyGem)).ToList();
                //BuySpecial
                var itemBuySpecialStoreList = UserService.StoreProductList.Where(x => x.ProductType != "Bundle" && x.IsEnabled && x.Tab == 2).OrderBy(x => x.Sequence);
                // Same filter for Tab 2; a product with any Tab value other than 1 or 2 appears in
                // neither list.
                _buySpecialList = itemBuySpecialStoreList.Select(x => CreateElementView(x, TabIndex.BuySpecial)).ToList();
            }
            else
            {
                // Re-attaches the subscriptions that Close removed through ClearDisposables on
                // each element view.
                if (_buyGemList != null)
                {
                    int itemBuyGemStoreListCount = _buyGemList.Count;
                    for (int i = 0; i < itemBuyGemStoreListCount; i++)
                    {
                        if (_buyGemList[i] != null)
                        {
                            _buyGemList[i].Resubscribe();
                        }
                    }
                }
                if (_buySpecialList != null)
                {
                    int itemBuySpecialStoreListCount = _buySpecialList.Count;
                    for (int i = 0; i < itemBuySpecialStoreListCount; i++)
                    {
                        if (_buySpecialList[i] != null)
                        {
                            _buySpecialList[i].Resubscribe();
                        }
                    }
                }
            }
            // Hides every tab object, highlight and content first. ChangeTab only hides the tab
            // stored in _currentTap, so this reset guarantees that only the tab entered below ends
            // up visible.
            BuyGemTab.gameObject.SetActive(false);
            BuySpecialTab.gameObject.SetActive(false);
            ImageBuyGemTabSelected.gameObject.SetActive(false);
            ImageBuySpecialTabSelected.gameObject.SetActive(false);
            BuyGemContent.gameObject.SetActive(false);
            BuySpecialContent.gameObject.SetActive(false);
            // Runs after the lists exist so the element views get their translated texts as well.
            UpdateTranslateText();

            // The panel always reopens on the BuyGem tab, whichever tab was shown when it closed.
            ChangeTab(TabIndex.BuyGem);
            // GetInt returns 0 for a missing key, and the key is set to 1 at once. This progress
            // call is made only the first time Init runs while the stored value is 0; the
            // "Game_OpenShopTimes" call below is made on every Init.
            if (PlayerPrefs.GetInt("Game_OpenShopNumber") == 0)
            {
                PlayerPrefs.SetInt("Game_OpenShopNumber", 1);
                UnityCallSDK.U3dCallSDKGameProgress("Game_OpenShopNumber", null, null, null, null);
            }
            UnityCallSDK.U3dCallSDKGameProgress("Game_OpenShopTimes", null, null, null, null);
            UnityCallSDK.Instance.Ad_StorePage();
        }

        /// <summary>
        /// Returns null for products with ProductType "RefreshSkill" and for the eight SKUs listed
        /// below. Otherwise it instantiates a prefab, parents it under the tab's content and
        /// initializes it. For example, a product with ProductType "PackageBundle" gets
        /// StorePackageElementViewPrefab and its StorePackageElementView.
        /// </summary>
        private IStoreElementView CreateElementView(StoreProduct storeProduct, TabIndex tab)
        {
            bool hide = false;
            if (storeProduct.ProductType == "RefreshSkill")
            {
                return null;
            }
            // Each match sets hide. The products are then left out of both tabs, even though they
            // passed the Init filter.
            if (storeProduct.Sku == "ixnetec_gem_1")
            {
                hide = true;
            }
            if (storeProduct.Sku == "ixnetec_gem_2")
            {
                hide = true;
            }
            if (storeProduct.Sku == "ixnetec_gem_3")
            {
                hide = true;
            }
            if (storeProduct.Sku == "ixnetec_gem_4")
            {
                hide = true;
            }
            if (storeProduct.Sku == "ixnetec_gem_5")
            {
                hide = true;
            }
            if (storeProduct.Sku == "key_pack_4")
            {
                hide = true;
            }
            if (storeProduct.Sku == "ixnetec_star_2")
            {
                hide = true;
            }
            if (storeProduct.Sku == "ixnetec_star_3")
            {
                hide = true;
            }
            if (hide)
            {
                return null;
            }

            // Only "PackageBundle" selects the package prefab; every other ProductType uses
            // StoreElementViewPrefab.
            var prefab = storeProduct.ProductType != "PackageBundle" ? StoreElementViewPrefab : StorePackageElementViewPrefab;
            GameObject ins = UnityEngine.Object.Instantiate(prefab);
            // A TabIndex other than the two known values leaves the instance without a parent.
            if (tab == TabIndex.BuyGem)
            {
                ins.transform.SetParent(BuyGemContent.transform);
            }
            else if (tab == TabIndex.BuySpecial)
            {
                ins.transform.SetParent(BuySpecialContent.transform);
            }
            // SetParent without worldPositionStays=false keeps the world scale, which can change
            // localScale. Resetting it to one keeps the element at prefab size inside the content.
            ins.transform.localScale = Vector3.one;
            IStoreElementView elementView;
            // The chosen prefab must carry the matching component; GetComponent returns null
            // otherwise, and the Init call on the next line would then throw.
            if (storeProduct.ProductType == "PackageBundle")
            {
                StorePackageElementView sev = ins.GetComponent<StorePackageElementView>();
                sev.Init(storeProduct);
                elementView = sev;
            }
            else
            {
                StoreElementView sev = ins.GetComponent<StoreElementView>();
                sev.Init(storeProduct);
                elementView = sev;
            }
            return elementView;
        }

        /// <summary>
        /// Runs the leave handler for the stored tab, then the enter handler for the new one.
        /// Selecting the tab already shown hides it and shows it again, which leaves it visible.
        /// </summary>
        private void ChangeTab(TabIndex tab)
        {
            switch (_currentTap)
            {
                case TabIndex.BuyGem:
                    OnLeaveBuyGem();
                    break;
                case TabIndex.BuySpecial:
                    OnLeaveBuySpecial();
                    break;
            }
            _currentTap = tab;
            switch (tab)
            {
                case TabIndex.BuyGem:
                    OnEnterBuyGem();
                    break;
                case TabIndex.BuySpecial:
                    OnEnterBuySpecial();
                    break;
            }
        }

        /// <summary>
        /// The enter and leave handlers toggle the same three objects for one tab, so a tab's
        /// header, highlight and content are always shown or hidden together.
        /// </summary>
        private void OnEnterBuyGem()
        {
            BuyGemTab.gameObject.SetActive(true);
            ImageBuyGemTabSelected.gameObject.SetActive(true);
            BuyGemContent.gameObject.SetActive(true);
        }
        private void OnLeaveBuyGem()
        {
            BuyGemTab.gameObject.SetActive(false);
            ImageBuyGemTabSelected.gameObject.SetActive(false);
            BuyGemContent.gameObject.SetActive(false);
        }

        private void OnEnterBuySpecial()
        {
            BuySpecialTab.gameObject.SetActive(true);
            ImageBuySpecialTabSelected.gameObject.SetActive(true);
            BuySpecialContent.gameObject.SetActive(true);
        }
        private void OnLeaveBuySpecial()
        {
            BuySpecialTab.gameObject.SetActive(false);
            ImageBuySpecialTabSelected.gameObject.SetActive(false);
            BuySpecialContent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Plays the button sound, then switches to the gem tab through ChangeTab so the previous
        /// tab is hidden first.
        /// </summary>
        public void OnBtnBuyGemClick()
        {
            SoundManager.PlayButtonGeneral();
            ChangeTab(TabIndex.BuyGem);
        }

        public void OnBtnBuySpecialClick()
        {
            SoundManager.PlayButtonGeneral();
            ChangeTab(TabIndex.BuySpecial);
        }

        /// <summary>
        /// Clears the menu button highlight after closing, passing null so no button stays
        /// highlighted.
        /// </summary>
        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
            ViewManager.MenuButtonView.ToggleHighlight(null);
        }

        /// <summary>
        /// Refreshes the base texts, then forwards to every non-null element view in both lists.
        /// Before the first Init both lists are null and only the base part runs.
        /// </summary>
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            if (_buyGemList != null)
            {
                int itemBuySpecialStoreListCount = _buyGemList.Count;
                for (int i = 0; i < itemBuySpecialStoreListCount; i++)
                {
                    if (_buyGemList[i] != null)
                    {
                        _buyGemList[i].UpdateTranslateText();
                    }
                }
            }

            if (_buySpecialList != null)
            {
                int itemBuySpecialStoreListCount = _buySpecialList.Count;
                for (int i = 0; i < itemBuySpecialStoreListCount; i++)
                {
                    if (_buySpecialList[i] != null)
                    {
                        _buySpecialList[i].UpdateTranslateText();
                    }
                }
            }
        }

        /// <summary>
        /// Clears each element view's subscriptions before the base close; the next Init calls
        /// Resubscribe to restore them, since the views are kept alive.
        /// </summary>
        public override void Close(bool transition = true)
        {
            // Clean up subscription
            if (_buyGemList != null)
            {
                int itemBuySpecialStoreListCount = _buyGemList.Count;
                for (int i = 0; i < itemBuySpecialStoreListCount; i++)
                {
                    if (_buyGemList[i] != null)
                    {
                        _buyGemList[i].ClearDisposables();
                    }
                }
            }

            if (_buySpecialList != null)
            {
                int itemBuySpecialStoreListCount = _buySpecialList.Count;
                for (int i = 0; i < itemBuySpecialStoreListCount; i++)
                {
                    if (_buySpecialList[i] != null)
                    {
                        _buySpecialList[i].ClearDisposables();
                    }
                }
            }

            base.Close(transition);
        }
    }
    #endregion

    #region NewStoreProductBundleView
    /// <summary>
    /// Shows one store bundle offer: its name, discount, value, rewards and a countdown. It closes
    /// itself when the countdown reaches 0 and hides or shows the banner together with the panel.
    /// </summary>
    public class NewStoreProductBundleView : BasePanelView
    {
        public GameObject RotateBg;
        public Text RemainTimeText;
        public Text ValueText;
        public Text BuyButtonText;
        public Text BundleNameText;
        public GameObject TraderContainer;
        public GameObject DecorationContainer;
        public Image ImageTraderBody;
        public Image ImageTraderHead;
        public Text TextRank;
        public Text TextTraderName;
        public Text TextDecorationName;
        public Text TextMiddleAmount;
        public Text TextMiddleCurrency;
        public Image ImageMiddleIcon;
        public Text TextRightAmount;
        public Text TextRightCurrency;
        public Image ImageRightIcon;
        public Text TextDiscountPercenage;
        /// <summary>
        /// Set by Init and read by OnRemainTimeChanged and OnBntBuyClick, so Init must run before
        /// either of them.
        /// </summary>
        private UserStoreProductBundle _uspb;
        /// <summary>
        /// Translation key whose translated text is used as a format string with one placeholder
        /// for the remaining-time text.
        /// </summary>
        private const string RemainStr = "UI_StoreBundle_Remaining";
        private const string ValueStr = "UI_StoreBundle_Value";
        /// <summary>
        /// Fills every field from the bundle with this store product id, then subscribes to
        /// RemainTime and applies the current value once at once, so the countdown shows before the
        /// first change.
        /// </summary>
        public void Init(int storeProductId)
        {
            _uspb = UserService.GetUserStoreProductBundle(storeProductId);
            StoreProduct sp = _uspb.StoreProduct;
            BundleNameText.text = UserService.GetTranslatedNewMessage(sp.Name);
            var iapService = SC.Resolve<IAPService>();
            // Localized price strings are looked up for both the bundle SKU and its BonusSku; the
            // value text depends on both being present.
            string skuLocalPriceString = iapService.GetIapLocalePriceString(sp.Sku);
            string bonusSkuLocalPriceString = iapService.GetIapLocalePriceString(sp.BonusSku);
            // BonusPercentage is read as a fraction and truncated to a whole percent by the int
            // cast: 0.456 gives 45.
            TextDiscountPercenage.text = string.Format(UserService.GetTranslatedNewMessage("UI_StoreBundle_Off"), (int)(sp.BonusPercentage * 100));

            // This product is read only in the fallback branch below, to supply its PurchaseCost.
            StoreProduct firstProduct = UserService.GetStoreProductByProductId(sp.BonusSku);
            // With both localized prices non-empty, the value shown is the BonusSku's localized
            // price. Otherwise it is built by hand: PurchaseCost 4.99 gives "$4.99 " followed by
            // the translated "UI_StoreBundle_USD" text.
            if (!string.IsNullOrEmpty(skuLocalPriceString) && !string.IsNullOrEmpty(bonusSkuLocalPriceString))
            {
                ValueText.text = bonusSkuLocalPriceString;
            }
            else
            {
                string message = UserService.GetTranslatedNewMessage(ValueStr);
                ValueText.text = "$" + firstProduct.PurchaseCost + " " + UserService.GetTranslatedNewMessage("UI_StoreBundle_USD");
            }
            // Both containers start hidden; each is shown only if some bundle entry names a trader
            // or a decoration.
            TraderContainer.SetActive(false);
            DecorationContainer.SetActive(false);
            // Each entry goes to the first branch it matches, in this order: Gem currency to the
            // middle slot, Learning currency to the right slot, a positive TraderId, then a
            // positive DecorationId. A later entry of the same kind overwrites the earlier one's
            // text.
            foreach (StoreProductBundle spb in UserService.GetStoreProductBundleList(storeProductId))
            {
                if (spb.CurrencyType == "Gem")
                {
                    TextMiddleAmount.text = spb.Amount.ToString();
                    TextMiddleCurrency.text = UserService.GetTranslatedNewMessage("UI_Common_Gem");
                }
                else if (spb.CurrencyType == "Learning")
                {
                    TextRightAmount.text = spb.Amount.ToString();
                    TextRightCurrency.text = UserService.GetTranslatedNewMessage("UI_Common_Learning");
                }
                else if (spb.TraderId > 0)
                {
                    TraderContainer.SetActive(true);
                    Trader trader = UserService.GetTrader(spb.TraderId);
                    TextRank.text = trader.TraderRank.ToString();
                    TextTraderName.text = UserService.GetTranslatedNewMessage(trader.Name);
                    ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader);
                    ImageTraderBody.sprite = ViewManager.GetBodySprite(trader);
                    // Both adjustments are called with 0f after the sprites are assigned, so they
                    // work on the new sprites.
                    CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, 0f);
                    CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, 0f);
                }
                else if (spb.DecorationId > 0)
                {
                    DecorationContainer.SetActive(true);
                    Decoration decoration = UserService.GetDecoration(spb.DecorationId);
                    TextDecorationName.text = UserService.GetTranslatedNewMessage(decoration.Name);
                }
            }

            // Init subscription
            AddDisposable(PropertyWeakSubscription.Subscribe(_uspb, () => _uspb.RemainTime, OnRemainTimeChanged));
            // Update
            OnRemainTimeChanged();
            UpdateTranslateText();
        }

        /// <summary>
        /// Called once directly from Init and again through the weak subscription whenever
        /// RemainTime changes. It rewrites the countdown text and closes the panel when the time
        /// reaches 0.
        /// </summary>
        public void OnRemainTimeChanged()
        {
            string message = UserService.GetTranslatedNewMessage(RemainStr);
            RemainTimeText.text = string.Format(message, Converters.UnitTimerText(_uspb.RemainTime, true, 2));
            // Only an exact 0 triggers Close; the text is still updated first on that call.
            if (_uspb.RemainTime == 0)
            {
                Close();
            }
        }

        /// <summary>
        /// Closes the banner, then starts the purchase only inside the callback given to
        /// Video_Gift. IsPurchasing is set to true before Purchase, so a second callback while the
        /// flag is still true does not start another purchase.
        /// </summary>
        public void OnBntBuyClick()
        {
            SoundManager.PlayButtonBuy();
            UnityCallSDK.Instance.CloseBanner();
            UnityCallSDK.Instance.Video_Gift(()=> {
                var iapService = SC.Resolve<IAPService>();
                if (!iapService.IsPurchasing)
                {
                    iapService.IsPurchasing = true;
                    iapService.Purchase(_uspb.StoreProduct.Sku);
                }
                UnityCallSDK.Instance.CloseBanner();
            });
            
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        /// <summary>
        /// Lowers the z angle by 1 degree per frame, so the spin speed follows the frame rate: at
        /// 60 fps that is 60 degrees per second.
        /// </summary>
        public void Update()
        {
            RotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z - 1f);
        }

        /// <summary>
        /// The banner is reopened after the base show runs.
        /// </summary>
        public override void Show(bool transition = true)
        {
            base.Show(transition);
            UnityCallSDK.Instance.ReOpenBanner();
        }

        /// <summary>
        /// The base close runs before the banner is closed; Close is also reached from
        /// OnRemainTimeChanged when the countdown reaches 0.
        /// </summary>
        public override void Close(bool transition = true)
        {
            base.Close(transition);
            UnityCallSDK.Instance.CloseBanner();
        }
    }
    #endregion

    #region PlayerCustomDetailPanelView
    /// <summary>
    /// Previews one player custom item on a character animator on top of the items the player
    /// currently wears, with a red or grey background depending on where it was opened.
    /// </summary>
    public class PlayerCustomDetailPanelView : BasePanelView
    {
        public Trader Trader { get; set; }
        public Text TitleText;
        public Text NameText;
        public Image RotateBg;
        public ImageCharaterAnimator Animator;
        public Image ImageRedBg;
        public Image ImageGreyBg;
        private const string IdleAnimationName = "idle";
        /// <summary>
        /// Order matters: the animator is first reset to the worn items without playing, then the
        /// previewed item is applied and idle plays. The BgSprite line runs after both, so a worn
        /// "Fire" item's background is hidden unless the previewed item is itself "Fire".
        /// </summary>
        public void Init(PlayerCustom playerCustom, bool isInEventStore = true)
        {
            NameText.text = UserService.GetTranslatedNewMessage(playerCustom.ItemName);
            TitleText.text = UserService.GetTranslatedNewMessage(playerCustom.TypeKey);
            UpdateTranslateText();
            ResetCharacterToSavedCloth();
            WearPlayerCustom(playerCustom.PlayerCustomId, true);
            Animator.BgSprite.gameObject.SetActive(playerCustom.Type == "Fire");
            UpdateTranslateText();
            // Exactly one of the two backgrounds is active: red when isInEventStore is true (the
            // default), grey otherwise.
            ImageRedBg.gameObject.SetActive(isInEventStore);
            ImageGreyBg.gameObject.SetActive(!isInEventStore);
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public override void Close(bool transition = true)
        {
            base.Close(transition);
        }

        /// <summary>
        /// For each type in PlayerCustomTypeArr, applies the id that UserService reports as worn,
        /// passing play=false so the sprites are only assigned. The idle animation is then played
        /// once at the end instead of once per type.
        /// </summary>
        private void ResetCharacterToSavedCloth()
        {
            foreach (string type in PlayerCustomType.PlayerCustomTypeArr)
            {
                int playerCustomId = UserService.GetWearedPlayerCustomIdByType(type);
                WearPlayerCustom(playerCustomId, false);
            }
            Animator.Play(IdleAnimationName, true, 0);
        }

        /// <summary>
        /// When the user has no UserPlayerCustom for this id, nothing is assigned, and that slot
        /// keeps whatever sprites it held before.
        /// </summary>
        private void WearPlayerCustom(int playerCustomId, bool play = true)
        {
            string[] spriteStrArr = UserService.GetPlayerCustomAnimationSpriteName(playerCustomId, IdleAnimationName, true);
            UserPlayerCustom upc = UserService.GetUserPlayerCustom(playerCustomId);
            if (upc != null)
            {
                AssignCharacterAnimation(upc.PlayerCustom.Type, spriteStrArr, play);
            }
        }
        /// <summary>
        /// Maps the item type to an animator slot: "Accessory", "Head" and "Body" go to channels of
        /// the "body" part, "Fire" goes to "bg". A null sprite list clears only the accessory slot
        /// and returns without UpdateSprite. Other types with a null list leave their slot
        /// unchanged.
        /// </summary>
        private void AssignCharacterAnimation(string type, string[] spriteStrArr, bool play = true)
        {
            AnimationInfo ai = Animator.GetAnimationInfo(IdleAnimationName);
            if (spriteStrArr == null)
            {
                if (type == "Accessory")
                {
                    Animator.AccessorySprite.gameObject.SetActive(false);
                    ai.AssignSprite("body", "accessory", null);
                }
                return;
            }
            // Sprite names are resolved from MapAtlas in order, so the frame order of spriteArr
            // follows spriteStrArr.
            Sprite[] spriteArr = new Sprite[spriteStrArr.Length];
            for (int i = 0; i < spriteStrArr.Length; i++)
            {
                spriteArr[i] = ViewManager.MapAtlas.GetSprite(spriteStrArr[i]);
            }
            // For a type matching none of the branches, the sprites are resolved but assigned
            // nowhere; UpdateSprite and Play still run.
            if (type == "Accessory")
            {
                Animator.AccessorySprite.gameObject.SetActive(true);
                ai.AssignSprite("body", "accessory", spriteArr);
            }
            else if (type == "Head")
            {
                Animator.HeadSprite.gameObject.SetActive(true);
                ai.AssignSprite("body", "head", spriteArr);
            }
            else if (type == "Body")
            {
                Animator.BodySprite.gameObject.SetActive(true);
                ai.AssignSprite("body", "body", spriteArr);
            }
            else if (type == "Fire")
            {
                Animator.BgSprite.gameObject.SetActive(true);
                ai.AssignSprite("bg", "bg", spriteArr);
            }
            Animator.UpdateSprite();
            if (play)
            {
                Animator.Play(IdleAnimationName, true, 0);
            }
        }

        /// <summary>
        /// Raises the z angle by 0.5 degrees per frame, the opposite direction to the bundle
        /// panel's rotating background and at half its step.
        /// </summary>
        public void Update()
        {
            RotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z + 0.5f);
        }
    }
    #endregion

    #region PlayerCustomElementView
    /// <summary>
    /// One selectable cell for a player custom item. It shows the icon, a skill bonus, and either
    /// an unlock price or a claim/locked label, and passes itself to the owner's callback when
    /// clicked.
    /// </summary>
    public class PlayerCustomElementView : BaseElementView
    {
        /// <summary>
        /// None is the unselected layout; the other two are highlighted layouts that differ in
        /// border, background sprite and effect color.
        /// </summary>
        private enum SelectedIndex
        {
            None,
            SelectButNotOwned,
            Owned,
        }
        public Image ImageOwnedOrWearBg;
        public Image ImageEffect;
        public GameObject BottomInfo;
        public GameObject TopInfo;
        public GameObject CurrencyInfo;
        public Image ImageCurrency;
        public Text TextCurrency;
        public GameObject OtherInfo;
        public Text TextOtherInfo;
        public Text TextTopInfo;
        public Image ImageIcon;
        public RectTransform RectImageSize;
        public Image ImageBorder;
        public Button BtnClick;
        public Sprite SpriteDefaultBorder;
        public Sprite SpriteSelectedOwnedBorder;
        public Sprite SpriteOwnedBg;
        public Sprite SpriteClaimBg;
        public Color ColorOwnedEffect;
        public Color ColorClaimEffect;
        private Action<PlayerCustomElementView> _cb;
        private UserPlayerCustom _upc;
        /// <summary>
        /// Non-null only while the selection effect is spinning; the None layout kills it and sets
        /// it back to null.
        /// </summary>
        private DG.Tweening.Tweener _effectTweener;
        /// <summary>
        /// Format for the skill bonus: SkillAmount 15 gives "+15%".
        /// </summary>
        private const string TopInfoMessage = "+{0}%";
        /// <summary>
        /// The starting layout depends on Wear, while Select depends on IsOwned, so an owned item
        /// that is not worn starts in the None layout. The callback is stored last, after the
        /// layout and icon are set up.
        /// </summary>
        public void Init(UserPlayerCustom upc, Action<PlayerCustomElementView> cb)
        {
            _upc = upc;
            if (_upc.Wear)
            {
                SetElementLayout(SelectedIndex.Owned);
            }
            else
            {
                SetElementLayout(SelectedIndex.None);
            }
            ImageIcon.rectTransform.localScale = Vector3.one;
            // An accessory without its own image shows a default head instead: IsMale true gives
            // "player_101_head_front_3", otherwise "player_201_head_front_3".
            if (_upc.PlayerCustom.Type == "Accessory" && string.IsNullOrEmpty(_upc.PlayerCustom.ImageName))
            {
                int defaultHeadId = UserService.UserPlayer.IsMale() ? 101 : 201;
                string spriteName = string.Format("player_{0}_head_front_3", defaultHeadId);
                ImageIcon.sprite = ViewManager.MapAtlas.GetSprite(spriteName);
            }
            else
            {
                ImageIcon.sprite = ViewManager.MapAtlas.GetSprite(_upc.PlayerCustom.GetDisplaySpriteName());
            }
            // After native sizing, the icon is scaled so its longer side matches the width of
            // RectImageSize. For example, a target width of 120 and a 200 by 100 icon give ratio
            // 0.6, which displays it at 120 by 60. A square icon takes the height branch and gets
            // the same ratio.
            ImageIcon.SetNativeSize();
            float iconImageSize = RectImageSize.GetWidth();
            float ratio;
            if (ImageIcon.rectTransform.GetWidth() > ImageIcon.rectTransform.GetHeight())
            {
                ratio = iconImageSize / ImageIcon.rectTransform.GetWidth();
            }
            else
            {
                ratio = iconImageSize / ImageIcon.rectTransform.GetHeight();
            }
            ImageIcon.rectTransform.localScale = new Vector3(ratio, ratio, 1);
            // TopInfo stays hidden here even though SetElementLayout has already filled
            // TextTopInfo.
            TopInfo.SetActive(false);
            _cb = cb;
            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            UpdateOtherInfoText();
        }

        /// <summary>
        /// Does nothing before Init sets _upc; otherwise it shows the claim label when CanClaim is
        /// true and the locked label otherwise.
        /// </summary>
        private void UpdateOtherInfoText()
        {
            if (_upc != null)
            {
                if (_upc.CanClaim())
                {
                    TextOtherInfo.text = UserService.GetTranslatedNewMessage("UI_Btn_NormalClaim");
                }
                else
                {
                    TextOtherInfo.text = UserService.GetTranslatedNewMessage("UI_Btn_Locked");
                }
            }
        }

        /// <summary>
        /// Always enables the button. None stops the spin and fills the top and bottom info. The
        /// two selected layouts swap the border and background sprites, set the effect color, hide
        /// the bottom info and start the spin.
        /// </summary>
        private void SetElementLayout(SelectedIndex index)
        {
            BtnClick.gameObject.SetActive(true);
            if (index == SelectedIndex.None)
            {
                ImageOwnedOrWearBg.gameObject.SetActive(false);
                ImageBorder.sprite = SpriteDefaultBorder;
                if (_effectTweener != null)
                {
                    _effectTweener.Kill();
                    _effectTweener = null;
                }

                // Only a positive SkillAmount shows a bonus; zero or less leaves the text empty.
                if (_upc.PlayerCustom.SkillAmount > 0)
                {
                    TextTopInfo.text = string.Format(TopInfoMessage, _upc.PlayerCustom.SkillAmount);
                }
                else
                {
                    TextTopInfo.text = string.Empty;
                }
                // Owned items hide the bottom info. Unowned claim items show the claim/locked
                // text, and other unowned items show the currency icon and the shortened unlock
                // value.
                if (_upc.IsOwned())
                {
                    BottomInfo.SetActive(false);
                }
                else
                {
                    BottomInfo.SetActive(true);
                    if (_upc.PlayerCustom.IsClaimCustom())
                    {
                        CurrencyInfo.SetActive(false);
                        OtherInfo.SetActive(true);
                        UpdateOtherInfoText();
                    }
                    else
                    {
                        CurrencyInfo.SetActive(true);
                        OtherInfo.SetActive(false);
                        ImageCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(_upc.PlayerCustom.UnlockType));
                        TextCurrency.text = Converters.ShortenNumberText(_upc.PlayerCustom.GetIntUnlockValue());
                    }
                }
            }
            else
            {
                ImageOwnedOrWearBg.gameObject.SetActive(true);
                if (index == SelectedIndex.SelectButNotOwned)
                {
                    ImageBorder.sprite = SpriteDefaultBorder;
                    ImageOwnedOrWearBg.sprite = SpriteClaimBg;
                    ImageEffect.color = ColorClaimEffect;
                }
                else if (index == SelectedIndex.Owned)
                {
                    ImageBorder.sprite = SpriteSelectedOwnedBorder;
                    ImageOwnedOrWearBg.sprite = SpriteOwnedBg;
                    ImageEffect.color = ColorOwnedEffect;
                }
                BottomInfo.SetActive(false);
                // Starts the spin only if none is running, so selecting a cell that is already
                // selected does not stack a second tween.
                if (_effectTweener == null)
                {
                    ImageEffect.rectTransform.localRotation = Quaternion.identity;
                    // The rotation is reset first so the spin starts from 0. Each 2-second linear
                    // loop adds another 90 degrees (Incremental, -1 means endless), which gives a
                    // steady 45 degrees per second.
                    _effectTweener = ImageEffect.rectTransform.DOLocalRotate(new Vector3(0, 0, 90), 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
                }
            }
        }

        public void Deselect()
        {
            SetElementLayout(SelectedIndex.None);
        }

        /// <summary>
        /// Owned items get the owned border and background; others get the claim background with
        /// the default border.
        /// </summary>
        public void Select()
        {
            if (_upc.IsOwned())
            {
                SetElementLayout(SelectedIndex.Owned);
            }
            else
            {
                SetElementLayout(SelectedIndex.SelectButNotOwned);
            }
        }

        public UserPlayerCustom GetUserPlayerCustom()
        {
            return _upc;
        }

        /// <summary>
        /// Passes this cell to the owner's callback so the owner can tell which element was
        /// clicked; with no callback the click does nothing.
        /// </summary>
        public void OnBtnClick()
        {
            if (_cb != null)
                _cb(this);
        }
    }
    #endregion
}
