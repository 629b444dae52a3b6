/*
 * Code-behind for the kit barcode dialog view that allows only digits in the barcode text box, for
 * typed and pasted text alike, and moves focus on Enter according to the view model's validity
 * flag. Typed text is filtered in a preview handler through IsTextAllowed. Pasted text is filtered
 * by a pasting handler that is created once in the constructor and attached to the text box from
 * TbBarcode_PreviewExecuted.
 */
using System.Windows;
using System.Windows.Controls;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.ScanKitBarcodeDialog
{
    /// <summary>
    /// Interaction logic for ScanKitBarcodeView.xaml
    /// </summary>
    public partial class ScanKitBarcodeView : MitavikViewBase, IScanKitBarcodeView
    {
        #region Ctor

        public ScanKitBarcodeView()
        {
            // The delegate is built once and kept in a field so that TbBarcode_PreviewExecuted
            // removes and re-adds the same instance; a new delegate on each call would not match
            // the one being removed.
            this.pasteHandler = new DataObjectPastingEventHandler(this.OnPaste);

            InitializeComponent();
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Casts the base view model to the concrete type and throws InvalidCastException if
        /// another view model type is bound.
        /// </summary>
        private ScanKitBarcodeViewModel ViewModel
        {
            get
            {
                return (ScanKitBarcodeViewModel)base.ViewModel;
            }
        }

        /// <summary>
        /// Handles the tbbarcode setfocus task.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void FocusTextBox(object sender, RoutedEventArgs e)
        {
            this.tbBarcode.Focus();
        }

        /// <summary>
        /// Handles the key with textbox.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void HandleTextBoxBarcodeKey(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // On Enter, a valid barcode sends focus to the OK button; an invalid one has its whole
            // text selected so the next scan or typing replaces it.
            if(((e.Key == System.Windows.Input.Key.Enter) || (e.Key == System.Windows.Input.Key.Return) || (e.Key == System.Windows.Input.Key.LineFeed)))
            {
                if(this.ViewModel.IsBarcodeValid)
                {
                    this.btnOk.Focus();
                }
                else
                {
                    this.tbBarcode.SelectAll();
                }
            }
        }

        /// <summary>
        /// Tbbarcodes the preview text input.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void TbBarcode_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            // Marking the event handled drops the typed text; for example "7" is kept, while "A"
            // or "-" never reaches the box.
            e.Handled = !IsTextAllowed(e.Text);
        }

        private bool IsTextAllowed(string text)
        {
            // The pattern matches any character that is not an ASCII digit, so text passes only if
            // no such character is found; an empty string has no match and passes.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]");
            return !regex.IsMatch(text);
        }

        private void TbBarcode_PreviewExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Removing before adding keeps exactly one pasting handler attached, however often
            // commands run on the box. The cast throws if the sender is not a TextBox.
            DataObject.RemovePastingHandler((TextBox)sender, pasteHandler); DataObject.AddPastingHandler((TextBox)sender, pasteHandler);
        }

        private void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Pastes with no text format are not inspected and go through.
            if(!e.SourceDataObject.GetDataPresent(DataFormats.Text, true))
            {
                return;
            }

            string text = e.SourceDataObject.GetData(DataFormats.Text) as string;
            // Any non-digit cancels the whole paste rather than filtering it, so "12 34" is
            // rejected outright.
            if(!IsTextAllowed(text))
            {
                e.CancelCommand();
            }
        }
        #endregion

        #region Fields & Properties

        private DataObjectPastingEventHandler pasteHandler;

        #endregion
    }
}
