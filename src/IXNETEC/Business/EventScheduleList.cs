/*
 * Holds event id constants and a per-event lookup from product type to store product id. An
 * EventStoreProductContainer is created for one event and then fed EventStoreProduct rows. Rows
 * for other events are skipped without notice, and lookups return 0 for a type that is missing.
 */
using System.Collections.Generic;

namespace IXNETEC.Business
{
    public class EventIds
    {
        public const int PresitentialEvent = 1;
        public const int SummerGamesEvent = 3;
        public const int SpookyHollowEvent = 4;
        public const int EgyptEvent = 5;
    }
    public class EventStoreProduct
    {
        public int EventStoreProductId { get; set; }
        public int EventId { get; set; }
        public int StoreProductId { get; set; }
        public int Type { get; set; }
    }

    public class EventStoreProductContainer
    {
        private int _eventId;
        public int EventId
        {
            get
            {
                return _eventId;
            }
        }

        private Dictionary<int,int> _typeToStoreProductId;

        private Dictionary<int, int> TypeToStoreProductId
        {
            get
            {
                // The map is created on first use.
                if(_typeToStoreProductId == null)
                {
                    _typeToStoreProductId = new Dictionary<int, int>();
                }
                return _typeToStoreProductId;
            }
        }

        public EventStoreProductContainer(int eventId)
        {
            _eventId = eventId;
        }

        public void AddEventStoreProduct(EventStoreProduct esp)
        {
            if (this.EventId == esp.EventId)
            {
                // Dictionary.Add throws if the same type is added twice for this event, so each
                // type must appear once per event.
                this.TypeToStoreProductId.Add(esp.Type, esp.StoreProductId);
            }
        }

        /// <summary>
        /// 0 means "no product", so a stored product id of 0 cannot be told apart from a missing
        /// type.
        /// </summary>
        public int GetStoreProductIdByType(int type) {
            if (this.TypeToStoreProductId.ContainsKey(type))
            {
                return this.TypeToStoreProductId[type];
            } else {
                return 0;
            }
        }
    }
}
