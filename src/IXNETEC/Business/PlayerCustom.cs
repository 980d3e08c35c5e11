/*
 * Holds one player customization item: gender, slot type, skill bonus, unlock rule and image. The
 * name and type keys are built on first read and then cached. Helpers test UnlockType against the
 * PlayerCustomUnlockType strings, and GetDisplaySpriteName turns ImageName into a sprite name
 * based on the slot.
 */
using System;

namespace IXNETEC.Business
{
    public class PlayerCustom
    {
        public int PlayerCustomId
        {
            get;set;
        }
        public int Sequence { get; set; }
        string _itemNameKey;
        public string ItemName {
            get
            {
                if (_itemNameKey == null) {
                    _itemNameKey = string.Format("PlayerCustomName{0}", PlayerCustomId);
                }
                return _itemNameKey;
            }
        }
        public string Gender { get; set; }
        public string Type { get; set; }
        string _typeKey;
        /// <summary>
        /// Built from Type rather than the id, so Type "Head" gives "PlayerCustomHead". The key is
        /// not rebuilt if Type changes after the first read.
        /// </summary>
        public string TypeKey
        {
            get
            {
                if (_typeKey == null) {
                    _typeKey = string.Format("PlayerCustom{0}", Type);
                }
                return _typeKey;
            }
        }
        public int SkillId { get; set; }
        public float SkillAmount { get; set; }
        public int SkillRank { get; set; }
        public string UnlockType { get; set; }
        public string UnlockValue { get; set; }
        public string ImageName { get; set; }
        public Skill PlayerCustomSkill { get; set; }

        /// <summary>
        /// Achievement items return 0 without parsing. Otherwise UnlockValue is parsed as a long,
        /// and any failure (null, non-numeric or out of range) leaves 0. For example, "2500" gives
        /// 2500 and "abc" gives 0.
        /// </summary>
        public long GetIntUnlockValue () {
            if (UnlockType == PlayerCustomUnlockType.Achievement) {
                return 0;
			}
            long unlockValue = 0;
            long.TryParse(UnlockValue, out unlockValue);
            return unlockValue;
        }

        /// <summary>
        /// True for MaxCoin, Achievement, Event and Daily, and false for any other value or null.
        /// MaxCoin's string is "Max Coin" with a space, so data must match that spelling exactly.
        /// </summary>
        public bool IsClaimCustom () {
            return UnlockType == PlayerCustomUnlockType.MaxCoin || 
                UnlockType == PlayerCustomUnlockType.Achievement ||
                UnlockType == PlayerCustomUnlockType.Event ||
                UnlockType == PlayerCustomUnlockType.Daily;
        }

        public bool IsCoin () {
            return UnlockType == PlayerCustomUnlockType.Coin;
        }

        public bool IsGem() {
            return UnlockType == PlayerCustomUnlockType.Gem;
        }

        public bool IsLearning () {
            return UnlockType == PlayerCustomUnlockType.Learning;
        }

        /// <summary>
        /// An item marked Both passes both ForMale and ForFemale, while a null or unknown Gender
        /// passes neither.
        /// </summary>
        public bool ForMale() {
            return Gender == PlayerCustomGender.Male || Gender == PlayerCustomGender.Both;
        }

        public bool ForFemale() {
            return Gender == PlayerCustomGender.Female || Gender == PlayerCustomGender.Both;
        }

        /// <summary>
        /// Adds a suffix based on Type. ImageName "hat01" gives "hat01_accessory_front_3" for
        /// Accessory and "hat01_1" for Fire, and any other Type returns an empty string.
        /// </summary>
        public string GetDisplaySpriteName() {
            string spriteName = string.Empty;
            if (Type == PlayerCustomType.Accessory) {
                spriteName = string.Format ("{0}_accessory_front_3", ImageName);
            } else if (Type == PlayerCustomType.Fire) {
                spriteName = string.Format ("{0}_1", ImageName);
            } else if (Type == PlayerCustomType.Head) {
                spriteName = string.Format ("{0}_head_front_3", ImageName);
            } else if (Type == PlayerCustomType.Body) {
                spriteName = string.Format ("{0}_stand_body_front_3", ImageName);
            }
            return spriteName;
        }
    }
}
