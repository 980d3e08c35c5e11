/*
 * Holds a user's cooldown state for one store product; only RemainCooldownTime raises
 * PropertyChanged, and only when its value changes, while LastUpdateTime and the StoreProduct link
 * are plain.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IXNETEC.Business {
    public class UserStoreProduct : INotifyPropertyChanged {
        public int UserStoreProductId { get; set; }
        public int StoreProductId { get; set; }
        private int _RemainCooldownTime;
        public int RemainCooldownTime {
            get { return _RemainCooldownTime; }
            set { if (_RemainCooldownTime != value) { _RemainCooldownTime = value; PropertyChangedExtensions.RaisePropertyChanged(this, "RemainCooldownTime", PropertyChanged); } }
        }
        public float LastUpdateTime { get; set; }

        public StoreProduct StoreProduct { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
