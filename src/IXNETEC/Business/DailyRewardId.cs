namespace IXNETEC.Business
{
    /// <summary>
    /// Reward ids of the daily bonuses that grant a buff; UserService.GetDailyBonusSkillAmount gives
    /// each its amount.
    /// </summary>
    public class DailyRewardId
    {
        public const int GemRecoverReduce = 501;
        public const int MarginalTradersBorrowAdd = 502;
        public const int GrpTraderAccuracyIncrease = 503;
        public const int GrpPlayerInvestRefreshReduce = 504;
    }
}
