/*
 * Code-behind of the ErrorWarningInfoView markup: a MitavikViewBase implementing
 * IErrorWarningInfoView whose constructor only builds the XAML-declared content.
 */
namespace Ident.Setup.Dialogs.ErrorWarningInfoDialog
{
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for ErrorWarningInfoView.xaml
    /// </summary>
    public partial class ErrorWarningInfoView : MitavikViewBase, IErrorWarningInfoView
    {
        public ErrorWarningInfoView()
        {
            this.InitializeComponent();
        }
    }
}
