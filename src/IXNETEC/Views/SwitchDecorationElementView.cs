/*
 * Draws one row in the decoration switch list. Init sets the picture, name, cost and fixed labels,
 * then subscribes to the decoration's Owned flag and the target slot's DecorationId. Both changes
 * lead into OnDecorationIdChanged, which slides the in-use, remove, use and locked controls
 * between an x of 75 and 200; OnOwnedChanged also moves the buy button and refreshes the
 * description. The buy, switch and remove handlers pass the change to UserService, and resulting
 * property changes come back through these subscriptions.
 */
using IXNETEC.Business;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class SwitchDecorationElementView : BaseElementView
    {
        public UserDecoration UserDecoration { get; set; }
        public UserDecorationType TargetUserDecorationType { get; set; }

        public Image DecorationImage;
        public Text DecorationDescriptionText;
        public Text DecorationNameText;
        public GameObject InUseContainer;
        public Button UseButton;
        public Text UseText;
        public Button BuyButton;
        public Image BuyBackground;
        public Text BuyText;
        public Text BuyCostText;
        public Image BuyCostIcon;
        public Button RemoveButton;
        public Text RemoveText;
        public Image ImageLocked;
        public Text LockedText;

        public void Init(UserDecoration userDecoration, UserDecorationType targetUserDecorationType)
        {
            UpdateScrollRect();

            UserDecoration = userDecoration;
            TargetUserDecorationType = targetUserDecorationType;

            UseText.text = UserService.GetTranslatedNewMessage("UI_Decoration_Use");
            BuyText.text = UserService.GetTranslatedNewMessage("UI_Btn_SmallBuy");
            RemoveText.text = UserService.GetTranslatedNewMessage("UI_Decoration_Remove");

            LockedText.text = UserService.GetTranslatedNewMessage("UI_Btn_Locked");

            // Desk, computer and chair types use the "_front" sprite. Boss Spot tries the plain
            // image name and falls back to the "_chair" variant when the atlas returns null. Other
            // types use the plain name.
            switch (UserDecoration.Decoration.DecorationType)
            {
                case "Desk":
                case "Computer":
                case "Chair":
                    DecorationImage.sprite = ViewManager.MapAtlas.GetSprite(UserDecoration.Decoration.Image + "_front");
                    break;
                case "Boss Spot":
                    var sprit = ViewManager.MapAtlas.GetSprite(UserDecoration.Decoration.Image);
                    DecorationImage.sprite = (sprit != null) ? sprit : ViewManager.MapAtlas.GetSprite(UserDecoration.Decoration.Image + "_chair");
                    break;
                default:
                    DecorationImage.sprite = ViewManager.MapAtlas.GetSprite(UserDecoration.Decoration.Image);
                    break;
            }
            // Sized from the chosen sprite to fit a 24 by 24 box, so one of the lookups above must
            // have found a sprite.
            DecorationImage.GetComponent<RectTransform>().SetSize(DecorationImage.sprite.GetSpriteResize(24, 24));
            DecorationNameText.text = UserService.GetTranslatedNewMessage(UserDecoration.Decoration.Name);

            BuyCostText.text = Converters.ShortenNumberText(UserDecoration.Decoration.CurrencyAmount);
            BuyCostIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(UserDecoration.Decoration.CurrencyType));

            // Resubscribe places the controls right away, so Init must set UserDecoration and
            // TargetUserDecorationType before calling it.
            Resubscribe();
            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            UpdateDescriptionText();
        }

        public void Resubscribe()
        {
            AddDisposable(PropertyWeakSubscription.Subscribe(UserDecoration, () => UserDecoration.Owned, OnOwnedChanged));
            AddDisposable(PropertyWeakSubscription.Subscribe(TargetUserDecorationType, () => TargetUserDecorationType.DecorationId, OnDecorationIdChanged));
            // Run once now so the controls are placed before any change is reported;
            // OnOwnedChanged in turn calls OnDecorationIdChanged.
            OnOwnedChanged();
            UpdateButtonBackground();
        }

        private void UpdateDescriptionText()
        {
            // Order matters: an unowned trader-only item says it comes from the salesman even if
            // it is also an event item. Only owned items, or unowned ones that are neither
            // trader-only nor event items, show the real description.
            if (!UserDecoration.Owned && UserDecoration.Decoration.TraderOnly)
            {
                DecorationDescriptionText.text = UserService.GetTranslatedNewMessage("UI_Decoration_FromSalesman");
            }
            else if (UserService.IsEventItem("Decoration", UserDecoration.DecorationId) && !UserDecoration.Owned)
            {
                DecorationDescriptionText.text = UserService.GetTranslatedNewMessage("UI_Decoration_LockedByEvent");
            }
            else
            {
                DecorationDescriptionText.text = UserService.GetDecorationDescription(UserDecoration.Decoration);
            }
        }

        public void OnOwnedChanged()
        {
            UpdateDescriptionText();
            // The buy button takes the slot only for unowned items that can be bought directly;
            // trader-only items never show it here.
            if (!UserDecoration.Owned && !UserDecoration.Decoration.TraderOnly)
            {
                BuyButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(75f, -1);
            }
            else
            {
                BuyButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(200f, -1);
            }
            OnDecorationIdChanged();
        }

        public void OnDecorationIdChanged()
        {
            // For an owned decoration, exactly one of the in-use marker, remove button and use
            // button lands at x 75. In use and not removable shows the marker, in use and
            // removable shows remove, and not in use shows use.
            bool inUse = UserDecoration.DecorationId == TargetUserDecorationType.DecorationId;
            if (inUse && !TargetUserDecorationType.CanRemove && UserDecoration.Owned)
            {
                InUseContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(75f, -1);
            }
            else
            {
                InUseContainer.GetComponent<RectTransform>().anchoredPosition = new Vector2(200f, -1);
            }
            if (inUse && TargetUserDecorationType.CanRemove && UserDecoration.Owned)
            {
                RemoveButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(75f, -1);
            }
            else
            {
                RemoveButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(200f, -1);
            }
            if (!inUse && UserDecoration.Owned)
            {
                UseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(75f, -1);
            }
            else
            {
                UseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(200f, -1);
            }

            // The lock icon depends only on event status and ownership, so it can share the slot
            // with the buy button for an unowned event item.
            if (UserService.IsEventItem("Decoration", UserDecoration.DecorationId) && !UserDecoration.Owned)
            {
                ImageLocked.GetComponent<RectTransform>().anchoredPosition = new Vector2(75f, -1);
            }
            else
            {
                ImageLocked.GetComponent<RectTransform>().anchoredPosition = new Vector2(200f, -1);
            }
        }

        public void UpdateButtonBackground()
        {
            // The non-coin branch enables the button first, and the Learning block below can then
            // disable it. Other currencies, such as Gem, stay clickable even when unaffordable, so
            // OnBuyButtonClick can open the store.
            if (UserDecoration.Decoration.CurrencyType == "Coin")
            {
                var canSpend = UserService.CanSpendCoin(UserDecoration.Decoration.CurrencyAmount, 0);
                BuyBackground.sprite = !canSpend ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue");
                BuyButton.enabled = canSpend;
            }
            else
            {
                BuyButton.enabled = true;
            }
            if (UserDecoration.Decoration.CurrencyType == "Learning")
            {
                var canSpend = UserService.CanSpendLearning(UserDecoration.Decoration.CurrencyAmount);
                BuyBackground.sprite = !canSpend ? ViewManager.UIAtlas.GetSprite("button_menu_grey") : ViewManager.UIAtlas.GetSprite("button_menu_blue");
                BuyButton.enabled = canSpend;
            }
        }
        public void OnBuyButtonClick()
        {
            Debug.LogError("my专属测试log--------" + UserDecoration.Decoration.CurrencyType);
            // Event items cannot be bought here, which matches the locked icon and description.
            if (UserService.IsEventItem("Decoration", UserDecoration.DecorationId))
            {
                return;
            }
            if (UserService.CanSpendCurrency(UserDecoration.Decoration.CurrencyType, UserDecoration.Decoration.CurrencyAmount))
            {
                SoundManager.PlayButtonBuy();
                UserService.BuyDecoration(UserDecoration.Decoration);

                TapjoyManager.LogGetDecoration(UserDecoration.Decoration);
            }
            else
            {
                // Only a Gem shortfall opens the currency store, prefilled with the currency and
                // the amount needed; other shortfalls do nothing.
                if (UserDecoration.Decoration.CurrencyType == "Gem")
                {
                    ViewManager.CurrencyStorePanelView.Show();
                    ViewManager.CurrencyStorePanelView.Init(UserDecoration.Decoration.CurrencyType, UserDecoration.Decoration.CurrencyAmount);
                }
            }
        }
        public void OnSwitchButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UserService.AssignUserDecoration(UserDecoration, TargetUserDecorationType);
        }

        public void OnRemoveButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Passing null clears the slot, and any resulting DecorationId change reaches this row
            // through its subscription.
            UserService.AssignUserDecoration(null, TargetUserDecorationType);
        }
    }
}
