/*
 * Maps a user_index_chart row that stores a chart as fixed columns rather than a child table. It
 * holds nine numbered points plus a current point, ten upcoming points, and a refresh timer with
 * two pattern fields. Every point is its own property and column, so changing the number of points
 * means adding or removing a matching property-column pair here.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("user_index_chart")]
    public class UserIndexChart : IDataAccessObject
    {
        /// <summary>
        /// The key is generated and WorldMapId is an ordinary column, so nothing here prevents more
        /// than one row for the same map.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        [Column("user_index_chart_id")]
        public int UserIndexChartId { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }

        /// <summary>
        /// Points are long, unlike the int points in UserLendChart, so values above 2,147,483,647
        /// fit here but not there.
        /// </summary>
        [Column("chart_index_1")]
        public long ChartIndex1 { get; set; }

        [Column("chart_index_2")]
        public long ChartIndex2 { get; set; }

        [Column("chart_index_3")]
        public long ChartIndex3 { get; set; }

        [Column("chart_index_4")]
        public long ChartIndex4 { get; set; }

        [Column("chart_index_5")]
        public long ChartIndex5 { get; set; }

        [Column("chart_index_6")]
        public long ChartIndex6 { get; set; }

        [Column("chart_index_7")]
        public long ChartIndex7 { get; set; }

        [Column("chart_index_8")]
        public long ChartIndex8 { get; set; }

        [Column("chart_index_9")]
        public long ChartIndex9 { get; set; }

        [Column("chart_index_current")]
        public long ChartIndexCurrent { get; set; }

        /// <summary>
        /// The upcoming set has ten numbered slots while the current set has nine numbered slots
        /// plus ChartIndexCurrent, so each side holds ten values in total.
        /// </summary>
        [Column("next_chart_index_1")]
        public long NextChartIndex1 { get; set; }

        [Column("next_chart_index_2")]
        public long NextChartIndex2 { get; set; }

        [Column("next_chart_index_3")]
        public long NextChartIndex3 { get; set; }

        [Column("next_chart_index_4")]
        public long NextChartIndex4 { get; set; }

        [Column("next_chart_index_5")]
        public long NextChartIndex5 { get; set; }

        [Column("next_chart_index_6")]
        public long NextChartIndex6 { get; set; }

        [Column("next_chart_index_7")]
        public long NextChartIndex7 { get; set; }

        [Column("next_chart_index_8")]
        public long NextChartIndex8 { get; set; }

        [Column("next_chart_index_9")]
        public long NextChartIndex9 { get; set; }

        [Column("next_chart_index_10")]
        public long NextChartIndex10 { get; set; }

        [Column("remain_refresh_time")]
        public int RemainRefreshTime { get; set; }

        [Column("current_pattern")]
        public int CurrentPattern { get; set; }

        [Column("remain_pattern_count")]
        public int RemainPatternCount { get; set; }
    }
}
