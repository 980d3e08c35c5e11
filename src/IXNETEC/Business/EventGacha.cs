/*
 * Defines an event gacha prize row and the string values for its rarity and item type.
 */
namespace IXNETEC.Business {

    public class EventGacha {

        public int EventGachaId { get; set; }
        public string ItemName { get; set; }
        /// <summary>
        /// EventData.BonusItem picks the row whose value equals Bonus.
        /// </summary>
        public string ItemRareType { get; set; }
        public string ItemType { get; set; }
        public int ItemId { get; set; }
        public string EventCode { get; set; }
        public int EventId { get; set; }
        /// <summary>
        /// A weight that EventData.GetRandomEventGacha compares against the event's total chance,
        /// so it need not be a fraction of 1.
        /// </summary>
        public float Chance { get; set; }
    }


    public class EventGachaItemRareType
	{

	    public const string Normal = "Normal";
	    public const string Rare = "Rare";
	    public const string Bonus = "Bonus";
	}
    public class EventGachaItemType
	{

	    public const string Decoration = "Decoration";
	    public const string Trader = "Trader";
	    public const string PlayerCustom = "PlayerCustom";
	}
}
