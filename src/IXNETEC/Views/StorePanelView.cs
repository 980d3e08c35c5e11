/*
 * Builds the store panel's element views once from enabled, non-bundle products, and on later
 * opens resubscribes the existing elements instead. Each Init binds the user token display,
 * scrolls the list back to the top and refreshes texts. Close clears every element's subscriptions
 * before the base close runs. List can hold null entries for products that CreateElementView
 * skips, so every loop checks for null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class StorePanelView : BaseBottomPanelView
    {
        public Text UserTokenText;

        public LayoutGroup StoreElementGrid;
        public GameObject StoreElementPrefab;

        public List<StoreElementView> List = new List<StoreElementView>();

        private bool _inited;

        public bool IsPurchasing;

        public void Init()
        {
            if(!_inited)
            {
                _inited = true;
                // The product list is only read on the first Init; later calls reuse the views
                // built here.
                var storeItems = UserService.StoreProductList.Where(x => x.ProductType != "Bundle" && x.IsEnabled);
                List = storeItems.Select(x => CreateElementView(x)).ToList();
            }
            else
            {
                foreach(var storeElement in List)
                {
                    if(storeElement != null)
                    {
                        storeElement.Resubscribe();
                    }
                }
            }

            AddDisposable(UserService.UserData.Subscribe(() => UserService.UserData.UserToken, _onUserTokenChanged));
            _onUserTokenChanged();

            // set top element at top
            var ve2 = GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            // Sets the first vertical layout's anchored y to 0, so the list opens scrolled to its
            // top element.
            ve2.anchoredPosition = new Vector2(ve2.anchoredPosition.x, 0);

            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            for(int i = 0, imax = List.Count; i < imax; i++)
            {
                if(List[i] != null)
                {
                    List[i].UpdateTranslateText();
                }
            }
        }

        public StoreElementView CreateElementView(StoreProduct storeProduct)
        {
            // Refresh-skill products and the listed paid SKUs get no view, and the null returned
            // still takes a slot in List.
            if(storeProduct.ProductType == "RefreshSkill")
            {
                return null;
            }
            if(storeProduct.Sku == "ixnetec_gem_1" ||
               storeProduct.Sku == "ixnetec_gem_2" ||
               storeProduct.Sku == "ixnetec_gem_3" ||
               storeProduct.Sku == "ixnetec_gem_4" ||
               storeProduct.Sku == "ixnetec_gem_5" ||
               storeProduct.Sku == "key_pack_4" ||
               storeProduct.Sku == "ixnetec_star_2"||
               storeProduct.Sku == "ixnetec_star_3")
            {
                return null;
            }
            var elemGo = Instantiate(StoreElementPrefab);
            elemGo.transform.SetParent(StoreElementGrid.transform);
            // SetParent keeps world scale by default, so local scale is set back to one to match
            // the grid.
            elemGo.transform.localScale = Vector3.one;

            var view = elemGo.GetComponent<StoreElementView>();
            view.Init(storeProduct);

            return view;
        }

        private void _onUserTokenChanged()
        {
            UserTokenText.text = Converters.ShortenNumberText(UserService.UserData.UserToken);
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();

            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight();
        }

        public override void Close(bool transition = true)
        {
            foreach(var storeElement in List)
            {
                if(storeElement != null)
                {
                    // Clearing element disposables drops their buff subscriptions while the panel
                    // is closed; the next Init calls Resubscribe to bind them again.
                    storeElement.ClearDisposables();
                }
            }

            base.Close(transition);
        }
    }
}
