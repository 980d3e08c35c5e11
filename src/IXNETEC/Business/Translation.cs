using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    /// <summary>
    /// Translation class to be used for all UI text translation.
    /// </summary>
    [Table(TableName.Translation)]
    public class Translation
    {
        public string En { get; set; }
        public string Zhtw { get; set; }
        public string Zhcn { get; set; }

        /// <summary>
        /// The first member, none, is the enum's default (0), so an unset Language reads as none.
        /// </summary>
        public enum Language { none, en, zhtw, zhcn, jp, fr, ptbr, kr };
    }
}
