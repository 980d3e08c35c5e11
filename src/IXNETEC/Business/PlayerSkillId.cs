namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the player's skills (the skill table's 1xx rows). The code names some others by
    /// number: 102 to 104 are the stock, artifact and bond licenses, 107 the major trade reward
    /// (UserSkillId.KingArthurReward), 106 automated trading, 127 and 128 the loan
    /// skills.
    /// </summary>
    public class PlayerSkillId
    {
        public const int BossTap = 101;
        public const int KatchingMomentButton = 105;
        public const int SquadGoals = 108;
        public const int LearnAndShare = 109;
        public const int InspirationalLeadership = 110;
        public const int HoldingCoin = 111;
        public const int Welcome = 112;
        public const int GemTap = 113;
        public const int TokenTap = 114;
    }
}
