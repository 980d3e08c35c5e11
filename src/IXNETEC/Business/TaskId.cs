namespace IXNETEC.Business
{
    /// <summary>
    /// The kinds of quest tasks. The values are the task_id of the task_list and task_group rows,
    /// and name the translation key TaskDescription{value}.
    /// </summary>
    public enum TaskId
    {
        HireNewTrader = 1,
        HirePremiumTrader = 2,
        UpgradeTrader = 3,
        UpgradeAnyTrader = 4,
        UpgradeMaxTrader = 5,
        HaveLevelTraders10 = 6,
        HaveLevelTraders20 = 7,
        HaveLevelTraders30 = 8,
        HaveLevelTraders40 = 9,
        HaveLevelTraders50 = 10,
        InvestTraderInvestment = 11,
        ProfitTraderInvestment = 12,
        ProfitTraderInvestmentByRank = 13,
        ProfitAllTraderInvestment = 14,
        RecoverTraderInvestment = 15,
        ProfitMarginalTrading = 16,
        UnlockPlayerInvestment = 17,
        BuyPlayerInvestment = 18,
        SellPlayerInvestment = 19,
        ProfitPlayerInvestment = 20,
        UpgradeStockLicense = 21,
        UpgradeBondLicense = 22,
        UpgradeArtifactLicense = 23,
        UnlockPlayerSkill = 24,
        UpgradePlayerSkill = 25,
        UsePlayerSkill = 26,
        UnlockIndexCompany = 27,
        ProfitIndexTrading = 28,
        GetInvestor = 29,
        GetInvestorPlayerSkill = 30,
        GetBossTap = 31,
        HaveCoins = 32,
        MakeCoinsPercentage = 33,
        MaxCoin = 34,
        HaveDecoration = 35,
        HavePlayerCustom = 36,
        UnlockWorld = 37
    }
}
