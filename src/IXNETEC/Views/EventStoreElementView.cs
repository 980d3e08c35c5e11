/*
 * Shows one event gacha prize as a store tile: a rare or normal background, then a decoration, a
 * trader's head and body, or a player custom sprite, plus a not-owned overlay. Init reads the
 * gacha entry, looks up the user's record for its item id and sets the overlay from that record.
 * UpdateOwnedLayout later recomputes the overlay through UserService.IsOwnedGachaItem alone.
 * Clicking the tile passes the gacha entry to the callback given to Init.
 */
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class EventStoreElementView : BaseElementView
    {
        /// <summary>
        /// Zero until Init has supplied a gacha entry.
        /// </summary>
        public int EventGachaId
        {
            get
            {
                if (_egc == null)
                {
                    return 0;
                }

                return _egc.EventGachaId;
            }
        }

        public Sprite SpriteRareBg;
        public Sprite SpriteNormalBg;
        public Image ImageBg;
        public Image ImageRareTitle;
        public Image ImageItem;

        public Image ImageTraderHead;
        public Image ImageTraderBody;
        public Image ImageNotOwned;

        private EventGacha _egc;
        private System.Action<EventGacha> _cb;

        public void Init(EventGacha egc, System.Action<EventGacha> cb)
        {
            _egc = egc;
            _cb = cb;

            // Only the exact string Rare gets the rare background and title; any other value,
            // including null, gets the normal look.
            if (egc.ItemRareType == "Rare")
            {
                ImageBg.sprite = SpriteRareBg;
                ImageRareTitle.gameObject.SetActive(true);
            }
            else
            {
                ImageBg.sprite = SpriteNormalBg;
                ImageRareTitle.gameObject.SetActive(false);
            }

            //获取decoration
            if (egc.ItemType == "Decoration")
            {
                // An ItemType other than the three handled strings leaves the item, trader and
                // overlay images as they were.
                ImageTraderHead.gameObject.SetActive(false);
                ImageTraderBody.gameObject.SetActive(false);
                ImageItem.gameObject.SetActive(true);

                var decoData = UserService.GetUserDecoration(egc.ItemId);
                // A missing user record counts as not owned, and the sprite is then left
                // unchanged.
                ImageNotOwned.gameObject.SetActive(decoData == null || !decoData.Owned);

                if (decoData != null)
                {
                    var deco = decoData.Decoration;
                    if (deco != null)
                    {
                        ImageItem.sprite = ViewManager.GetDecorationSprite(deco);
                        UpdateImageItemSize();
                    }
                }
            }
            else if (egc.ItemType == "Trader")
            {
                ImageTraderHead.gameObject.SetActive(true);
                ImageTraderBody.gameObject.SetActive(true);
                ImageItem.gameObject.SetActive(false);

                var traderData = UserService.GetUserTraderByTraderId(egc.ItemId);
                ImageNotOwned.gameObject.SetActive(traderData == null || !traderData.IsOwned);

                if (traderData != null)
                {
                    var trader = traderData.Trader;
                    if (trader != null)
                    {
                        ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader);
                        ImageTraderBody.sprite = ViewManager.GetBodySprite(trader);
                        CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead);
                        CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody);
                    }
                }
            }
            else if (egc.ItemType == "PlayerCustom")
            {

                ImageTraderHead.gameObject.SetActive(false);
                ImageTraderBody.gameObject.SetActive(false);
                ImageItem.gameObject.SetActive(true);

                var customData = UserService.GetUserPlayerCustom(egc.ItemId);
                ImageNotOwned.gameObject.SetActive(customData == null || !customData.IsOwned());

                if (customData != null)
                {
                    var custom = customData.PlayerCustom;
                    if (custom != null)
                    {
                        ImageItem.sprite = ViewManager.MapAtlas.GetSprite(custom.GetDisplaySpriteName());
                        UpdateImageItemSize();
                    }
                }
            }
        }

        public void UpdateOwnedLayout()
        {
            // Lets the overlay be refreshed without rerunning Init, using the stored gacha entry.
            ImageNotOwned.gameObject.SetActive(!UserService.IsOwnedGachaItem(_egc));
        }

        /// <summary>
        /// Scales the native size so the longer side becomes 30 units while keeping the aspect
        /// ratio. A 60 by 40 sprite gets scale 0.5 and ends up 30 by 20, and a 10 by 50 sprite gets
        /// 0.6 and ends up 6 by 30. Smaller sprites are enlarged the same way.
        /// </summary>
        private void UpdateImageItemSize()
        {
            ImageItem.SetNativeSize();
            var maxSize = 30f; //根据prefab按钮中，装饰物上限大小而定

            var scale = ImageItem.rectTransform.GetWidth() <= ImageItem.rectTransform.GetHeight()
                ? maxSize / ImageItem.rectTransform.GetHeight()
                : maxSize / ImageItem.rectTransform.GetWidth();

            ImageItem.rectTransform.SetWidth(ImageItem.rectTransform.GetWidth() * scale);
            ImageItem.rectTransform.SetHeight(ImageItem.rectTransform.GetHeight() * scale);
        }

        public void OnButtonClicked()
        {
            _cb?.Invoke(_egc);
        }
    }
}
