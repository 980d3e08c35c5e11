/*
 * Describes one row of the SQLite table decoration, the widest table here, binding each property
 * to a snake_case column through SQLite4Unity3d attributes. The class has no logic: prices,
 * discounts, earnings, skill values and the columns named for theme, skill and world map ids are
 * all plain values read and written as they stand.
 */
using SQLite4Unity3d;
using Melsatra.Data;

namespace IXNETEC.Models.DB
{
    [Table("decoration")]
    public class Decoration : IDataAccessObject
    {
        /// <summary>
        /// SQLite assigns this key on insert; PrefabId is an ordinary column and not part of the
        /// key.
        /// </summary>
        [Column("decoration_id"), PrimaryKey, AutoIncrement]
        public int DecorationId { get; set; }

        [Column("prefab_id")]
        public int PrefabId { get; set; }

        [Column("sequence")]
        public int Sequence { get; set; }

        [Column("name")]
        public string Name { get; set; }

        [Column("description")]
        public string Description { get; set; }

        [Column("sell_dialog")]
        public string SellDialog { get; set; }

        [Column("decoration_type")]
        public string DecorationType { get; set; }

        /// <summary>
        /// SQLite has no boolean type, so SQLite4Unity3d stores this and the other bool columns as
        /// integers.
        /// </summary>
        [Column("can_remove")]
        public bool CanRemove { get; set; }

        [Column("default")]
        public bool Default { get; set; }

        [Column("trader_only")]
        public bool TraderOnly { get; set; }

        [Column("image")]
        public string Image { get; set; }

        [Column("prefab")]
        public string Prefab { get; set; }

        [Column("currency_type")]
        public string CurrencyType { get; set; }

        [Column("currency_amount")]
        public long CurrencyAmount { get; set; }

        /// <summary>
        /// Both discount bounds are stored as floats, and no check in this class keeps MinDiscount
        /// at or below MaxDiscount.
        /// </summary>
        [Column("min_discount")]
        public float MinDiscount { get; set; }

        [Column("max_discount")]
        public float MaxDiscount { get; set; }

        [Column("earn_currency_type")]
        public string EarnCurrencyType { get; set; }

        [Column("earn_currency_amount")]
        public int EarnCurrencyAmount { get; set; }

        [Column("earn_cooldown_time")]
        public int EarnCooldownTime { get; set; }

        [Column("decoration_trader_chance")]
        public float DecorationTraderChance { get; set; }

        [Column("theme_id")]
        public int ThemeId { get; set; }

        [Column("skill_id")]
        public int SkillId { get; set; }

        [Column("skill_amount")]
        public float SkillAmount { get; set; }

        [Column("skill_rank")]
        public int SkillRank { get; set; }

        [Column("world_map_id")]
        public int WorldMapId { get; set; }

        [Column("new_player_only")]
        public bool NewPlayerOnly { get; set; }
    }
}
