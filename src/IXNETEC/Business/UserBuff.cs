/*
 * Holds one buff's type, remaining time and amount, plus a map id and two time stamps. BuffType,
 * RemainTime and Amount raise PropertyChanged through PropertyChangedExtensions, and only when the
 * new value differs from the stored one. UserBuffId, WorldMapId and both time stamps change
 * silently, so listeners never hear about them.
 */
using System.ComponentModel;
using SQLite4Unity3d;

namespace IXNETEC.Business
{
	public class UserBuff : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int UserBuffId
		{
			get;
			set;
		}

		private string _BuffType;

		public string BuffType
		{
			get
			{
				return this._BuffType;
			}
			set
			{
				if (this._BuffType == value)
				{
					return;
				}

				this._BuffType = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "BuffType", this.PropertyChanged);
			}
		}

		private int _RemainTime;

		public int RemainTime
		{
			get
			{
				return this._RemainTime;
			}
			set
			{
				if (this._RemainTime == value)
				{
					return;
				}

				this._RemainTime = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "RemainTime", this.PropertyChanged);
			}
		}

		private float _Amount;

		public float Amount
		{
			get
			{
				return this._Amount;
			}
			set
			{
				// Floats are compared exactly, so any difference, however small, counts as a
				// change and raises the event.
				if (this._Amount == value)
				{
					return;
				}

				this._Amount = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "Amount", this.PropertyChanged);
			}
		}

		public int WorldMapId
		{
			get;
			set;
		}

		public float LastUpdateTime
		{
			get;
			set;
		}

		public float LastCoinHoldTime
		{
			get;
			set;
		}
	}
}
