/*
 * Loads all lender dialogue rows and converts each to a business LenderDialogue, keeping the
 * LenderId link and the text type along with the text itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class LenderDialogueDao
	{
		/// <summary>
		/// Text is passed through as stored, with no trimming or lookup.
		/// </summary>
		static IXNETEC.Business.LenderDialogue Map(DB.LenderDialogue lenderDialogue)
		{
			return new IXNETEC.Business.LenderDialogue
			{				
				LenderDialogueId = lenderDialogue.LenderDialogueId,
				LenderId = lenderDialogue.LenderId,
				TextType = lenderDialogue.TextType,
				Text = lenderDialogue.Text,
			};
		}

		public static IEnumerable<IXNETEC.Business.LenderDialogue> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.LenderDialogue>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.LenderDialogue, IXNETEC.Business.LenderDialogue>(Map));
		}
	}
}
