/*
 * Holds the state of one recommended-trader slot and raises PropertyChanged for TraderId,
 * ActionType, ActionRemainTime and Trader, each only when the new value differs; Reset returns the
 * slot to a cooldown with no trader.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IXNETEC.Business {
    public class UserRecommendTrader : INotifyPropertyChanged {
        public int UserRecommendTraderId { get; set; }
        private int _TraderId;
        public int TraderId {
            get { return _TraderId; }
            set { if (_TraderId != value) { _TraderId = value; PropertyChangedExtensions.RaisePropertyChanged(this, "TraderId", PropertyChanged);  } }
        }
        private string _ActionType;
        public string ActionType {
            get { return _ActionType; }
            set { if (_ActionType != value) { _ActionType = value; PropertyChangedExtensions.RaisePropertyChanged(this, "ActionType", PropertyChanged);  } }
        }

        private int _ActionRemainTime;
        public int ActionRemainTime {
            get { return _ActionRemainTime; }
            set { if (_ActionRemainTime != value) { _ActionRemainTime = value; PropertyChangedExtensions.RaisePropertyChanged(this, "ActionRemainTime", PropertyChanged);  } }
        }
        /// <summary>
        /// LastUpdateTime and Paused are plain properties and raise no change event.
        /// </summary>
        public float LastUpdateTime {
            get;
            set;
        }

        private Trader _Trader;
        public Trader Trader {
            get { return _Trader; }
            set { if (Trader != value) { _Trader = value; PropertyChangedExtensions.RaisePropertyChanged(this, "Trader", PropertyChanged);  } }
        }

        public bool Paused {
            get;
            set;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each assignment notifies only if it changes the value, so resetting an already reset
        /// slot with the same time raises nothing; with no argument, the cooldown is 300.
        /// </summary>
        public void Reset(int defaultCoolDownTime = 300) {
            this.Trader = null;
            this.TraderId = 0;
            this.ActionRemainTime = defaultCoolDownTime;
            this.ActionType = "Cooldown";
        }

    }
}
