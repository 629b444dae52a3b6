/*
 * Implements drag-to-select cell ranges on the DgWorklistSelection grid, and keeps each
 * WorklistTO's IsResultRowHeaderSelected flag and the view model's IsWorklistRowSelected in step
 * with what is selected. A left press on a data cell records the anchor cell and the Shift state
 * and sets the view model's SelectedWorklist. Mouse moves while the button is held track the
 * current cell and rebuild the range through UpdateSelection, and the release commits the final
 * range and calls UpdateRowHeaderSelection. SelectionChanged widens a selection in column
 * firstIndex to its whole row, and a column header press either selects everything or resets all
 * of this state. The copy command sends the single selected row's fixed column positions to the
 * clipboard.
 */
using Ident.Infrastructure;
using Ident.Infrastructure.AttachedBehaviors;
using Ident.Infrastructure.Utility;
using Ident.Setup.TransferObjects;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;

namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    //// Using the partial class keyword allows the generated XAML designer code
    //// (MyView.g.cs) and our code-behind logic (MyView.xaml.cs) to be combined
    //// into one compiled unit.

    public partial class CommonWorklistView : MitavikViewBase, ICommonWorklistView
    {
        #region Private Fields

        private const char TabSeparator = '\t';

        /// <summary>
        /// Item index of the row where the current drag began; it is set from Items.IndexOf on each
        /// press on a data cell and reset to -1 by a column header press.
        /// </summary>
        private int sourceRowIndex;
        /// <summary>
        /// Item index of the cell last entered during a drag; only mouse moves with the button held
        /// and no Shift change it.
        /// </summary>
        private int currentRowIndex;
        /// <summary>
        /// Anchor row of the previous press, saved before sourceRowIndex is overwritten, so that a
        /// Shift-click can span from the earlier row to the current one.
        /// </summary>
        private int initialSourceRowIndex;
        /// <summary>
        /// Visible position of the pressed cell's column; when it equals firstIndex, the ranges
        /// built on move and release are widened to cover the rest of the row.
        /// </summary>
        private int sourceColumnIndex;
        private int currentColumnIndex;
        /// <summary>
        /// Shift state is captured once at press time and not read live; while either flag is set,
        /// mouse moves do not extend the drag.
        /// </summary>
        private bool shiftKeyLeftIsDown;
        private bool shiftKeyRightIsDown;
        /// <summary>
        /// True from a press on a data cell until the next release; it gates both move tracking and
        /// the release commit.
        /// </summary>
        private bool isMouseLeftButtonDown;
        private int firstIndex;
        /// <summary>
        /// Cleared by each mouse handler; while false, SelectionChanged may widen a selection in
        /// column firstIndex to the full row.
        /// </summary>
        private bool isLeftRight;
        /// <summary>
        /// While true, every mouse and column header handler returns at once, leaving selection
        /// untouched.
        /// </summary>
        private bool isEscPressed;

        #endregion Private Fields

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the CommonWorklistView class.
        /// </summary>
        public CommonWorklistView()
        {
            // We need to explicitly initialize each partial class.
            this.InitializeComponent();
            // Column lookup is done on Loaded because the handler reads Columns to enable sorting
            // on one of them.
            this.DgWorklistSelection.Loaded += this.DgWorklistSelection_Loaded;

            // Preview (tunneling) events reach this view before the grid's own bubbling mouse
            // handling, so the custom ranges are built alongside the grid's.
            this.DgWorklistSelection.PreviewMouseMove += this.DgWorklistSelection_PreviewMouseMove;
            this.DgWorklistSelection.PreviewMouseLeftButtonDown += this.DgWorklistSelection_PreviewMouseLeftButtonDown;
            this.DgWorklistSelection.PreviewMouseLeftButtonUp += this.DgWorklistSelection_PreviewMouseLeftButtonUp;

            this.DgWorklistSelection.SelectionChanged += this.DgWorklistSelection_SelectionChanged;
        }

        #endregion Public Constructor

        #region Properties

        /// <summary>
        /// Casts the bound ViewModel; the result is null when the view model is of another type.
        /// </summary>
        private CommonWorklistViewModel CommonWorklistViewModel
        {
            get
            {
                return this.ViewModel as CommonWorklistViewModel;
            }
        }

        #endregion Properties

        #region Private Methods

        private void DgWorklistSelection_Loaded(object sender, RoutedEventArgs e)
        {
            // Finds the column whose FieldName equals the name of WorklistTO.LastUsedDateString,
            // as returned by PropertyHelper from the lambda.
            var lastUsedDateColumn = this.DgWorklistSelection.Columns.Where(c => c.FieldName == PropertyHelper.GetPropertyName<WorklistTO>(i => i.LastUsedDateString)).FirstOrDefault();
            lastUsedDateColumn.AllowSort = true;
        }

        /// <summary>
        /// Turns a selection that lands in column firstIndex into a range across the row. Example:
        /// current item 3, column 0 equal to firstIndex, 10 columns gives the range rows 3..3,
        /// columns 0..10.
        /// </summary>
        private void DgWorklistSelection_SelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            // Check for null column, for example in single WorkVolume selection column property is null
            if (this.DgWorklistSelection.CurrentColumn == null)
            {
                return;
            }

            int currentColumnIndex = this.DgWorklistSelection.CurrentColumn.Index;
            int currentContextCurrentItemIndex = this.DgWorklistSelection.CurrentContext.CurrentItemIndex;
            int itemsCount = this.DgWorklistSelection.Items.Count;

            // Nothing is widened when there is no current item or column, no source collection or
            // no items.
            if (currentContextCurrentItemIndex == -1
                || currentColumnIndex == -1
                || this.DgWorklistSelection.Items.SourceCollection == null
                || itemsCount <= 0)
            {
                return;
            }

            int columnsCount = this.DgWorklistSelection.Columns.Count;

            //// Removes the first column selection when a row selection is valid.
            if (currentColumnIndex == this.firstIndex &&
                currentContextCurrentItemIndex < itemsCount &&
                this.isLeftRight == false)
            {
                // The handler is detached around the Add so that the change made by the Add does
                // not re-enter this method; it is reattached right after.
                this.DgWorklistSelection.SelectionChanged -= this.DgWorklistSelection_SelectionChanged;
                this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(currentContextCurrentItemIndex, currentColumnIndex, currentContextCurrentItemIndex, (currentColumnIndex + columnsCount)));
                this.DgWorklistSelection.SelectionChanged += this.DgWorklistSelection_SelectionChanged;
            }
        }

        private void DgWorklistSelection_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (this.isEscPressed)
            {
                return;
            }


            if (!this.DgWorklistSelection.HasItems)
            {
                return;
            }

            // Resetting the flag lets the next SelectionChanged widen first-column selections
            // again.
            this.isLeftRight = false;

            if (this.isMouseLeftButtonDown)
            {
                this.isMouseLeftButtonDown = false;

                // When Control is the only modifier, no range is added here; only the row-header
                // state is refreshed below.
                if (Keyboard.Modifiers != ModifierKeys.Control)
                {
                    // Requires both an anchor and a current position; after a column header press
                    // all four are -1 and nothing is added.
                    if ((this.sourceRowIndex != -1 || this.sourceColumnIndex != -1) && (this.currentRowIndex != -1 || this.currentColumnIndex != -1))
                    {
                        // Local copy shadows the field: true when the drag started in the
                        // firstIndex column, meaning whole-row ranges.
                        bool isLeftRight = this.sourceColumnIndex == this.firstIndex;
                        int columnsCount = this.DgWorklistSelection.Columns.Count;

                        // Shift-click in an ordinary column adds a rectangle from the previous
                        // press's row to the current cell.
                        if ((this.shiftKeyLeftIsDown || this.shiftKeyRightIsDown) && !isLeftRight)
                        {
                            this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(this.initialSourceRowIndex, this.sourceColumnIndex, this.currentRowIndex, this.currentColumnIndex));
                        }

                        if ((this.shiftKeyLeftIsDown || this.shiftKeyRightIsDown) && isLeftRight)
                        {
                            // The same Shift-click rectangle, but the column end is pushed by the
                            // column count so that it reaches past the last column.
                            this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(this.initialSourceRowIndex, this.sourceColumnIndex, this.currentRowIndex, this.currentColumnIndex + columnsCount));
                        }

                        // The anchor-to-current range is always added as well. Example: anchor row
                        // 2 column 0, current row 5 column 0, 10 columns gives rows 2..5, columns
                        // 0..10.
                        if (isLeftRight)
                        {
                            this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(this.sourceRowIndex, this.sourceColumnIndex, this.currentRowIndex, this.currentColumnIndex + columnsCount));
                        }
                        else
                        {
                            this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(this.sourceRowIndex, this.sourceColumnIndex, this.currentRowIndex, this.currentColumnIndex));
                        }
                    }
                }

                // Runs after any ranges are added so that the header flags reflect the final
                // selection.
                this.UpdateRowHeaderSelection();
            }
        }
