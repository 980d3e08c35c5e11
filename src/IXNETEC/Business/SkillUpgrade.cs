/*
 * Row type for the table named by TableName.SkillUpgrade, one record per SkillId and Level, with a
 * cost given as a currency type plus a long amount and float Amount, int Duration and int
 * CooldownTime values.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.SkillUpgrade)]
    public class SkillUpgrade
    {
        public int SkillUpgradeId { get; set; }
        public int SkillId { get; set; }
        public int Level { get; set; }
        public string CurrencyType { get; set; }
        public long CurrencyCost { get; set; }
        public float Amount { get; set; }
        public int Duration { get; set; }
        public int CooldownTime { get; set; }
    }
}
