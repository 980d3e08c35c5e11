/*
 * One player investment: icon, investment type, unlock currency and amount, a price range with
 * accuracy and step, a lot and lot cap, a coin-portion cap, a refresh time and a world map. The
 * name and description are keys built from the id on first read and cached in separate fields.
 */
namespace IXNETEC.Business
{
    public class PlayerInvestment
    {
        public int PlayerInvestmentId
        {
            get;set;
        }
        string _investmentNameKey;
        /// <summary>
        /// For id 5 this gives "InvestmentName5", and the description gives
        /// "InvestmentDescription5". Set PlayerInvestmentId before the first read, because neither
        /// cached key is rebuilt.
        /// </summary>
        public string InvestmentName
        {
            get
            {
                if (_investmentNameKey == null)
                {
                    _investmentNameKey = string.Format("InvestmentName{0}", PlayerInvestmentId);
                }
                return _investmentNameKey;
            }
        }
        string _investmentDescriptionKey;
        public string InvestmentDescription
        {
            get
            {
                if (_investmentDescriptionKey == null)
                {
                    _investmentDescriptionKey = string.Format("InvestmentDescription{0}", PlayerInvestmentId);
                }
                return _investmentDescriptionKey;
            }
        }
        public string Icon { get; set; }
        public string InvestmentType { get; set; }
        public string UnlockCurrencyType { get; set; }
        public long UnlockCurrencyAmount { get; set; }
        public float MaxPrice { get; set; }
        public float MinPrice { get; set; }
        public float AccuracyPrice { get; set; }
        public float ChangePriceUnit { get; set; }
        public int Lot { get; set; }
        public int MaxLot { get; set; }
        public float MaxCoinPortion { get; set; }
        public int InvestmentRefreshTime { get; set; }
        public int WorldMapId { get; set; }
    }
}
