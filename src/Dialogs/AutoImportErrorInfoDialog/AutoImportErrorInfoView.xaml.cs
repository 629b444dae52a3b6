/*
 * Code-behind of the AutoImportErrorInfoView markup: a MitavikViewBase implementing
 * IAutoImportErrorInfoView whose constructor only builds the content the XAML declares.
 */
namespace Ident.Setup.Dialogs.AutoImportErrorInfoDialog
{
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for AutoImportErrorInfoView.xaml
    /// </summary>
    public partial class AutoImportErrorInfoView : MitavikViewBase, IAutoImportErrorInfoView
    {
        public AutoImportErrorInfoView()
        {
            this.InitializeComponent();
        }
    }
}
