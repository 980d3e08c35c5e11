/*
 * Row type for TableName.TraderInvestment describing one tradable item: its type, currency, float
 * price bounds and change unit, an int Lot, a long MaxTotalPrice with a float reduce portion, a
 * recommend time, a WorldMapId and a Tid string.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TraderInvestment)]
    public class TraderInvestment
    {
        public int TraderInvestmentId { get; set; }
        public string Icon { get; set; }
        public string InvestmentType { get; set; }
        public string CurrencyType { get; set; }
        public float MaxPrice { get; set; }
        public float MinPrice { get; set; }
        public float ChangePriceUnit { get; set; }
        public int Lot { get; set; }
        public long MaxTotalPrice { get; set; }
        public float MaxTotalPriceReducePortion { get; set; }
        public int InvestmentRecommendTime { get; set; }
        public int WorldMapId { get; set; }
        public string Tid { get; set; }
    }
}
