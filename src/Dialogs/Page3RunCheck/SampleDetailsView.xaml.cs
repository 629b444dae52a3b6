/*
 * Code-behind for a sample details grid that draws each sample's tube positions and copies the
 * selected sample to the clipboard as tab-separated text. When the grid loads, each row that
 * already has a container gets its position cell filled. A ListBox found in that cell's visual
 * tree receives the tube positions, and a border around the cell is shaped to outline groups of
 * four tubes when the view model reports a four-strip sample. The copy command writes one line per
 * tube of the selected sample, following the grid's column order. Both paths locate elements with
 * a recursive visual-tree search by type and optional name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ident.Setup.TransferObjects;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Xceed.Wpf.DataGrid;

namespace Ident.Setup.Dialogs.Page3RunCheck
{
    /// <summary>
    /// Interaction logic for SampleDetailsView.xaml
    /// </summary>
    public partial class SampleDetailsView : MitavikViewBase, ISampleDetailsView
    {
        /// <summary>
        /// Goes before every copied column value except the position, so pasted text splits into
        /// columns.
        /// </summary>
        private const char Tab = '\t';
        private const string Separator = ",";

        // the grid's field names (as in SamplesView), the names of the position cell's parts and the border colours
        private const string Column_Position = "Position";
        private const string Column_Color = "SampleColor";
        private const string Column_LineStyle = "LineStyle";
        private const string Column_SampleId = "SampleIdentifier";
        private const string Column_Type = "SampleType";
        private const string Column_ResultTarget = "Target";
        private const string Column_Configuration = "Assay";
        private const string Column_Comment = "Comment";
        /// <summary>
        /// Replaces the sample-wide values on every copied line after the first, so only position
        /// and target change from tube to tube.
        /// </summary>
        private const string DefaultSampleRepresentation = "";
        /// <summary>
        /// Name of the Border inside the position cell whose first ListBox descendant receives the
        /// tube positions.
        /// </summary>
        private const string TubePositionListBoxBorder = "TubePositionControl";
        /// <summary>
        /// Name of the Border in the position cell whose edges outline a four-strip group.
        /// </summary>
        private const string BorderName = "PositionBorder";
        /// <summary>
        /// Parsed by ColorConverter each time it is used, both for the strip border and for the
        /// separator items.
        /// </summary>
        private const string BorderColor = "#006D2D";
        private const string DefaultBorderColor = "Black";

        public SampleDetailsView()
        {
            InitializeComponent();
        }

        #region Event Handlers.

        /// <summary>
        /// Enables the copy command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private void DetailSampleCopyCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copying is offered whenever the query reaches this handler, and ContinueRouting
            // false keeps ancestors from answering the same query.
            e.CanExecute = true;
            e.ContinueRouting = false;
        }

        /// <summary>
        /// Handles the DetailSampleCopyCommand Executed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void DetailSampleCopyCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            this.CopyToClipboard(sender as DataGridControl);
        }
        #endregion

        #region Helper Methods.

        /// <summary>
        /// Copies to clipboard.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void CopyToClipboard(DataGridControl dataGrid)
        {
            // Only the grid's SelectedItem is copied; a null or non-WorklistSampleTO selection
            // yields an empty string and leaves the clipboard untouched.
            string stringBuilderData = CopyMultipleTubeBasedRows(dataGrid, dataGrid.SelectedItem as WorklistSampleTO);
            if (!string.IsNullOrEmpty(stringBuilderData))
            {
                // CopyMultipleTubeBasedRows already dropped the last character of the trailing
                // Environment.NewLine. This drops the one before it, so on Windows, where the
                // newline is two characters, the text does not end in a line break.
                Clipboard.SetText(stringBuilderData.Remove(stringBuilderData.Length - 1, 1));
            }
        }

        /// <summary>
        /// Copies the multiple tube based rows.
        /// </summary>
        /// <param name="gridControl">The grid control.</param>
        /// <param name="sample">The sample.</param>
        /// <returns></returns>
        private string CopyMultipleTubeBasedRows(DataGridControl gridControl, WorklistSampleTO sample)
        {
            if (sample == null)
            {
                return string.Empty;
            }

            StringBuilder sbRows = new StringBuilder();
            // The realized row supplies the column order, so the copied columns follow however the
            // grid currently arranges its cells.
            DataRow dataRow = gridControl.GetContainerFromItem(sample) as DataRow;
            // Values shared by all tubes of the sample, in the fixed slots 0 to 5 that the cell
            // loop below reads.
            string[] sampleArray = { sample.SampleColor.ToString(), sample.LineStyle.ToString(), sample.SampleIdentifier, sample.SampleTypeEnumRepresentation, sample.AssayShortName, sample.Comment };

            // One output line per tube. Targets is read with the same index, so it needs at least
            // as many entries as TubePositions.
            for (int tubeIndex = 0; tubeIndex < sample.TubePositions.Count; tubeIndex++)
            {
                if (tubeIndex != 0)
                {
                    // From the second tube on, the shared values are replaced. A sample at
                    // positions 5 and 6 thus gives a first line with all its fields and a second
                    // line whose only own values are 6 and the second target.
                    sampleArray[0] = sampleArray[1] = sampleArray[2] = sampleArray[3] = sampleArray[4] = sampleArray[5] = DefaultSampleRepresentation;
                }
                foreach (Cell cell in dataRow.Cells)
                {
                    // The position is appended without a leading tab, while every other matched
                    // column adds one; cells whose field name matches none of the constants add
                    // nothing.
                    if (cell.FieldName == Column_Position) sbRows.Append(sample.TubePositions[tubeIndex]);
                    if (cell.FieldName == Column_Color) sbRows.Append(Tab + sampleArray[0]);
                    if (cell.FieldName == Column_LineStyle) sbRows.Append(Tab + sampleArray[1]);
                    if (cell.FieldName == Column_SampleId) sbRows.Append(Tab + sampleArray[2]);
                    if (cell.FieldName == Column_Type) sbRows.Append(Tab + sampleArray[3]);
                    if (cell.FieldName == Column_ResultTarget) sbRows.Append(Tab + sample.Targets[tubeIndex]);
                    if (cell.FieldName == Column_Configuration) sbRows.Append(Tab + sampleArray[4]);
                    if (cell.FieldName == Column_Comment) sbRows.Append(Tab + sampleArray[5]);
                }
                sbRows.Append(Environment.NewLine);
            }

            string stringBuilderData = sbRows.ToString();
            // A sample with no tube positions produces no text, which CopyToClipboard treats as
            // nothing to copy.
            if (stringBuilderData.Length == 0)
            {
                return stringBuilderData;
            }

            // Drops the last character of the final newline; CopyToClipboard removes one more.
            return stringBuilderData.Remove(stringBuilderData.Length - 1, 1);
        }
        #endregion

        #region Data Grid Handling For Four Strip Sample

        /// <summary>
        /// Gets the sample details view model.
        /// </summary>
        /// <returns></returns>
        private SampleDetailsViewModel GetSampleDetailsViewModel()
        {
            // A hard cast, so a ViewModel of any other type throws InvalidCastException.
            return (SampleDetailsViewModel)this.ViewModel;
        }


        /// <summary>
        /// Dgs the worklist samples loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void DgWorklistSamples_Loaded(object sender, RoutedEventArgs e)
        {
            // Walks every item, but only rows that already have a DataRow container can be
            // decorated; the rest are skipped by the null check.
            for (int worklistSampleCounter = 0; worklistSampleCounter < dgWorklistSamples.Items.Count; worklistSampleCounter++)
            {
                DataRow sampleDataRow = dgWorklistSamples.GetContainerFromIndex(worklistSampleCounter) as DataRow;
                if (sampleDataRow == null)
                {
                    continue;
                }
                WorklistSampleTO actualDataSource = sampleDataRow.DataContext as WorklistSampleTO;
                // Filling runs per row because the tube list and border live inside each row's
                // position cell, not in the bound data.
                this.FillSampleTubePosition(sampleDataRow, actualDataSource);
                this.SetFourStripBorder(sampleDataRow, actualDataSource);
            }
        }


        /// <summary>
        /// Fills the sample tube position.
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        /// <param name="worklistSampleTo">The worklist sample to.</param>
        private void FillSampleTubePosition(DataRow dataRow, WorklistSampleTO worklistSampleTo)
        {
            // A missing border or ListBox ends the method quietly, since FindChild returns null
            // for a null parent.
            Border sampleTubeBorder = this.GetTubePositionBorder(dataRow, TubePositionListBoxBorder);
            ListBox sampleTubePosition = this.FindChild<ListBox>(sampleTubeBorder, string.Empty);
            if (sampleTubePosition == null)
            {
                return;
            }

            // Clearing first keeps a repeated Loaded event from doubling the entries.
            sampleTubePosition.Items.Clear();
            // Separators are drawn only for four-strip samples with more than one tube; otherwise
            // the positions are listed plainly.
            if (this.GetSampleDetailsViewModel().IsFourStripSample && worklistSampleTo.TubePositions.Count > 1)
            {
                int last = worklistSampleTo.TubePositions.Last();
                foreach (var tubePosition in worklistSampleTo.TubePositions)
                {
                    sampleTubePosition.Items.Add(tubePosition);
                    // A position with remainder 0 closes a group of four, so a separator pair
                    // follows it unless it equals the last position. For positions 3, 4, 5 the
                    // list becomes 3, 4, separator pair, 5.
                    if (GetTubePositionIndex(tubePosition) == 0 && !tubePosition.Equals(last))
                    {
                        this.AddTubePositionSeprator(sampleTubePosition);
                    }
                }
            }
            else
            {
                foreach (var tubePosition in worklistSampleTo.TubePositions)
                {
                    sampleTubePosition.Items.Add(tubePosition);
                }
            }
        }

        /// <summary>
        /// sets the sample border for Four Strip Sample.
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        /// <param name="worklistSampleTo">The worklist sample to.</param>
        private void SetFourStripBorder(DataRow dataRow, WorklistSampleTO worklistSampleTo)
        {
            Border border = this.GetTubePositionBorder(dataRow, BorderName);
            // Four-strip samples get a visible coloured border whose open sides depend on where
            // the first and last tube fall within their group of four.
            if (this.GetSampleDetailsViewModel().IsFourStripSample)
            {
                border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(BorderColor));
                border.Visibility = Visibility.Visible;
                // FirstOrDefault and LastOrDefault give 0 for an empty list. That is index 0 with
                // a count of 0, so the single-tube branch draws sides and bottom.
                int firstPosition = worklistSampleTo.TubePositions.FirstOrDefault();
                int firstIndex = this.GetTubePositionIndex(firstPosition);
                int lastPosition = worklistSampleTo.TubePositions.LastOrDefault();
                int lastIndex = this.GetTubePositionIndex(lastPosition);
                if (worklistSampleTo.TubePositions.Count > 1)
                {
                    // Thickness runs left, top, right, bottom. Remainder 1 starts a group, so a
                    // first tube there gets a top edge, and remainder 0 ends one, so a last tube
                    // there gets a bottom edge. Positions 5 to 8 (5 % 4 = 1, 8 % 4 = 0) get all
                    // four sides, while 6 and 7 get only the sides.
                    if (firstIndex == 1 && lastIndex == 0)
                    {
                        border.BorderThickness = new Thickness(2.0, 2.0, 2.0, 2.0);
                    }
                    else if (firstIndex == 1)
                    {
                        border.BorderThickness = new Thickness(2.0, 2.0, 2.0, 0.0);
                    }
                    else if (lastIndex == 0)
                    {
                        border.BorderThickness = new Thickness(2.0, 0.0, 2.0, 2.0);
                    }
                    else
                    {
                        border.BorderThickness = new Thickness(2.0, 0.0, 2.0, 0.0);
                    }
                }
                else
                {
                    // A single tube follows the same scheme: index 0 draws the bottom, index 1 the
                    // top, and any other index only the sides.
                    if (firstIndex == 0)
                    {
                        border.BorderThickness = new Thickness(2.0, 0.0, 2.0, 2.0);
                    }
                    else if (firstIndex == 1)
                    {
                        border.BorderThickness = new Thickness(2.0, 2.0, 2.0, 0.0);
                    }
                    else
                    {
                        border.BorderThickness = new Thickness(2.0, 0.0, 2.0, 0.0);
                    }
                }
            }
            else
            {
                // Outside four-strip mode the border is hidden and reset to thin black, undoing
                // any earlier four-strip styling on the same cell.
                border.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(DefaultBorderColor));
                border.Visibility = Visibility.Hidden;
                border.BorderThickness = new Thickness(1.0);
            }
        }

        /// <summary>
        /// Adds the tube position seprator.
        /// </summary>
        /// <param name="listBox">The list box.</param>
        private void AddTubePositionSeprator(ListBox listBox)
        {
            // Each separator is a pair of items, added right after a group's closing position.
            for (int index = 0; index <= 1; index++)
            {
                // Disabled so the separator cannot be selected or focused like a position entry.
                ListBoxItem listBoxItem = new ListBoxItem
                {
                    IsEnabled = false,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    Height = 2.00,
                    Width = 32.00
                };
                listBoxItem.Content = new Separator() { HorizontalAlignment = HorizontalAlignment.Stretch };
                listBoxItem.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(BorderColor));
                listBoxItem.BorderThickness = new Thickness(2, 2, 2, 2);
                // The two items differ only in top margin: the second is shifted down half a unit.
                // Both reach two units past the right edge and half a unit below their slot.
                if (index == 1)
                {
                    listBoxItem.Margin = new Thickness(0, 0.5, -2, -0.5);
                }
                else
                {
                    listBoxItem.Margin = new Thickness(0, 0, -2, -0.5);
                }

                listBox.Items.Add(listBoxItem);
            }
        }

        /// <summary>
        ///  Gets the tube position border.
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        /// <param name="border">The border.</param>
        /// <returns></returns>
        private Border GetTubePositionBorder(DataRow dataRow, string border)
        {
            // First throws InvalidOperationException when the row has no Position cell. A cell
            // that is not a DataCell becomes null, which FindChild answers with null.
            DataCell positionCell = dataRow.Cells.First(cell => cell.FieldName == Column_Position) as DataCell;
            return this.FindChild<Border>(positionCell, border);
        }

        /// <summary>
        ///  Gets the index Four Strip Sample.
        /// </summary>
        /// <param name="tubePosition">The tube position.</param>
        /// <returns></returns>
        private int GetTubePositionIndex(int tubePosition)
        {
            // Position within its group of four, e.g. 5 gives 1 and 8 gives 0; the C# remainder is
            // negative for negative positions.
            return tubePosition % 4;
        }

        /// <summary>
        /// Finds the child.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent">The parent.</param>
        /// <param name="childName">Name of the child.</param>
        /// <returns></returns>
        private T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // Depth-first search of the visual tree; a null parent or no match returns null.
            if (parent == null)
            {
                return null;
            }

            T foundChild = null;
            //Get count of child object dependency object
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            //Iterate all children.
            for (int cell = 0; cell < childrenCount; cell++)
            {
                var child = VisualTreeHelper.GetChild(parent, cell);
                //Check if this child  is the type of the required child then this childcan fit our requirement
                if (!(child is T))
                {
                    // Children that are not T are searched recursively, and the first hit below
                    // them ends the loop.
                    foundChild = this.FindChild<T>(child, childName);
                    if (foundChild != null)
                    {
                        break;
                    }
                    continue;
                }
                // assign this child to ourrecquired child
                //check if we have child name specified. if yes then find the element with the same name.
                if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // A T with the wrong name is skipped without searching its own children, so a
                    // matching element nested inside another T is not found.
                    if (frameworkElement == null || frameworkElement.Name != childName)
                    {
                        continue;
                    }

                    foundChild = (T)child;
                    break;
                }

                // done searching
                foundChild = (T)child;
                break;
            }

            return foundChild;
        }

        #endregion
    }
}
