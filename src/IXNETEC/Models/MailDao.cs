/*
 * Loads every mail row and maps it to a business Mail. Its type, amount, duration, chance, ads
 * flag and Unique value are copied unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melsatra.Data;

namespace IXNETEC.Models
{
	public static class MailDao
	{
		static IXNETEC.Business.Mail Map(DB.Mail mail)
		{
			return new IXNETEC.Business.Mail
			{				
				MailId = mail.MailId,
				Description = mail.Description,
				MailType = mail.MailType,
				WatchAds = mail.WatchAds,
				Amount = mail.Amount,
				Duration = mail.Duration,
				Chance = mail.Chance,
				Unique = mail.Unique,
			};
		}

		/// <summary>
		/// The query runs at once, while Map runs lazily on each enumeration.
		/// </summary>
		public static IEnumerable<IXNETEC.Business.Mail> GetAll()
		{
			var query = IDataAccessObjectExtensionMethods.Connection.Table<IXNETEC.Models.DB.Mail>().ToList();
			return query.Select(new Func<IXNETEC.Models.DB.Mail, IXNETEC.Business.Mail>(Map));
		}
	}
}
