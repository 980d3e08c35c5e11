/*
 * Tracks one mail entry's pending action, its remaining time and whether its ad was watched,
 * raising PropertyChanged when any of those three changes. Mail links the mail's shared data.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserMail
    public class UserMail : INotifyPropertyChanged
    {
        public int UserMailId { get; set; }
        public int MailId { get; set; }

        private string _ActionType;
        public string ActionType
        {
            get { return _ActionType; }
            set
            {
                if (_ActionType == value) return;
                _ActionType = value;
                this.RaisePropertyChanged("ActionType", PropertyChanged);
            }
        }

        /// <summary>
        /// Kept as whole units in an int, while LastUpdateTime beside it is a float.
        /// </summary>
        private int _ActionRemainTime;
        public int ActionRemainTime
        {
            get { return _ActionRemainTime; }
            set
            {
                if (_ActionRemainTime == value) return;
                _ActionRemainTime = value;
                this.RaisePropertyChanged("ActionRemainTime", PropertyChanged);
            }
        }

        /// <summary>
        /// Because this field is public it can be written directly, which skips the change check
        /// and raises no PropertyChanged. Use AdsWatched to notify.
        /// </summary>
        public bool _AdsWatched;
        public bool AdsWatched
        {
            get { return _AdsWatched; }
            set
            {
                if (_AdsWatched == value) return;
                _AdsWatched = value;
                this.RaisePropertyChanged("AdsWatched", PropertyChanged);
            }
        }

        public float LastUpdateTime { get; set; }
        public Mail Mail { get; set; }
        public event PropertyChangedEventHandler PropertyChanged;
    }
    #endregion
}
