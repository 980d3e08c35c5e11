/*
 * A row that pairs a historical default rate with a default rate, both floats, under its own id.
 */
namespace IXNETEC.Business
{

    public class HistoricalDefaultConfig {

        public int HistoricalDefaultConfigId { get; set; }
        public float HistoricalDefaultRate { get; set; }
        public float DefaultRate { get; set; }
    }
}
