/*
 * Row type for TableName.Trader holding one trader's static stats: rank and grade, level cap,
 * accuracy, coin-earning and learning periods, getcha and trade-reward chances, movement and
 * unlock map. Three read-only properties derive strings from TraderId instead of reading columns.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.Trader)]
    public class Trader
    {
        public int TraderId { get; set; }

        private string _nameKey;
        public string Name
        {
            get
            {
                // Formatted once on first read and then cached, so TraderId 7 yields TraderName7;
                // if TraderId is set after the first read, the old string stays.
                if(_nameKey == null)
                {
                    _nameKey = string.Format("TraderName{0}", TraderId);
                }
                return _nameKey;
            }
        }

        private string _descKey;
        public string Description
        {
            get
            {
                // Same lazy pattern with the TraderDescription prefix.
                if (_descKey == null)
                {
                    _descKey = string.Format("TraderDescription{0}", TraderId);
                }
                return _descKey;
            }
        }

        public string TraderType { get; set; }
        public string TraderGrade { get; set; }
        public int TraderRank { get; set; }
        public string Platform { get; set; }
        public string Body { get; set; }
        public int MaxLevel { get; set; }
        public float BaseAccuracy { get; set; }
        public int BaseEarnCoin { get; set; }
        public int EarnCoinPeriod { get; set; }
        public int EarnLearningPeriod { get; set; }
        public int FrenzyCoinPerSecond { get; set; }
        public float GetchaChance { get; set; }
        public float TradeSuccessRewardChance { get; set; }
        public string TradeSuccessRewardCurrencyType { get; set; }
        public int TradeSuccessRewardCurrencyAmount { get; set; }
        /// <summary>
        /// Two learning multipliers, one for trade success and one for failure; failure also has
        /// TradeFailDisablePeriod.
        /// </summary>
        public float TradeSuccessLearningMultiplier { get; set; }
        public float TradeFailLearningMultiplier { get; set; }
        public int TradeFailDisablePeriod { get; set; }
        public float MovementSpeed { get; set; }
        public bool Teleport { get; set; }
        public int RecommendGem { get; set; }

        private string _recommendDialogKey;
        public string RecommendDialog
        {
            get
            {
                // Same lazy pattern, but the prefix is spelled RecommendDialogue, so TraderId 7
                // yields RecommendDialogue7 even though the property is named RecommendDialog.
                if (_recommendDialogKey == null)
                {
                    _recommendDialogKey = string.Format("RecommendDialogue{0}", TraderId);
                }
                return _recommendDialogKey;
            }
        }

        public int UnlockWorldMapId { get; set; }
    }
}
