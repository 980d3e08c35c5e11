/*
 * String names for the states an NPC can be in: cooldown, come and leave transitions, active,
 * complete, standby with its own come and leave transitions, and bribe success or failure.
 */
namespace IXNETEC.Business {
    public class NpcActionType {
        public const string Cooldown = "Cooldown";
        public const string ComeTransition = "ComeTransition";
        public const string Active = "Active";
        public const string Complete = "Complete";
        public const string LeaveTransition = "LeaveTransition";
        public const string StandbyComeTransition = "StandbyComeTransition";
        public const string StandbyLeaveTransition = "StandbyLeaveTransition";
        public const string Standby = "Standby";
        public const string BribeSuccess = "BribeSuccess";
        public const string BribeFail = "BribeFail";
    }
}
