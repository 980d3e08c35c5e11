/*
 * Drives one store row. Init picks which controls are visible from the product's purchase type.
 * Resubscribe works out the amount shown and binds any matching user buff, and UpdateTranslateText
 * rewrites the name, the IAP price label and the description. Update runs every frame to toggle
 * the skill-refreshed and cooldown overlays. Clicks send IAP SKUs to SDK calls, while products
 * priced in a currency are paid for and granted here. _totalAmount is shared state: Resubscribe
 * sets it, and both the description and the coin grant read it.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;

using IXNETEC.Business;
using IXNETEC.Services;

namespace IXNETEC.Views
{
    public class StoreElementView : BaseElementView, IStoreElementView
    {
        public StoreProduct StoreProduct { get; set; }

        public UserBuff UserBuff { get; set; }

        public Image ProductIcon;
        public Text NameText;
        public Text DescriptionText;
        public Button BuyButton;
        public Button ShareButton;
        public Button TapjoyButton;
        public Text CostText;
        public GameObject ActiveContainer;
        public GameObject SkillRefreshedContainer;
        public GameObject FacebookShareClaimedContainer;

        public Image CostIcon;

        public GameObject PurchaseCooldownContainer;
        public Text PurchaseCooldownText;

        public Image m_imageIcon;
        public Text m_buyText;
        /// <summary>
        /// Amount put into the description and granted for Coin products; it only holds a real
        /// value after Resubscribe has run.
        /// </summary>
        private long _totalAmount;

        public bool IsSharing
        {
            get { return _isShareStarted; }
        }

        /// <summary>
        /// True from the share tap until the share callback returns, whatever the result; IsSharing
        /// exposes it.
        /// </summary>
        private bool _isShareStarted;

        public void Init(StoreProduct storeProduct)
        {
            // make elements evenly spread out without gap in the middle
            UpdateScrollRect();

            // Hidden here so that only the two free-claim SKUs, for which UpdateTranslateText
            // shows it again, display this icon.
            m_imageIcon.gameObject.SetActive(false);

            StoreProduct = storeProduct;
            ProductIcon.sprite = ViewManager.IconAtlas.GetSprite(storeProduct.Icon);

			// All three alternate controls start hidden, so each purchase type below only has to
			// switch on the ones it uses.
			ShareButton.gameObject.SetActive(false);
            FacebookShareClaimedContainer.gameObject.SetActive(false);
			TapjoyButton.gameObject.SetActive(false);
            if (storeProduct.PurchaseType == "FacebookShare")
            {
                BuyButton.gameObject.SetActive(false);
                CostIcon.gameObject.SetActive(false);
                // With no cost icon, the cost text's left offset is zeroed so it fills the freed
                // space; the currency branch sets it to 3 instead.
                CostText.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);


                // A recorded share shows the claimed badge instead of the share button, the same
                // swap OnShareButtonClick makes on success.
                if (UserService.IsStorePanelFacebookShareCompleted())
                {
                    FacebookShareClaimedContainer.gameObject.SetActive(true);
                }
                else
                {
                    ShareButton.gameObject.SetActive(true);
                }
            }
            else if (storeProduct.PurchaseType == "TapjoyOfferwall")
            {
                BuyButton.gameObject.SetActive(false);
                CostIcon.gameObject.SetActive(false);
                TapjoyButton.gameObject.SetActive(true);
            }
			else if(storeProduct.PurchaseType == "IAP")
			{
                // IAP rows get their price label later, from the SKU switch in
                // UpdateTranslateText, not from PurchaseCost.
                CostIcon.gameObject.SetActive(false);
                CostText.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
			

				// Only consumable bundles can be on cooldown; Resubscribe below hides this
				// container again, and Update then keeps it in step every frame.
				if (StoreProduct.ProductType == "ConsumableBundle")
				{
					UserStoreProduct userStoreProduct = UserService.GetUserStoreProduct(StoreProduct.StoreProductId);
					
					if(userStoreProduct != null && userStoreProduct.RemainCooldownTime > 0)
					{
						PurchaseCooldownContainer.gameObject.SetActive(true);
					}
					else
					{
						PurchaseCooldownContainer.gameObject.SetActive(false);
					}
				}
			}
			else
			{
                CostIcon.gameObject.SetActive(true);
                // The icon sprite comes from the currency named by the purchase type, so the cost
                // reads in that currency.
                CostIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(storeProduct.PurchaseType)); ;
                CostText.GetComponent<RectTransform>().offsetMin = new Vector2(3, 0);

                CostText.text = storeProduct.PurchaseCost.ToString();                
            }

            // Resubscribe has to run before UpdateTranslateText, because it computes the
            // _totalAmount that the description uses.
            Resubscribe();
            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            // The name and price only update once Init has assigned a product.
            if(StoreProduct != null)
            {
                NameText.text = UserService.GetTranslatedNewMessage(StoreProduct.Name);

                if(StoreProduct.PurchaseType == "IAP")
                {
                    // SKUs not listed keep whatever CostText already held; the two free-claim SKUs
                    // also show the extra icon and blank the buy label.
                    switch (StoreProduct.Sku)
                    {
                        case "ixnetec_gem_1":
                            CostText.text = "￥ 1";
                            break;
                        case "ixnetec_gem_2":
                            CostText.text = "￥ 2";
                            break;
                        case "ixnetec_gem_3":
                            CostText.text = "￥ 3";
                            break;
                        case "ixnetec_gem_4":
                            CostText.text = "￥ 4";
                            break;
                        case "ixnetec_gem_5":
                            CostText.text = "￥ 5";
                            break;
                        case "key_pack_3":
                            CostText.text = "免费领取";
                            m_imageIcon.gameObject.SetActive(true);
                            m_buyText.text = "";
                            break;
                        case "key_pack_4":
                            CostText.text = "￥ 1";
                            break;
                        case "ixnetec_star_1":
                            CostText.text = "免费领取";
                            m_imageIcon.gameObject.SetActive(true);
                            m_buyText.text = "";
                            break;
                        case "ixnetec_star_2":
                            CostText.text = "￥ 1";
                            break;
                        case "ixnetec_star_3":
                            CostText.text = "￥ 2";
                            break;
                    }
                }
            }           

            UpdateDescription();
        }

        public void Resubscribe()
        {
            // Drops the previous buff subscription, so repeated calls, such as the one after a
            // purchase, do not stack handlers.
            ClearDisposables();

            switch(StoreProduct.ProductType)
            {
                case "Coin":
                    // Coin packs grant a percentage of the player's max coin, with a floor of
                    // 10000. Amount 50 with a max of 1,000,000 gives 500,000, while Amount 5 with
                    // a max of 100,000 gives 5,000, which is raised to 10,000.
                    _totalAmount = (long)(StoreProduct.Amount * .01f * UserService.GetPlayerMaxCoin());
                    if(_totalAmount <= 10000)
                    {
                        _totalAmount = 10000;
                    }
                    break;
                default:
                    // Every other product type shows and uses its configured Amount as it is.
                    _totalAmount = StoreProduct.Amount;
                    break;
            }

            UpdateDescription();

            if(StoreProduct.ProductType == "CoinHold" || StoreProduct.ProductType == "Overpowered")
            {
                if(StoreProduct.ProductType == "CoinHold")
                {
                    // A buff matches only when both its type and its amount match, so rows of the
                    // same type but different amounts bind to different buffs.
                    UserBuff = UserService.UserBuffList.FirstOrDefault(x => x.BuffType == "CoinHold" && x.Amount == StoreProduct.Amount);
                }
                else if(StoreProduct.ProductType == "Overpowered")
                {
                    UserBuff = UserService.UserBuffList.FirstOrDefault(x => x.BuffType == "Overpowered" && x.Amount == StoreProduct.Amount);
                }
            
                if(UserBuff != null)
                {
                    // The subscription refreshes the buy button whenever the buff's type changes;
                    // the direct call applies the current state at once.
                    AddDisposable(UserBuff.Subscribe(() => UserBuff.BuffType, OnUserBuffBuffTypeChanged));
                    OnUserBuffBuffTypeChanged();
                }
            }
            else
            {
                // Other product types have no buff, which keeps the buy button visible in
                // UpdateButton.
                UserBuff = null;
            }

            UpdateButton();

            // reset
            SkillRefreshedContainer.SetActive(false);
            // For refresh-skill and consumable-bundle rows, Update restores these overlays on the
            // next frame; other rows keep them hidden.
            PurchaseCooldownContainer.SetActive(false);

            if (StoreProduct.ProductType == "Key")
            {
                // Key rows are shown or hidden to match the world map button flag, checked on each
                // Resubscribe.
                this.gameObject.SetActive(UserService.UserData.WorldMapButtonActive);
            }
        }

        private void UpdateDescription()
        {
            var message = UserService.GetTranslatedNewMessage(StoreProduct.Description);
            // [AMOUNT] is filled with the shortened _totalAmount, and [NEW_LINE] markers become
            // real line breaks.
            var replacedMessage = message.Replace("[AMOUNT]", Converters.ShortenNumberText(_totalAmount));
            var convertedMessage = replacedMessage.Replace("[NEW_LINE]", "\n");
            DescriptionText.text = convertedMessage;
        }

        public void Update()
        {
            // Polled every frame rather than driven by subscriptions; for product types other than
            // these two it does nothing.
            if(StoreProduct.ProductType == "RefreshSkill")
            {
                List<Skill> skillList = UserService.GetSkillListByWorldMapSkillType(null);
                // The row counts as refreshed only when no skill in either list has a level above
                // 0 together with an action type other than Idle; a null list adds no skills.
                bool refreshed = true;
                if (skillList != null)
                {
                    for (int i = 0; i < skillList.Count; i++)
                    {
                        UserSkill userSkill = UserService.GetUserSkill(skillList[i].SkillId, 0);
                        if (userSkill != null && userSkill.Level > 0 && userSkill.ActionType != "Idle")
                        {
                            refreshed = false;
                            break;
                        }
                    }
                }

                // The second pass checks the Player_Unique skills with the same rule and can only
                // clear the result, never set it back.
                skillList = UserService.GetSkillListByWorldMapSkillType("Player_Unique");
                if (skillList != null)
                {
                    for (int i = 0; i < skillList.Count; i++)
                    {
                        UserSkill userSkill = UserService.GetUserSkill(skillList[i].SkillId, 0);
                        if (userSkill != null && userSkill.Level > 0 && userSkill.ActionType != "Idle")
                        {
                            refreshed = false;
                            break;
                        }
                    }
                }

                // SetActive is only called when the state changes, so the per-frame poll does not
                // reapply the same value.
                if (SkillRefreshedContainer.activeSelf != refreshed)
                {
                    SkillRefreshedContainer.SetActive(refreshed);
                }

                
            }
            else if(StoreProduct.ProductType == "ConsumableBundle")
            {
                UserStoreProduct userStoreProduct = UserService.GetUserStoreProduct(StoreProduct.StoreProductId);
				// A missing user record counts as no cooldown; while the cooldown runs, its text
				// is rewritten every frame.
				bool cooldownActive = userStoreProduct != null && userStoreProduct.RemainCooldownTime > 0;
				if (cooldownActive)
				{
					PurchaseCooldownText.text = Converters.UnitTimerText(userStoreProduct.RemainCooldownTime);
				}

                if (PurchaseCooldownContainer.activeSelf != cooldownActive)
                {
                    PurchaseCooldownContainer.SetActive(cooldownActive);
                }
            }
        }

        public void OnUserBuffBuffTypeChanged()
        {
            UpdateButton();
        }

        public void UpdateButton()
        {
            // Share and offer-wall rows never show the buy button or the active badge.
            if(StoreProduct.PurchaseType == "FacebookShare" || StoreProduct.PurchaseType == "TapjoyOfferwall")
            {
                BuyButton.gameObject.SetActive(false);
                ActiveContainer.gameObject.SetActive(false);                
            }
            else
            {
                // Buy is offered when there is no buff or its type is None, and the active badge
                // shows while the type is CoinHold or Overpowered; any other buff type hides both.
                BuyButton.gameObject.SetActive(UserBuff == null || UserBuff.BuffType == "None");
                ActiveContainer.SetActive(UserBuff != null && (UserBuff.BuffType == "CoinHold" || UserBuff.BuffType == "Overpowered"));
            }            
        }
        private void BuyThisPack()
        {
            // IsPurchasing is set before Purchase, so further taps are ignored while it stays
            // true; this method never clears it.
            var iAPService = SC.Resolve<IAPService>();

            if(!iAPService.IsPurchasing)
            {
                iAPService.IsPurchasing = true;
                iAPService.Purchase(StoreProduct.Sku);
            }
        }
        public void OnBuyButtonClick()
        {
			Debug.LogError("my专属测试log------" + StoreProduct.PurchaseType + "------" + StoreProduct.Sku);
            // IAP SKUs go to SDK calls. The two video SKUs only call BuyThisPack from the SDK
            // callback, and SKUs not listed do nothing.
            if (StoreProduct.PurchaseType == "IAP")
            {
				switch (StoreProduct.Sku)
				{
					case "ixnetec_gem_1":
                        UnityCallSDK.Instance.BuyGems_30();
						break;
					case "ixnetec_gem_2":
						UnityCallSDK.Instance.BuyGems_200();
						break;
					case "ixnetec_gem_3":
						UnityCallSDK.Instance.BuyGems_450();
						break;
					case "ixnetec_gem_4":
						UnityCallSDK.Instance.BuyGems_1000();
						break;
					case "ixnetec_gem_5":
						UnityCallSDK.Instance.BuyGems_4500();
						break;
					case "key_pack_3":
						UnityCallSDK.Instance.Video_Key_1(() =>                        
						{
                            BuyThisPack();                            
						});
						break;
					case "key_pack_4":
						UnityCallSDK.Instance.BuyKey_3();
						break;
					case "ixnetec_star_1":
						UnityCallSDK.Instance.Video_Star_10(() =>                       
						{
                            BuyThisPack();                            
						});
						break;
					case "ixnetec_star_2":
                        UnityCallSDK.Instance.BuyStar_85();
						break;
					case "ixnetec_star_3":                       
						UnityCallSDK.Instance.BuyStar_320();
						break;
				}
            }
            else if(UserService.CanSpendCurrency(StoreProduct.PurchaseType, (int) StoreProduct.PurchaseCost))
            {
                // Other products are paid in the currency named by PurchaseType, and the cost is
                // spent before the product is granted.
                UserService.SpendCurrency(StoreProduct.PurchaseType, (int) StoreProduct.PurchaseCost);

                switch(StoreProduct.ProductType)
                {
                    case "Coin":
                        // Grants the amount worked out in Resubscribe, not the raw product Amount.
                        UserService.AddMassiveEarnCoin(_totalAmount);
                        EffectManager.MassiveCoinEffect();

                        UserService.UpdateStatsAction("MakeItRainGemSpent", (int) StoreProduct.PurchaseCost);

                        // Show Earned currency panel
                        ViewManager.EarnCurrencyPanelView.Show();
                        ViewManager.EarnCurrencyPanelView.Init(StoreProduct.ProductType, _totalAmount, EarnType.Others);

                        TapjoyManager.TrackEvent("makeitrain_tap", 1);
                        break;

                    case "CoinHold":
                        SoundManager.PlayButtonGem();
                        // After the buff is added, Resubscribe searches the buff list again so a
                        // new matching buff can take over the button and the badge.
                        UserService.AddUserBuff(StoreProduct);

                        UserService.UpdateStatsAction("PowerOfHoldingGemSpent", (int) StoreProduct.PurchaseCost);

                        // resubscribe
                        Resubscribe();
                        break;

                    case "RefreshSkill":
                        SoundManager.PlayButtonGem();
                        UserService.RefreshAllPlayerSkill();
                        UserService.UpdateStatsAction("SkillRefreshGemSpent", (int) StoreProduct.PurchaseCost);

                        // destroy all present buff
                        foreach(var sequenceObject in GameObject.FindGameObjectWithTag("BuffEffectParent").GetComponentsInChildren<SequenceObject>())
                        {
                            // Every SequenceObject under the object tagged BuffEffectParent is
                            // cleared and despawned, which removes the buff effects on screen.
                            sequenceObject.ClearSequence();
                            EffectManager.Despawn(sequenceObject.gameObject);
                        }
                        break;

                    case "Overpowered":
                        SoundManager.PlayButtonGem();
                        UserService.AddUserBuff(StoreProduct);

                        // resubscribe
                        Resubscribe();
                        break;

                    default:
                        break;
                }

                
            }
            else if(StoreProduct.PurchaseType == "Gem")
            {
                // When the player cannot afford the product and the price is in gems, the currency
                // store opens with the needed cost; other currencies get no response.
                ViewManager.CurrencyStorePanelView.Show();
                ViewManager.CurrencyStorePanelView.Init(StoreProduct.PurchaseType, (int) StoreProduct.PurchaseCost);
            }
        }

        /// <summary>
        /// Shares the game's link for the row's gems; once shared, the row shows its claimed badge.
        /// </summary>
        public void OnShareButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Set before SharePost so IsSharing reads true while the share is in progress; the
            // callback clears it after both success and failure.
            _isShareStarted = true;
            SC.Resolve<IXNETECFacebookService>().SharePost(AppsFlyerService.IXNETECTrackingLinkURL, success =>
            {
                _isShareStarted = false;
                if (success)
                {
                    // On success the share is recorded as done, the product Amount is granted as
                    // gems, and the row swaps to its claimed badge, which Init also shows on later
                    // loads.
                    UserService.SetStorePanelFacebookShareCompleted();
                    UserService.EarnGem(StoreProduct.Amount);
                    ViewManager.EarnCurrencyPanelView.Show();
                    ViewManager.EarnCurrencyPanelView.Init("Gem", StoreProduct.Amount, EarnType.Others);
                    ShareButton.gameObject.SetActive(false);
                    FacebookShareClaimedContainer.gameObject.SetActive(true);
                }
            });
        }

        public void OnTapjoyButtonClicked()
        {
            // The SDK callback grants a fixed 20 gems and reports them with EarnType.IAP rather
            // than Others.
            UnityCallSDK.Instance.FreeGems(() =>
            {
                UserService.EarnGem(20);
                ViewManager.EarnCurrencyPanelView.Show();
                ViewManager.EarnCurrencyPanelView.Init("Gem", 20, EarnType.IAP);
            });
        }

		public void OnCloseOfferWallCallback(TapjoyOfferwallResult  code, int totalEarned)
		{
			
			// A success with zero earned shows nothing, each failure code shows its own translated
			// alert, and codes not listed are ignored.
			switch(code)
			{
				case TapjoyOfferwallResult.Success:
					if (totalEarned > 0)
					{
						ViewManager.EarnCurrencyPanelView.Show();
						ViewManager.EarnCurrencyPanelView.Init("Gem", totalEarned, EarnType.Others);
						UserService.EarnGem(totalEarned);
					}
					break;
				case TapjoyOfferwallResult.LoadWallFail:
					ViewManager.AlertPanelView.gameObject.SetActive(true);
					ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_Tapjoy_LoadWallFail"));
					break;
				case TapjoyOfferwallResult.GetCurrencyFail:
					ViewManager.AlertPanelView.gameObject.SetActive(true);
					ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_Tapjoy_GetCurrencyFail"));
					break;
				case TapjoyOfferwallResult.SpendCurrencyFail:
					ViewManager.AlertPanelView.gameObject.SetActive(true);
					ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_Tapjoy_SpendCurrencyFail"));
					break;
			}
			// The loading screen is hidden for every result, after the switch has run.
			ViewManager.AnimatedLoadingScreen.Show(false);
		}
    }
}
