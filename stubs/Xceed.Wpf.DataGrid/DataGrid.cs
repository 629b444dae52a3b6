// Stand-in for the Xceed WPF DataGrid (Xceed.Wpf.DataGrid): the grid control, its columns, rows, cells, selection ranges
// and collection view, as far as the module's XAML and code-behind use them. A small working grid on screen: a header
// row with the columns' titles, a row per item with a cell per visible column showing the item's field, cells edited
// in a text box, and the user's selection (rows or cells, by mouse) kept in step with the selection properties; an item
// no longer among the items is no longer selected or current. No sorting, grouping or virtualization.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    /// <summary>What a click selects: the row's item, or the cell.</summary>
    public enum SelectionUnit
    {
        Row,
        Cell
    }

    /// <summary>
    /// The grid: a header row (a ColumnManagerCell per visible column) above a DataRow per item (a DataCell per visible
    /// column, in VisiblePosition order). The selection is held in SelectedCellRanges (a Row selection is a range over all
    /// columns); SelectedItems, SelectedItemRanges, SelectedItem and the cells' IsSelected follow it.
    /// </summary>
    public class DataGridControl : ItemsControl
    {
        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register("CurrentItem", typeof(object), typeof(DataGridControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnCurrentItemChanged));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataGridControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        private readonly ColumnCollection columns = new ColumnCollection();
        private readonly ObservableCollection<SelectionCellRange> selectedCellRanges = new ObservableCollection<SelectionCellRange>();
        private readonly ObservableCollection<SelectionRange> selectedItemRanges = new ObservableCollection<SelectionRange>();
        private readonly ObservableCollection<object> selectedItems = new ObservableCollection<object>();
        private readonly List<KeyValuePair<object, bool[]>> selectedCellsByItem = new List<KeyValuePair<object, bool[]>>();
        private ColumnManagerRow columnManagerRow;
        private DataCell editingCell;
        private int anchorItemIndex = -1;
        private int anchorColumnPosition = -1;
        private bool updatingSelection;

        public DataGridControl()
        {
            this.CurrentContext = new DataGridContext { CurrentItemIndex = -1 };
            this.SelectionMode = SelectionMode.Extended;
            this.Template = CreateTemplate();
            Grid.SetIsSharedSizeScope(this, true);
            this.columns.CollectionChanged += this.OnColumnsChanged;
            this.selectedCellRanges.CollectionChanged += this.OnSelectedCellRangesChanged;
            this.selectedItems.CollectionChanged += this.OnSelectedItemsChanged;
            this.selectedItemRanges.CollectionChanged += this.OnSelectedItemRangesChanged;
        }

        /// <summary>Raised when the user changes the selection (not when the code does).</summary>
        public event EventHandler<DataGridSelectionChangedEventArgs> SelectionChanged;

        public ColumnCollection Columns
        {
            get { return this.columns; }
        }

        /// <summary>The column of the cell the user last clicked.</summary>
        public ColumnBase CurrentColumn { get; set; }

        public DataGridContext CurrentContext { get; private set; }

        /// <summary>The contexts (the grid's own) that hold selected items.</summary>
        public IList<DataGridContext> SelectedContexts
        {
            get { return this.selectedItems.Count == 0 ? new List<DataGridContext>() : new List<DataGridContext> { this.CurrentContext }; }
        }

        public object CurrentItem
        {
            get { return this.GetValue(CurrentItemProperty); }
            set { this.SetValue(CurrentItemProperty, value); }
        }

        public object SelectedItem
        {
            get { return this.GetValue(SelectedItemProperty); }
            set { this.SetValue(SelectedItemProperty, value); }
        }

        /// <summary>The selected cells, as ranges of item indexes and visible column positions; the code may add and clear ranges.</summary>
        public IList<SelectionCellRange> SelectedCellRanges
        {
            get { return this.selectedCellRanges; }
        }

        /// <summary>The runs of selected item indexes; clearing it clears the selection.</summary>
        public IList<SelectionRange> SelectedItemRanges
        {
            get { return this.selectedItemRanges; }
        }

        /// <summary>The items with a selected cell, in item order; clearing it clears the selection.</summary>
        public IList SelectedItems
        {
            get { return this.selectedItems; }
        }

        public bool ReadOnly { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public SelectionUnit SelectionUnit { get; set; }

        public bool IsBeingEdited { get; private set; }

        internal IList<ColumnBase> VisibleColumns
        {
            get { return this.columns.Where(c => c.Visible).OrderBy(c => c.VisiblePosition).ThenBy(c => c.Index).ToList(); }
        }

        /// <summary>Ends the edit of the cell being edited: its value goes to the item, and the cell raises Cell.EditEndedEvent.</summary>
        public void EndEdit()
        {
            var cell = this.editingCell;
            if (cell == null)
            {
                return;
            }

            bool hadFocus = cell.IsKeyboardFocusWithin;
            this.editingCell = null;
            this.IsBeingEdited = false;
            cell.EndEdit(true);
            if (hadFocus)
            {
                this.Focus();
            }
        }

        public DependencyObject GetContainerFromItem(object item)
        {
            return this.ItemContainerGenerator.ContainerFromItem(item);
        }

        public DependencyObject GetContainerFromIndex(int index)
        {
            return this.ItemContainerGenerator.ContainerFromIndex(index);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.columnManagerRow = this.GetTemplateChild("PART_ColumnManagerRow") as ColumnManagerRow;
            if (this.columnManagerRow != null)
            {
                this.columnManagerRow.BuildCells(this);
            }
        }

        /// <summary>
        /// A click on a data cell (before the cell's content sees it): selects, makes the cell current, starts an edit; the
        /// grid holds the mouse while the button is down (a drag over cells).
        /// </summary>
        internal void OnCellMouseDown(DataCell cell, MouseButtonEventArgs e)
        {
            if (cell == this.editingCell)
            {
                return;
            }

            var item = cell.ParentRow.DataContext;
            int itemIndex = this.Items.IndexOf(item);
            int columnPosition = this.VisibleColumns.IndexOf(cell.ParentColumn);
            if (itemIndex < 0 || columnPosition < 0)
            {
                return;
            }

            bool clickOnCurrentCell = cell.IsSelected && Equals(item, this.CurrentItem) && cell.ParentColumn == this.CurrentColumn;
            bool wasSelected = this.IsCellSelected(itemIndex, columnPosition);
            this.CaptureMouse();
            this.EndEdit();
            if (!this.IsKeyboardFocusWithin)
            {
                this.Focus();
            }

            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            bool shift = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;
            this.SelectByUser(itemIndex, columnPosition, control, shift, wasSelected);
            this.CurrentColumn = cell.ParentColumn;
            this.SetCurrentValue(CurrentItemProperty, item);
            if (!shift)
            {
                this.anchorItemIndex = itemIndex;
                this.anchorColumnPosition = columnPosition;
            }

            var handler = this.SelectionChanged;
            if (handler != null)
            {
                handler(this, new DataGridSelectionChangedEventArgs());
            }

            if (clickOnCurrentCell && !control && !shift && this.BeginEdit(cell))
            {
                e.Handled = true;
            }
        }

        /// <summary>The button that pressed a cell (and dragged over cells) is up: the grid releases the mouse.</summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            if (this.IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }
        }

        /// <summary>Whether the cell at the item index and visible column position lies in a selected range.</summary>
        internal bool IsCellSelected(int itemIndex, int columnPosition)
        {
            return this.selectedCellRanges.Any(r => Contains(r.ItemRange, itemIndex) && Contains(r.ColumnRange, columnPosition));
        }

        /// <summary>Shows the selection on the cells of the row of the item at the index.</summary>
        internal void ShowSelection(DataRow row, int itemIndex)
        {
            for (int i = 0; i < row.Cells.Count; i++)
            {
                row.Cells[i].IsSelected = itemIndex >= 0 && this.IsCellSelected(itemIndex, i);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DataRow;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var row = element as DataRow;
            if (row != null)
            {
                row.BuildCells(this);
                this.ShowSelection(row, this.Items.IndexOf(item));
            }
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            if (this.editingCell != null && this.editingCell.ParentRow == element)
            {
                this.editingCell.EndEdit(false);
                this.editingCell = null;
                this.IsBeingEdited = false;
            }

            base.ClearContainerForItemOverride(element, item);
        }

        /// <summary>
        /// The items changed: the selected items keep their selected cells at their new indexes; a selected or current item
        /// that is no longer among the items is no longer selected or current.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            // a selected or current item that was among the items and is no longer is forgotten once the change is over
            // (moving an item removes it and inserts it again)
            object selectedItemGone = this.SelectedItem != null && this.selectedItems.Contains(this.SelectedItem) && this.Items.IndexOf(this.SelectedItem) < 0 ? this.SelectedItem : null;
            object currentItemGone = this.CurrentItem != null && this.CurrentContext.CurrentItemIndex >= 0 && this.Items.IndexOf(this.CurrentItem) < 0 ? this.CurrentItem : null;
            if (selectedItemGone != null || currentItemGone != null)
            {
                this.Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() => this.ForgetItemsGone(selectedItemGone, currentItemGone)));
            }

            var ranges = new List<SelectionCellRange>();
            foreach (var entry in this.selectedCellsByItem)
            {
                int itemIndex = this.Items.IndexOf(entry.Key);
                if (itemIndex >= 0)
                {
                    ranges.AddRange(RowRanges(itemIndex, entry.Value));
                }
            }

            int selectedItemIndex = this.SelectedItem == null ? -1 : this.Items.IndexOf(this.SelectedItem);
            if (selectedItemIndex >= 0 && !ranges.Any(r => Contains(r.ItemRange, selectedItemIndex)))
            {
                ranges.Add(this.RowRange(selectedItemIndex));
            }

            this.CurrentContext.CurrentItemIndex = this.CurrentItem == null ? -1 : this.Items.IndexOf(this.CurrentItem);

            // the rows are generated after this call: the selection is shown on them once they are
            this.ReplaceSelection(ranges, false);
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(this.ShowSelectionOnRows));
        }

        private void ForgetItemsGone(object selectedItem, object currentItem)
        {
            if (currentItem != null && this.CurrentItem == currentItem && this.Items.IndexOf(currentItem) < 0)
            {
                this.SetCurrentValue(CurrentItemProperty, null);
            }

            if (selectedItem != null && this.SelectedItem == selectedItem && this.Items.IndexOf(selectedItem) < 0)
            {
                this.SetCurrentValue(SelectedItemProperty, null);
            }
        }

        private static ControlTemplate CreateTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(Control.BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(Control.BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(Control.BorderThicknessProperty));
            var scrollViewer = new FrameworkElementFactory(typeof(ScrollViewer), "PART_ScrollViewer");
            scrollViewer.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scrollViewer.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty, ScrollBarVisibility.Auto);
            scrollViewer.SetValue(UIElement.FocusableProperty, false);
            var rows = new FrameworkElementFactory(typeof(StackPanel));
            rows.AppendChild(new FrameworkElementFactory(typeof(ColumnManagerRow), "PART_ColumnManagerRow"));
            rows.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            scrollViewer.AppendChild(rows);
            border.AppendChild(scrollViewer);
            return new ControlTemplate(typeof(DataGridControl)) { VisualTree = border };
        }

        private static bool Contains(SelectionRange range, int index)
        {
            return index >= Math.Min(range.StartIndex, range.EndIndex) && index <= Math.Max(range.StartIndex, range.EndIndex);
        }

        /// <summary>A range per run of selected columns of one item.</summary>
        private static IEnumerable<SelectionCellRange> RowRanges(int itemIndex, bool[] selectedColumns)
        {
            for (int start = 0; start < selectedColumns.Length; start++)
            {
                if (!selectedColumns[start])
                {
                    continue;
                }

                int end = start;
                while (end + 1 < selectedColumns.Length && selectedColumns[end + 1])
                {
                    end++;
                }

                yield return new SelectionCellRange(itemIndex, start, itemIndex, end);
                start = end;
            }
        }

        private static void OnCurrentItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DataGridControl)d;
            grid.CurrentContext.CurrentItem = e.NewValue;
            grid.CurrentContext.CurrentItemIndex = e.NewValue == null ? -1 : grid.Items.IndexOf(e.NewValue);
        }

        /// <summary>SelectedItem set by a binding or the code: that item's row becomes the selection.</summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DataGridControl)d;
            if (grid.updatingSelection || (e.NewValue != null && grid.selectedItems.Contains(e.NewValue)))
            {
                return;
            }

            int itemIndex = e.NewValue == null ? -1 : grid.Items.IndexOf(e.NewValue);
            var ranges = new List<SelectionCellRange>();
            if (itemIndex >= 0)
            {
                ranges.Add(grid.RowRange(itemIndex));
                grid.anchorItemIndex = itemIndex;
            }

            grid.ReplaceSelection(ranges);
        }

        private SelectionCellRange RowRange(int itemIndex)
        {
            return new SelectionCellRange(itemIndex, 0, itemIndex, Math.Max(this.VisibleColumns.Count - 1, 0));
        }

        /// <summary>
        /// The user's click on a cell: selects it (or its row), toggles with Ctrl (by whether it was selected when it was
        /// pressed, before the grid took the mouse), extends from the current cell with Shift.
        /// </summary>
        private void SelectByUser(int itemIndex, int columnPosition, bool control, bool shift, bool wasSelected)
        {
            bool rowUnit = this.SelectionUnit == SelectionUnit.Row;
            int lastColumn = Math.Max(this.VisibleColumns.Count - 1, 0);
            var clicked = rowUnit ? this.RowRange(itemIndex) : new SelectionCellRange(itemIndex, columnPosition, itemIndex, columnPosition);
            var ranges = this.selectedCellRanges.ToList();
            if (this.SelectionMode == SelectionMode.Extended && shift && this.anchorItemIndex >= 0)
            {
                if (!control)
                {
                    ranges.Clear();
                }

                ranges.Add(rowUnit
                    ? new SelectionCellRange(this.anchorItemIndex, 0, itemIndex, lastColumn)
                    : new SelectionCellRange(this.anchorItemIndex, Math.Max(this.anchorColumnPosition, 0), itemIndex, columnPosition));
            }
            else if (this.SelectionMode == SelectionMode.Multiple || (this.SelectionMode == SelectionMode.Extended && control))
            {
                if (wasSelected)
                {
                    ranges = this.RangesWithout(clicked);
                }
                else
                {
                    ranges.Add(clicked);
                }
            }
            else
            {
                ranges.Clear();
                ranges.Add(clicked);
            }

            this.ReplaceSelection(ranges);
        }

        /// <summary>The selected cells less those of the range, as a range per item and run of columns.</summary>
        private List<SelectionCellRange> RangesWithout(SelectionCellRange removed)
        {
            int columnCount = this.VisibleColumns.Count;
            var ranges = new List<SelectionCellRange>();
            for (int i = 0; i < this.Items.Count; i++)
            {
                var selectedColumns = new bool[columnCount];
                for (int c = 0; c < columnCount; c++)
                {
                    selectedColumns[c] = this.IsCellSelected(i, c) && !(Contains(removed.ItemRange, i) && Contains(removed.ColumnRange, c));
                }

                ranges.AddRange(RowRanges(i, selectedColumns));
            }

            return ranges;
        }

        private void ReplaceSelection(IEnumerable<SelectionCellRange> ranges, bool showOnRows = true)
        {
            var newRanges = ranges.ToList();
            this.updatingSelection = true;
            try
            {
                this.selectedCellRanges.Clear();
                foreach (var range in newRanges)
                {
                    this.selectedCellRanges.Add(range);
                }
            }
            finally
            {
                this.updatingSelection = false;
            }

            this.UpdateSelection(showOnRows);
        }

        private void OnSelectedCellRangesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!this.updatingSelection)
            {
                this.UpdateSelection();
            }
        }

        /// <summary>The code changed SelectedItems: the rows of the items in it become the selection.</summary>
        private void OnSelectedItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!this.updatingSelection)
            {
                this.ReplaceSelection(this.selectedItems.Select(item => this.Items.IndexOf(item)).Where(i => i >= 0).Select(this.RowRange));
            }
        }

        /// <summary>The code changed SelectedItemRanges: the rows in them become the selection.</summary>
        private void OnSelectedItemRangesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (!this.updatingSelection)
            {
                int lastColumn = Math.Max(this.VisibleColumns.Count - 1, 0);
                this.ReplaceSelection(this.selectedItemRanges.Select(r => new SelectionCellRange(r.StartIndex, 0, r.EndIndex, lastColumn)));
            }
        }

        /// <summary>Brings the cells' IsSelected, SelectedItems, SelectedItemRanges and SelectedItem in step with SelectedCellRanges.</summary>
        private void UpdateSelection(bool showOnRows = true)
        {
            int columnCount = this.VisibleColumns.Count;
            var itemIndexes = Enumerable.Range(0, this.Items.Count).Where(i => this.selectedCellRanges.Any(r => Contains(r.ItemRange, i))).ToList();
            this.updatingSelection = true;
            try
            {
                this.selectedCellsByItem.Clear();
                this.selectedItems.Clear();
                this.selectedItemRanges.Clear();
                foreach (int i in itemIndexes)
                {
                    var item = this.Items[i];
                    this.selectedItems.Add(item);
                    this.selectedCellsByItem.Add(new KeyValuePair<object, bool[]>(item, Enumerable.Range(0, columnCount).Select(c => this.IsCellSelected(i, c)).ToArray()));
                    if (this.selectedItemRanges.Count > 0 && this.selectedItemRanges[this.selectedItemRanges.Count - 1].EndIndex == i - 1)
                    {
                        this.selectedItemRanges[this.selectedItemRanges.Count - 1] = new SelectionRange(this.selectedItemRanges[this.selectedItemRanges.Count - 1].StartIndex, i);
                    }
                    else
                    {
                        this.selectedItemRanges.Add(new SelectionRange(i, i));
                    }
                }

                // a SelectedItem not (yet) among the items stays, until the items hold it
                bool pending = this.selectedItems.Count == 0 && this.SelectedItem != null && this.Items.IndexOf(this.SelectedItem) < 0;
                if (!pending && (this.SelectedItem == null || !this.selectedItems.Contains(this.SelectedItem)))
                {
                    this.SetCurrentValue(SelectedItemProperty, this.selectedItems.FirstOrDefault());
                }
            }
            finally
            {
                this.updatingSelection = false;
            }

            if (showOnRows)
            {
                this.ShowSelectionOnRows();
            }
        }

        private void ShowSelectionOnRows()
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                var row = this.ItemContainerGenerator.ContainerFromIndex(i) as DataRow;
                if (row != null)
                {
                    this.ShowSelection(row, i);
                }
            }
        }

        /// <summary>Starts editing the cell when the grid, its row, its column and the cell allow it.</summary>
        private bool BeginEdit(DataCell cell)
        {
            var column = cell.ParentColumn;
            var item = cell.DataContext;
            var property = item == null || string.IsNullOrEmpty(cell.FieldName) ? null : TypeDescriptor.GetProperties(item)[cell.FieldName];
            if (this.ReadOnly || column.ReadOnly || cell.ParentRow.ReadOnly || cell.ReadOnly || column.CellContentTemplate != null
                || property == null || property.IsReadOnly)
            {
                return false;
            }

            this.editingCell = cell;
            this.IsBeingEdited = true;
            cell.BeginEdit();
            return true;
        }

        /// <summary>The columns changed: the header and the rows are built anew.</summary>
        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.columnManagerRow != null)
            {
                this.columnManagerRow.BuildCells(this);
            }

            for (int i = 0; i < this.Items.Count; i++)
            {
                var row = this.ItemContainerGenerator.ContainerFromIndex(i) as DataRow;
                if (row != null)
                {
                    row.BuildCells(this);
                }
            }

            this.UpdateSelection();
        }
    }

    /// <summary>The grid's context: its current item and that item's index.</summary>
    public class DataGridContext
    {
        public int CurrentItemIndex { get; internal set; }

        public object CurrentItem { get; internal set; }
    }

    /// <summary>The arguments of DataGridControl.SelectionChanged.</summary>
    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>A range of indexes, from StartIndex to EndIndex (either may be the greater).</summary>
    public class SelectionRange
    {
        public SelectionRange(int startIndex, int endIndex)
        {
            this.StartIndex = startIndex;
            this.EndIndex = endIndex;
        }

        public int StartIndex { get; private set; }

        public int EndIndex { get; private set; }

        public int Length
        {
            get { return Math.Abs(this.EndIndex - this.StartIndex) + 1; }
        }
    }

    /// <summary>A block of cells: a range of item indexes by a range of visible column positions.</summary>
    public class SelectionCellRange
    {
        public SelectionCellRange(int itemStartIndex, int columnStartIndex, int itemEndIndex, int columnEndIndex)
        {
            this.ItemRange = new SelectionRange(itemStartIndex, itemEndIndex);
            this.ColumnRange = new SelectionRange(columnStartIndex, columnEndIndex);
        }

        public SelectionRange ItemRange { get; private set; }

        public SelectionRange ColumnRange { get; private set; }
    }

    /// <summary>
    /// A column: the item's field it shows (FieldName, or DisplayMemberBinding when given), its title, and the template
    /// of its cells' content (CellContentTemplate, whose DataContext is the cell's value) when given.
    /// </summary>
    public abstract class ColumnBase : DependencyObject
    {
        private int? visiblePosition;

        public string FieldName { get; set; }

        public object Title { get; set; }

        public BindingBase DisplayMemberBinding { get; set; }

        public DataTemplate CellContentTemplate { get; set; }

        /// <summary>The width of the column's cells; by default as wide as the widest of them.</summary>
        public double Width { get; set; } = double.NaN;

        public bool AllowSort { get; set; }

        public bool ReadOnly { get; set; }

        public bool Visible { get; set; } = true;

        public int Index { get; internal set; }

        /// <summary>The column's place among the visible columns; by default its index.</summary>
        public int VisiblePosition
        {
            get { return this.visiblePosition ?? this.Index; }
            set { this.visiblePosition = value; }
        }
    }

    /// <summary>A column declared in XAML.</summary>
    public class Column : ColumnBase
    {
    }

    /// <summary>The grid's columns, found by index or by field name.</summary>
    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        /// <summary>Numbers the columns before the change is reported.</summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            for (int i = 0; i < this.Count; i++)
            {
                this[i].Index = i;
            }

            base.OnCollectionChanged(e);
        }
    }

    /// <summary>
    /// A cell of a row: draws its background and grid lines and shows its content (no Border of its own, so that the
    /// code-behind finds the named borders of a cell content template); a selected cell is highlighted.
    /// </summary>
    public class Cell : ContentControl
    {
        public static readonly RoutedEvent EditEndedEvent =
            EventManager.RegisterRoutedEvent("EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        private static ControlTemplate cellTemplate;
        private bool isSelected;

        static Cell()
        {
            BackgroundProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.AffectsRender));
            FocusableProperty.OverrideMetadata(typeof(Cell), new FrameworkPropertyMetadata(false));
        }

        public Cell()
        {
            this.Template = CellTemplate;
            this.BorderBrush = SystemColors.ControlLightBrush;
            this.Padding = new Thickness(3, 1, 3, 1);
        }

        public string FieldName { get; set; }

        /// <summary>Whether the cell is selected (it lies in one of the grid's SelectedCellRanges).</summary>
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }

            internal set
            {
                this.isSelected = value;
                if (value)
                {
                    this.Background = SystemColors.HighlightBrush;
                    this.Foreground = SystemColors.HighlightTextBrush;
                }
                else
                {
                    this.ClearValue(BackgroundProperty);
                    this.ClearValue(ForegroundProperty);
                }
            }
        }

        public bool ReadOnly { get; set; }

        public ColumnBase ParentColumn { get; internal set; }

        public Row ParentRow { get; internal set; }

        private static ControlTemplate CellTemplate
        {
            get
            {
                if (cellTemplate == null)
                {
                    var presenter = new FrameworkElementFactory(typeof(ContentPresenter));
                    presenter.SetValue(MarginProperty, new TemplateBindingExtension(PaddingProperty));
                    cellTemplate = new ControlTemplate(typeof(Cell)) { VisualTree = presenter };
                }

                return cellTemplate;
            }
        }

        public static void AddEditEndedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).AddHandler(EditEndedEvent, handler);
        }

        public static void RemoveEditEndedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).RemoveHandler(EditEndedEvent, handler);
        }

        /// <summary>The background (which also takes the cell's clicks) and the grid lines at the right and the bottom.</summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            var size = this.RenderSize;
            drawingContext.DrawRectangle(this.Background, null, new Rect(size));
            var pen = new Pen(this.BorderBrush, 1);
            drawingContext.DrawLine(pen, new Point(size.Width - 0.5, 0), new Point(size.Width - 0.5, size.Height));
            drawingContext.DrawLine(pen, new Point(0, size.Height - 0.5), new Point(size.Width, size.Height - 0.5));
        }
    }

    /// <summary>A cell of a data row: shows the item's field, through the column's CellContentTemplate when given; edited in a text box.</summary>
    public class DataCell : Cell
    {
        private TextBox editor;

        /// <summary>Shows the item's field: the column's DisplayMemberBinding, else a binding to FieldName.</summary>
        internal void ShowValue()
        {
            var binding = this.ParentColumn.DisplayMemberBinding ?? (string.IsNullOrEmpty(this.FieldName) ? null : new Binding(this.FieldName));
            if (binding != null)
            {
                this.SetBinding(ContentProperty, binding);
            }

            this.ContentTemplate = this.ParentColumn.CellContentTemplate;
        }

        /// <summary>Puts a text box bound two-way to the item's field in place of the value.</summary>
        internal void BeginEdit()
        {
            this.editor = new TextBox { MinWidth = 20 };
            this.editor.SetBinding(TextBox.TextProperty, new Binding(this.FieldName) { Source = this.DataContext, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.Explicit });
            this.editor.PreviewKeyDown += this.OnEditorPreviewKeyDown;
            this.editor.LostKeyboardFocus += this.OnEditorLostKeyboardFocus;
            this.editor.Loaded += this.OnEditorLoaded;
            BindingOperations.ClearBinding(this, ContentProperty);
            this.ContentTemplate = null;
            this.Content = this.editor;
        }

        /// <summary>Ends the edit: the text goes to the item when committed, the value is shown again, EditEnded is raised.</summary>
        internal void EndEdit(bool commit)
        {
            var textBox = this.editor;
            if (textBox == null)
            {
                return;
            }

            this.editor = null;
            textBox.PreviewKeyDown -= this.OnEditorPreviewKeyDown;
            textBox.LostKeyboardFocus -= this.OnEditorLostKeyboardFocus;
            textBox.Loaded -= this.OnEditorLoaded;
            if (commit)
            {
                var expression = textBox.GetBindingExpression(TextBox.TextProperty);
                if (expression != null)
                {
                    expression.UpdateSource();
                }
            }

            this.ShowValue();
            if (commit)
            {
                this.RaiseEvent(new RoutedEventArgs(EditEndedEvent, this));
            }
        }

        /// <summary>A click on the cell goes to the grid first (selection, current cell, edit).</summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            var grid = this.ParentRow == null ? null : this.ParentRow.ParentGrid;
            if (grid != null && !e.Handled)
            {
                grid.OnCellMouseDown(this, e);
            }
        }

        private void OnEditorLoaded(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            textBox.Focus();
            textBox.SelectAll();
        }

        private void OnEditorPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter && this.ParentRow.ParentGrid != null)
            {
                this.ParentRow.ParentGrid.EndEdit();
                e.Handled = true;
            }
        }

        private void OnEditorLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (this.ParentRow.ParentGrid != null)
            {
                this.ParentRow.ParentGrid.EndEdit();
            }
        }
    }

    /// <summary>A cell of the header row: shows its column's title.</summary>
    public class ColumnManagerCell : Cell
    {
        public ColumnManagerCell()
        {
            this.Background = SystemColors.ControlBrush;
        }
    }

    /// <summary>A row of the grid: a cell per visible column, in VisiblePosition order, side by side.</summary>
    public abstract class Row : Control
    {
        private readonly List<Cell> cells = new List<Cell>();
        private readonly Grid panel = new Grid();

        static Row()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Row), new FrameworkPropertyMetadata(typeof(Row)));
            FocusableProperty.OverrideMetadata(typeof(Row), new FrameworkPropertyMetadata(false));
        }

        protected Row()
        {
            this.AddVisualChild(this.panel);
        }

        public bool ReadOnly { get; set; }

        public IList<Cell> Cells
        {
            get { return this.cells; }
        }

        internal DataGridControl ParentGrid { get; private set; }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>Builds the row's cells anew from the grid's visible columns; the columns' widths are shared by all rows.</summary>
        internal void BuildCells(DataGridControl grid)
        {
            this.ParentGrid = grid;
            this.panel.Children.Clear();
            this.panel.ColumnDefinitions.Clear();
            this.cells.Clear();
            var columns = grid.VisibleColumns;
            for (int i = 0; i < columns.Count; i++)
            {
                var column = columns[i];
                this.panel.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = double.IsNaN(column.Width) ? GridLength.Auto : new GridLength(column.Width),
                    SharedSizeGroup = "Column" + column.Index
                });
                var cell = this.CreateCell();
                cell.FieldName = column.FieldName;
                cell.ParentColumn = column;
                cell.ParentRow = this;
                Grid.SetColumn(cell, i);
                this.panel.Children.Add(cell);
                this.cells.Add(cell);
                this.ShowCell(cell);
            }
        }

        internal abstract Cell CreateCell();

        internal abstract void ShowCell(Cell cell);

        protected override Visual GetVisualChild(int index)
        {
            if (index != 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return this.panel;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            this.panel.Measure(constraint);
            return this.panel.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            this.panel.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }

    /// <summary>The row of an item (the grid's container of the item; its DataContext is the item).</summary>
    public class DataRow : Row
    {
        internal override Cell CreateCell()
        {
            return new DataCell();
        }

        internal override void ShowCell(Cell cell)
        {
            ((DataCell)cell).ShowValue();
        }
    }

    /// <summary>The header row: a ColumnManagerCell per visible column, showing its title.</summary>
    public class ColumnManagerRow : Row
    {
        internal override Cell CreateCell()
        {
            return new ColumnManagerCell();
        }

        internal override void ShowCell(Cell cell)
        {
            cell.Content = cell.ParentColumn.Title;
        }
    }

    /// <summary>An item property of a DataGridCollectionView.</summary>
    public class DataGridItemPropertyBase
    {
        public DataGridItemPropertyBase(string name, Type dataType)
        {
            this.Name = name;
            this.DataType = dataType;
        }

        public string Name { get; private set; }

        public Type DataType { get; private set; }

        public IComparer SortComparer { get; set; }
    }

    /// <summary>An item property of a DataGridCollectionView, by name and type.</summary>
    public class DataGridItemProperty : DataGridItemPropertyBase
    {
        public DataGridItemProperty(string name, Type dataType)
            : base(name, dataType)
        {
        }
    }

    /// <summary>The grid's view of a source collection: sorting and item properties.</summary>
    public class DataGridCollectionView : ListCollectionView
    {
        private readonly ObservableCollection<DataGridItemPropertyBase> itemProperties = new ObservableCollection<DataGridItemPropertyBase>();

        public DataGridCollectionView(IList source)
            : base(source)
        {
        }

        public DataGridCollectionView(IEnumerable source, Type itemType)
            : base(source as IList ?? source.Cast<object>().ToList())
        {
            foreach (var property in itemType.GetProperties())
            {
                this.itemProperties.Add(new DataGridItemProperty(property.Name, property.PropertyType));
            }
        }

        public ObservableCollection<DataGridItemPropertyBase> ItemProperties
        {
            get { return this.itemProperties; }
        }
    }
}
