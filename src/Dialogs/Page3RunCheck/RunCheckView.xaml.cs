/*
 * Code-behind for a WPF view that copies the selected cycler row of a data grid to the clipboard
 * as one tab-separated line. The copy command's CanExecute handler enables it, and its Executed
 * handler passes the sender grid to CopyToClipboard. CopyToClipboard reads the grid's selected
 * item and formats its verification date and state through converters using the current culture.
 */
namespace Ident.Setup.Dialogs.Page3RunCheck
{
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using Ident.Controls.Converter;
    using Ident.Infrastructure.TransferObjects;
    using Ralsatra.ApplicationFramework.Presentation.Converters;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;

    /// <summary>
    /// Interaction logic for RunCheckView.xaml
    /// </summary>
    public partial class RunCheckView : MitavikViewBase, IRunCheckView
    {
        public RunCheckView()
        {
            this.InitializeComponent();
        }

        private void DataGridControlSelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
        }

        private void CyclerCopyCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The command is enabled unconditionally, and ending routing keeps ancestor elements
            // from handling it.
            e.CanExecute = true;
            e.ContinueRouting = false;
        }

        private void CyclerCopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A sender that is not a DataGridControl becomes null here, so nothing is copied.
            this.CopyToClipboard(sender as Xceed.Wpf.DataGrid.DataGridControl);
        }

        private void CopyToClipboard(Xceed.Wpf.DataGrid.DataGridControl dataGrid)
        {
            var stringToSetToCB = new StringBuilder();

            var enumValueConverter = new AttributedEnumValueToStringConverter();
            var nextCalibrationDateConverter = new NextCalibrationDateToStringConverter();
            // The selected item must be a CyclerTO or null, because any other type makes this cast
            // throw.
            var currentReaction = dataGrid == null ? null : (CyclerTO)dataGrid.SelectedItem;
            if (currentReaction == null)
            {
                return;
            }

            // The text has the form "name\tdate\tstate", with no trailing tab or newline.
            stringToSetToCB.Append(currentReaction.CyclerName + "\t");

            var nextCalibration = nextCalibrationDateConverter.Convert(currentReaction.NextVerification, typeof(DateTime?), null, System.Globalization.CultureInfo.CurrentCulture) as string;
            stringToSetToCB.Append(nextCalibration + "\t");

            var calibrationState = enumValueConverter.Convert(currentReaction.CyclerState, typeof(InstrumentState), null, System.Globalization.CultureInfo.CurrentCulture) as string;
            stringToSetToCB.Append(calibrationState);

            Clipboard.SetText(stringToSetToCB.ToString());
        }
    }
}
