/*
 * Records one published news item: its publish time in game time, the trader, investment and
 * decoration it concerns, and the current and index prices with a predicted point. All values are
 * plain auto-properties, so setting them raises no PropertyChanged.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserNewsRecord
    public class UserNewsRecord : INotifyPropertyChanged
    {
        public int UserNewsRecordId { get; set; }
        public int NewsId { get; set; }
        public float PublishGameTime { get; set; }
        public int TraderId { get; set; }
        public int InvestmentId { get; set; }
        public long InvestmentAmount { get; set; }
        public int DecorationId { get; set; }
        public long CurrentIndexPrice { get; set; }
        public long IndexPrice { get; set; }
        public int IndexPredictPoint { get; set; }
        public News News { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    #endregion
}
