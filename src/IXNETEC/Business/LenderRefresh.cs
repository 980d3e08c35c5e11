/*
 * Pairs a popularity value with a refresh time.
 */
namespace IXNETEC.Business
{
    public class LenderRefresh
    {
        public int LenderRefreshId
        {
            get;set;
        }
        public int Popularity { get; set; }
        public int RefreshTime { get; set; }
    }
}
