/*
 * Code-behind for the rack id scan dialog, with one extra handler besides setup.
 */
namespace Ident.Setup.Dialogs.ScanAssayRackIdDialog
{
    using System.Windows;
    using System.Windows.Controls;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Ralsatra.Theme.Controls;

    public partial class ScanAssayRackIdView : MitavikViewBase, IScanAssayRackIdView
    {
        public ScanAssayRackIdView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Event handler that puts keyboard focus on the txtRackId box.
        /// </summary>
        private void FocusTextBox(object sender, RoutedEventArgs e)
        {
            txtRackId.Focus();
        }
    }
}
