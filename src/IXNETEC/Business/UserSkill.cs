/*
 * Holds a player's skill: its level, lock flag, current action with remaining time, the linked
 * Skill and upgrade data, and the hold cooldown timers. Level, ActionType, ActionRemainTime and
 * Locked raise PropertyChanged only on an actual change; the other members are plain.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace IXNETEC.Business
{
	public class UserSkill: INotifyPropertyChanged
    {
		public int UserSkillId { get; set; }
		public int SkillId { get; set; }
        public int Level { 
			get { return _Level; }
			set { if (_Level != value) { _Level = value; PropertyChangedExtensions.RaisePropertyChanged (this, "Level", PropertyChanged); } } 
		}
		private int _Level;
        public string ActionType { 
			get { return _ActionType; }
			set { if (_ActionType != value) { _ActionType = value; PropertyChangedExtensions.RaisePropertyChanged(this, "ActionType", PropertyChanged); } } 
		}
		private string _ActionType;
        public int ActionRemainTime { 
			get { return _ActionRemainTime; }
			set { if (_ActionRemainTime != value) { _ActionRemainTime = value; PropertyChangedExtensions.RaisePropertyChanged (this, "ActionRemainTime", PropertyChanged); } } 
		}
		private int _ActionRemainTime;
        public int WorldMapId { get; set; }
        public float LastUpdateTime { get; set; }
        public float HoldingCoolDownTime { get; set; }
        public float HoldingCoolDownRemainTime { get; set; }
        public float HoldingLastUpdateTime { get; set; }
		
        public Skill Skill { get; set; }
		public SkillUpgrade CurrentSkillUpgrade { get; set; }
		public SkillUpgrade NextSkillUpgrade { get; set; }
		/// <summary>
		/// Public field, created empty for each instance, mapping int keys to long costs.
		/// </summary>
		public Dictionary<int, long> StepUpgradeCost = new Dictionary<int, long> ();
		public bool Locked { 
			get { return _Locked; }
			set { if (_Locked != value) { _Locked = value; PropertyChangedExtensions.RaisePropertyChanged (this, "Locked", PropertyChanged); } } 
		}
        private bool _Locked;
		public event PropertyChangedEventHandler PropertyChanged;

        public override string ToString ()
		{
			return string.Format ("[UserSkill: UserSkillId={0}]", UserSkillId);
		}

        public bool IsActivePlayerSkill()
        {
            // Returns false for BossTap and skill ids 102, 103 and 104. Otherwise it returns true
            // only when Skill is set and its DisplayLocation equals "Menu". The null check runs
            // before DisplayLocation is read, so a missing Skill returns false instead of
            // throwing.
            return SkillId != PlayerSkillId.BossTap && SkillId != 102 && SkillId != 103 && SkillId != 104 && Skill != null && Skill.DisplayLocation == "Menu";
        }
    }
}
