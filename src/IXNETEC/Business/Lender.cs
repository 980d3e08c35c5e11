/*
 * One lender with its class type, lend period and display chance. LenderName is a key built from
 * LenderId on first read and then cached, so id 12 gives "LenderName12".
 */
namespace IXNETEC.Business
{
    public class Lender
    {
        public int LenderId
        {
            get;set;
        }
        string _lenderNameKey;
        public string LenderName
        {
            get
            {
                if (_lenderNameKey == null) {
                    _lenderNameKey = string.Format("LenderName{0}", LenderId);
                }
                return _lenderNameKey;
            }
        }
        public int LenderClassType { get; set; }
        public string LendPeriod { get; set; }
        public float DisplayChance { get; set; }
    }
}
