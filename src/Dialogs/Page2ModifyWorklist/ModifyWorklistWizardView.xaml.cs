/*
 * Code-behind for the worklist wizard view. Clicking a step marker asks the wizard view model to
 * jump to the page bound to that marker.
 */
namespace Ident.Setup.Dialogs.Page2ModifyWorklist
{
    using System.Windows;
    using System.Windows.Controls;
    using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Ralsatra.ApplicationFramework.Presentation.Utility;

    public partial class ModifyWorklistWizardView : MitavikViewBase, IModifyWorklistWizardView
    {
        public ModifyWorklistWizardView()
        {
            this.InitializeComponent();
        }

        private void StepMarkerClick(object sender, RoutedEventArgs e)
        {
            using (new WaitCursorBlock())
            {
                // This is a hard cast: a DataContext of another type throws, while a null one is
                // skipped below.
                WizardViewModelBase dataContext = (WizardViewModelBase) base.DataContext;
                if (dataContext != null)
                {
                    // The clicked marker's own DataContext is taken as the target page view model.
                    IWizardPageViewModel parameter = (IWizardPageViewModel) ((FrameworkElement) sender).DataContext;
                    dataContext.MoveToPageCommand.Execute(parameter);
                }
            }
        }
    }
}
