/*
 * Investment types as int codes 0, 1 and 2, not strings.
 */
namespace IXNETEC.Business
{
    public class TraderInvestmentType
    {
        public const int Normal = 0;
        public const int Marginal = 1;
        public const int IndexForcast = 2;
    }
}
