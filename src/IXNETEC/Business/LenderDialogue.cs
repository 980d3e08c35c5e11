/*
 * One piece of lender text, tied to a lender id and a text type.
 */
namespace IXNETEC.Business
{
    public class LenderDialogue
    {
        public int LenderDialogueId
        {
            get;set;
        }
        public int LenderId { get; set; }
        public string TextType { get; set; }
        public string Text { get; set; }
    }
}
