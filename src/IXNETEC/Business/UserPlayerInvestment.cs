/*
 * Holds the player's position in one investment: lots held, buy price, current price, a refresh
 * countdown, the running price pattern and linked news. Most setters raise PropertyChanged only on
 * an actual change, but CurrentPrice raises it on every assignment, so a repeated price still
 * reaches listeners. TotalSellPrice is computed on each read from CurrentPrice, LotCount and the
 * Lot of the linked PlayerInvestment.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserPlayerInvestment
    public class UserPlayerInvestment : INotifyPropertyChanged
    {
        public int UserPlayerInvestmentId { get; set; }
        public int InvestmentId { get; set; }

        private int _LotCount;
        public int LotCount
        {
            get { return _LotCount; }
            set
            {
                if (_LotCount == value) return;
                _LotCount = value;
                this.RaisePropertyChanged("LotCount", PropertyChanged);
            }
        }

        private float _BuyPrice;
        public float BuyPrice
        {
            get { return _BuyPrice; }
            set
            {
                // Uses exact float comparison, so a price that differs only by rounding noise
                // still counts as a change and notifies.
                if (_BuyPrice == value) return;
                _BuyPrice = value;
                this.RaisePropertyChanged("BuyPrice", PropertyChanged);
            }
        }

        /// <summary>
        /// Four plain chart values with no notification; changing them alone does not tell a bound
        /// view to redraw.
        /// </summary>
        public float ChartPrice1 { get; set; }
        public float ChartPrice2 { get; set; }
        public float ChartPrice3 { get; set; }
        public float ChartPrice4 { get; set; }

        private float _CurrentPrice;
        public float CurrentPrice
        {
            get { return _CurrentPrice; }
            set
            {
                // No equality check, so each price update notifies even when the price is
                // unchanged.
                _CurrentPrice = value;
                this.RaisePropertyChanged("CurrentPrice", PropertyChanged);
            }
        }

        private int _RemainRefreshTime;
        public int RemainRefreshTime
        {
            get { return _RemainRefreshTime; }
            set
            {
                if (_RemainRefreshTime == value) return;
                _RemainRefreshTime = value;
                this.RaisePropertyChanged("RemainRefreshTime", PropertyChanged);
            }
        }

        private int _CurrentPattern;
        public int CurrentPattern
        {
            get { return _CurrentPattern; }
            set
            {
                if (_CurrentPattern == value) return;
                _CurrentPattern = value;
                this.RaisePropertyChanged("CurrentPattern", PropertyChanged);
            }
        }

        private int _RemainPatternCount;
        public int RemainPatternCount
        {
            get { return _RemainPatternCount; }
            set
            {
                if (_RemainPatternCount == value) return;
                _RemainPatternCount = value;
                this.RaisePropertyChanged("RemainPatternCount", PropertyChanged);
            }
        }

        private bool _Unlocked;
        public bool Unlocked
        {
            get { return _Unlocked; }
            set
            {
                if (_Unlocked == value) return;
                _Unlocked = value;
                this.RaisePropertyChanged("Unlocked", PropertyChanged);
            }
        }

        private int _NewsId;
        public int NewsId
        {
            get { return _NewsId; }
            set
            {
                if (_NewsId == value) return;
                _NewsId = value;
                this.RaisePropertyChanged("NewsId", PropertyChanged);
            }
        }



        /// <summary> Computed Read-Only Property </summary>
        public long TotalSellPrice { get { return (long)(CurrentPrice * LotCount * PlayerInvestment.Lot); } }

        public float LastUpdateTime { get; set; }



        /// <summary>
        /// Must be set before TotalSellPrice is read, because that property multiplies by its Lot.
        /// Price 12.5, 3 lots and a Lot of 100 give 3750, truncated toward zero to a long.
        /// </summary>
        public PlayerInvestment PlayerInvestment { get; set; }
        public PlayerInvestmentPattern PlayerInvestmentPattern { get; set; }

        public News News { get; set; }

        /// <summary>
        /// Created with the object and keyed by int. Because it is a public field, callers share
        /// and edit this one dictionary directly.
        /// </summary>
        public Dictionary<int, int> StepLogCount = new Dictionary<int, int>();

        public event PropertyChangedEventHandler PropertyChanged;
    }
    #endregion
}
