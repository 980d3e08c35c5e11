/*
 * Holds one police encounter: the score thresholds described by the existing comments, the accused
 * trader and investment, the accusation texts, accuracy, period and bribe amount, plus the running
 * action and ad state. TraderId, ActionType, ActionRemainTime, AdsWatched and Trader raise
 * PropertyChanged only when their value changes; the rest are plain properties.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserPolice
    public class UserPolice : INotifyPropertyChanged
    {

        public int UserPoliceId { get; set; }

        // 勾選想投的事件數量 // 需求: 得分大於 x
        public int EarnCount { get; set; }
        //未勾選事件數量，扣分。// 需求: 少於 x
        public int RejectCount { get; set; }
        //勾選想投的事件數量(最後狀態) // 需求: 要多於 x
        public int RequireActiveCount { get; set; }
        //需求: 要少於 x
        public int RequireLeaveCount { get; set; }
        public int TraderInvestmentId { get; set; }

        /// <summary>
        /// Kept separate from Trader, and setting one does not update the other, so the id and the
        /// object can get out of step if only one is assigned.
        /// </summary>
        private int _TraderId;
        public int TraderId
        {
            get { return _TraderId; }
            set
            {
                if (_TraderId == value) return;
                _TraderId = value;
                this.RaisePropertyChanged("TraderId", PropertyChanged);
            }
        }

        public string PoliceIntroText { get; set; }
        public string TraderAccuseText { get; set; }
        /// <summary>
        /// Plain float with no notification; its range is not checked here.
        /// </summary>
        public float Accuracy { get; set; }
        public int AccusePeriod { get; set; }
        public long BribeCoin { get; set; }

        private string _ActionType;
        public string ActionType
        {
            get { return _ActionType; }
            set
            {
                if (_ActionType == value) return;
                _ActionType = value;
                this.RaisePropertyChanged("ActionType", PropertyChanged);
            }
        }

        private int _ActionRemainTime;
        public int ActionRemainTime
        {
            get { return _ActionRemainTime; }
            set
            {
                if (_ActionRemainTime == value) return;
                _ActionRemainTime = value;
                this.RaisePropertyChanged("ActionRemainTime", PropertyChanged);
            }
        }

        private bool _AdsWatched;
        public bool AdsWatched
        {
            get { return _AdsWatched; }
            set
            {
                if (_AdsWatched == value) return;
                _AdsWatched = value;
                this.RaisePropertyChanged("AdsWatched", PropertyChanged);
            }
        }

        public float LastUpdateTime { get; set; }

        private Trader _Trader;
        public Trader Trader
        {
            get
            {
                return _Trader;
            }
            set
            {
                // Casting both sides to object forces a reference comparison, so any == overload
                // on Trader is bypassed. Assigning a different but equal Trader instance still
                // notifies, and assigning null when the field is already null does not.
                if ((object)_Trader == (object)value) return;
                _Trader = value;
                this.RaisePropertyChanged("Trader", PropertyChanged);
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

    }
    #endregion
}
