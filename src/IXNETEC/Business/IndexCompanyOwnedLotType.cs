/*
 * String names for the two owned-lot kinds, High and Low.
 */
namespace IXNETEC.Business
{
    public class IndexCompanyOwnedLotType
    {
        public const string High = "High";
        public const string Low = "Low";
    }
}
