namespace IXNETEC.Business
{
    /// <summary>
    /// Ids of the player skills that raise index-trading rewards and investments.
    /// </summary>
    public enum SkillId
    {
        TradeBonusIncrease = 116,
        TradeInvestmentIncrease = 117
    }
}
