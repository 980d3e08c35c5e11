/*
 * Row type for TableName.TraderUpgrade giving, per TraderRank, Level and WorldMapId, the EarnCoin
 * and Accuracy reached and the upgrade cost as a currency type plus a long amount.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TraderUpgrade)]
    public class TraderUpgrade
    {
        public int TraderUpgradeId { get; set; }
        public int TraderRank { get; set; }
        public int Level { get; set; }
        public int EarnCoin { get; set; }
        public float Accuracy { get; set; }
        public string UpgradeCurrencyType { get; set; }
        public long UpgradeCurrencyCost { get; set; }
        public int WorldMapId { get; set; }
    }
}
