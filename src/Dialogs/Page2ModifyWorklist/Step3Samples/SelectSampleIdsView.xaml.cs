namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Xceed.Wpf.DataGrid;

    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Ident.Setup.Resources;

    /// <summary>
    /// Interaction logic for SelectSampleIdsView.xaml
    /// </summary>
    public partial class SelectSampleIdsView : MitavikViewBase, ISelectSampleIdsView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectSampleIdsView"/> class.
        /// </summary>
        public SelectSampleIdsView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Cast of this.ViewModel.
        /// </summary>
        private SelectSampleIdsViewModel IdsViewModel
        {
            get
            {
                return this.ViewModel as SelectSampleIdsViewModel;
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonUp of datagrid ColumnManagerCell
        /// </summary>
        /// <param name="sender">
        /// The sender is datagrid ColumnManagerCell.
        /// </param>
        /// <param name="e">
        /// The MouseButtonEventArgs. 
        /// </param>
        private void ColumnManagerCell_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only a click on the header of the select column toggles select-all. Other header
            // clicks go on to the grid's own handling.
            ColumnManagerCell columnManagerCell = sender as ColumnManagerCell;
            if ((columnManagerCell != null) && (columnManagerCell.FieldName == StringLiterals.FieldNameSelect))
            {
                // A click does nothing while no sample is valid.
                if (this.IdsViewModel.IsSelectAllSamplesEnabled)
                {
                    // Cleared first so the setter below applies the toggle to every valid sample.
                    this.IdsViewModel.IsSelectAllSamplesCheckBoxDirty = false;
                    bool? oldSelectAllSamplesCheckBox = this.IdsViewModel.SelectAllSamplesCheckBox;
                    // The lifted ! keeps null as null, and the setter treats null as unchecked. So
                    // true clears, false selects and indeterminate clears.
                    this.IdsViewModel.SelectAllSamplesCheckBox = !oldSelectAllSamplesCheckBox;
                    // Set afterwards, so the next write to SelectAllSamplesCheckBox from the
                    // header checkbox's own binding is swallowed once instead of toggling back.
                    this.IdsViewModel.IsSelectAllSamplesCheckBoxDirty = true;
                }
            }
        }
    }
}
