/// <summary>
/// How an offerwall run of TapjoyManager ended: the earned balance was spent, or the step that failed.
/// </summary>
public enum TapjoyOfferwallResult
{
    Success,
    LoadWallFail,
    GetCurrencyFail,
    SpendCurrencyFail
}
