/*
 * Achievement progress record that notifies listeners through INotifyPropertyChanged when Rating
 * or Amount changes. The id, the type and the linked Achievement are plain properties that raise
 * nothing.
 */
using System.ComponentModel;
using UnityEngine;

namespace IXNETEC.Business
{
    public class UserAchievement : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private int _Rating;
        private long _Amount;

        public int UserAchievementId { get; set; }
        public string AchievementType { get; set; }

        public int Rating
        {
            get { return _Rating; }
            set
            {
                // Equal values return early, so only a real change reaches RaisePropertyChanged,
                // which receives the property name and the current handler.
                if (_Rating == value)
                    return;

                _Rating = value;
                this.RaisePropertyChanged("Rating", PropertyChanged);
            }
        }

        public long Amount
        {
            get { return _Amount; }
            set
            {
                // Same early return as Rating.
                if (_Amount == value)
                    return;

                _Amount = value;
                this.RaisePropertyChanged("Amount", PropertyChanged);
            }
        }

        public Achievement Achievement { get; set; }
    }
}
