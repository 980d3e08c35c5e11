/*
 * Returns every stored event store product row as a business EventStoreProduct, with its EventId,
 * StoreProductId and Type copied over unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{
  #region Static Method

  public static class EventStoreProductDao
  {
    #region CSV Method

    private static EventStoreProduct Map(DB.EventStoreProduct record)
    {
      return new EventStoreProduct()
      {
        EventStoreProductId = record.EventStoreProductId,
        EventId = record.EventId,
        StoreProductId = record.StoreProductId,
        Type = record.Type
      };
    }

    public static IEnumerable<EventStoreProduct> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.EventStoreProduct>().ToList();

      // Mapping is deferred, so Map runs again on each enumeration.
      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
