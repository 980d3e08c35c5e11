/*
 * One piece of NPC text, tied to a trader id and an NPC text type.
 */
namespace IXNETEC.Business {
    public class NpcText {
        public int NpcTextId
        {
            get;set;
        }
        public int TraderId { get; set; }
        public string NpcTextType { get; set; }
        public string Text { get; set; }
    }
}
