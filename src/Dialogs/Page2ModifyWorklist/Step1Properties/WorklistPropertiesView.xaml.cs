/*
 * Code-behind of the WorklistPropertiesView markup: a MitavikViewBase implementing
 * IWorklistPropertiesView whose constructor only builds the XAML-declared content.
 */
namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties
{
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for WorklistPropertiesView.xaml
    /// </summary>
    public partial class WorklistPropertiesView : MitavikViewBase, IWorklistPropertiesView
    {
        public WorklistPropertiesView()
        {
            this.InitializeComponent();
        }
    }
}
