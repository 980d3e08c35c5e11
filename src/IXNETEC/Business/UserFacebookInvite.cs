/*
 * A plain holder pairing an invite count and a state with its FacebookInvite; it raises no events.
 */
namespace IXNETEC.Business
{
	public class UserFacebookInvite
	{
		public int InviteAmount
		{
			get;
			set;
		}

		public int State
		{
			get;
			set;
		}

		public FacebookInvite FacebookInvite
		{
			get;
			set;
		}
	}
}
