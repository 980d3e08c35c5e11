namespace Melsatra.SocialPlatformService
{
  public enum SocialPlatform
  {
    Facebook
  }
}
