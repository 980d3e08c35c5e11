/*
 * Pairs a lender id with its counts of successful and failed returns; TotalReturnCount is their
 * sum, and Lender holds the lender's shared data.
 */
namespace IXNETEC.Business
{
    #region UserLender
    public class UserLender
    {
        public int LenderId { get; set; }
        public int SuccessReturnCount { get; set; }
        public int FailReturnCount { get; set; }

        public int TotalReturnCount //參與次數
        {
            get { return SuccessReturnCount + FailReturnCount; }
        }

        public Lender Lender;
    }
    #endregion
}
