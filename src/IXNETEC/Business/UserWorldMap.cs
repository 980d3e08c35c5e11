using System.ComponentModel;

namespace IXNETEC.Business {
    /// <summary>
    /// The player's state on one world map. OfflineCoin raises only on a real change. WorldMap
    /// lives only while the game runs.
    /// </summary>
    public class UserWorldMap : INotifyPropertyChanged {
        public int WorldMapId { get; set; }
        public long UserCoin { get; set; }
        public long UserLearning { get; set; }
        public bool IsOwned { get; set; }
        public bool IsNew { get; set; }
        public bool IsKeyEarned { get; set; }
        public int TapSeqId { get; set; }
        private long _OfflineCoin;
        public long OfflineCoin {
            get { return _OfflineCoin; }
            set { if (_OfflineCoin != value) { _OfflineCoin = value; PropertyChangedExtensions.RaisePropertyChanged(this, "OfflineCoin", PropertyChanged); } }
        }
        public long PlayerMaxCoin { get; set; }

        public WorldMap WorldMap { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
