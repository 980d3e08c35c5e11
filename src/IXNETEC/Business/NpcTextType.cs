/*
 * String names for NPC text types: the police intro, police bribery success and failure, and a
 * trader accusation.
 */
namespace IXNETEC.Business {
    public class NpcTextType {
        public const string PoliceIntro = "PoliceIntro";
        public const string PoliceBriberySuccess = "PoliceBriberySuccess";
        public const string PoliceBriberyFail = "PoliceBriberyFail";
        public const string TraderAccuse = "TraderAccuse";
    }
}
