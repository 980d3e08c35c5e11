/*
 * String names for skill states: idle, active and cooldown.
 */
namespace IXNETEC.Business
{
    public class SkillActionType
    {
        public const string Idle = "Idle";
        public const string Active = "Active";
        public const string Cooldown = "Cooldown";
    }
}
