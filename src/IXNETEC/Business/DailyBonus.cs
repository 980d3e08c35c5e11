/*
 * Defines a daily bonus table row, the result of claiming one, and the reward type names a row can
 * carry.
 */
namespace IXNETEC.Business {

    public class DailyBonus {

        public int DailyBonusId { get; set; }
        public int GroupId { get; set; }
        public int Day { get; set; }
        public string RewardType { get; set; }
        public int RewardId { get; set; }
        /// <summary>
        /// An alternate id stored beside RewardId; this class does not choose between the two.
        /// </summary>
        public int RewardIdFemale { get; set; }
        public long RewardAmount { get; set; }
    }

    public class DailyBonusClaimResult {

        public DailyBonus DailyBonus { get; set; }
        public bool Success { get; set; }
        public long RewardAmount { get; set; }
        public int RewardId { get; set; }
        /// <summary>
        /// These result fields are separate properties from the DailyBonus row they carry, so the
        /// amount and id given out can differ from the row's.
        /// </summary>
        public bool IsOwned { get; set; }
        public string CurrencyType { get; set; }
    }
    public class DailyBonusRewardType
	{

		/// <summary>
		/// These reward names share Gem, Learning and Token with CurrencyType and add MaxCoin,
		/// Skill and PlayCustom.
		/// </summary>
		public const string MaxCoin = "MaxCoin";
		public const string Gem = "Gem";
		public const string Learning = "Learning";
		public const string Token = "Token";
		public const string Trader = "Trader";
		public const string Skill = "Skill";
		public const string PlayCustom = "PlayCustom";
	}
}
