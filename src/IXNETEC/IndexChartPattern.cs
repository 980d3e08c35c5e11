/*
 * Maps index_chart_pattern rows, each holding one price-movement setting: a starting price, a step
 * size and a limit on step count, plus float chances for flat and rising moves. pattern_id is a
 * plain column separate from the generated key, so several rows can carry the same value.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC
{
    namespace Models
    {
        namespace DB
        {
            [Table("index_chart_pattern")]
            public class IndexChartPattern : Melsatra.Data.IDataAccessObject
            {
                [AutoIncrement, PrimaryKey, Column("index_chart_pattern_id")]
                public int IndexChartPatternId { get; set; }
				
				[Column("pattern_id")]
				public int PatternId { get; set; }
				
				[Column("pattern_type")]
				public string PatternType { get; set; }
				
				/// <summary>
				/// index_price and change_price_unit are long here, unlike the int columns with the
				/// same names in LendChartPattern.
				/// </summary>
				[Column("index_price")]
				public long IndexPrice { get; set; }
				
				[Column("price_flat_chance")]
				public float PriceFlatChance { get; set; }
				
				[Column("change_price_unit")]
				public long ChangePriceUnit { get; set; }
				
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
