/*
 * Defines an invite reward row, holding an invite count, a reward type and amount and a duration,
 * plus the reward type names; MajorTrade has the same string as a BuffType name.
 */
namespace IXNETEC.Business {

    public class FacebookInvite {

        public int InviteAmount { get; set; }
        public string RewardType { get; set; }
        public long RewardAmount { get; set; }
        public int Duration { get; set; }
    }
    public class FacebookInviteRewardType
	{
	    public const string Gem = "Gem";
	    public const string Coin = "Coin";
	    public const string MajorTrade = "MajorTrade";
	    public const string Trader = "Trader";
	}
}
