/*
 * String names for three kinds of lender dialogue text: a borrow line, payment success and payment
 * failure.
 */
namespace IXNETEC.Business
{
    public class LendDialogTextType
    {
        public const string BorrowDialogue = "BorrowDialogue";
        public const string PaymentSuccess = "PaymentSuccess";
        public const string PaymentFail = "PaymentFail";
    }
}
