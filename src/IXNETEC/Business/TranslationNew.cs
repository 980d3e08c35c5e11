/*
 * Row type for TableName.TranslationNew holding one Key with seven language string columns: Eng,
 * Cn, Zh, Jp, Fr, Ptbr and Kr.
 */
using OutdatedSQLite;
using UnityEngine;

namespace IXNETEC.Business
{
    [Table(TableName.TranslationNew)]
    public class TranslationNew
    {
        public int TranslationId { get; set; }
        public string Key { get; set; }
        public string Eng { get; set; }
        public string Cn { get; set; }
        public string Zh { get; set; }
        public string Jp { get; set; }
        public string Fr { get; set; }
        public string Ptbr { get; set; }
        public string Kr { get; set; }
    }
}
