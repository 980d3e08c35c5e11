/*
 * Per-platform identity fields, all empty by default, shared by the iOS, Android and Amazon
 * subclasses.
 */
namespace Melsatra
{
  [System.Serializable]
  public abstract class PlatformInfo
  {
    public string ProductName = string.Empty;
    public string ApplicationName = string.Empty;
    public string BundleIdentifier = string.Empty;
    public string FolderName = string.Empty;
    public string LeaderboardId = string.Empty;
  }
}
