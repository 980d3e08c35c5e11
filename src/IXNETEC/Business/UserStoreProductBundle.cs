/*
 * Holds a user's timer and purchase flag for one store product bundle, linked to its StoreProduct
 * through StoreProductId.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IXNETEC.Business {
    public class UserStoreProductBundle : INotifyPropertyChanged {
        public int UserStoreProductBundleId { get; set; }
        public int StoreProductId { get; set; }
        private int _RemainTime;
        /// <summary>
        /// RemainTime and Purchased notify listeners only on an actual change; LastUpdateTime never
        /// notifies.
        /// </summary>
        public int RemainTime {
            get { return _RemainTime; }
            set { if (_RemainTime != value) { _RemainTime = value; PropertyChangedExtensions.RaisePropertyChanged(this, "RemainTime", PropertyChanged); } }
        }
        private bool _Purchased;
        public bool Purchased {
            get { return _Purchased; }
            set { if (_Purchased != value) { _Purchased = value; PropertyChangedExtensions.RaisePropertyChanged(this, "Purchased", PropertyChanged); } }
        }
        public float LastUpdateTime { get; set; }

        public StoreProduct StoreProduct { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
