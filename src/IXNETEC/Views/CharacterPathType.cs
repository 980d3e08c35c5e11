namespace IXNETEC.Views
{
    /// <summary>
    /// The routes a character of the office walks; CharacterListView gives each character its
    /// routes under these keys and CharacterView.BeginCharacterPath walks one.
    /// </summary>
    public enum CharacterPathType
    {
        // Investor, police, decoration and recommended trader: in from outside and back out.
        ComeTransition,
        LeaveTransition,
        // Police: out with a trader taken away, and up to the police spot to stand by and back.
        LeaveWithTraderTransition,
        StandbyComeTransition,
        StandbyLeaveTransition,
        // Trader: from the seat to the buy or sell spot and back.
        BuyRecommend,
        SellRecommend,
        BuyReturn,
        SellReturn,
        // Trader: pushed aside from the buy or sell spot and back.
        PushedBuy,
        PushedBuyReturn,
        PushedSell,
        PushedSellReturn,
        // Player: from the desk to the disabled spot and back.
        DisableTransition,
        DisableReturn
    }
}
