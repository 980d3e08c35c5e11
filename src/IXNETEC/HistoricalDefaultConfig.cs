/*
 * Maps rows of historical_default_config, where each row pairs a historical_default_rate with a
 * default_rate, both float columns, under a key the database assigns on insert.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("historical_default_config")]
            public class HistoricalDefaultConfig : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("historical_default_config_id")]
                public int HistoricalDefaultConfigId { get; set; }
				
				[Column("historical_default_rate")]
				public float HistoricalDefaultRate { get; set; }
				
				[Column("default_rate")]
				public float DefaultRate { get; set; }

            }
        }
    }
}
