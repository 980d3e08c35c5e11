/*
 * Three dialog type strings plus a key builder.
 */
namespace IXNETEC.Business
{
    public class TraderDialogType
    {
        public const string Buy = "Buy";
        public const string SellProfit = "SellProfit";
        public const string SellLoss = "SellLoss";

        /// <summary>
        /// Type comes before id: (3, SellLoss) gives TraderSellLoss3.
        /// </summary>
        public static string GetDialogKey(int traderId, string type)
        {
            return string.Format("Trader{0}{1}", type, traderId);
        }
    }
}
