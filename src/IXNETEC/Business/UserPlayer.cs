/*
 * Holds the player character's state for binding to views. It mixes two kinds of notifying
 * properties. PlayerCharacterId, ActionType, ActionRemainTime, TapCountPerSecond and WalkUpFlag
 * raise PropertyChanged only when the value changes. PopEarnCoin, the Trigger properties and
 * ActiveSkillId raise it on every assignment. The second kind works as a pulse: writing the same
 * value twice notifies twice, so listeners should not treat them as plain state.
 */
using System.ComponentModel;

namespace IXNETEC.Business
{
    #region UserPlayer
    public class UserPlayer : INotifyPropertyChanged
    {

        #region Properties
        public int UserPlayerId { get; set; }

        private int _PlayerCharacterId;
        public int PlayerCharacterId
        {
            get { return _PlayerCharacterId; }
            set
            {
                if (_PlayerCharacterId == value) return;
                _PlayerCharacterId = value;
                this.RaisePropertyChanged("PlayerCharacterId", PropertyChanged);
            }
        }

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
        /// Kept as whole units in an int, while LastUpdateTime below is a float.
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
        /// Plain auto-property with no notification, unlike the values around it.
        /// </summary>
        public float LastUpdateTime { get; set; }

        private int _TapCountPerSecond;
        public int TapCountPerSecond
        {
            get { return _TapCountPerSecond; }
            set
            {
                if (_TapCountPerSecond == value) return;
                _TapCountPerSecond = value;
                this.RaisePropertyChanged("TapCountPerSecond", PropertyChanged);
            }
        }

        /// <summary>
        /// No equality check, so each assignment reaches listeners even when the value is
        /// unchanged.
        /// </summary>
        private int _PopEarnCoin;
        public int PopEarnCoin
        {
            get { return _PopEarnCoin; }
            set { _PopEarnCoin = value; this.RaisePropertyChanged("PopEarnCoin", PropertyChanged); }
        }

        private int _TriggerMassiveCoin;
        public int TriggerMassiveCoin
        {
            get { return _TriggerMassiveCoin; }
            set { _TriggerMassiveCoin = value; this.RaisePropertyChanged("TriggerMassiveCoin", PropertyChanged); }
        }

        private int _TriggerEarnLearning;
        public int TriggerEarnLearning
        {
            get { return _TriggerEarnLearning; }
            set { _TriggerEarnLearning = value; this.RaisePropertyChanged("TriggerEarnLearning", PropertyChanged); }
        }

        private int _TriggerPopLearning;
        public int TriggerPopLearning
        {
            get { return _TriggerPopLearning; }
            set { _TriggerPopLearning = value; this.RaisePropertyChanged("TriggerPopLearning", PropertyChanged); }
        }

        private int _TriggerPopGem;
        public int TriggerPopGem
        {
            get { return _TriggerPopGem; }
            set { _TriggerPopGem = value; this.RaisePropertyChanged("TriggerPopGem", PropertyChanged); }
        }

        private int _TriggerPopToken;
        public int TriggerPopToken
        {
            get { return _TriggerPopToken; }
            set { _TriggerPopToken = value; this.RaisePropertyChanged("TriggerPopToken", PropertyChanged); }
        }

        /// <summary>
        /// Also raised on every set, including null or repeated text.
        /// </summary>
        private string _TriggerBubbleText;
        public string TriggerBubbleText
        {
            get { return _TriggerBubbleText; }
            set { _TriggerBubbleText = value; this.RaisePropertyChanged("TriggerBubbleText", PropertyChanged); }
        }

        /// <summary>
        /// A bool pulse: setting true twice in a row notifies twice, so listeners see each
        /// assignment rather than only a change of state.
        /// </summary>
        private bool _TriggerBuff;
        public bool TriggerBuff
        {
            get { return _TriggerBuff; }
            set { _TriggerBuff = value; this.RaisePropertyChanged("TriggerBuff", PropertyChanged); }
        }

        /// <summary>
        /// Starts as true, while the other fields start at their defaults. Because the setter
        /// checks for a change, setting true on a new instance raises nothing.
        /// </summary>
        private bool _WalkUpFlag = true;
        public bool WalkUpFlag
        {
            get { return _WalkUpFlag; }
            set
            {
                if (_WalkUpFlag == value) return;
                _WalkUpFlag = value;
                this.RaisePropertyChanged("WalkUpFlag", PropertyChanged);
            }
        }

        /// <summary>
        /// Raised on every assignment, so selecting the current skill id again still notifies.
        /// </summary>
        private int _ActiveSkillId;
        public int ActiveSkillId
        {
            get { return _ActiveSkillId; }

            set { _ActiveSkillId = value; this.RaisePropertyChanged("ActiveSkillId", PropertyChanged); }
        }

        private bool _triggerEquip;
        public bool TriggerEquip
        {
            get { return _triggerEquip; }

            set { _triggerEquip = value; this.RaisePropertyChanged("TriggerEquip", PropertyChanged); }
        }

        /// <summary>
        /// The two tap-progress gains follow the same notify-on-every-set rule as the other Trigger
        /// values.
        /// </summary>
        private int _TriggerTapGemProgressGain;
        public int TriggerTapGemProgressGain
        {
            get { return _TriggerTapGemProgressGain; }
            set { _TriggerTapGemProgressGain = value; this.RaisePropertyChanged("TriggerTapGemProgressGain", PropertyChanged); }
        }

        private int _TriggerTapTokenProgressGain;
        public int TriggerTapTokenProgressGain
        {
            get { return _TriggerTapTokenProgressGain; }
            set { _TriggerTapTokenProgressGain = value; this.RaisePropertyChanged("TriggerTapTokenProgressGain", PropertyChanged); }
        }
        #endregion



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only character id 101 counts as male. Every other id, including 0 before the id is set,
        /// returns false.
        /// </summary>
        public bool IsMale()
        {
            return PlayerCharacterId == 101;
        }
    }
    #endregion
}
