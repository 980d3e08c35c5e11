/*
 * Loads every stored trader dialog row and turns each into a business object; nothing is cached or
 * written back.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TraderDialogDao
  {
    private static Business.TraderDialog Map(DB.TraderDialog traderDialog)
    {
      var dialog = new Business.TraderDialog
      {
        TraderDialogId = traderDialog.TraderDialogId,
        TraderId = traderDialog.TraderId,
        TraderDialogType = traderDialog.TraderDialogType,
        Dialog = traderDialog.Dialog,
      };

      return dialog;
    }

    public static IEnumerable<Business.TraderDialog> GetAll()
    {
      // ToList reads the whole table at once, but the Select below is lazy, so each enumeration of
      // the result builds fresh business objects.
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TraderDialog>().ToList();

      return list.Select(Map);
    }
  }
}
