/*
 * Pairs a news type with a float chance.
 */
namespace IXNETEC.Business
{
    public class NewsConfig
    {
        public int NewsConfigId
        {
            get;set;
        }
        public string NewsType { get; set; }
        public float Chance { get; set; }
    }
}
