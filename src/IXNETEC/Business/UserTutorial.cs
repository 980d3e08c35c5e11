using System.ComponentModel;

namespace IXNETEC.Business {
    /// <summary>
    /// A tutorial step the player has reached. ActionType raises only on a real change.
    /// </summary>
    public class UserTutorial : INotifyPropertyChanged {
        public int UserTutorialId { get; set; }
        public string TutorialName { get; set; }
        public string RequireTutorialName { get; set; }
        private string _ActionType;
        public string ActionType {
            get { return _ActionType; }
            set { if (_ActionType != value) { _ActionType = value; PropertyChangedExtensions.RaisePropertyChanged(this, "ActionType", PropertyChanged); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
