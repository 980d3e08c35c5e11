/*
 * Maps a tap_sequence row that pairs a sequence number with minimum and maximum tap counts and
 * reward amounts for gems and tokens.
 */
using Melsatra.Data;
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("tap_sequence")]
    public class TapSequence : IDataAccessObject
    {
        [AutoIncrement, Column("tap_sequence_id"), PrimaryKey]
        public int TapSequenceId { get; set; }

        /// <summary>
        /// Sequence is an ordinary column, separate from the auto-assigned key, so the two values
        /// can differ.
        /// </summary>
        [Column("sequence")]
        public int Sequence { get; set; }

        /// <summary>
        /// Each currency has a min and max tap count column here and an amount column further down.
        /// </summary>
        [Column("gem_min_tap_count")]
        public int GemMinTapCount { get; set; }

        [Column("gem_max_tap_count")]
        public int GemMaxTapCount { get; set; }

        [Column("token_min_tap_count")]
        public int TokenMinTapCount { get; set; }

        [Column("token_max_tap_count")]
        public int TokenMaxTapCount { get; set; }

        [Column("gem_reward_amount")]
        public int GemRewardAmount { get; set; }

        [Column("token_reward_amount")]
        public int TokenRewardAmount { get; set; }
    }
}