/// <summary>
/// Handles the MouseDown event of the DgWorklistSelection control.
/// </summary>
/// <param name="sender">The source of the event.</param>
/// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>

        private void DgWorklistSelection_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            Key keyLeft = Key.LeftShift;
            Key keyRight = Key.RightShift;

            // Shift is read before the Esc and empty checks, so the flags are refreshed on every
            // press even when the rest is skipped.
            this.shiftKeyLeftIsDown = Keyboard.IsKeyDown(keyLeft);
            this.shiftKeyRightIsDown = Keyboard.IsKeyDown(keyRight);

            if (this.isEscPressed)
            {
                return;
            }

            if (!this.DgWorklistSelection.HasItems)
            {
                return;
            }

            this.isLeftRight = false;

            // Null when the press is outside any data cell, such as on a header or in empty space,
            // in which case no anchor is recorded.
            DataCell cell = this.GetDataCellUnderMouse(e);

            if (cell != null)
            {
                // The pressed row's WorklistTO becomes the view model's SelectedWorklist; the as
                // cast yields null for other data.
                this.CommonWorklistViewModel.SelectedWorklist = ((FrameworkElement)cell.ParentRow).DataContext as WorklistTO;

                this.isMouseLeftButtonDown = true;

                // Order matters: the old anchor row is saved before it is replaced, which gives a
                // Shift-click its starting row.
                this.initialSourceRowIndex = this.sourceRowIndex;
                // VisiblePosition is the column's display order, so ranges follow what the user
                // sees.
                this.sourceColumnIndex = this.DgWorklistSelection.Columns[cell.FieldName].VisiblePosition;
                this.sourceRowIndex = this.DgWorklistSelection.Items.IndexOf(cell.DataContext);
            }
        }

        private void DgWorklistSelection_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (this.isEscPressed)
            {
                return;
            }

            if (!this.DgWorklistSelection.HasItems)
            {
                return;
            }

            this.isLeftRight = false;

            // Drag tracking runs only while the button is held from a data-cell press and Shift
            // was not down at that press.
            if (this.isMouseLeftButtonDown && !this.shiftKeyLeftIsDown && !this.shiftKeyRightIsDown)
            {
                DataCell cell = this.GetDataCellUnderMouse(e);

                if (cell != null)
                {
                    int columnIndex = this.DgWorklistSelection.Columns[cell.FieldName].VisiblePosition;
                    int cellIndex = this.DgWorklistSelection.Items.IndexOf(cell.DataContext);

                    // Work is skipped while the pointer stays within the same cell, so the
                    // selection is rebuilt once per cell entered.
                    if (columnIndex != this.currentColumnIndex || cellIndex != this.currentRowIndex)
                    {
                        // IndexOf returns -1 for an item not in Items, and such a cell is ignored.
                        if (columnIndex >= 0 && cellIndex >= 0)
                        {
                            this.currentColumnIndex = columnIndex;
                            this.currentRowIndex = cellIndex;

                            this.UpdateSelection(cellIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the drag rectangle from the anchor to the current cell and sets the header flag
        /// of the row at itemIndex in FilteredWorklists.
        /// </summary>
        private void UpdateSelection(int itemIndex)
        {
            bool isLeftRight = this.sourceColumnIndex == this.firstIndex;
            int columnsCount = this.DgWorklistSelection.Columns.Count;

            // Unless Shift or Control is the only modifier, earlier ranges are cleared so only the
            // current drag rectangle stays selected.
            if (Keyboard.Modifiers != ModifierKeys.Shift && Keyboard.Modifiers != ModifierKeys.Control)
            {
                this.DgWorklistSelection.SelectedCellRanges.Clear();
            }

            //// Sets the row header selection state, based on selection range.
            if (isLeftRight)
            {
                // Whole-row drag. Example: anchor row 1 column 0, pointer at row 4 column 0, 10
                // columns gives rows 1..4, columns 0..10, and the hovered row's header is marked.
                this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(this.sourceRowIndex, this.sourceColumnIndex, this.currentRowIndex, this.currentColumnIndex + columnsCount));

                (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(itemIndex) as WorklistTO).IsResultRowHeaderSelected = true;
            }
            else
            {
                // Cell drag: exact rectangle from the anchor to the pointer, and the hovered row's
                // header flag is cleared.
                this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(this.sourceRowIndex, this.sourceColumnIndex, this.currentRowIndex, this.currentColumnIndex));

                (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(itemIndex) as WorklistTO).IsResultRowHeaderSelected = false;
            }

            this.UpdateRowHeaderSelection();
        }

        /// <summary>
        /// Derives row-header state in one of two ways, chosen by CanLastUsedDateColumnBeDisplayed:
        /// from the items the attached selection behavior reports as fully selected, or from the
        /// shape of the first one or two cell ranges.
        /// </summary>
        private void UpdateRowHeaderSelection()
        {
            if (this.CommonWorklistViewModel.CanLastUsedDateColumnBeDisplayed)
            {
                // Every completely selected item gets its header flag set; IsWorklistRowSelected
                // becomes true exactly when there is at least one such item.
                List<WorklistTO> selectedRowsItems = GetSelectionBehavior(this.DgWorklistSelection).DetermineCompletelySelectedItems().Cast<WorklistTO>().ToList();
                foreach (WorklistTO dr in selectedRowsItems)
                {
                    dr.IsResultRowHeaderSelected = true;
                }

                if (selectedRowsItems.Count > 0)
                {
                    this.CommonWorklistViewModel.IsWorklistRowSelected = true;
                }
                else
                {
                    this.CommonWorklistViewModel.IsWorklistRowSelected = false;
                }
            }
            else
            {
                if (this.DgWorklistSelection.SelectedCellRanges.Count > 0)
                {
                    // The first range counts as a row selection when it starts at column 0 and its
                    // length equals the visible column count, exceeds it by one (the widened
                    // ranges), or is 1. Example: 8 visible columns and a range over columns 0..7
                    // has length 8 and qualifies.
                    if ((this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.Length == this.GetVisibleColumnsCount(this.DgWorklistSelection) && this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.StartIndex == 0) ||
                        (((this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.Length - 1) == this.GetVisibleColumnsCount(this.DgWorklistSelection)) && (this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.StartIndex == 0)) ||
                        (this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.Length == 1 && this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.StartIndex == 0))
                    {
                        this.CommonWorklistViewModel.IsWorklistRowSelected = true;
                    }
                    else
                    {
                        this.CommonWorklistViewModel.IsWorklistRowSelected = false;

                        // A range whose start is the last column and whose end is column 0 or 1
                        // also counts, and the header of the row it starts on is marked.
                        if (this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.StartIndex ==
                                    (this.DgWorklistSelection.Columns.Count - 1)
                            &&
                            this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.EndIndex <= 1)
                        {
                            this.CommonWorklistViewModel.IsWorklistRowSelected = true;
                            (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(
                                this.DgWorklistSelection.SelectedCellRanges[0].ItemRange.StartIndex) as WorklistTO).IsResultRowHeaderSelected = true;
                        }
                    }

                    // With two or more ranges, a single-column first range paired with a second
                    // range ending at column 0 counts as a row selection, and rows between them
                    // are marked.
                    if (this.DgWorklistSelection.SelectedCellRanges.Count >= 2)
                    {
                        if ((this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.StartIndex ==
                            this.DgWorklistSelection.SelectedCellRanges[0].ColumnRange.EndIndex) &&
                            (this.DgWorklistSelection.SelectedCellRanges[1].ColumnRange.EndIndex == 0))
                        {
                            this.CommonWorklistViewModel.IsWorklistRowSelected = true;
                            // Marks rows from the first range's start through the second's end
                            // when the first starts no lower. Example: first starts at row 2,
                            // second spans rows 4..6, so rows 2..6 are marked.
                            if (this.DgWorklistSelection.SelectedCellRanges[0].ItemRange.StartIndex <=
                                this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.EndIndex)
                            {
                                // A second range covering a single row marks just that row.
                                if (this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.StartIndex ==
                                    this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.EndIndex)
                                {
                                    (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(
                                       this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.StartIndex) as WorklistTO).IsResultRowHeaderSelected = true;
                                }
                                else
                                {
                                    for (int i = this.DgWorklistSelection.SelectedCellRanges[0].ItemRange.StartIndex; i <= this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.EndIndex; i++)
                                    {
                                         (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(i) as WorklistTO).IsResultRowHeaderSelected = true;
                                    }
                                }
                            }
                            else
                            {
                                if (this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.StartIndex ==
                                    this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.EndIndex)
                                {
                                    (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(
                                        this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.StartIndex) as WorklistTO).IsResultRowHeaderSelected = true;
                                }
                                else
                                {
                                    // Otherwise rows from the second range's start through the
                                    // first range's start are marked. Example: first starts at 7,
                                    // second spans 3..5, so rows 3..7 are marked.
                                    for (int i = this.DgWorklistSelection.SelectedCellRanges[1].ItemRange.StartIndex; i <= this.DgWorklistSelection.SelectedCellRanges[0].ItemRange.StartIndex; i++)
                                    {
                                        (this.CommonWorklistViewModel.FilteredWorklists.GetItemAt(i) as WorklistTO).IsResultRowHeaderSelected = true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // No ranges at all means no row is selected.
                    this.CommonWorklistViewModel.IsWorklistRowSelected = false;
                }
            }
        }

        private int GetVisibleColumnsCount(DataGridControl gridControl)
        {
            // Hidden columns are excluded, so the result can be smaller than Columns.Count used
            // elsewhere.
            return gridControl.Columns.Count(column => column.Visible);
        }

        private DataCell GetDataCellUnderMouse(MouseEventArgs e)
        {
            // Hit-tests at the pointer's position relative to this view, then climbs the visual
            // tree from the element hit until a DataCell is found; the result is null when no
            // ancestor is a DataCell.
            HitTestResult hitTestresult = VisualTreeHelper.HitTest(this, e.MouseDevice.GetPosition(this));

            if (hitTestresult == null)
            {
                return null;
            }

            DependencyObject element = hitTestresult.VisualHit;
            DataCell dataCell = element as DataCell;

            if (element != null)
            {
                while (element != null && dataCell == null)
                {
                    element = VisualTreeHelper.GetParent(element);
                    dataCell = element as DataCell;
                }
            }

            return dataCell;
        }

        /// <summary>
        /// Handles a press on a column header cell, where the row selector header selects every
        /// cell and any other header clears the selection.
        /// </summary>
        private void ColumnManagerCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.isEscPressed)
            {
                return;
            }

            if (!this.DgWorklistSelection.HasItems)
            {
                return;
            }

            // The header with field name RowSelectorPaneHeader is the corner cell above the row
            // selectors.
            bool isRowManagerCell = (sender as ColumnManagerCell).FieldName == "RowSelectorPaneHeader";

            if (isRowManagerCell)
            {
                // Range ends are inclusive, hence the minus one. Example: 5 items and 10 columns
                // gives rows 0..4, columns 0..9.
                int columnCount = this.DgWorklistSelection.Columns.Count - 1;
                int itemsCount = this.DgWorklistSelection.Items.Count - 1;

                this.DgWorklistSelection.SelectedCellRanges.Add(new SelectionCellRange(0, 0, itemsCount, columnCount));
                this.CommonWorklistViewModel.IsWorklistRowSelected = true;
                return;
            }

            // Any other header press resets all drag indexes to -1 and clears cell, item and
            // selected-item selections, with SelectionChanged detached so the clearing does not
            // re-enter its handler.
            this.sourceRowIndex = this.currentRowIndex = this.sourceColumnIndex = this.currentColumnIndex = -1;
            this.DgWorklistSelection.SelectionChanged -= this.DgWorklistSelection_SelectionChanged;
            this.DgWorklistSelection.SelectedCellRanges.Clear();
            this.DgWorklistSelection.SelectedItemRanges.Clear();
            this.DgWorklistSelection.SelectedItems.Clear();
            this.CommonWorklistViewModel.IsWorklistRowSelected = false;
            this.DgWorklistSelection.SelectionChanged += this.DgWorklistSelection_SelectionChanged;
        }

        #endregion Private Methods

        #region Handlers

        private void CopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.HandleCopyCommand(sender as DataGridControl);
        }

        private void CopyCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy is always enabled here, and routing stops so that the command does not travel
            // further up the tree.
            e.CanExecute = true;
            e.ContinueRouting = false;
        }

        #endregion Handlers

        #region Copy Logic

        private void HandleCopyCommand(DataGridControl dataGrid)
        {
            string dataToCopy = string.Empty;
            int lastCopiedColumnVisiblePosition = 9;
            // The list gives the visible column positions 2 through 9 to copy from the single
            // selected row.
            dataToCopy = DataGridCopyUtility.CopySingleSelectedRow(dataGrid, new List<int>() { 2, 3, 4, 5, 6, 7, 8, lastCopiedColumnVisiblePosition });

            if (!string.IsNullOrEmpty(dataToCopy))
            {
                // The last character of the returned text is cut before it is set on the
                // clipboard; the empty check keeps Remove from running on an empty string.
                Clipboard.SetText(dataToCopy.Remove(dataToCopy.Length - 1, 1));
            }
        }

        /// <summary>
        /// Returns the first DataGridSelectionBehavior among the behaviors attached to the grid, or
        /// null when none is attached.
        /// </summary>
        private static DataGridSelectionBehavior GetSelectionBehavior(DataGridControl gridControl)
        {
            DataGridSelectionBehavior selectionBehaviorInstance = null;
            foreach (Behavior behavior in Interaction.GetBehaviors(gridControl))
            {
                selectionBehaviorInstance = behavior as DataGridSelectionBehavior;

                if (selectionBehaviorInstance != null)
                {
                    break;
                }
            }

            return selectionBehaviorInstance;
        }
        #endregion Copy Logic
    }
}
