/*
 * Holds one long constant, WorldMapUnlockValue, equal to 1000000.
 */
namespace IXNETEC.Business
{
    public class TutorialValue
    {
        public const long WorldMapUnlockValue = 1000000;
    }
}
