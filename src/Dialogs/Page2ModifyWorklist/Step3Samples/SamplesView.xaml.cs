/*
 * Code-behind for a worklist sample grid that tracks which cells are selected in each row and
 * drives custom copy, paste and right-click menus from that record. The mouse down, move and up
 * handlers build cell ranges on the grid. After each change, GetAllSelectedItems rebuilds
 * rowIndexSelectedCells, which maps each row index to the field names of its selected cells, and
 * UpdateRowHeaderSelection pushes that into the view model's row and import flags. Copy, paste and
 * every menu read that map, so its keys must match the sample list; the Loaded, collection-changed
 * and state-changed handlers rebuild them. On grid load each row gets its read-only state, tube
 * position list and strip border.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Ident.ObjectModel.DataTypes;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using DataCell = Xceed.Wpf.DataGrid.DataCell;
using ErrorMessages = Ident.Setup.Resources.ErrorMessages;
using Messages = Ident.Setup.Resources.Messages;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    /// <summary>
    /// View listing the worklist samples with their tube positions, colors, line styles, identifiers and comments.
    /// </summary>
    public partial class SamplesView : MitavikViewBase, ISamplesView
    {
        /// <summary>
        /// Resolved once in the constructor and used only for the non-contiguous copy error; the
        /// paste path resolves its dialogs straight from the service locator instead.
        /// </summary>
        private readonly IUnityContainer unityContainer;
        private ScrollViewer scrollViewer;
        /// <summary>
        /// Holds the row of the previous left press. The press handler copies
        /// leftMouseButtonDownRowIndex here before overwriting it, so a Shift press can add a range
        /// from the earlier anchor row to the cell reached.
        /// </summary>
        private int rowIndexStart;
        /// <summary>
        /// Column indices below are grid visible positions and row indices are positions in the
        /// grid's Items. "Down" is the cell where the left press began, "RollOver" is the last cell
        /// a drag reached, and both become the corners of SelectionCellRange objects.
        /// </summary>
        private int leftMouseButtonDownColumnIndex;
        private int leftMouseButtonDownRowIndex;
        private int leftMouseButtonRollOverColumnIndex;
        private int leftMouseButtonRollOverRowIndex;
        /// <summary>
        /// Captured on every left press: this flag from the left Shift key and shiftKeyDown from
        /// the right Shift key. While either is set, the move handler skips drag selection and the
        /// mouse-up handler adds an extra range from rowIndexStart.
        /// </summary>
        private bool leftControlKeyDown;
        private bool shiftKeyDown;
        /// <summary>
        /// True only from a left press on a data cell until the next left release while the grid
        /// has items; it gates both drag selection and the mouse-up range logic.
        /// </summary>
        private bool isMouseButtondown;
        /// <summary>
        /// Compared with the pressed or current column's visible position. On a match, ranges are
        /// widened by the column count so that pressing in that column selects the rest of the row.
        /// </summary>
        private int sampleIdentifierColumnIndex;
        /// <summary>
        /// Key is a row index into WorklistSampleList and value is the FieldName of every selected
        /// cell in that row. GetAllSelectedItems indexes keys 0..Count-1 directly, so each of those
        /// keys must exist first. Its lists are cleared rather than removed, which keeps the keys
        /// between refreshes.
        /// </summary>
        private Dictionary<int, List<string>> rowIndexSelectedCells = new Dictionary<int, List<string>>();
        /// <summary>
        /// Set by a right press and cleared by any left press, move or release. While set,
        /// SelectionChanged leaves an ID-column cell as a single cell instead of widening it to the
        /// whole row, so a right-click selects exactly one cell.
        /// </summary>
        private bool isRightMouseButtondown;

        public SamplesView()
        {
            InitializeComponent();
            this.unityContainer = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IUnityContainer>();
            // Loaded attaches the Ctrl+C handler and seeds the selection map. The preview mouse
            // handlers and SelectionChanged implement drag selection and keep the map and view
            // model flags up to date.
            dgWorklistSamples.Loaded += DgWorklistSamples_Loaded;
            dgWorklistSamples.PreviewMouseMove += DgWorklistSamples_PreviewMouseMove;
            dgWorklistSamples.PreviewMouseLeftButtonDown += DgWorklistSamples_PreviewMouseLeftButtonDown;
            dgWorklistSamples.PreviewMouseLeftButtonUp += DgWorklistSamples_PreviewMouseLeftButtonUp;
            dgWorklistSamples.SelectionChanged += DgWorklistSamples_SelectionChanged;
        }

        private SamplesViewModel LocalViewModel
        {
            // A direct cast, so it yields null when no view model is set and throws if the view
            // model is of another type.
            get { return (SamplesViewModel)this.ViewModel; }
        }

        /// <summary>
        /// Handlers for a few of the Grid's Buttons.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void CopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // When the command comes from a source other than the grid itself, the copy runs
            // against dgWorklistSamples so that row containers are always looked up on the grid.
            if (!(sender is Xceed.Wpf.DataGrid.DataGridControl))
            {
                CopyToClipboard(dgWorklistSamples);
            }
            else
            {
                CopyToClipboard(sender);
            }
        }

        private void CopyToClipboard(object sender)
        {
            var gridControl = sender as Xceed.Wpf.DataGrid.DataGridControl;
            // Refreshes the map from the grid's live cell selection first; copying from a stale
            // map would emit cells that are no longer selected.
            GetAllSelectedItems();
            // Deferred query over rows with at least one selected field. It is enumerated only
            // after the contiguity check below succeeds.
            var flattenedCells = rowIndexSelectedCells.Where(s => s.Value.Count >= 1).Select(s => new
            {
                RowIndex = s.Key,
                NoOfFields = s.Value.Count,
                Fields = s.Value,
            });
            // The indexes of rows with any selected cell. CheckContiguousSelection checks that
            // these rows form one unbroken run and that each row's selected columns are adjacent.
            var selectedIds = rowIndexSelectedCells.Where(id => id.Value.Count > 0).Select(id => id.Key).ToList();
            if (CheckContiguousSelection(selectedIds) == false)
            {
                // A gapped selection, such as rows 2 and 4 or columns 1 and 3, shows an error and
                // leaves the clipboard untouched.
                this.ShowErrorDialog();
                return;
            }

            StringBuilder clippedData = new StringBuilder();
            // Each selected row becomes one line per tube position, and the lines are joined with
            // "\n", so a sample with three tubes adds three lines.
            foreach (var item in flattenedCells.Select(s => new { RowIndex = s.RowIndex, Fields = s.Fields }))
            {
                WorklistSampleTO worklistSample = this.LocalViewModel.WorklistSampleList[item.RowIndex];
                var copiedRowData = this.CopyMultipleTubeBasedRows(gridControl, worklistSample, item.Fields);
                clippedData.Append(copiedRowData + "\n");
            }

            // With nothing to copy the method returns early, so the existing clipboard content is
            // kept.
            if (clippedData.Length == 0)
            {
                return;
            }

            string clipboardText = clippedData.ToString();
            // Drops the final "\n" added after the last row; for rows producing "A" and "B" the
            // clipboard receives "A\nB".
            System.Windows.Clipboard.SetText(clipboardText.Remove(clipboardText.Length - 1, 1));
        }

        /// <summary>
        /// Builds tab-separated text for one sample with one line per tube position. Fields follow
        /// the order of dataRow.Cells, not the order of selectedFields. Position and Target vary
        /// per tube, while the other fields appear only on the first line.
        /// </summary>
        private string CopyMultipleTubeBasedRows(
            Xceed.Wpf.DataGrid.DataGridControl gridControl,
            WorklistSampleTO sample,
            List<string> selectedFields)
        {
            StringBuilder clippedData = new StringBuilder();

            Xceed.Wpf.DataGrid.DataRow dataRow = gridControl.GetContainerFromItem(sample) as Xceed.Wpf.DataGrid.DataRow;
            // Slot order matters: 0 color, 1 line style, 2 identifier, 3 type representation, 4
            // assay short name, 5 comment. The FieldName checks below read these fixed indexes.
            string[] sampleArray =
            {
            sample.SampleColor.ToString(),
            sample.LineStyle.ToString(),
              sample.SampleIdentifier,
               sample.SampleTypeEnumRepresentation,
               sample.AssayShortName,
              sample.Comment,
            };
            // With tube positions [9, 10], this loop produces two lines: the first carries the
            // shared sample values and the second only Position and Target.
            for (int i = 0; i < sample.TubePositions.Count; i++)
            {
                string finalResult = string.Empty;
                if (i != 0)
                {
                    // From the second tube onward, the shared values are replaced by empty
                    // strings. Those lines still emit a tab per selected field, so the columns
                    // stay aligned under the first line.
                    sampleArray = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                }

                foreach (Xceed.Wpf.DataGrid.Cell cell in dataRow.Cells)
                {
                    if (selectedFields.Contains(cell.FieldName))
                    {
                        // Position is appended without a leading tab and every other field is
                        // prefixed with one. If Position is not selected, the resulting leading
                        // tab is trimmed after the loop.
                        if (cell.FieldName == "Position")
                        {
                            finalResult += sample.TubePositions[i];
                        }

                        if (cell.FieldName == "SampleColor")
                        {
                            finalResult += "\t" + sampleArray[0];
                        }

                        if (cell.FieldName == "LineStyle")
                        {
                            finalResult += "\t" + sampleArray[1];
                        }

                        if (cell.FieldName == "SampleIdentifier")
                        {
                            finalResult += "\t" + sampleArray[2];
                        }

                        if (cell.FieldName == "SampleType")
                        {
                            finalResult += "\t" + sampleArray[3];
                        }

                        if (cell.FieldName == "Target")
                        {
                            // Targets is indexed by tube number, so a sample needs at least as
                            // many Targets entries as TubePositions when this column is selected.
                            finalResult += "\t" + sample.Targets[i].ToString();
                        }

                        if (cell.FieldName == "Assay")
                        {
                            finalResult += "\t" + sampleArray[4];
                        }

                        if (cell.FieldName == "Comment")
                        {
                            finalResult += "\t" + sampleArray[5];
                        }
                    }
                }

                // Strips leading and trailing tabs. A line whose trailing fields are empty loses
                // those columns; for example, "9\t\t" becomes "9".
                string res = finalResult.TrimStart("\t".ToCharArray()).TrimEnd("\t".ToCharArray());
                clippedData.Append(res + "\n");
            }

            // Removes the final "\n" from the last tube line. A sample with no tube positions
            // gives an empty string here, and Remove(-1, 1) then throws.
            string rowsText = clippedData.ToString().TrimStart("\t".ToCharArray()).TrimEnd("\t".ToCharArray());
            return rowsText.Remove(rowsText.Length - 1, 1);
        }

        /// <summary>
        /// Shows an error when the copied selection is not contiguous.
        /// </summary>
        private void ShowErrorDialog()
        {
            // The error dialog view model is resolved from the container each time the error is
            // shown.
            RalsatraMessage message = new RalsatraMessage(Ident.Setup.Resources.ErrorMessages.MessageKeys.CopyOperationFailed_NonContguous_msg);
            unityContainer.Resolve<IErrorDialogViewModel>().ShowError(message, Messages.Error);
        }

        /// <summary>
        /// Method to check whether rows are contiguous or not.
        /// </summary>
        /// <param name="numberOfSelectedRows">The selected row indexes.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CheckContiguousSelection(List<int> numberOfSelectedRows)
        {
            // Rows are checked first and then the columns within each row; both must hold for the
            // copy to proceed.
            if (!CheckContiguousRows(numberOfSelectedRows))
            {
                return false;
            }

            if (!CheckContiguousCells())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// To check data is contiguous or not on columnwise selection.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CheckContiguousCells()
        {
            // Starts true and only ever turns false. Each realized row's selected cells must have
            // consecutive ParentColumn.Index values in Cells order: [2,3,4] passes and [2,4]
            // fails. Rows without a realized container are skipped.
            bool result = true;
            foreach (var item in this.dgWorklistSamples.Items)
            {
                int positionPrevious = 0;
                List<int> positionList = new List<int>();
                Xceed.Wpf.DataGrid.DataRow dataRow = this.dgWorklistSamples.GetContainerFromItem(item) as Xceed.Wpf.DataGrid.DataRow;
                if (dataRow != null)
                {
                    for (int i = 0; i < dataRow.Cells.Count; i++)
                    {
                        if (dataRow.Cells[i].IsSelected)
                        {
                            positionList.Add(dataRow.Cells[i].ParentColumn.Index);
                        }
                    }

                    if (positionList.Count > 1)
                    {
                        positionPrevious = positionList[0];
                        for (int i = 1; i < positionList.Count; i++)
                        {
                            if (positionList[i] != positionPrevious + 1)
                            {
                                result = false;
                                // The break leaves only this row's inner loop; the outer loop
                                // continues, but result stays false.
                                break;
                            }
                            else
                            {
                                positionPrevious = positionList[i];
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// To check data is contiguous or not on row wise selection.
        /// </summary>
        /// <param name="numberOfSelectedSampleIdKeys">The selected row indexes.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool CheckContiguousRows(List<int> numberOfSelectedSampleIdKeys)
        {
            // Sorts the caller's list in place, then requires each value to be exactly one more
            // than the previous. [5,3,4] passes as 3,4,5 and [1,3] fails. An empty or single-entry
            // list passes.
            numberOfSelectedSampleIdKeys.Sort();
            int positionPrevious = 0;
            bool result = true;
            if (numberOfSelectedSampleIdKeys.Count > 1)
            {
                positionPrevious = numberOfSelectedSampleIdKeys[0];
                for (int i = 1; i < numberOfSelectedSampleIdKeys.Count; i++)
                {
                    if (numberOfSelectedSampleIdKeys[i] != positionPrevious + 1)
                    {
                        result = false;
                        break;
                    }
                    else
                    {
                        positionPrevious = numberOfSelectedSampleIdKeys[i];
                    }
                }
            }

            return result;
        }

        private void DgWorklistSamples_SelectionChanged(object sender, Xceed.Wpf.DataGrid.DataGridSelectionChangedEventArgs e)
        {
            // With no items, neither the widening nor the map refresh is attempted.
            if (this.dgWorklistSamples.Items.Count == 0)
            {
                return;
            }

            if (this.dgWorklistSamples.CurrentColumn != null)
            {
                // Column index is compared with sampleIdentifierColumnIndex and rowIndex comes
                // from the current context. This widening runs only when the current cell sits in
                // that column during a left-button selection.
                int columnIndexSampleId = this.dgWorklistSamples.CurrentColumn.Index;
                int rowIndex = this.dgWorklistSamples.CurrentContext.CurrentItemIndex;
                int totalColumns = this.dgWorklistSamples.Columns.Count;
                if (columnIndexSampleId == this.sampleIdentifierColumnIndex && !this.isRightMouseButtondown)
                {
                    // The handler is detached while the range is added; otherwise the added range
                    // would raise SelectionChanged again and re-enter this method.
                    this.dgWorklistSamples.SelectionChanged -= this.DgWorklistSamples_SelectionChanged;
                    // The range spans from the ID column to that column plus the total column
                    // count on the current row, covering every column after it.
                    this.dgWorklistSamples.SelectedCellRanges.Add
                    (new Xceed.Wpf.DataGrid.SelectionCellRange(rowIndex, columnIndexSampleId, rowIndex, columnIndexSampleId + totalColumns));
                    this.dgWorklistSamples.SelectionChanged += this.DgWorklistSamples_SelectionChanged;
                }
            }

            // While the view model is loading or its sample list is changing, rows and map keys
            // may not line up, so the map and row flags are left as they are.
            if (this.LocalViewModel != null && this.LocalViewModel.State != ViewModelState.Loading && !this.LocalViewModel.IsSampleListChanging)
            {
                ////showing row header selection and unselection changes on selected cells changing
                this.GetAllSelectedItems();
                this.UpdateRowHeaderSelection();
            }
        }

        private void DgWorklistSamples_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.dgWorklistSamples.HasItems)
            {
                return;
            }

            // Any left release ends a right-click selection, so later SelectionChanged calls widen
            // ID-column cells again.
            this.isRightMouseButtondown = false;
            if (this.isMouseButtondown == true)
            {
                this.isMouseButtondown = false;

                // With Control held exactly, no range is added here and the grid's own Ctrl+click
                // selection is kept; only the map and flags are refreshed below.
                if (Keyboard.Modifiers != ModifierKeys.Control)
                {
                    // A value of -1 comes from Items.IndexOf missing the item. The ranges are
                    // added unless both the press row and the relevant column are -1.
                    if (this.leftMouseButtonDownRowIndex != -1 || this.leftMouseButtonDownColumnIndex != -1)
                    {
                        if (this.leftMouseButtonDownRowIndex != -1 || this.leftMouseButtonRollOverColumnIndex != -1)
                        {
                            bool isSampleIdSelection = this.leftMouseButtonDownColumnIndex == this.sampleIdentifierColumnIndex;
                            int colCount = this.dgWorklistSamples.Columns.Count;

                            // When a Shift key was down at press time, an extra range from the
                            // previous press row (rowIndexStart) to the roll-over cell extends the
                            // selection from the earlier anchor.
                            if (this.leftControlKeyDown || this.shiftKeyDown)
                            {
                                if (isSampleIdSelection)
                                {
                                    this.dgWorklistSamples.SelectedCellRanges.Add
                                    (new Xceed.Wpf.DataGrid.SelectionCellRange(
                                        this.rowIndexStart,
                                        this.leftMouseButtonDownColumnIndex,
                                        this.leftMouseButtonRollOverRowIndex,
                                        this.leftMouseButtonRollOverColumnIndex + colCount));
                                }
                                else
                                {
                                    this.dgWorklistSamples.SelectedCellRanges.Add
                                    (new Xceed.Wpf.DataGrid.SelectionCellRange(
                                        this.rowIndexStart,
                                        this.leftMouseButtonDownColumnIndex,
                                        this.leftMouseButtonRollOverRowIndex,
                                        this.leftMouseButtonRollOverColumnIndex));
                                }
                            }

                            // Always adds the range from the press cell to the last roll-over
                            // cell. A press in the ID column adds colCount to the end column so
                            // that whole rows are covered.
                            if (isSampleIdSelection)
                            {
                                this.dgWorklistSamples.SelectedCellRanges.Add
                                 (new Xceed.Wpf.DataGrid.SelectionCellRange(
                                     this.leftMouseButtonDownRowIndex,
                                     this.leftMouseButtonDownColumnIndex,
                                     this.leftMouseButtonRollOverRowIndex,
                                     this.leftMouseButtonRollOverColumnIndex + colCount));
                            }
                            else
                            {
                                this.dgWorklistSamples.SelectedCellRanges.Add
                                 (new Xceed.Wpf.DataGrid.SelectionCellRange(
                                     this.leftMouseButtonDownRowIndex,
                                     this.leftMouseButtonDownColumnIndex,
                                     this.leftMouseButtonRollOverRowIndex,
                                     this.leftMouseButtonRollOverColumnIndex));
                            }
                        }
                    }
                }

                // Runs after every left release that followed a press on a cell, including Control
                // clicks, so the row header flags match the final selection.
                this.GetAllSelectedItems();
                this.UpdateRowHeaderSelection();
            }
        }

        private void DgWorklistSamples_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ////setting which key is pressed
            var leftShiftKey = Key.LeftShift;
            var rightShiftKey = Key.RightShift;
            // Read before the HasItems check so that each press records the current Shift state.
            this.leftControlKeyDown = Keyboard.IsKeyDown(leftShiftKey);
            this.shiftKeyDown = Keyboard.IsKeyDown(rightShiftKey);
            if (!this.dgWorklistSamples.HasItems)
            {
                return;
            }

            this.isRightMouseButtondown = false;
            DataCell cell = this.GetDataCellUnderMouse(e);
            if (cell != null)
            {
                this.isMouseButtondown = true;
                // Saves the previous press row as the anchor before the new press row replaces it.
                this.rowIndexStart = this.leftMouseButtonDownRowIndex;
                // Visible position is used rather than column index because the SelectionCellRange
                // objects built from it address visible columns.
                this.leftMouseButtonDownColumnIndex = this.dgWorklistSamples.Columns[cell.FieldName].VisiblePosition;
                // IndexOf returns -1 if the cell's item is not in Items; the move handler ignores
                // cells with negative indexes.
                this.leftMouseButtonDownRowIndex = this.dgWorklistSamples.Items.IndexOf(cell.DataContext);
            }
        }

        private void DgWorklistSamples_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.dgWorklistSamples.HasItems)
            {
                return;
            }

            // Marking the event handled while the list is being rebuilt stops drag selection from
            // touching rows that are about to change.
            if (this.LocalViewModel.IsSampleListChanging)
            {
                e.Handled = true;
                return;
            }

            this.isRightMouseButtondown = false;
            if (this.isMouseButtondown == true)
            {
                // Only plain drags update the selection live; drags that started with Shift held
                // get their range when the button is released.
                if (this.leftControlKeyDown == false && this.shiftKeyDown == false)
                {
                    DataCell cell = this.GetDataCellUnderMouse(e);
                    if (cell != null)
                    {
                        int currentColumnVisiblePosition = this.dgWorklistSamples.Columns[cell.FieldName].VisiblePosition;
                        int currentItemIndex = this.dgWorklistSamples.Items.IndexOf(cell.DataContext);
                        // Reacts only when the mouse enters a different cell, so the selection and
                        // map are rebuilt once per cell rather than on every mouse move.
                        if (currentColumnVisiblePosition != this.leftMouseButtonRollOverColumnIndex
                            || currentItemIndex != this.leftMouseButtonRollOverRowIndex)
                        {
                            // Both indexes must be valid, because UpdateSelection indexes
                            // WorklistSampleList with the row and builds ranges from the column.
                            if (currentColumnVisiblePosition >= 0 && currentItemIndex >= 0)
                            {
                                this.leftMouseButtonRollOverColumnIndex = currentColumnVisiblePosition;
                                this.leftMouseButtonRollOverRowIndex = currentItemIndex;
                                this.UpdateSelection(currentItemIndex);
                            }
                        }
                    }
                }
            }
        }

        private void UpdateSelection(int itemIndex)
        {
            ////clear old selection
            if (Keyboard.Modifiers != ModifierKeys.Shift && Keyboard.Modifiers != ModifierKeys.Control)
            {
                this.dgWorklistSamples.SelectedCellRanges.Clear();
            }

            bool isSampleIdSelection = this.leftMouseButtonDownColumnIndex == this.sampleIdentifierColumnIndex;
            int colCount = this.dgWorklistSamples.Columns.Count;

            ////perform selection
            if (isSampleIdSelection)
            {
                // An ID-column drag selects whole rows, and the row under the mouse is flagged
                // selected at once.
                this.dgWorklistSamples.SelectedCellRanges.Add
                (new Xceed.Wpf.DataGrid.SelectionCellRange(this.leftMouseButtonDownRowIndex, this.leftMouseButtonDownColumnIndex, this.leftMouseButtonRollOverRowIndex, this.leftMouseButtonRollOverColumnIndex + colCount));
                this.LocalViewModel.WorklistSampleList[itemIndex].IsWorklistSampleSelected = true;
            }
            else
            {
                this.dgWorklistSamples.SelectedCellRanges.Add
                (new Xceed.Wpf.DataGrid.SelectionCellRange(this.leftMouseButtonDownRowIndex, this.leftMouseButtonDownColumnIndex, this.leftMouseButtonRollOverRowIndex, this.leftMouseButtonRollOverColumnIndex));
                this.LocalViewModel.WorklistSampleList[itemIndex].IsWorklistSampleSelected = false;
            }

            // The rebuild and UpdateRowHeaderSelection then recompute IsWorklistSampleSelected for
            // every row, replacing the flag just set.
            this.GetAllSelectedItems();
            this.UpdateRowHeaderSelection();
        }

        /// <summary>
        /// get all rows and selected cell field names, for row header selection
        /// </summary>
        private void GetAllSelectedItems()
        {
            ////constructing two dictionaries of selected cells and selected cell items
            foreach (var item in this.rowIndexSelectedCells)
            {
                // Only the lists are cleared; the keys stay so that the indexer below finds an
                // entry for every row.
                item.Value.Clear();
            }

            int sampleItemKey = 0;
            // Walks the view model list by index and fetches the grid container at the same index,
            // so the list and the grid rows must be in the same order. Rows without a realized
            // container keep an empty list.
            for (int i = 0; i < this.LocalViewModel.WorklistSampleList.Count; i++)
            {
                Xceed.Wpf.DataGrid.DataRow dataRow = this.dgWorklistSamples.GetContainerFromIndex(i) as Xceed.Wpf.DataGrid.DataRow;
                if (dataRow != null)
                {
                    foreach (Xceed.Wpf.DataGrid.Cell cell in dataRow.Cells)
                    {
                        if (cell.IsSelected)
                        {
                            // sampleItemKey always equals i. Throws KeyNotFoundException if the
                            // map has fewer keys than the list has samples.
                            this.rowIndexSelectedCells[sampleItemKey].Add(cell.FieldName);
                        }
                    }
                }

                sampleItemKey++;
            }
        }

        /// <summary>
        /// method to show/hide Row header selection according to cells selected in the row
        /// </summary>
        private void UpdateRowHeaderSelection()
        {
            if (this.LocalViewModel == null)
            {
                return;
            }

            IRalsatraObservableList<WorklistSampleTO> sampleList = this.LocalViewModel.WorklistSampleList;
            // While the list is changing, the map may describe rows that no longer exist, so the
            // flags are not written.
            if (!this.LocalViewModel.IsSampleListChanging)
            {
                foreach (var item in this.rowIndexSelectedCells)
                {
                    // A row counts as fully selected when Comment is among its fields and the
                    // number of selected fields equals the grid's column count; with 8 columns,
                    // all 8 must be selected.
                    bool isSelected = item.Value.Contains("Comment") && item.Value.Count == this.dgWorklistSamples.Columns.Count;
                    sampleList[item.Key].IsWorklistSampleSelected = isSelected;
                }

                this.UpdateSampleSelection();
            }
        }

        /// <summary>
        /// Enabling/DisablingImport button on ID column
        /// </summary>
        private void UpdateSampleSelection()
        {
            IRalsatraObservableList<WorklistSampleTO> sampleList = this.LocalViewModel.WorklistSampleList;
            foreach (var item in this.rowIndexSelectedCells)
            {
                // The editable-ID flag is set only for a normal sample whose row is fully selected
                // or whose single selected cell is the identifier; every other row gets false.
                if ((item.Value.Contains("Comment") && item.Value.Count == this.dgWorklistSamples.Columns.Count) || (item.Value.Contains("SampleIdentifier") && item.Value.Count == 1))
                {
                    if (sampleList[item.Key].SampleType == SampleType.NormalSample)
                    {
                        sampleList[item.Key].IsEditableSampleIdCellSelected = true;
                        continue;
                    }
                }

                sampleList[item.Key].IsEditableSampleIdCellSelected = false;
            }

            // rowSelectionCount counts rows with anything selected, while the other two counts
            // read the flags just written on the samples.
            int rowSelectionCount = this.rowIndexSelectedCells.Where(rows => rows.Value.Count > 0).Count();
            int isIdSelectionCount = sampleList.Where(s => s.IsEditableSampleIdCellSelected == true).Count();
            int isRowSelectionCount = sampleList.Where(s => s.IsWorklistSampleSelected == true).Count();
            // Import is enabled for exactly one editable ID when there is either one fully
            // selected row or one row with any selection. A single normal-sample ID cell gives
            // counts 1 and 1 and enables it; two ID cells give 2 and disable it.
            if ((isIdSelectionCount == 1 && isRowSelectionCount == 1) || (isIdSelectionCount == 1 && rowSelectionCount == 1))
            {
                this.LocalViewModel.CanSampleIdImportEnable = true;
                return;
            }

            this.LocalViewModel.CanSampleIdImportEnable = false;
        }

        private DataCell GetDataCellUnderMouse(MouseEventArgs e)
        {
            // Hit-tests at the mouse position relative to this view, then walks visual parents
            // until a DataCell or the root. It returns null over headers, empty space or anything
            // outside a data cell.
            HitTestResult hitTestResult = VisualTreeHelper.HitTest(this, e.MouseDevice.GetPosition(this));
            if (hitTestResult == null)
            {
                return null;
            }

            DependencyObject currentTest = hitTestResult.VisualHit;
            DataCell cell = currentTest as DataCell;
            if (currentTest != null)
            {
                while (currentTest != null && cell == null)
                {
                    currentTest = VisualTreeHelper.GetParent(currentTest);
                    cell = currentTest as DataCell;
                }
            }

            return cell;
        }

        private void DgWorklistSamples_Loaded(object sender, RoutedEventArgs e)
        {
            var dgcontrol = sender as Xceed.Wpf.DataGrid.DataGridControl;
            // Registered with handledEventsToo set to true, so Ctrl+C reaches DataControl_KeyDown
            // even when the grid has already marked the key event handled.
            dgcontrol.AddHandler(DataGrid.KeyDownEvent, new KeyEventHandler(this.DataControl_KeyDown), true);

            this.scrollViewer = (ScrollViewer)dgWorklistSamples.Template.FindName("PART_ScrollViewer", dgWorklistSamples);
            // Reseeds the map with one empty list per sample, which GetAllSelectedItems relies on.
            this.rowIndexSelectedCells.Clear();
            for (int i = 0; i < this.LocalViewModel.WorklistSampleList.Count; i++)
            {
                if (!this.rowIndexSelectedCells.ContainsKey(i))
                {
                    this.rowIndexSelectedCells.Add(i, new List<string>());
                }
            }
        }

        private void DataControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Matches C with Control pressed, whether or not other modifiers are also held.
            if (e.Key == Key.C
                && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                // Copying is skipped without a message when the first selected context's item is
                // an empty tube.
                if (this.IsCopyOrPastingInitiatedOnEmptyTube())
                {
                    return;
                }

                this.CopyToClipboard(sender);
            }
        }

        protected override void OnAddAllViewModelHandlers(IViewModel newViewModel)
        {
            // Both subscriptions rebuild the map's keys, keeping them in step with
            // WorklistSampleList whenever the list or the view model state changes.
            base.OnAddAllViewModelHandlers(newViewModel);
            (this.DataContext as SamplesViewModel).ViewModelStateChanged += this.LocalViewModel_ViewModelStateChanged;
            (this.DataContext as SamplesViewModel).WorklistSampleList.CollectionChanged +=
                this.WorklistSampleList_CollectionChanged;
        }

        private void WorklistSampleList_CollectionChanged(
            object sender,
            System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Any change to the list discards all selection info and rekeys 0..Count-1; unlike a
            // state change, the selection is not read back from the grid here.
            this.rowIndexSelectedCells.Clear();
            if (this.LocalViewModel != null)
            {
                int worklistSampleCount = this.LocalViewModel.WorklistSampleList.Count;
                for (int i = 0; i < worklistSampleCount; i++)
                {
                    this.rowIndexSelectedCells.Add(i, new List<string>());
                }
            }
        }

        private void LocalViewModel_ViewModelStateChanged(object sender, EventArgs e)
        {
            // Rekeys the map and then reads the grid's selection back into it, so the row flags
            // and import state match the new state.
            this.rowIndexSelectedCells.Clear();
            if (this.LocalViewModel == null)
            {
                return;
            }

            int worklistSampleCount = this.LocalViewModel.WorklistSampleList.Count;
            for (int i = 0; i < worklistSampleCount; i++)
            {
                this.rowIndexSelectedCells.Add(i, new List<string>());
            }

            this.GetAllSelectedItems();
            this.UpdateRowHeaderSelection();
        }

        /// <summary>
        /// showing context menu on ID cell for activities like edit of ID and comment
        /// </summary>
        /// <param name="showContextMenu">Whether the context menu is opened.</param>
        private void ShowContextMenuForSingleCellSelectionOfIdColumn(bool showContextMenu)
        {
            // SelectedCells becomes the samples of every row whose identifier cell is selected, in
            // map order; the menu's actions work on that collection.
            this.LocalViewModel.SelectedCells.Clear();
            IEnumerable<int> selectedidList = this.rowIndexSelectedCells.Where(id => id.Value.Contains("SampleIdentifier")).Select(id => id.Key).ToList();
            List<WorklistSampleTO> selectedList = new List<WorklistSampleTO>();
            foreach (int itemIndex in selectedidList)
            {
                selectedList.Add(this.LocalViewModel.WorklistSampleList[itemIndex]);
            }

            this.LocalViewModel.SelectedCells.AddRange(selectedList);
            // With no selected identifier, the menu is not opened.
            if (this.LocalViewModel.SelectedCells.Count == 0)
            {
                return;
            }

            if (showContextMenu)
            {
                this.commentPopup.ContextMenu.Placement = PlacementMode.Mouse;
                this.commentPopup.ContextMenu.StaysOpen = false;
                // The Closed handler removes itself, so reopening the menu does not stack
                // handlers.
                this.commentPopup.ContextMenu.Closed += CloseContextMenu;
                this.commentPopup.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// showing context menu on ID cell selected, for import activity
        /// </summary>
        /// <param name="showContextMenu">Whether the context menu is opened.</param>
        private void ShowContextMenuForMultiCellSelectionOfIdColumn(bool showContextMenu)
        {
            this.LocalViewModel.SelectedCells.Clear();
            IEnumerable<int> selectedidList = this.rowIndexSelectedCells.Where(id => id.Value.Contains("SampleIdentifier")).Select(id => id.Key).ToList();
            List<WorklistSampleTO> selectedList = new List<WorklistSampleTO>();
            foreach (int itemIndex in selectedidList)
            {
                selectedList.Add(this.LocalViewModel.WorklistSampleList[itemIndex]);
            }

            this.LocalViewModel.SelectedCells.AddRange(selectedList);
            // Starts true and is cleared if any selected row is not a normal sample.
            this.LocalViewModel.IsSelectionContainsAllTestSamples = true;
            foreach (int itemIndex in selectedidList)
            {
                if (this.LocalViewModel.WorklistSampleList[itemIndex].SampleType != SampleType.NormalSample)
                {
                    this.LocalViewModel.IsSelectionContainsAllTestSamples = false;
                }
            }

            if (this.LocalViewModel.SelectedCells.Count == 0)
            {
                return;
            }

            if (showContextMenu)
            {
                this.sampleIDPopup.ContextMenu.Placement = PlacementMode.Mouse;
                this.sampleIDPopup.ContextMenu.StaysOpen = false;
                this.sampleIDPopup.ContextMenu.Closed += CloseContextMenu;
                this.sampleIDPopup.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>
        /// Detaches itself from the menu that raised Closed, so each opening adds exactly one
        /// handler.
        /// </summary>
        private void CloseContextMenu(object sender, EventArgs e)
        {
            ((System.Windows.Controls.ContextMenu)sender).Closed -= CloseContextMenu;
        }

        /// <summary>
        /// showing context menu on color column for change color activity
        /// </summary>
        private void ShowColorContextMenu()
        {
            this.LocalViewModel.SelectedCells.Clear();
            IEnumerable<int> selectedidList = this.rowIndexSelectedCells.Where(color => color.Value.Contains("SampleColor"))
                .Select(color => color.Key).ToList();
            List<WorklistSampleTO> selectedList = new List<WorklistSampleTO>();
            foreach (int itemIndex in selectedidList)
            {
                selectedList.Add(this.LocalViewModel.WorklistSampleList[itemIndex]);
            }

            this.LocalViewModel.SelectedCells.AddRange(selectedList);
            if (this.LocalViewModel.SelectedCells.Count == 0)
            {
                return;
            }

            this.colorPalettePopup.ContextMenu.Placement = PlacementMode.Mouse;
            this.colorPalettePopup.ContextMenu.StaysOpen = false;
            this.colorPalettePopup.ContextMenu.Closed += this.CloseColorPickerPopup;
            // The palette handlers are detached while the current color is preselected; otherwise
            // setting SelectedItem would raise SelectionChanged and apply a color before the user
            // picks one.
            this.colorPalette.SelectionChanged -= this.ColorPickerPopupSelectionChanged;
            this.colorPalette.SelectionMaintained -= this.ColorPickerPopupSelectionMaintained;

            // The first selected sample's color is preselected. If that color is not among the
            // available colors, index -1 shows no selection.
            var sampleColor = this.LocalViewModel.SelectedCells.First().SampleColor;
            if (this.LocalViewModel.AvailableColors.Contains(sampleColor))
            {
                this.colorPalette.SelectedItem = this.LocalViewModel.AvailableColors.First(col => col == sampleColor);
            }
            else
            {
                this.colorPalette.SelectedIndex = -1;
            }

            this.colorPalette.SelectionChanged += this.ColorPickerPopupSelectionChanged;
            this.colorPalette.SelectionMaintained += this.ColorPickerPopupSelectionMaintained;
            this.colorPalettePopup.ContextMenu.IsOpen = true;
        }

        private void ColorPickerPopupSelectionMaintained(object sender, System.Windows.RoutedEventArgs e)
        {
            // Applies the palette's current item when it is a Color and then closes the popup.
            if (((Ralsatra.Theme.Controls.PickerPalette)sender).SelectedItem != null && ((Ralsatra.Theme.Controls.PickerPalette)sender).SelectedItem is Color)
            {
                // Set sample color for collection of selection cells(like Column or Multi-selection)
                this.LocalViewModel.ChangeSampleColor(((Ralsatra.Theme.Controls.PickerPalette)sender).SelectedItem as Color? ?? default(Color));
            }

            this.colorPalettePopup.IsOpen = false;
        }

        private void ColorPickerPopupSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Applies the first added item when it is a Color and closes the popup; selections
            // without a Color only close it.
            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is Color)
            {
                // Set sample color of single sample cell(row level color change)
                this.LocalViewModel.ChangeSampleColor((Color)e.AddedItems[0]);
            }

            this.colorPalettePopup.IsOpen = false;
        }

        private void CloseColorPickerPopup(object sender, EventArgs e)
        {
            ((System.Windows.Controls.ContextMenu)sender).Closed -= this.CloseColorPickerPopup;
            // After the menu closes, the palette handlers are removed so that later palette
            // selections change nothing.
            this.colorPalette.SelectionChanged -= this.ColorPickerPopupSelectionChanged;
            this.colorPalette.SelectionMaintained -= this.ColorPickerPopupSelectionMaintained;
        }

        /// <summary>
        /// showing context menu on line style selected cells, for change line style activity
        /// </summary>
        private void ShowContextMenuForLineStyleColumn()
        {
            this.LocalViewModel.SelectedCells.Clear();
            IEnumerable<int> selectedidList = this.rowIndexSelectedCells.Where(color => color.Value.Contains("LineStyle")).Select(color => color.Key).ToList();
            List<WorklistSampleTO> selectedList = new List<WorklistSampleTO>();
            foreach (int itemIndex in selectedidList)
            {
                selectedList.Add(this.LocalViewModel.WorklistSampleList[itemIndex]);
            }

            this.LocalViewModel.SelectedCells.AddRange(selectedList);
            if (this.LocalViewModel.SelectedCells.Count == 0)
            {
                return;
            }

            this.lineStylePalettePopup.ContextMenu.Placement = PlacementMode.Mouse;
            this.lineStylePalettePopup.ContextMenu.StaysOpen = false;
            this.lineStylePalettePopup.ContextMenu.Closed += this.CloseLineStylePickerPopup;
            this.lineStylePalette.SelectionChanged -= this.LineStylePickerPopupSelectionChanged;
            this.lineStylePalette.SelectionMaintained -= this.LineStylePickerPopupSelectionMaintained;

            // AvailableCurveStyleKeys and AvailableCurveStyleImages are read as parallel lists:
            // the last selected sample's style key gives the index of the image to preselect.
            int selectedStyleIndex = this.LocalViewModel.AvailableCurveStyleKeys.IndexOf(this.LocalViewModel.SelectedCells.LastOrDefault().LineStyle);
            this.lineStylePalette.SelectedItem = this.LocalViewModel.AvailableCurveStyleImages[selectedStyleIndex];
            this.lineStylePalette.SelectionChanged += this.LineStylePickerPopupSelectionChanged;
            this.lineStylePalette.SelectionMaintained += this.LineStylePickerPopupSelectionMaintained;
            this.lineStylePalettePopup.ContextMenu.IsOpen = true;
        }

        private void LineStylePickerPopupSelectionMaintained(object sender, System.Windows.RoutedEventArgs e)
        {
            if (((Ralsatra.Theme.Controls.PickerPalette)sender).SelectedItem != null && ((Ralsatra.Theme.Controls.PickerPalette)sender).SelectedItem is ImageSource)
            {
                // Set line style for collection of selection cells(like Column or Multi-selection)
                this.LocalViewModel.ChangeSampleLineStyle(((Ralsatra.Theme.Controls.PickerPalette)sender).SelectedItem as ImageSource);
            }

            this.lineStylePalettePopup.IsOpen = false;
        }

        private void LineStylePickerPopupSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is ImageSource)
            {
                // Set line style for single sample cell(row level line style change)
                this.LocalViewModel.ChangeSampleLineStyle((ImageSource)e.AddedItems[0]);
            }

            this.lineStylePalettePopup.IsOpen = false;
        }

        private void CloseLineStylePickerPopup(object sender, EventArgs e)
        {
            ((System.Windows.Controls.ContextMenu)sender).Closed -= this.CloseLineStylePickerPopup;
            this.lineStylePalette.SelectionChanged -= this.LineStylePickerPopupSelectionChanged;
            this.lineStylePalette.SelectionMaintained -= this.LineStylePickerPopupSelectionMaintained;
        }

        /// <summary>
        /// showing context menu on complete row selection, for change color/ line style/ id/ comment activity
        /// </summary>
        /// <param name="numberOfRows">Number of completely selected rows.</param>
        /// <param name="showMenu">Whether the context menu is opened.</param>
        /// <param name="contiguous">Whether the selected sample identifiers are contiguous.</param>
        private void ShowContextMenuForCompleteRowsSelection(int numberOfRows, bool showMenu, bool contiguous)
        {
            this.LocalViewModel.SelectedCells.Clear();
            // Rows with more than one selected field are gathered, which for this branch means the
            // fully selected rows.
            IEnumerable<int> selectedRowsList = this.rowIndexSelectedCells.Where(rows => rows.Value.Count > 1).Select(id => id.Key).ToList();
            List<WorklistSampleTO> selectedList = new List<WorklistSampleTO>();
            foreach (int itemIndex in selectedRowsList)
            {
                selectedList.Add(this.LocalViewModel.WorklistSampleList[itemIndex]);
            }

            this.LocalViewModel.SelectedCells.AddRange(selectedList);
            this.LocalViewModel.IsSelectionContainsAllTestSamples = true;
            foreach (int itemIndex in selectedRowsList)
            {
                SampleType sampleType = this.LocalViewModel.WorklistSampleList[itemIndex].SampleType;
                // The flag turns false when only one row is selected, when any row is not a normal
                // sample, or when the selected identifiers are not contiguous.
                if (numberOfRows == 1 || sampleType != SampleType.NormalSample || !contiguous)
                {
                    this.LocalViewModel.IsSelectionContainsAllTestSamples = false;
                }
            }

            if (this.LocalViewModel.SelectedCells.Count == 0)
            {
                return;
            }

            if (showMenu)
            {
                this.multipleRowsSelectedPopup.ContextMenu.Placement = PlacementMode.Mouse;
                this.multipleRowsSelectedPopup.ContextMenu.StaysOpen = false;
                this.multipleRowsSelectedPopup.ContextMenu.Closed += CloseContextMenu;
                this.multipleRowsSelectedPopup.ContextMenu.IsOpen = true;

                // Same detach, preselect and reattach pattern as the single-column palettes,
                // applied to the combined menu's color and line style palettes using the last
                // selected sample.
                this.colorPaletteMultipleRows.SelectionChanged -= this.ColorPickerPopupSelectionChanged;
                this.colorPaletteMultipleRows.SelectionMaintained -= this.ColorPickerPopupSelectionMaintained;

                var sampleColor = this.LocalViewModel.SelectedCells.Last().SampleColor;
                if (this.LocalViewModel.AvailableColors.Contains(sampleColor))
                {
                    this.colorPaletteMultipleRows.SelectedItem = this.LocalViewModel.AvailableColors.First(col => col == sampleColor);
                }
                else
                {
                    this.colorPaletteMultipleRows.SelectedItem = null;
                }

                this.colorPaletteMultipleRows.SelectionChanged += this.ColorPickerPopupSelectionChanged;
                this.colorPaletteMultipleRows.SelectionMaintained += this.ColorPickerPopupSelectionMaintained;

                this.lineStylePaletteMultiplerows.SelectionChanged -= this.LineStylePickerPopupSelectionChanged;
                this.lineStylePaletteMultiplerows.SelectionMaintained -= this.LineStylePickerPopupSelectionMaintained;
                int selectedStyleIndex = this.LocalViewModel.AvailableCurveStyleKeys.IndexOf(this.LocalViewModel.SelectedCells.Last().LineStyle);
                this.lineStylePaletteMultiplerows.SelectedItem = this.LocalViewModel.AvailableCurveStyleImages[selectedStyleIndex];
                this.lineStylePaletteMultiplerows.SelectionChanged += this.LineStylePickerPopupSelectionChanged;
                this.lineStylePaletteMultiplerows.SelectionMaintained += this.LineStylePickerPopupSelectionMaintained;
            }
        }

        private void ShowCommentContextMenuForSingleSelection(bool showMenu)
        {
            this.LocalViewModel.SelectedCells.Clear();
            // SelectedCells becomes the samples whose Comment cell is selected, and the comment
            // menu acts on them.
            IEnumerable<int> selectedidList = this.rowIndexSelectedCells.Where(id => id.Value.Contains("Comment")).Select(id => id.Key).ToList();
            List<WorklistSampleTO> selectedList = new List<WorklistSampleTO>();
            foreach (int itemIndex in selectedidList)
            {
                selectedList.Add(this.LocalViewModel.WorklistSampleList[itemIndex]);
            }

            this.LocalViewModel.SelectedCells.AddRange(selectedList);
            if (this.LocalViewModel.SelectedCells.Count == 0)
            {
                return;
            }

            if (showMenu)
            {
                this.commentPopup.ContextMenu.Placement = PlacementMode.Mouse;
                this.commentPopup.ContextMenu.StaysOpen = false;
                this.commentPopup.ContextMenu.Closed += CloseContextMenu;
                this.commentPopup.ContextMenu.IsOpen = true;
            }
        }

        private bool CheckContiguousTestSamples()
        {
            // Contiguity of the rows whose identifier cell is selected, as used by the menu rules
            // and by paste.
            List<int> selectedidList = this.rowIndexSelectedCells.Where(id => id.Value.Contains("SampleIdentifier")).Select(id => id.Key).ToList();
            return this.IsContiguousSelection(selectedidList);
        }

        private bool CheckContiguousComments()
        {
            List<int> selectedidList = this.rowIndexSelectedCells.Where(id => id.Value.Contains("Comment")).Select(id => id.Key).ToList();
            return this.IsContiguousSelection(selectedidList);
        }

        private bool IsContiguousSelection(List<int> numberOfSelectedEntries)
        {
            // Sorts the caller's list in place; [7,5,6] passes as 5,6,7 and [2,4] fails. Empty and
            // single-entry lists pass.
            numberOfSelectedEntries.Sort();
            int positionPrevious = 0;
            bool result = true;
            if (numberOfSelectedEntries.Count > 1)
            {
                positionPrevious = numberOfSelectedEntries[0];
                for (int i = 1; i < numberOfSelectedEntries.Count; i++)
                {
                    if (numberOfSelectedEntries[i] != positionPrevious + 1)
                    {
                        result = false;
                        break;
                    }
                    else
                    {
                        positionPrevious = numberOfSelectedEntries[i];
                    }
                }
            }

            return result;
        }

        private void SelectedColorOrLineStyleChanged(object sender, RoutedEventArgs e)
        {
            // Ends the edit so that the picked color or line style is committed to the row item.
            this.dgWorklistSamples.EndEdit();
        }

        protected override void OnCommitPendingChanges()
        {
            // Pending cell edits are committed only when the grid is actually editing.
            if (this.dgWorklistSamples.IsBeingEdited)
            {
                this.dgWorklistSamples.EndEdit();
            }
        }

        private void ColumnManagerCell_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only the LineStyle header selects every cell, from (0,0) to (last row, last column);
            // other headers leave the selection unchanged.
            if ((sender as Xceed.Wpf.DataGrid.ColumnManagerCell).FieldName == "LineStyle")
            {
                int colCount = this.dgWorklistSamples.Columns.Count - 1;
                int rowCount = this.dgWorklistSamples.Items.Count - 1;
                this.dgWorklistSamples.SelectedCellRanges.Add
                (new Xceed.Wpf.DataGrid.SelectionCellRange(0, 0, rowCount, colCount));
                // Only the map is refreshed here; the row header and import flags are not
                // recomputed.
                this.GetAllSelectedItems();
            }
        }

        private void SelectSingleCellOnRightMouseClick(MouseButtonEventArgs e)
        {
            DataCell cell = this.GetDataCellUnderMouse(e);
            if (cell != null)
            {
                int columnVisiblePosition = this.dgWorklistSamples.Columns[cell.FieldName].VisiblePosition;
                int itemIndex = this.dgWorklistSamples.Items.IndexOf(cell.DataContext);
                Xceed.Wpf.DataGrid.SelectionCellRange singleRange = new Xceed.Wpf.DataGrid.SelectionCellRange(itemIndex, columnVisiblePosition, itemIndex, columnVisiblePosition);
                // A right-click on an already selected cell keeps the whole selection so the menu
                // applies to all of it; otherwise the selection is replaced by that one cell.
                if (!cell.IsSelected)
                {
                    this.dgWorklistSamples.SelectedCellRanges.Clear();
                    this.dgWorklistSamples.SelectedCellRanges.Add(singleRange);
                }

                this.GetAllSelectedItems();
                this.UpdateRowHeaderSelection();
            }
        }

        /// <summary>
        /// Handle the Paste Command custom
        /// </summary>
        /// <param name="sender">The command source.</param>
        /// <param name="e">ExecutedRoutedEventArgs</param>
        public void HandleXceedPasteCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Paste is refused with an error when the first selected context's item is an empty
            // tube.
            if (this.IsCopyOrPastingInitiatedOnEmptyTube())
            {
                RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_EmptyTube_Paste_Error);
                Microsoft.Practices.ServiceLocation.ServiceLocator
                    .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                    Dialogs.IErrorDialogViewModel>()
                    .ShowError(message, Messages.Error);
                return;
            }

            // Passing false fills SelectedCells for the current selection without opening a menu;
            // the paste logic below reads SelectedCells[0] as the first target row.
            this.HandleRightMouseClickBehaviour(false);
            bool isSampleTargetSelected = false;
            // These queries over the map are deferred and re-evaluated on each Count() call.
            IEnumerable<int> Targets = this.rowIndexSelectedCells.Where(v => v.Value.Count >= 1).Select(k => k.Key);
            IEnumerable<int> Empty = this.rowIndexSelectedCells.Where(v => v.Value.Count == 0).Select(k => k.Key);
            IEnumerable<int> Sample = this.rowIndexSelectedCells.Where(v => v.Value.Contains("SampleIdentifier") && v.Value.Count == 1).Select(k => k.Key);
            IEnumerable<int> Comment = this.rowIndexSelectedCells.Where(v => v.Value.Contains("Comment") && v.Value.Count == 1).Select(k => k.Key);
            IEnumerable<int> Editable = this.rowIndexSelectedCells.Where(v => v.Value.Contains("SampleIdentifier") || v.Value.Contains("Comment")).Select(k => k.Key);
            IEnumerable<int> SampleIdentifierRows = this.rowIndexSelectedCells.Where(v => v.Value.Contains("SampleIdentifier")).Select(k => k.Key);
            IEnumerable<int> CommentRows = this.rowIndexSelectedCells.Where(v => v.Value.Contains("Comment")).Select(k => k.Key);
            IEnumerable<int> recordsWithMultipleAttributesSelected = this.rowIndexSelectedCells.Where(v => v.Value.Count >= 2).Select(k => k.Key);
            // Every row has an empty list, meaning nothing is selected.
            if (this.rowIndexSelectedCells.Count == Empty.Count())
            {
                RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_TargetAreaNotSelected_Error);
                Microsoft.Practices.ServiceLocation.ServiceLocator
                    .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                    Dialogs.IErrorDialogViewModel>()
                    .ShowError(message, Messages.Error);
                return;
            }
            else if (Editable.Count() == 0)
            {
                RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_Paste_Error);
                Microsoft.Practices.ServiceLocation.ServiceLocator
                    .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                    Dialogs.IErrorDialogViewModel>()
                    .ShowError(message, Messages.Error);
                return;
            }
            else if (recordsWithMultipleAttributesSelected.Count() != 0)
            {
                RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_PerforatedTargetArea_Error);
                Microsoft.Practices.ServiceLocation.ServiceLocator
                    .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                    Dialogs.IErrorDialogViewModel>()
                    .ShowError(message, Messages.Error);
                return;
            }

            // Uses the clipboard line count starting at the lowest selected row, and also fails
            // when that span runs past the end of the list.
            if (this.IsSelectionContainsEmptyTubes())
            {
                RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_EmptyTube_Paste_Error);
                Microsoft.Practices.ServiceLocation.ServiceLocator
                    .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                    Dialogs.IErrorDialogViewModel>()
                    .ShowError(message, Messages.Error);
                return;
            }

            // Rows whose only selected field is the identifier. Every one of them must be a normal
            // sample, or the paste is rejected below.
            if (Sample.Count() >= 1)
            {
                foreach (int item in Sample)
                {
                    if (this.LocalViewModel.WorklistSampleList[item].SampleType == SampleType.NormalSample)
                    {
                        isSampleTargetSelected = true;
                    }
                    else
                    {
                        isSampleTargetSelected = false;
                        break;
                    }
                }

                if (isSampleTargetSelected)
                {
                    // The identifier rows must be all the selected rows; a selection that mixes
                    // them with rows selecting another column is rejected.
                    if (SampleIdentifierRows.Count() != Targets.Count())
                    {
                        RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_PerforatedTargetArea_Error);

                        Microsoft.Practices.ServiceLocation.ServiceLocator
                            .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                            Dialogs.IErrorDialogViewModel>()
                            .ShowError(message, Messages.Error);
                        return;
                    }

                    if (this.CheckContiguousTestSamples() == false)
                    {
                        RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_InvalidSelectedCells_Error);
                        Microsoft.Practices.ServiceLocation.ServiceLocator
                            .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                            Dialogs.IErrorDialogViewModel>()
                            .ShowError(message, Messages.Error);
                        return;
                    }

                    // One value per clipboard line; tabs are kept inside the value. Lines fill
                    // consecutive samples from the first target row, whatever the selection's
                    // length; 3 lines starting at row 10 write rows 10, 11 and 12.
                    string[] clipBoardData = this.ParseClipBoardData();
                    int clipBoardDataLength = clipBoardData.Length;
                    int index = 0;
                    // Starts true when every selected identifier is empty; the loop below also
                    // requires every identifier in the paste span to be empty.
                    bool sampleEmptyCheck = this.LocalViewModel.SelectedCells.TrueForAll(w => string.IsNullOrEmpty(w.SampleIdentifier));
                    int worklistSelectedFirstIndex = this.LocalViewModel.WorklistSampleList.IndexOf(this.LocalViewModel.SelectedCells[0]);
                    // The span must end within the list: start 10 with 3 lines needs at least 13
                    // samples.
                    if (this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength) == false)
                    {
                        RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_NotEnoughRegion);
                        Microsoft.Practices.ServiceLocation.ServiceLocator
                        .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation
                                .Dialogs.IErrorDialogViewModel>()
                            .ShowError(message, Messages.Error);
                        return;
                    }

                    for (int i = worklistSelectedFirstIndex; i < worklistSelectedFirstIndex + clipBoardDataLength; i++)
                    {
                        if (!string.IsNullOrEmpty(this.LocalViewModel.WorklistSampleList[i].SampleIdentifier))
                        {
                            sampleEmptyCheck = false;
                            break;
                        }
                    }

                    // Every sample in the span must be a normal sample, including those past the
                    // selected rows.
                    for (int i = worklistSelectedFirstIndex; i < worklistSelectedFirstIndex + clipBoardDataLength; i++)
                    {
                        if (this.LocalViewModel.WorklistSampleList[i].SampleType != SampleType.NormalSample)
                        {
                            RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_Paste_Error);
                            Microsoft.Practices.ServiceLocation.ServiceLocator
                                .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                                Dialogs.IErrorDialogViewModel>()
                                .ShowError(message, Messages.Error);
                            return;
                        }
                    }

                    // An all-empty span is written directly; otherwise writing requires the user
                    // to confirm with OK, and cancelling leaves the identifiers unchanged without
                    // a message.
                    if (sampleEmptyCheck)
                    {
                        if (this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength))
                        {
                            for (int i = worklistSelectedFirstIndex; i < worklistSelectedFirstIndex + clipBoardDataLength; i++)
                            {
                                this.LocalViewModel.WorklistSampleList[i].SampleIdentifier = clipBoardData[index];
                                index++;
                            }
                        }
                        else
                        {
                            RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_NotEnoughRegion);
                            Microsoft.Practices.ServiceLocation.ServiceLocator
                                .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.Dialogs
                                .IErrorDialogViewModel>()
                                .ShowError(message, Messages.Error);
                            return;
                        }
                    }
                    else
                    {
                        RalsatraMessage message = new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.ModifyWorklist_Samples_Overwrite_Confirmation);

                        // The region check is repeated before asking for confirmation, and again
                        // together with the OK result.
                        if (this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength) == false)
                        {
                            RalsatraMessage notEnoughRegionMessage = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_NotEnoughRegion);
                            Microsoft.Practices.ServiceLocation.ServiceLocator
                            .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation
                                    .Dialogs.IErrorDialogViewModel>()
                                .ShowError(notEnoughRegionMessage, Messages.Error);
                            return;
                        }
                        else if (
                            Microsoft.Practices.ServiceLocation.ServiceLocator.Current
                            .GetInstance<Ralsatra.ApplicationFramework.Presentation.
                            Dialogs.IConfirmationDialogViewModel>()
                            .ShowConfirmation(
                                message,
                                Messages.Confirmation) == System.Windows.MessageBoxResult.OK && this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength))
                        {
                            for (int i = worklistSelectedFirstIndex; i < worklistSelectedFirstIndex + clipBoardDataLength; i++)
                            {
                                this.LocalViewModel.WorklistSampleList[i].SampleIdentifier = clipBoardData[index];
                                index++;
                            }
                        }
                    }
                }
                else
                {
                    RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_Paste_Error);

                    Microsoft.Practices.ServiceLocation.ServiceLocator
                        .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                        Dialogs.IErrorDialogViewModel>()
                        .ShowError(message, Messages.Error);
                    return;
                }
            }

            // Reaching this with identifier rows selected is not possible because of the count
            // check above, so this branch handles comment-only selections.
            if (Comment.Count() >= 1)
            {
                // As with identifiers, every selected row must be a comment row.
                if (CommentRows.Count() != Targets.Count())
                {
                    RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_PerforatedTargetArea_Error);
                    Microsoft.Practices.ServiceLocation.ServiceLocator
                        .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                        Dialogs.IErrorDialogViewModel>()
                        .ShowError(message, Messages.Error);
                    return;
                }

                if (this.CheckContiguousComments() == false)
                {
                    RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_InvalidSelectedCells_Error);
                    Microsoft.Practices.ServiceLocation.ServiceLocator
                        .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.
                        Dialogs.IErrorDialogViewModel>()
                        .ShowError(message, Messages.Error);
                    return;
                }

                string[] clipBoardData = this.ParseClipBoardData();
                int clipBoardDataLength = clipBoardData.Length;
                int index = 0;
                // Only the selected samples' comments decide whether confirmation is needed; the
                // comment span has no sample-type check.
                bool commentEmptyCheck = this.LocalViewModel.SelectedCells.TrueForAll(w => string.IsNullOrEmpty(w.Comment));
                int worklistSelectedFirstIndex = this.LocalViewModel.WorklistSampleList.IndexOf(this.LocalViewModel.SelectedCells[0]);
                // Empty selected comments are written directly when the span fits; otherwise an OK
                // confirmation is needed before they are overwritten.
                if (commentEmptyCheck)
                {
                    if (this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength))
                    {
                        for (int i = worklistSelectedFirstIndex; i < worklistSelectedFirstIndex + clipBoardDataLength; i++)
                        {
                            this.LocalViewModel.WorklistSampleList[i].Comment = clipBoardData[index];
                            index++;
                        }
                    }
                    else
                    {
                        RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_NotEnoughRegion);
                        Microsoft.Practices.ServiceLocation.ServiceLocator
                            .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation.Dialogs
                            .IErrorDialogViewModel>()
                            .ShowError(message, Messages.Error);
                        return;
                    }
                }
                else
                {
                    RalsatraMessage message = new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.ModifyWorklist_Samples_Overwrite_Confirmation);
                    if (this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength) == false)
                    {
                        RalsatraMessage notEnoughRegionMessage = new RalsatraMessage(ErrorMessages.MessageKeys.ModifyWorklist_Samples_NotEnoughRegion);
                        Microsoft.Practices.ServiceLocation.ServiceLocator
                        .Current.GetInstance<Ralsatra.ApplicationFramework.Presentation
                                .Dialogs.IErrorDialogViewModel>()
                            .ShowError(notEnoughRegionMessage, Messages.Error);
                        return;
                    }
                    else if (
                        Microsoft.Practices.ServiceLocation.ServiceLocator.Current
                        .GetInstance<Ralsatra.ApplicationFramework.Presentation.
                        Dialogs.IConfirmationDialogViewModel>()
                        .ShowConfirmation(
                            message,
                            Messages.Confirmation) == System.Windows.MessageBoxResult.OK && this.IsSelectionWithInRegion(worklistSelectedFirstIndex, clipBoardDataLength))
                    {
                        for (int i = worklistSelectedFirstIndex; i < worklistSelectedFirstIndex + clipBoardDataLength; i++)
                        {
                            this.LocalViewModel.WorklistSampleList[i].Comment = clipBoardData[index];
                            index++;
                        }
                    }
                }
            }
        }

        private bool IsCopyOrPastingInitiatedOnEmptyTube()
        {
            bool isCopyOrPasteInitiatedOnEmptyTube = false;

            // Only the first selected context's current item is checked, not every selected row.
            var selectedContext = this.dgWorklistSamples.SelectedContexts.FirstOrDefault();
            WorklistSampleTO worklistSampleTo = selectedContext != null ? selectedContext.CurrentItem as WorklistSampleTO : null;
            if (worklistSampleTo != null && !worklistSampleTo.IsNotEmptyTubeBetweenAssay)
            {
                isCopyOrPasteInitiatedOnEmptyTube = true;
            }

            return isCopyOrPasteInitiatedOnEmptyTube;
        }

        private bool IsSelectionContainsEmptyTubes()
        {
            bool isSelectionContainsEmptyTube = false;

            // Parses the clipboard again to size the span to check.
            int clipboardRowCount = this.ParseClipBoardData().Count();
            // The lowest row with anything selected. Min throws on an empty set, and the caller
            // has already rejected selections with no cells.
            int startIndex = this.rowIndexSelectedCells.Where(v => v.Value.Count > 0).Min(k => k.Key);
            // A span that runs past the end of the list counts as containing empty tubes, so paste
            // reports the empty-tube error rather than the region error.
            if (this.IsSelectionWithInRegion(startIndex, clipboardRowCount))
            {
                for (int index = 0; index < clipboardRowCount; index++)
                {
                    var selectedItem = this.LocalViewModel.WorklistSampleList.ElementAt(startIndex + index);
                    if (selectedItem != null && !selectedItem.IsNotEmptyTubeBetweenAssay)
                    {
                        isSelectionContainsEmptyTube = true;
                        break;
                    }
                }
            }
            else
            {
                isSelectionContainsEmptyTube = true;
            }

            return isSelectionContainsEmptyTube;
        }

        private bool IsSelectionWithInRegion(int startIndex, int clipboardLength)
        {
            // Start plus length may equal Count: start 10, length 3, Count 13 is true and Count 12
            // is false.
            if ((startIndex + clipboardLength) <= this.LocalViewModel.WorklistSampleList.Count)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parse the Clip Board data and return the result in a List of string arry.
        /// </summary>
        /// <returns> List of string array</returns>
        private string[] ParseClipBoardData()
        {
            // Removes every CR and splits on LF, so "A\r\nB\r\n" gives ["A","B",""].
            var clipboardLines = System.Windows.Clipboard.GetText().Replace("\r", string.Empty).Split(new string[] { "\n" }, StringSplitOptions.None);
            // Only one trailing empty entry is dropped: ["A","B",""] becomes ["A","B"], "A\n\n"
            // keeps ["A",""], and an empty clipboard yields an empty array.
            if (string.IsNullOrEmpty(clipboardLines[clipboardLines.Length - 1]))
            {
                string[] temp;
                temp = new string[clipboardLines.Length - 1];
                for (int i = 0; i < clipboardLines.Length - 1; i++)
                {
                    temp[i] = clipboardLines[i];
                }

                return temp;
            }

            return clipboardLines;
        }

        /// <summary>
        /// Handles the RightMouse Click behaviour for mouse right button, on single row, single column and single cell.
        /// </summary>
        /// <param name="sender">The Object</param>
        /// <param name="e">RoutedEventArgs parameter</param>
        private void DgWorklistSamples_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.dgWorklistSamples.HasItems)
            {
                return;
            }

            DataCell cell = this.GetDataCellUnderMouse(e);
            if (cell != null)
            {
                var data = cell.DataContext as WorklistSampleTO;
                // A right-click on an empty-tube row does nothing; the selection is kept and no
                // menu opens.
                if (data != null && !data.IsNotEmptyTubeBetweenAssay)
                {
                    return;
                }
            }

            // Set before the selection changes so that SelectionChanged does not widen a
            // right-clicked identifier cell to the full row.
            this.isRightMouseButtondown = true;
            this.SelectSingleCellOnRightMouseClick(e);
            this.HandleRightMouseClickBehaviour(true);
        }

        private void HandleRightMouseClickBehaviour(bool showMenu)
        {
            // Each of these four counts rows whose only selected field is that column.
            int sampleIdSelectedColCount = this.rowIndexSelectedCells.Where(id => id.Value.Contains("SampleIdentifier") && id.Value.Count == 1).Count();
            int colorSelectedColCount = this.rowIndexSelectedCells.Where(color => color.Value.Contains("SampleColor") && color.Value.Count == 1).Count();
            int lineStyleSelectedColCount = this.rowIndexSelectedCells.Where(line => line.Value.Contains("LineStyle") && line.Value.Count == 1).Count();
            int commentSelectedColCount = this.rowIndexSelectedCells.Where(comment => comment.Value.Contains("Comment") && comment.Value.Count == 1).Count();
            // Counts rows that contain all eight named fields, that is, fully selected rows.
            int rowsSelectedCount = this.rowIndexSelectedCells.Where(rows => rows.Value.Count > 0 && rows.Value.Contains("SampleIdentifier") && rows.Value.Contains("SampleColor") && rows.Value.Contains("LineStyle") && rows.Value.Contains("SampleType") && rows.Value.Contains("Position") && rows.Value.Contains("Target") && rows.Value.Contains("Assay") && rows.Value.Contains("Comment")).Count();
            // Rows with any selection; each branch below compares its count with this one to make
            // sure that only one kind of selection exists.
            int multipleRowsSelectedCount = this.rowIndexSelectedCells.Where(rows => rows.Value.Count > 0).Count();
            // Computed once and shared by the full-row and multi-identifier rules.
            bool isContiguousTestSamples = this.CheckContiguousTestSamples();
            if (rowsSelectedCount > 0 && rowsSelectedCount == multipleRowsSelectedCount)
            {
                this.ShowContextMenuForCompleteRowsSelection(rowsSelectedCount, showMenu, isContiguousTestSamples);
            }

            // The color and line style menus open whether or not showMenu is set; the other menus
            // honour it.
            if (colorSelectedColCount > 0 && colorSelectedColCount == multipleRowsSelectedCount && sampleIdSelectedColCount == 0 && commentSelectedColCount == 0 && lineStyleSelectedColCount == 0 && rowsSelectedCount == 0)
            {
                this.ShowColorContextMenu();
            }

            // Several contiguous identifier cells alone open the multi-identifier menu; a single
            // one falls to the next rule.
            if (isContiguousTestSamples && sampleIdSelectedColCount > 1 && multipleRowsSelectedCount == sampleIdSelectedColCount && colorSelectedColCount == 0 && commentSelectedColCount == 0 && lineStyleSelectedColCount == 0 && rowsSelectedCount == 0)
            {
                this.ShowContextMenuForMultiCellSelectionOfIdColumn(showMenu);
            }

            // A single identifier cell opens its menu even when other rows have only a Comment
            // selected.
            if (sampleIdSelectedColCount == 1 && rowsSelectedCount == 0 && colorSelectedColCount == 0 && lineStyleSelectedColCount == 0)
            {
                this.ShowContextMenuForSingleCellSelectionOfIdColumn(showMenu);
            }

            if (lineStyleSelectedColCount > 0 && multipleRowsSelectedCount == lineStyleSelectedColCount && colorSelectedColCount == 0 && sampleIdSelectedColCount == 0 && rowsSelectedCount == 0)
            {
                this.ShowContextMenuForLineStyleColumn();
            }

            if (commentSelectedColCount > 0 && multipleRowsSelectedCount == commentSelectedColCount && colorSelectedColCount == 0 && sampleIdSelectedColCount == 0 && lineStyleSelectedColCount == 0 && rowsSelectedCount == 0)
            {
                this.ShowCommentContextMenuForSingleSelection(showMenu);
            }
        }

        private void PasteCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Paste is offered whenever the clipboard holds text; its content is validated when
            // the command runs.
            e.CanExecute = Clipboard.ContainsText();
        }

        /// <summary>
        /// Sets the read-only state of the rows and the tube position display once the grid is loaded.
        /// </summary>
        /// <param name="sender">The Object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void DgWorklistSamples_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Only realized rows are configured; rows without a container are skipped.
            for (int i = 0; i < this.dgWorklistSamples.Items.Count; i++)
            {
                var dataRow = this.dgWorklistSamples.GetContainerFromIndex(i) as Xceed.Wpf.DataGrid.DataRow;
                if (dataRow == null)
                {
                    continue;
                }

                var rowItem = dataRow.DataContext as WorklistSampleTO;
                dataRow.ReadOnly = false;
                // Empty-tube rows become fully read-only. Other rows are editable, but their
                // identifier cell is read-only unless the sample is a normal sample.
                if (!rowItem.IsNotEmptyTubeBetweenAssay)
                {
                    dataRow.ReadOnly = true;
                }
                else
                {
                    var firstCell = dataRow.Cells.First(cell => cell.FieldName == "SampleIdentifier") as Xceed.Wpf.DataGrid.DataCell;
                    firstCell.ReadOnly = !(rowItem.SampleType == SampleType.NormalSample);
                }

                this.FillSampleTubePosition(dataRow, rowItem);
                this.SetFourStripBorder(dataRow, rowItem);
            }

            // Import stays disabled until a selection enables it through UpdateSampleSelection.
            LocalViewModel.CanSampleIdImportEnable = false;
        }

        private void FillSampleTubePosition(Xceed.Wpf.DataGrid.DataRow dataRow, WorklistSampleTO worklistSampleTo)
        {
            // The named element is found inside the row's Target cell, and then the first ListBox
            // under it receives the positions.
            var tubePositionControl = this.GetTubePositionBorder(dataRow, "TubePositionControl");

            var listBox = this.FindChild<ListBox>(tubePositionControl, string.Empty);
            if (listBox != null)
            {
                listBox.Items.Clear();
                // In four-strip mode with several tubes, a separator follows each position ending
                // a strip (position mod 4 equals 0) unless it is the last tube. Tubes 3, 4, 5, 6
                // list as 3, 4, separator, 5, 6.
                if (LocalViewModel.IsFourStripSample && worklistSampleTo.TubePositions.Count > 1)
                {
                    int lastItem = worklistSampleTo.TubePositions.Last();
                    foreach (var item in worklistSampleTo.TubePositions)
                    {
                        listBox.Items.Add(item);
                        if (this.GetTubePositionIndex(item) == 0 && !item.Equals(lastItem))
                        {
                            this.AddTubePositionSeprator(listBox);
                        }
                    }
                }
                else
                {
                    foreach (var item in worklistSampleTo.TubePositions)
                    {
                        listBox.Items.Add(item);
                    }
                }
            }
        }

        private void SetFourStripBorder(Xceed.Wpf.DataGrid.DataRow dataRow, WorklistSampleTO worklistSampleTo)
        {
            var border = this.GetTubePositionBorder(dataRow, "PositionBorder");

            if (this.LocalViewModel.IsFourStripSample)
            {
                // The border is drawn with a fixed hex color.
                border.BorderBrush = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#006D2D"));
                border.Visibility = Visibility.Visible;
                int tubePosition = worklistSampleTo.TubePositions.FirstOrDefault();
                int tubePositionIndex = this.GetTubePositionIndex(tubePosition);
                int lastTubePosition = worklistSampleTo.TubePositions.LastOrDefault();
                int lastTubePositionIndex = this.GetTubePositionIndex(lastTubePosition);
                // In four-strip mode the top edge is drawn when the sample starts on a strip's
                // first tube (index 1), and the bottom edge when it ends on the strip's last tube
                // (index 0). Tubes 5 to 8 give a full box, and 3 and 4 give only the bottom.
                if (worklistSampleTo.TubePositions.Count > 1)
                {
                    if (tubePositionIndex == 1 && lastTubePositionIndex == 0)
                    {
                        border.BorderThickness = new Thickness(2, 2, 2, 2);
                    }
                    else if (tubePositionIndex == 1)
                    {
                        border.BorderThickness = new Thickness(2, 2, 2, 0);
                    }
                    else if (lastTubePositionIndex == 0)
                    {
                        border.BorderThickness = new Thickness(2, 0, 2, 2);
                    }
                    else
                    {
                        border.BorderThickness = new Thickness(2, 0, 2, 0);
                    }
                }
                else
                {
                    // A single tube gets a bottom edge at index 0, a top edge at index 1, and only
                    // sides for 2 or 3.
                    if (tubePositionIndex == 0)
                    {
                        border.BorderThickness = new Thickness(2, 0, 2, 2);
                    }
                    else if (tubePositionIndex == 1)
                    {
                        border.BorderThickness = new Thickness(2, 2, 2, 0);
                    }
                    else
                    {
                        border.BorderThickness = new Thickness(2, 0, 2, 0);
                    }
                }
            }
            else
            {
                // Outside four-strip mode the border is hidden and reset to a uniform width of 1.
                border.BorderBrush = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("Black"));
                border.Visibility = Visibility.Hidden;
                border.BorderThickness = new Thickness(1);
            }
        }

        private void AddTubePositionSeprator(ListBox listBox)
        {
            // Adds two disabled items that together form the separator line; they differ only in
            // their margins.
            for (int i = 0; i <= 1; i++)
            {
                ListBoxItem separatorItem = new ListBoxItem() { IsEnabled = false, HorizontalAlignment = HorizontalAlignment.Stretch, Height = 2, Width = 32 };
                separatorItem.Content = new Separator() { HorizontalAlignment = HorizontalAlignment.Stretch };
                separatorItem.BorderBrush = new SolidColorBrush((System.Windows.Media.Color)ColorConverter.ConvertFromString("#006D2D"));
                separatorItem.BorderThickness = new Thickness(2, 2, 2, 2);
                if (i == 1)
                {
                    separatorItem.Margin = new Thickness(0, .5, -2, -.5);
                }
                else
                {
                    separatorItem.Margin = new Thickness(0, 0, -2, -.5);
                }

                listBox.Items.Add(separatorItem);
            }
        }

        private Border GetTubePositionBorder(Xceed.Wpf.DataGrid.DataRow dataRow, string border)
        {
            // First throws if the row has no Target cell; FindChild returns null when no element
            // with that name exists.
            var sampleCell = dataRow.Cells.First(cell => cell.FieldName == "Target") as Xceed.Wpf.DataGrid.DataCell;
            return this.FindChild<Border>(sampleCell, border);
        }

        private int GetTubePositionIndex(int tubePosition)
        {
            // Index within a strip of four: positions 1, 2, 3, 4 give 1, 2, 3, 0, and 5 starts
            // again at 1.
            return tubePosition % 4;
        }

        private T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            T foundChild = null;
            if (parent == null)
            {
                return null;
            }

            foundChild = null;

            // Depth-first search of the visual tree that returns the first match.
            int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                T childType = child as T;

                // Only children that are not T are searched recursively; a T whose name does not
                // match is neither returned nor searched.
                if (childType == null)
                {
                    foundChild = this.FindChild<T>(child, childName);
                    if (foundChild != null)
                    {
                        break;
                    }
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    // With an empty name, the first child of type T is returned.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }
    }
}
