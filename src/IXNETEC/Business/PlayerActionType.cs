/*
 * String names for player states: idle, disabled, and the transitions into and back from disabled.
 */
namespace IXNETEC.Business
{
    public class PlayerActionType {
        public const string Idle = "Idle";
        public const string DisableTransition = "DisableTransition";
        public const string Disabled = "Disabled";
        public const string DisableReturn = "DisableReturn";
    }
}
