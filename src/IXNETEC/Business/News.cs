/*
 * One news item with a name, a news type, an investment id and a price change factor. Description
 * is not stored; it is built from NewsId on first read and then cached, so id 9 gives "News9".
 */
namespace IXNETEC.Business
{
    public class News
    {
        public int NewsId
        {
            get;set;
        }
        public string Name { get; set; }
        string _descriptionKey;
        public string Description
        {
            get
            {
                if (_descriptionKey == null)
                {
                    _descriptionKey = string.Format("News{0}", NewsId);
                }
                return _descriptionKey;
            }
        }
        public string NewsType { get; set; }
        public int InvestmentId { get; set; }
        public int PriceChangeFactor { get; set; }
    }
}
