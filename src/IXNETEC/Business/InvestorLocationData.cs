/*
 * Pairs a world map id with a float ratio for that map.
 */
namespace IXNETEC.Business
{
    public class InvestorLocationData
    {
        public int WorldMapId
        {
            get;set;
        }
        public float Ratio { get; set; }
    }
}
