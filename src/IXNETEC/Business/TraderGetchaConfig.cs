using OutdatedSQLite;

namespace IXNETEC.Business
{
    /// <summary>
    /// TraderGetchaConfig class to be used for all Getcha trader configuration logic.
    /// </summary>
    [Table(TableName.TraderGetchaConfig)]
    public class TraderGetchaConfig
    {
        public int TraderGetchaConfigId { get; set; }
        public int CoinGetchaCount { get; set; }
        /// <summary>
        /// TraderGetchaCoin is long, so coin amounts beyond int range fit.
        /// </summary>
        public long TraderGetchaCoin { get; set; }
        public int WorldMapId { get; set; }
    }
}
