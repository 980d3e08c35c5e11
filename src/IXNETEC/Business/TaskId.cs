namespace IXNETEC.Business
{
    /// <summary>
    /// The kinds of quest tasks. The values are the task_id of the task_list and task_group rows,
    /// the numbers the quest screens and UserService.CheckTaskFinish switch on, and name the
    /// translation key TaskDescription{value}.
    /// </summary>
    public enum TaskId
    {
        GetBossTap = 1,
        GetInvestor = 2,
        GetInvestorPlayerSkill = 3,
        BuyPlayerInvestment = 4,
        SellPlayerInvestment = 5,
        ProfitPlayerInvestment = 6,
        UnlockPlayerInvestment = 7,
        UpgradeBondLicense = 8,
        UpgradeStockLicense = 9,
        UpgradeArtifactLicense = 10,
        HireNewTrader = 11,
        HirePremiumTrader = 12,
        UpgradeTrader = 13,
        UpgradeAnyTrader = 14,
        UpgradeMaxTrader = 15,
        UsePlayerSkill = 16,
        UnlockPlayerSkill = 17,
        UpgradePlayerSkill = 18,
        HaveDecoration = 19,
        HavePlayerCustom = 20,
        ProfitTraderInvestment = 21,
        InvestTraderInvestment = 22,
        ProfitAllTraderInvestment = 23,
        HaveCoins = 24,
        UnlockWorld = 25,
        MakeCoinsPercentage = 26,
        RecoverTraderInvestment = 27,
        UnlockIndexCompany = 28,
        MaxCoin = 29,
        ProfitTraderInvestmentByRank = 30,
        HaveLevelTraders10 = 31,
        HaveLevelTraders20 = 32,
        HaveLevelTraders30 = 33,
        HaveLevelTraders40 = 34,
        HaveLevelTraders50 = 35,
        ProfitIndexTrading = 36,
        ProfitMarginalTrading = 37
    }
}
