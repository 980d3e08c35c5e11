/*
 * Records whether one decoration is owned, with a time stamp and the Decoration object itself.
 * Only Owned raises PropertyChanged, and only when it flips; the other properties change silently.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
	public class UserDecoration : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public int DecorationId
		{
			get;
			set;
		}

		private bool _Owned;

		public bool Owned
		{
			get
			{
				return this._Owned;
			}
			set
			{
				if (this._Owned == value)
				{
					return;
				}

				this._Owned = value;
				PropertyChangedExtensions.RaisePropertyChanged(this, "Owned", this.PropertyChanged);
			}
		}

		public float LastUpdateTime
		{
			get;
			set;
		}

		public Decoration Decoration
		{
			get;
			set;
		}
	}
}
