/*
 * Holds one decoration's per-player state: whether it is shown, the remaining time until it next
 * earns currency, its map, and whether it can be removed. DecorationId, Show and
 * EarnCurrencyRemainTime raise PropertyChanged only when their value changes. The four Trigger
 * properties are ints that raise the event on every assignment, even with the number already held,
 * so they serve as signals for coin, learning, gem and token effects rather than as stored state.
 * DecorationType, Decoration, CanRemove and the time fields raise nothing.
 */
using System.ComponentModel;
using SQLite4Unity3d;

namespace IXNETEC.Business
{
	public class UserDecorationType : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int UserDecorationTypeId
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

		public string DecorationType
		{
			get;
			set;
		}

		private bool _Show;

		public bool Show
		{
			get
			{
				return this._Show;
			}
			set
			{
				if (this._Show == value)
				{
					return;
				}

				this._Show = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "Show", this.PropertyChanged);
			}
		}

		private int _EarnCurrencyRemainTime;

		public int EarnCurrencyRemainTime
		{
			get
			{
				return this._EarnCurrencyRemainTime;
			}
			set
			{
				if (this._EarnCurrencyRemainTime == value)
				{
					return;
				}

				this._EarnCurrencyRemainTime = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "EarnCurrencyRemainTime", this.PropertyChanged);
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

        /// <summary>
        /// There is no equality check here. Assigning the current number again still raises the
        /// event, so listeners react to the assignment itself rather than to a new value.
        /// </summary>
        private int _TriggerEarnCoin;

        public int TriggerEarnCoin
        {
            get
            {
                return this._TriggerEarnCoin;
            }
            set
            {
                this._TriggerEarnCoin = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerEarnCoin", this.PropertyChanged);
            }
        }


        private int _TriggerEarnLearning;

        public int TriggerEarnLearning
        {
            get
            {
                return this._TriggerEarnLearning;
            }
            set
            {
                this._TriggerEarnLearning = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerEarnLearning", this.PropertyChanged);
            }
        }

        /// <summary>
        /// Same signal behaviour as TriggerEarnCoin: every set raises the event.
        /// </summary>
        private int _TriggerPopGem;

        public int TriggerPopGem
        {
            get
            {
                return this._TriggerPopGem;
            }
            set
            {
                this._TriggerPopGem = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerPopGem", this.PropertyChanged);
            }
        }


        /// <summary>
        /// Same signal behaviour: every set raises the event, even without a change.
        /// </summary>
        private int _TriggerPopToken;

        public int TriggerPopToken
        {
            get
            {
                return this._TriggerPopToken;
            }
            set
            {
                this._TriggerPopToken = value;
                PropertyChangedExtensions.RaisePropertyChanged(this, "TriggerPopToken", this.PropertyChanged);
            }
        }

        /// <summary>
        /// Changes to Decoration and CanRemove raise no event, so views must read them again
        /// themselves.
        /// </summary>
        public Decoration Decoration
		{
			get;
			set;
		}

		public bool CanRemove
		{
			get;
			set;
		}
	}
}
