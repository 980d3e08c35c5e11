/*
 * Row type for TableName.TapEventNew; MinRandCooldownTime is an int while MaxRandCoolDownTime is a
 * float, with different casing as well.
 */
using OutdatedSQLite;

namespace IXNETEC.Business
{
    [Table(TableName.TapEventNew)]
    public class TapEventNew
    {
        public int TapEventNewId { get; set; }
        public int CoinTapRequirement { get; set; }
        public int MaxJumpBound { get; set; }
        public int MinRandCooldownTime { get; set; }
        public float MaxRandCoolDownTime { get; set; }
    }
}
