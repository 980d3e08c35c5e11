/*
 * Row type for TableName.TapEvent with a Sequence value, int coin and earn multipliers, three
 * numbered pairs of float cooldown portion and multiplier, and an int CoolDownTime.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TapEvent)]
    public class TapEvent
    {
        public int TapEventId { get; set; }
        public int Sequence { get; set; }
        public int CoinTapMultiplier { get; set; }
        public int TraderEarnCoinMultiplier { get; set; }
        public float CooldownPortion1 { get; set; }
        public float CooldownMultiplier1 { get; set; }
        public float CooldownPortion2 { get; set; }
        public float CooldownMultiplier2 { get; set; }
        public float CooldownPortion3 { get; set; }
        public float CooldownMultiplier3 { get; set; }
        public int CoolDownTime { get; set; }
    }
}
