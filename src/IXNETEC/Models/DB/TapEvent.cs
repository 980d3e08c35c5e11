/*
 * Maps rows of tap_event to objects; each row holds two int multipliers, three numbered portion
 * and multiplier float pairs, and a cooldown time.
 */
using SQLite4Unity3d;

namespace IXNETEC.Models.DB
{
    [Table("tap_event")]
    public class TapEvent : Melsatra.Data.IDataAccessObject
    {
        [AutoIncrement, PrimaryKey, Column("tap_event_id")]
        public int TapEventId { set; get; }
        [Column("sequence")]
        public int Sequence { set; get; }
        [Column("coin_tap_multiplier")]
        public int CoinTapMultiplier { set; get; }
        [Column("trader_earn_coin_multiplier")]
        public int TraderEarnCoinMultiplier { set; get; }
        /// <summary>
        /// The three numbered portion and multiplier pairs are separate columns, so a fourth pair
        /// would need a new column and property.
        /// </summary>
        [Column("cooldown_portion_1")]
        public float CooldownPortion1 { set; get; }
        [Column("cooldown_multiplier_1")]
        public float CooldownMultiplier1 { set; get; }
        [Column("cooldown_portion_2")]
        public float CooldownPortion2 { set; get; }
        [Column("cooldown_multiplier_2")]
        public float CooldownMultiplier2 { set; get; }
        [Column("cooldown_portion_3")]
        public float CooldownPortion3 { set; get; }
        [Column("cooldown_multiplier_3")]
        public float CooldownMultiplier3 { set; get; }
        /// <summary>
        /// The library maps by the Column attribute, so this property's spelling can differ from
        /// cooldown_time, and renaming the property leaves the stored column unchanged.
        /// </summary>
        [Column("cooldown_time")]
        public int CoolDownTime { set; get; }
    }
}
