/*
 * Holds one index company's settings: unlock cost and currency, price multiplier, lot cap,
 * cooldown, gem recovery, target-refresh bounds and display order. Its name and description are
 * not stored; each is a text key built from the id on first read and then cached in its own
 * private field.
 */
namespace IXNETEC.Business
{
    public class IndexCompany
    {
        public int IndexCompanyId
        {
            get;set;
        }
        string _compnayNameKey;
        /// <summary>
        /// Builds the key from the id on first read, so id 3 gives "IndexCompany3". Set
        /// IndexCompanyId before the first read, because the cached key is never rebuilt.
        /// </summary>
        public string CompanyName
        {
            get
            {
                if (_compnayNameKey == null) {
                    _compnayNameKey = string.Format("IndexCompany{0}", IndexCompanyId);
                }
                return _compnayNameKey;
            }
        }
        string _companyDescriptionKey;
        public string CompanyDescription
        {
            get
            {
                if (_companyDescriptionKey == null)
                {
                    _companyDescriptionKey = string.Format("IndexCompanyDescription{0}", IndexCompanyId);
                }
                return _companyDescriptionKey;
            }
        }
        public int MinTargetRefreshCount { get; set; }
        public int MaxTargetRefreshCount { get; set; }
        public string UnlockCurrencyType { get; set; }
        public long UnlockAmount { get; set; }
        public float PriceMultiplier { get; set; }
        public int MaxLot { get; set; }
        public string Icon { get; set; }
        public int CooldownTime { get; set; }
        public int UpgradeSkillId { get; set; }
        public int RecoverGem { get; set; }
        public int Sequence { get; set; }
    }
}
