using System.ComponentModel;

namespace IXNETEC.Business {
    /// <summary>
    /// The desk a trader sits at on a world map. UserTraderId and Show raise only on a real change.
    /// UserTrader lives only while the game runs.
    /// </summary>
    public class UserTraderSpot : INotifyPropertyChanged {
        public int UserTraderSpotId { get; set; }
        private int _UserTraderId;
        public int UserTraderId {
            get { return _UserTraderId; }
            set { if (_UserTraderId != value) { _UserTraderId = value; PropertyChangedExtensions.RaisePropertyChanged(this, "UserTraderId", PropertyChanged); } }
        }
        public int Spot { get; set; }
        private bool _Show;
        public bool Show {
            get { return _Show; }
            set { if (_Show != value) { _Show = value; PropertyChangedExtensions.RaisePropertyChanged(this, "Show", PropertyChanged); } }
        }
        public int WorldMapId { get; set; }

        public UserTrader UserTrader { get; set; }
        private bool _TriggerBuff;
        /// <summary>
        /// Raises on every assignment, so setting true again replays the buff.
        /// </summary>
        public bool TriggerBuff {
            get { return _TriggerBuff; }
            set { _TriggerBuff = value; PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerBuff", PropertyChanged); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
