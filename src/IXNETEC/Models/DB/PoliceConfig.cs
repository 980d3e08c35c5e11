/*
 * Maps rows of police_config to objects; most columns come as a min and max pair of counts, coin
 * portions or chances, plus two jail times.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("police_config")]
    public class PoliceConfig : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("police_config_id")]
        public int PoliceConfigId { set; get; }
        [Column("trader_count")]
        public int TraderCount { set; get; }
        [Column("police_standby_count")]
        public int PoliceStandbyCount { set; get; }
        /// <summary>
        /// Nothing in the mapping checks that a min column is at most its max, so the stored data
        /// has to keep that order itself.
        /// </summary>
        [Column("police_active_min_count")]
        public int PoliceActiveMinCount { set; get; }
        [Column("police_active_max_count")]
        public int PoliceActiveMaxCount { set; get; }
        [Column("police_leave_min_count")]
        public int PoliceLeaveMinCount { set; get; }
        [Column("police_leave_max_count")]
        public int PoliceLeaveMaxCount { set; get; }
        /// <summary>
        /// The portion and chance pairs are floats, stored as REAL and read back into single
        /// precision.
        /// </summary>
        [Column("bribery_min_coin_portion")]
        public float BriberyMinCoinPortion { set; get; }
        [Column("bribery_max_coin_portion")]
        public float BriberyMaxCoinPortion { set; get; }
        [Column("bribery_min_success_chance")]
        public float BriberyMinSuccessChance { set; get; }
        [Column("bribery_max_success_chance")]
        public float BriberyMaxSuccessChance { set; get; }
        /// <summary>
        /// The jail time columns are plain ints; their unit is set by the code that uses them.
        /// </summary>
        [Column("jail_time")]
        public int JailTime { set; get; }
        [Column("fail_bribery_jail_time")]
        public int FailBriberyJailTime { set; get; }
    }
}
