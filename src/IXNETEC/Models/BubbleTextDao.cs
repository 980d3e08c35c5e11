/*
 * Loads all bubble text rows from the shared connection and converts each one into a business
 * BubbleText through the private Map.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;
using IXNETEC.Business;

namespace IXNETEC.Models
{

  #region Static Method

  public static class BubbleTextDao
  {

    #region CSV Method

    private static BubbleText Map(DB.BubbleText bubbleText)
    {
      return new BubbleText()
      {
        BubbleTextId = bubbleText.BubbleTextId,
        BubbleTextKey = bubbleText.BubbleTextKey,
        BubbleTextType = bubbleText.BubbleTextType,
        BubbleCharacterType = bubbleText.BubbleCharacterType,
        TraderId = bubbleText.TraderId,
        Text = bubbleText.Text
      };
    }

    public static IEnumerable<BubbleText> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.BubbleText>().ToList();

      // Map runs again on each enumeration, and each pass yields new objects. An empty table gives
      // an empty sequence.
      return list.Select(Map);
    }

    #endregion
  }

  #endregion
}
