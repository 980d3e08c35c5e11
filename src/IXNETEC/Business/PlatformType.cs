/*
 * String names for the two platforms, Android and IOS.
 */
namespace IXNETEC.Business
{
    public class PlatformType
    {
        public const string Android = "Android";
        public const string IOS = "IOS";
    }
}
