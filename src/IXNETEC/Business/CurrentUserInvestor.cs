/*
 * Holds the user's current investor as an observable object and raises PropertyChanged so that
 * bound views can refresh. Assigning UserInvestor copies that investor's action type, amount and
 * remaining time straight into the backing fields and skips those properties' setters, so only a
 * "UserInvestor" notification is raised. After that, the three properties can be set on their own,
 * and each one notifies by itself.
 */
using System.ComponentModel;


namespace IXNETEC.Business
{
	public class CurrentUserInvestor : INotifyPropertyChanged
	{
		private UserInvestor _userInvestor;
		public UserInvestor UserInvestor
		{
			get
			{
				return _userInvestor;
			}
			set
			{
				// Assigning a value equal to the current one returns early, so the copied fields
				// are not refreshed and no event is raised.
				if (_userInvestor == value)
				{
					return;
				}
				_userInvestor = value;

                if (_userInvestor == null)
                {
					// Clearing the investor resets the copied fields to null and zero so that no
					// values from the old investor remain.
					_investorActionTypeChange = null;
					_investorAmount = 0;
					_investorRemainTime = 0;
				}
				else
                {
					_investorActionTypeChange = _userInvestor.ActionType;
					_investorAmount = _userInvestor.Amount;
					// The explicit int cast narrows the remaining time to fit the int field.
					_investorRemainTime = (int)_userInvestor.ActionRemainTime;
                }

				this.RaisePropertyChanged("UserInvestor", PropertyChanged);
			}
		}

		private string _investorActionTypeChange;
		public string InvestorActionTypeChange
		{
			get
			{
				return _investorActionTypeChange;
			}
			set
			{
				// All three setters skip equal values, so setting the same value again raises no
				// event.
				if (_investorActionTypeChange == value)
				{
					return;
				}
				_investorActionTypeChange = value;
				this.RaisePropertyChanged("InvestorActionTypeChange", PropertyChanged);
			}
		}

		private long _investorAmount;
		public long InvestorAmount
		{
			get
			{
				return _investorAmount;
			}
			set
			{
				if (_investorAmount == value)
				{
					return;
				}
				_investorAmount = value;
				this.RaisePropertyChanged("InvestorAmount", PropertyChanged);
			}
		}

		private int _investorRemainTime;
		public int InvestorRemainTime
		{
			get
			{
				return _investorRemainTime;
			}
			set
			{
				if (_investorRemainTime == value)
				{
					return;
				}
				_investorRemainTime = value;
				this.RaisePropertyChanged("InvestorRemainTime", PropertyChanged);
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
	}
}
