/*
 * String names for the three investment kinds: Stock, Artifact and Bond.
 */
namespace IXNETEC.Business
{
    public class InvestmentType
    {
        public const string Stock = "Stock";
        public const string Artifact = "Artifact";
        public const string Bond = "Bond";
    }
}
