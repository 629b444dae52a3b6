// Stand-in for the Xceed WPF DataGrid (Xceed.Wpf.DataGrid): the grid control, its columns, rows, cells, selection ranges
// and collection view, as far as the module's XAML and code-behind use them. Plain WPF stand-ins that only have to compile.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    public enum SelectionUnit
    {
        Row,
        Cell
    }

    public class DataGridControl : ItemsControl
    {
        private readonly ColumnCollection columns = new ColumnCollection();
        private readonly List<SelectionCellRange> selectedCellRanges = new List<SelectionCellRange>();
        private readonly List<SelectionRange> selectedItemRanges = new List<SelectionRange>();
        private readonly List<object> selectedItems = new List<object>();

        public DataGridControl()
        {
            this.CurrentContext = new DataGridContext();
        }

        public event EventHandler<DataGridSelectionChangedEventArgs> SelectionChanged;

        public ColumnCollection Columns
        {
            get { return this.columns; }
        }

        public ColumnBase CurrentColumn { get; set; }

        public DataGridContext CurrentContext { get; private set; }

        /// <summary>The contexts (the grid's own) that hold selected items.</summary>
        public IList<DataGridContext> SelectedContexts
        {
            get { return this.selectedItems.Count == 0 ? new List<DataGridContext>() : new List<DataGridContext> { this.CurrentContext }; }
        }

        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register("CurrentItem", typeof(object), typeof(DataGridControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataGridControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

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

        public IList<SelectionCellRange> SelectedCellRanges
        {
            get { return this.selectedCellRanges; }
        }

        public IList<SelectionRange> SelectedItemRanges
        {
            get { return this.selectedItemRanges; }
        }

        public IList SelectedItems
        {
            get { return this.selectedItems; }
        }

        public bool ReadOnly { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public SelectionUnit SelectionUnit { get; set; }

        public bool IsBeingEdited { get; private set; }

        public void EndEdit()
        {
            this.IsBeingEdited = false;
        }

        public DependencyObject GetContainerFromItem(object item)
        {
            return this.ItemContainerGenerator.ContainerFromItem(item);
        }

        public DependencyObject GetContainerFromIndex(int index)
        {
            return this.ItemContainerGenerator.ContainerFromIndex(index);
        }
    }

    public class DataGridContext
    {
        public int CurrentItemIndex { get; set; }

        public object CurrentItem { get; set; }
    }

    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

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

    public abstract class ColumnBase : DependencyObject
    {
        public string FieldName { get; set; }

        public object Title { get; set; }

        public bool AllowSort { get; set; }

        public bool ReadOnly { get; set; }

        public bool Visible { get; set; } = true;

        public int Index { get; internal set; }

        public int VisiblePosition { get; set; }
    }

    public class Column : ColumnBase
    {
    }

    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        public ColumnBase this[string fieldName]
        {
            get { return this.FirstOrDefault(c => c.FieldName == fieldName); }
        }

        protected override void InsertItem(int index, ColumnBase item)
        {
            base.InsertItem(index, item);
            for (int i = 0; i < this.Count; i++)
            {
                this[i].Index = i;
            }
        }
    }

    public class Cell : ContentControl
    {
        public static readonly RoutedEvent EditEndedEvent =
            EventManager.RegisterRoutedEvent("EditEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        public string FieldName { get; set; }

        public bool IsSelected { get; set; }

        public bool ReadOnly { get; set; }

        public ColumnBase ParentColumn { get; internal set; }

        public Row ParentRow { get; internal set; }

        public static void AddEditEndedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).AddHandler(EditEndedEvent, handler);
        }

        public static void RemoveEditEndedHandler(DependencyObject element, RoutedEventHandler handler)
        {
            ((UIElement)element).RemoveHandler(EditEndedEvent, handler);
        }
    }

    public class DataCell : Cell
    {
    }

    public class ColumnManagerCell : Cell
    {
    }

    public abstract class Row : Control
    {
        private readonly List<Cell> cells = new List<Cell>();

        public bool ReadOnly { get; set; }

        public IList<Cell> Cells
        {
            get { return this.cells; }
        }
    }

    public class DataRow : Row
    {
    }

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
