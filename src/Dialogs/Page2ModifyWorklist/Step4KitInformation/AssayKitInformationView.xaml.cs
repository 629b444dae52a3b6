/*
 * Code-behind of the view for one assay's kit information tab; the constructor only loads the
 * content its XAML defines.
 */
namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for AssayKitInformationView.xaml
    /// </summary>
    public partial class AssayKitInformationView : MitavikViewBase, IAssayKitInformationTabView
    {
        public AssayKitInformationView()
        {
            this.InitializeComponent();
        }
    }
}
