namespace IXNETEC.Views
{
    /// <summary>
    /// Why EarnCurrencyPanelView shows an earning; it picks the panel's title.
    /// </summary>
    public enum EarnType
    {
        Others,
        IAP,
        OfflineVault,
        DuplicatedTrader,
        DuplicatedEventItem
    }
}
