namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the reward skills a player is given, and of the GoldenTablet decoration skill.
    /// KingArthurReward is the major trade skill, whose id the King Arthur reward trader shares
    /// (UserService.KingArthurRewardTraderId).
    /// </summary>
    public class UserSkillId
    {
        public const int KingArthurReward = 107;
        public const int JfkReward = 122;
        public const int WarrenReward = 123;
        public const int GoldenTablet = 401;
    }
}
