/*
 * Holds one investor's settings: a stored name and image, the world map that unlocks it, a
 * currency type and fixed, minimum and maximum tap-event jump values.
 */
namespace IXNETEC.Business
{
    public class Investor
    {
        public int InvestorId
        {
            get;set;
        }
        public string InvestorName { get; set; }
        public int UnlockWorldMapId { get; set; }
        public int TapEventJump { get; set; }
        public string ImageName { get; set; }
        public string CurrencyType { get; set; }
        public int MinTapEventJump { get; set; }
        public int MaxTapEventJump { get; set; }
        string _investorNameKey;
        /// <summary>
        /// Text key built from the id on first read and then cached, so id 7 gives "InvestorName7".
        /// It is separate from the stored InvestorName, which holds its own string.
        /// </summary>
        public string InvestorNameKey
        {
            get
            {
                if (_investorNameKey == null) {
                    _investorNameKey = string.Format("InvestorName{0}", InvestorId);
                }
                return _investorNameKey;
            }
        }
    }
}
