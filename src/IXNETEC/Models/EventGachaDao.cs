/*
 * Reads all event gacha rows and maps each one into a business EventGacha, carrying its Chance
 * weight and item fields over unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{

  #region Static Method

  public static class EventGachaDao
  {

    #region CSV Method

    private static EventGacha Map(DB.EventGacha eventGacha)
    {
      return new EventGacha()
      {
        EventGachaId = eventGacha.EventGachaId,
        ItemName = eventGacha.ItemName,
        ItemRareType = eventGacha.ItemRareType,
        ItemType = eventGacha.ItemType,
        ItemId = eventGacha.ItemId,
        EventCode = eventGacha.EventCode,
        EventId = eventGacha.EventId,
        Chance = eventGacha.Chance
      };
    }

    public static IEnumerable<EventGacha> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.EventGacha>().ToList();

      // Because the mapping is deferred, each enumeration of the result creates new EventGacha
      // objects from the same in-memory list.
      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
