/*
 * Tracks one trader slot that offers a decoration: which decoration it is, the current action and
 * its remaining time, a discount and a pause flag. DecorationId, ActionType, ActionRemainTime and
 * Decoration raise PropertyChanged only on real changes. Discount, LastUpdateTime and Paused
 * change silently.
 */
using System.ComponentModel;
using SQLite4Unity3d;

namespace IXNETEC.Business
{
	public class UserDecorationTrader : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int UserDecorationTraderId
		{
			get;
			set;
		}

		private int _DecorationId;

		public int DecorationId
		{
			get
			{
				return this._DecorationId;
			}
			set
			{
				if (this._DecorationId == value)
				{
					return;
				}

				this._DecorationId = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "DecorationId", this.PropertyChanged);
			}
		}

		private string _ActionType;

		public string ActionType
		{
			get
			{
				return this._ActionType;
			}
			set
			{
				if (this._ActionType == value)
				{
					return;
				}

				this._ActionType = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "ActionType", this.PropertyChanged);
			}
		}

		private int _ActionRemainTime;

		public int ActionRemainTime
		{
			get
			{
				return this._ActionRemainTime;
			}
			set
			{
				if (this._ActionRemainTime == value)
				{
					return;
				}

				this._ActionRemainTime = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "ActionRemainTime", this.PropertyChanged);
			}
		}

		public float Discount
		{
			get;
			set;
		}

		public float LastUpdateTime
		{
			get;
			set;
		}

		private Decoration _Decoration;

		public Decoration Decoration
		{
			get
			{
				return this._Decoration;
			}
			set
			{
				if (this._Decoration == value)
				{
					return;
				}

				this._Decoration = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "Decoration", this.PropertyChanged);
			}
		}

		public bool Paused
		{
			get;
			set;
		}

		// Methods
		public void Reset(int defaultCoolDownTime = 4 * 60)
		{
			// Reset empties the slot and starts a cooldown. With the default of 4 * 60 = 240,
			// ActionRemainTime becomes 240 and ActionType becomes "Cooldown". Events fire in order
			// for Decoration, DecorationId, ActionRemainTime and ActionType, but only for those
			// that actually change. Discount is cleared silently, and Paused is left as it was.
			this.Decoration = null;
			this.DecorationId = 0;
			this.Discount = 0;
			this.ActionRemainTime = defaultCoolDownTime;
			this.ActionType = "Cooldown";
		}
	}
}
