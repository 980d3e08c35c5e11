/*
 * Lowercase animation state names: idle, sit, walk and kneefail.
 */
namespace IXNETEC.Business
{
    public class PlayerCustomAnimationState
    {
        public const string AnimateIdleState = "idle";
        public const string AnimateSitState = "sit";
        public const string AnimateWalkState = "walk";
        public const string AnimateKneeFailState = "kneefail";
    }
}
