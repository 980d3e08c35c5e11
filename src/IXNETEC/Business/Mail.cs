/*
 * One mail entry: its type and stored description, an amount and duration, a chance, a watch-ads
 * flag and a uniqueness flag.
 */
namespace IXNETEC.Business
{
    public class Mail
    {
        public int MailId
        {
            get;set;
        }
        public string Description { get; set; }
        public string MailType { get; set; }
        public bool WatchAds { get; set; }
        public float Amount { get; set; }
        public int Duration { get; set; }
        public float Chance { get; set; }
        public bool Unique { get; set; }
        string _mailBuffDescriptionKey;
        /// <summary>
        /// Key built from MailId on first read and then cached, so id 4 gives
        /// "MailBuffDescription4". It is separate from the stored Description.
        /// </summary>
        public string MailBuffDescription
        {
            get
            {
                if (_mailBuffDescriptionKey == null)
                {
                    _mailBuffDescriptionKey = string.Format("MailBuffDescription{0}", MailId);
                }
                return _mailBuffDescriptionKey;
            }
        }
    }
}
