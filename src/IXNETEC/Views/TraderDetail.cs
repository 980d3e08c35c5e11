namespace IXNETEC.Views
{
    /// <summary>
    /// How TraderDetailPanelView shows a trader: Active offers its actions, Disable shows them
    /// locked, None shows neither.
    /// </summary>
    public enum TraderDetail
    {
        None,
        Active,
        Disable
    }
}
