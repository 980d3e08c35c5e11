/*
 * Holds a user's progress on one tap event: Amount counted toward RequireAmount, plus the current
 * action and its remaining time. Amount, ActionType and ActionRemainTime raise PropertyChanged
 * only when the value changes; Sequence, RequireAmount, NeedReset, WorldMapId and LastUpdateTime
 * are plain.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace IXNETEC.Business {
    public class UserTapEvent : INotifyPropertyChanged {
        public int UserTapEventId { get; set; }
        public int Sequence { get; set; }
        /// <summary>
        /// Both amounts are long, so totals past the int range still fit.
        /// </summary>
        public long RequireAmount { get; set; }
        private long _Amount;
        public long Amount {
            get { return _Amount; }
            set { if (_Amount != value) { _Amount = value; PropertyChangedExtensions.RaisePropertyChanged (this, "Amount", PropertyChanged); } }
		}
        private string _ActionType;
        public string ActionType { 
			get { return _ActionType; }
			set { if (_ActionType != value) { _ActionType = value; PropertyChangedExtensions.RaisePropertyChanged (this, "ActionType", PropertyChanged); } } 
		}
        private int _ActionRemainTime;
        public int ActionRemainTime { 
			get { return _ActionRemainTime; }
			set { if (_ActionRemainTime != value) { _ActionRemainTime = value; PropertyChangedExtensions.RaisePropertyChanged (this, "ActionRemainTime", PropertyChanged); } } 
		}
        public bool NeedReset { get; set; }
        public int WorldMapId { get; set;}
        public float LastUpdateTime { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
