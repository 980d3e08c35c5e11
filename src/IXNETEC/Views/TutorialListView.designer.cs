namespace IXNETEC.Views {
    
    
    public partial class TutorialListView : BaseView {
    }
}
