/*
 * Code-behind of the kit information step's view; the constructor only calls InitializeComponent
 * to build the content its XAML defines.
 */
namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for KitInformationView.xaml
    /// </summary>
    public partial class KitInformationView : MitavikViewBase, IKitInformationView
    {
        public KitInformationView()
        {
            this.InitializeComponent();
        }
    }
}
