/*
 * Serves two translation tables: GetAll reads the three-language table and GetAllNew reads the
 * keyed table with seven language columns, each through its own Map overload. Neither method
 * caches anything.
 */
namespace IXNETEC.Models
{
  using System.Collections.Generic;
  using System.Linq;
  using Melsatra.Data;

  public static class TranslationDao
  {
    private static Business.Translation Map(DB.Translation translation)
    {
      var userData = new Business.Translation
      {
        En = translation.En,
        Zhcn = translation.Zhcn,
        Zhtw = translation.Zhtw,
      };

      return userData;
    }

    private static Business.TranslationNew Map(DB.TranslationNew translation)
    {
      var userData = new Business.TranslationNew
      {
        Key = translation.Key,
        Eng = translation.Eng,
        Cn = translation.Cn,
        Zh = translation.Zh,
        Jp = translation.Jp,
        Fr = translation.Fr,
        Ptbr = translation.Ptbr,
        Kr = translation.Kr,
      };

      return userData;
    }

    public static IEnumerable<Business.Translation> GetAll()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.Translation>().ToList();

      // Map is overloaded; passing the method group to Select picks the overload whose parameter
      // matches DB.Translation, and the call in GetAllNew picks the DB.TranslationNew one.
      return list.Select(Map);
    }

    public static IEnumerable<Business.TranslationNew> GetAllNew()
    {
      var list = IDataAccessObjectExtensionMethods.Connection.Table<DB.TranslationNew>().ToList();

      return list.Select(Map);
    }
  }
}
