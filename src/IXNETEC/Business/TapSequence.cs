/*
 * Row type for TableName.TapSequence: for each Sequence value it holds a min and a max tap count
 * and a reward amount, once for gems and once for tokens.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TapSequence)]
    public class TapSequence
    {
        public int TapSequenceId { get; set; }
        public int Sequence { get; set; }
        public int GemMinTapCount { get; set; }
        public int GemMaxTapCount { get; set; }
        public int TokenMinTapCount { get; set; }
        public int TokenMaxTapCount { get; set; }
        public int GemRewardAmount { get; set; }
        public int TokenRewardAmount { get; set; }
    }
}
