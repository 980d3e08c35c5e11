/*
 * Shows a store bundle's trader or decoration preview and its remaining time, and hides itself
 * once the bundle is bought or runs out. Init loads the bundle's items and watches the bundle's
 * Purchased and RemainTime, so OnStateChange runs again on each change. A click hands the bundle's
 * store product id to the callback given to Init.
 */
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace IXNETEC.Views
{
    public class NewBundleButton : BaseElementView
    {
        public RectTransform TraderContainer;
        public RectTransform DecorationContainer;

        public Image ImageTraderHead;
        public Image ImageTraderBody;
        public Image ImageDecoration;

        public Text TextBundleRemainTime;

        private Action<int> _cb;
        private UserStoreProductBundle _uspb;

        /// <summary>
        /// Both containers start hidden and are turned on by matching items. If several items carry
        /// traders or decorations, the last one of each kind sets the images.
        /// </summary>
        public void Init(int storeProductId, Action<int> cb)
        {
            Debug.Log("storeId:" + storeProductId);
            _cb = cb;
            _uspb = UserService.GetUserStoreProductBundle(storeProductId);
            TraderContainer.gameObject.SetActive(false);
            DecorationContainer.gameObject.SetActive(false);
            var list = UserService.GetStoreProductBundleList(storeProductId);
            foreach (var i in list)
            {
                // An item with both ids set counts as a trader only.
                if (i.TraderId > 0)
                {
                    TraderContainer.gameObject.SetActive(true);
                    var trader = UserService.GetTrader(i.TraderId);
                    ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader);
                    ImageTraderBody.sprite = ViewManager.GetBodySprite(trader);
                    CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead);
                    CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody);
                }
                else if (i.DecorationId > 0)
                {
                    DecorationContainer.gameObject.SetActive(true);
                    var decoration = UserService.GetDecoration(i.DecorationId);
                    var name = decoration.GetDisplayImageName();
                    Sprite sprite = ViewManager.MapAtlas.GetSprite(name);
                    ImageDecoration.sprite = sprite;
                    // The decoration image is sized from its sprite against the container's width
                    // and height.
                    ImageDecoration.GetComponent<RectTransform>().SetSize(ImageDecoration.sprite.GetSpriteResize(DecorationContainer.GetWidth(), DecorationContainer.GetHeight()));
                }
            }
            TextBundleRemainTime.text = string.Empty;
            AddDisposable(PropertyWeakSubscription.Subscribe(_uspb, () => _uspb.Purchased, OnStateChange));
            AddDisposable(PropertyWeakSubscription.Subscribe(_uspb, () => _uspb.RemainTime, OnStateChange));

            // Runs once right away, so a bundle that is already bought or expired hides the button
            // at once.
            OnStateChange();
        }

        private void OnStateChange()
        {
            // A RemainTime of 0 counts as expired.
            if(_uspb.Purchased || _uspb.RemainTime <= 0)
            {
                gameObject.SetActive(false);
            }
            else if(_uspb.RemainTime > 0)
            {
                TextBundleRemainTime.text = Converters.UnitTimerText(_uspb.RemainTime, true, 2);
            }
        }

        public bool CanDisplay()
        {
            // Same condition as OnStateChange, plus a null check so it returns false before Init
            // has run.
            return _uspb != null && !_uspb.Purchased && _uspb.RemainTime > 0;
        }

        public void OnBtnClick()
        {
            if(_cb != null)
            {
                _cb(_uspb.StoreProductId);
            }
        }
    }
}
