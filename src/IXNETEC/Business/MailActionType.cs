/*
 * String names for mail action states, Present and Cooldown.
 */
namespace IXNETEC.Business
{
    public class MailActionType
    {
        public const string Present = "Present";
        public const string Cooldown = "Cooldown";
    }
}
