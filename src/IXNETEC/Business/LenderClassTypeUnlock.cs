/*
 * Describes what unlocks a lender class, using a requirement type and amount. The class name and
 * description are keys built from LenderClassType on first read, so class 2 gives
 * "LenderClassName2" and "LenderClassDescription2". Each key is cached in its own field, so set
 * LenderClassType before either is read.
 */
namespace IXNETEC.Business
{
    public class LenderClassTypeUnlock
    {
        public int LenderClassType
        {
            get;set;
        }
        string _lenderClassName;
        public string LenderClassName
        {
            get
            {
                if (_lenderClassName == null) {
                    _lenderClassName = string.Format("LenderClassName{0}", LenderClassType);
                }
                return _lenderClassName;
            }
        }
        string _lenderClassDescription;
        public string LenderClassDescription
        {
            get
            {
                if (_lenderClassDescription == null)
                {
                    _lenderClassDescription = string.Format("LenderClassDescription{0}", LenderClassType);
                }
                return _lenderClassDescription;
            }
        }
        public string RequirementType { get; set; }
        public long RequirementAmount { get; set; }
    }
}
