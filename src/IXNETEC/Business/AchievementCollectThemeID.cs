namespace IXNETEC.Business {
  /// <summary>
  /// 도전과제에서 게임에 등록하고 어떤 대상을 찾는 Enum
  /// </summary>
  public class AchievementCollectThemeId {
    /// <summary>
    /// Values do not follow the name order, and there is no CollectTheme05 constant, so compare
    /// against these constants, never the suffix.
    /// </summary>
    public const int CollectTheme01 = 2;
    public const int CollectTheme02 = 3;
    public const int CollectTheme03 = 4;
    public const int CollectTheme04 = 1;
    public const int CollectTheme06 = 6;
  }
}
