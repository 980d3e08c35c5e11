/*
 * Pairs an investment type string with a sell count under an id. It declares PropertyChanged, yet
 * no property raises it.
 */
using System.ComponentModel;
using SQLite4Unity3d;

namespace IXNETEC.Business
{
	public class UserInvestmentRecord : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int UserInvestmentRecordId
		{
			get;
			set;
		}

		public string InvestmentType
		{
			get;
			set;
		}

		public int SellCount
		{
			get;
			set;
		}
	}
}
