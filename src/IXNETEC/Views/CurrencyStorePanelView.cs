/*
 * Lists the real-money store products for one currency as element views and owns their lifetime.
 * Init records the currency and builds one element per enabled IAP product of that type, in
 * Sequence order, each parented under the grid; then it refreshes the text. UpdateTranslateText
 * refreshes the panel first and then fans the refresh out to every element in List. Close destroys
 * every element, empties List and only then runs the base close, so a later Init starts with no
 * elements from the previous opening.
 */
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class CurrencyStorePanelView : BasePanelView
    {
        public Text TitleText;
        public LayoutGroup StoreElementGrid;
        public GameObject StoreElementPrefab;
		
        private string _currencyType;
		
        public void Init(string currencyType, long currencyCost)
        {
            _currencyType = currencyType;
            switch (currencyType)
            {
                case "Coin":
                    var coin = UserService.GetCurrentCoin();   
                    break;
                case "Gem":
                    var gem = UserService.UserData.UserGem;
                    break;
                case "Learning":
                    var learning = UserService.GetCurrentLearning();
                    break;
            }        
            
            // The store's real-money products of that currency are offered.
            foreach (var storeProduct in UserService.StoreProductList.Where(x => x.ProductType == currencyType && x.PurchaseType == "IAP" && x.IsEnabled).OrderBy(x => x.Sequence))
            {
                List.Add(CreateElementView(storeProduct));
            }
            this.UpdateTranslateText();
        }
		
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            
            // The title is only set once Init has recorded a currency type.
            if (_currencyType != null)
            {
                UserService.GetTranslatedNewMessage(CurrencyType.GetKey(_currencyType));
                this.TitleText.text = "钻石不足！";
            }
            
            // Elements are refreshed after the panel's own text, in the order Init created them.
            for (int i = 0, n = List.Count; i < n; i++)
            {
                List[i].UpdateTranslateText();
            }
        }
		
        /// <summary>
        /// Holds the element views created by Init, in Sequence order; Close destroys them and
        /// clears the list.
        /// </summary>
        public List<CurrencyStoreElementView> List = new List<CurrencyStoreElementView>();
		
        public CurrencyStoreElementView CreateElementView(StoreProduct storeProduct)
        {
            var storeElementObject = GameObject.Instantiate(StoreElementPrefab);
            // SetParent keeps the world transform by default, which can change the local scale.
            // Resetting localScale to one afterwards keeps the element at prefab size inside the
            // grid.
            storeElementObject.transform.SetParent(StoreElementGrid.transform);
            storeElementObject.transform.localScale = Vector3.one;
            var storeElementView = storeElementObject.GetComponent<CurrencyStoreElementView>();
            storeElementView.Init(storeProduct);
            return storeElementView;
        }
		
        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
		
        public override void Close(bool transition = true)
        {
            foreach (var storeElementView in List)
            {
                // Each element is torn down here before List is cleared, since afterwards the
                // panel holds no other reference to it.
                storeElementView.ClearDisposables();
                
                GameObject.Destroy(storeElementView.gameObject);
            }
            List.Clear();
			
            // The base close runs last, after the grid has been emptied.
            base.Close(transition);
        }
    }
}
