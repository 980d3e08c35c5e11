using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
	// 대출 기록
    [Table("user_lend_record")]
    public class UserLendRecord : Melsatra.Data.IDataAccessObject
    {
        // 대출 종류
        [PrimaryKey, Column("lender_class_type")]
        public int LenderClassType { get; set; }
        // 상태
        [Column("state")]
        public int State { get; set; }
        // 쿨다운
        [Column("coolDown")]
        public float CoolDown { get; set; }
        // 상환액
        [Column("collect_amount")]
        public long CollectAmount { get; set; }
        // 상환된 상환액
        [Column("collected_amount")]
        public long CollectedAmount { get; set; }
        // 다음 상환
        [Column("next_collect_time")]
        public float NextCollectTime { get; set; }
        // 대출자 ID
        [Column("lender_id")]
        public int LenderId { get; set; }
        // 목표 이율
        [Column("target_interest")]
        public int TargetInterest { get; set; }
        // 최근 상환시간
        [Column("last_update")]
        public float LastUpdate { get; set; }
        // 대출액
        [Column("lend_amount")]
        public long LendAmount { get; set; }
        // 대출통화
        [Column("lend_currency")]
        public string LendCurrency { get; set; }
        // 기간
        [Column("period_count")]
        public int PeriodCount { get; set; }
        // 회차
        [Column("interest_return_period")]
        public int InterestReturnPeriod { get; set; }
        // 채무불이행률
        [Column("default_rate")]
        public float DefaultRate { get; set; }
        // 결과 실패
        [Column("result_fail")]
        public bool ResultFail { get; set; }
        // 기간변동율
        [Column("return_period_reduce_rate")]
        public float ReturnPeriodReduceRate { get; set; }
        // 추가이율
        [Column("extra_interest_rate")]
        public int ExtraInterestRate { get; set; }
    }
}
