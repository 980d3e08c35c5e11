/*
 * Maps initial_config rows, each holding starting coin, gem and learning amounts along with a
 * starting trader id, a tap-event requirement, a profit count and a world map id, all as int
 * columns.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("initial_config")]
            public class InitialConfig : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("initial_config_id")]
                public int InitialConfigId { get; set; }
				
				[Column("initial_coin")]
				public int InitialCoin { get; set; }
				
				[Column("initial_gem")]
				public int InitialGem { get; set; }
				
				[Column("initial_learning")]
				public int InitialLearning { get; set; }
				
				/// <summary>
				/// This id is a plain int with no declared reference, so it is matched to a trader
				/// only through the stored value.
				/// </summary>
				[Column("first_getcha_trader_id")]
				public int FirstGetchaTraderId { get; set; }
				
				[Column("initial_tap_event_require_amount")]
				public int InitialTapEventRequireAmount { get; set; }
				
				[Column("initial_trader_investment_profit_count")]
				public int InitialTraderInvestmentProfitCount { get; set; }
				
				[Column("world_map_id")]
				public int WorldMapId { get; set; }

            }
        }
    }
}
