/*
 * Four string constants naming company states, usable as values for UserIndexCompany.State.
 */
namespace IXNETEC.Business
{
	public class UserIndexCompanyState
	{
		public const string Idle = "Idle";
		public const string Bought = "Bought";
		public const string CanClaim = "CanClaim";
		public const string Cooldown = "Cooldown";
	}
}
