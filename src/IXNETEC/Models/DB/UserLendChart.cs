/*
 * Maps a user_lend_chart row with the same column names as user_index_chart but in its own table.
 * It holds nine numbered points plus a current point, ten upcoming points, and refresh and pattern
 * fields, each in its own column.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_lend_chart")]
    public class UserLendChart : IDataAccessObject
    {
        /// <summary>
        /// The key is generated and WorldMapId is not unique here, so more than one row per map can
        /// exist.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        [Column("user_lend_chart_id")]
        public int UserLendChartId { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }

        /// <summary>
        /// Points here are int, capping each at 2,147,483,647, while the matching UserIndexChart
        /// fields are long; code copying values between the two must keep them within int range.
        /// </summary>
        [Column("chart_index_1")]
        public int ChartIndex1 { get; set; }

        [Column("chart_index_2")]
        public int ChartIndex2 { get; set; }

        [Column("chart_index_3")]
        public int ChartIndex3 { get; set; }

        [Column("chart_index_4")]
        public int ChartIndex4 { get; set; }

        [Column("chart_index_5")]
        public int ChartIndex5 { get; set; }

        [Column("chart_index_6")]
        public int ChartIndex6 { get; set; }

        [Column("chart_index_7")]
        public int ChartIndex7 { get; set; }

        [Column("chart_index_8")]
        public int ChartIndex8 { get; set; }

        [Column("chart_index_9")]
        public int ChartIndex9 { get; set; }

        [Column("chart_index_current")]
        public int ChartIndexCurrent { get; set; }

        /// <summary>
        /// Ten numbered upcoming slots sit against nine numbered slots plus ChartIndexCurrent,
        /// giving ten values on each side.
        /// </summary>
        [Column("next_chart_index_1")]
        public int NextChartIndex1 { get; set; }

        [Column("next_chart_index_2")]
        public int NextChartIndex2 { get; set; }

        [Column("next_chart_index_3")]
        public int NextChartIndex3 { get; set; }

        [Column("next_chart_index_4")]
        public int NextChartIndex4 { get; set; }

        [Column("next_chart_index_5")]
        public int NextChartIndex5 { get; set; }

        [Column("next_chart_index_6")]
        public int NextChartIndex6 { get; set; }

        [Column("next_chart_index_7")]
        public int NextChartIndex7 { get; set; }

        [Column("next_chart_index_8")]
        public int NextChartIndex8 { get; set; }

        [Column("next_chart_index_9")]
        public int NextChartIndex9 { get; set; }

        [Column("next_chart_index_10")]
        public int NextChartIndex10 { get; set; }

        /// <summary>
        /// These three int fields match those of UserIndexChart in name and type, so both charts
        /// expose the same refresh and pattern shape.
        /// </summary>
        [Column("remain_refresh_time")]
        public int RemainRefreshTime { get; set; }

        [Column("current_pattern")]
        public int CurrentPattern { get; set; }

        [Column("remain_pattern_count")]
        public int RemainPatternCount { get; set; }
    }
}
