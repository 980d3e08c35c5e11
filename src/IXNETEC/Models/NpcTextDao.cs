/*
 * Reads the whole NpcText table over the shared static connection and returns each row as a
 * Business.NpcText, built by a private field-by-field copy.
 */
using IXNETEC.Models.DB;
using System.Linq;
using System.Collections.Generic;

namespace IXNETEC.Models
{
	public static class NpcTextDao
	{
		public static IEnumerable<Business.NpcText> GetAll()
		{
			var table = Melsatra.Data.IDataAccessObjectExtensionMethods.Connection.Table<DB.NpcText>().ToList();
			return table.Select(npcText => Map(npcText));
		}

		private static Business.NpcText Map(DB.NpcText npcText)
		{
			return new Business.NpcText()
			{
				NpcTextId = npcText.NpcTextId,
				TraderId = npcText.TraderId,
				NpcTextType = npcText.NpcTextType,
				Text = npcText.Text
			};
		}
	}
}
