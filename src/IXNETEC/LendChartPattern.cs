/*
 * Maps lend_chart_pattern rows with the same column set as index_chart_pattern. Here, though,
 * index_price and change_price_unit are int, which limits them to 2,147,483,647.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("lend_chart_pattern")]
            public class LendChartPattern : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("lend_chart_pattern_id")]
                public int LendChartPatternId { get; set; }
				
				[Column("pattern_id")]
				public int PatternId { get; set; }
				
				[Column("pattern_type")]
				public string PatternType { get; set; }
				
				[Column("index_price")]
				public int IndexPrice { get; set; }
				
				[Column("price_flat_chance")]
				public float PriceFlatChance { get; set; }
				
				[Column("change_price_unit")]
				public int ChangePriceUnit { get; set; }
				
				[Column("max_unit_change")]
				public int MaxUnitChange { get; set; }
				
				[Column("price_rise_chance")]
				public float PriceRiseChance { get; set; }
				
				[Column("pattern_count")]
				public int PatternCount { get; set; }
				
				[Column("chart_type")]
				public string ChartType { get; set; }

            }
        }
    }
}
