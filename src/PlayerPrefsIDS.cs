/// <summary>
/// PlayerPrefs keys: CheckFirstInGame is set once the opening tutorial is done; the others mark the
/// starter packages that have been claimed.
/// </summary>
public static class PlayerPrefsIDS
{
    public const string CheckFirstInGame = "CheckFirstInGame";
    public const string NuliDaPin = "NuliDaPin";
    public const string BaiShouQiJia = "BaiShouQiJia";
    public const string ShaoYouMingQi = "ShaoYouMingQi";
    public const string QiYeJingYing = "QiYeJingYing";
    public const string HuangShiGuiZu = "HuangShiGuiZu";
    public const string KongQianJueHou = "KongQianJueHou";
}
