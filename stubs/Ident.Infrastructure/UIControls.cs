// Stand-in for the host application's UI helpers (Ident.Controls.*, Ident.Infrastructure.AttachedBehaviors,
// Ident.Infrastructure.Utility): icons (the report logo is a blank placeholder, the curve line styles are drawn lines),
// converters, the grid selection behaviour and the grid copy utility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Interactivity;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;

namespace Ident.Controls.Icons
{
    /// <summary>The host's icons: pack URIs of the status icons and images of the curve line styles.</summary>
    public static class IdentControlIcons
    {
        private const string IconBase = "pack://application:,,,/Ident.Controls;component/Icons/";

        public static readonly Uri LockedIconUri = new Uri(IconBase + "Locked.png");

        public static readonly Uri UnclearIconQuestionUri = new Uri(IconBase + "UnclearQuestion.png");

        public static readonly Uri InvalidIconExclamationUri = new Uri(IconBase + "InvalidExclamation.png");

        public static readonly Uri ConfigurationValidGridIconRealUri = new Uri(IconBase + "ConfigurationValid.png");

        public static ImageSource LineStyleThickSolid
        {
            get { return LineStyle(3, DashStyles.Solid); }
        }

        public static ImageSource LineStyleThinSolid
        {
            get { return LineStyle(1, DashStyles.Solid); }
        }

        public static ImageSource LineStyleThickDashed
        {
            get { return LineStyle(3, DashStyles.Dash); }
        }

        public static ImageSource LineStyleThinDashed
        {
            get { return LineStyle(1, DashStyles.Dash); }
        }

        public static ImageSource LineStyleThickDotted
        {
            get { return LineStyle(3, DashStyles.Dot); }
        }

        public static ImageSource LineStyleThinDotted
        {
            get { return LineStyle(1, DashStyles.Dot); }
        }

        /// <summary>The image of a curve line style: a horizontal line of that thickness and dash style.</summary>
        private static ImageSource LineStyle(double thickness, DashStyle dashStyle)
        {
            var line = new GeometryDrawing(null, new Pen(Brushes.Black, thickness) { DashStyle = dashStyle }, new LineGeometry(new System.Windows.Point(0, 6), new System.Windows.Point(40, 6)));
            var image = new DrawingImage(line);
            image.Freeze();
            return image;
        }

        /// <summary>The logo in the report's footer: a blank placeholder (the host's art is not here).</summary>
        public static ImageSource RalsatraSmallLogo
        {
            get
            {
                var logo = System.Windows.Media.Imaging.BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[4], 4);
                logo.Freeze();
                return logo;
            }
        }
    }
}

namespace Ident.Controls.Converter
{
    /// <summary>Shows a cycler's next calibration (verification) date as text; no date shows as empty.</summary>
    public class NextCalibrationDateToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var date = value as DateTime?;
            return date.HasValue ? date.Value.ToString("d", culture) : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

namespace Ident.Infrastructure.AttachedBehaviors
{
    /// <summary>Selection behaviour of a grid whose cells can be selected in ranges.</summary>
    public class DataGridSelectionBehavior : Behavior<DataGridControl>
    {
        /// <summary>The items whose cells are all selected.</summary>
        public IEnumerable DetermineCompletelySelectedItems()
        {
            var grid = this.AssociatedObject;
            if (grid == null)
            {
                return Enumerable.Empty<object>();
            }

            int columns = grid.Columns.Count;
            var indexes = new SortedSet<int>();
            foreach (var range in grid.SelectedCellRanges.Where(r => r.ColumnRange.Length >= columns))
            {
                for (int i = Math.Min(range.ItemRange.StartIndex, range.ItemRange.EndIndex); i <= Math.Max(range.ItemRange.StartIndex, range.ItemRange.EndIndex); i++)
                {
                    indexes.Add(i);
                }
            }

            return indexes.Where(i => i >= 0 && i < grid.Items.Count).Select(i => grid.Items[i]).ToList();
        }
    }
}

namespace Ident.Infrastructure.Utility
{
    /// <summary>Sorts date and time texts (grid columns) by the time they stand for.</summary>
    public class DateTimeStringComparer : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            DateTime left, right;
            var hasLeft = DateTime.TryParse(x as string, out left);
            var hasRight = DateTime.TryParse(y as string, out right);
            if (hasLeft && hasRight)
            {
                return left.CompareTo(right);
            }

            return hasLeft.CompareTo(hasRight);
        }
    }

    /// <summary>The action by which a dialog or wizard page is being left.</summary>
    public enum DialogAction
    {
        None,
        Ok,
        Cancel
    }

    /// <summary>Copies grid rows as tab-separated text.</summary>
    public static class DataGridCopyUtility
    {
        /// <summary>The selected row's cells at the given visible column positions, each followed by a tab.</summary>
        public static string CopySingleSelectedRow(DataGridControl dataGrid, List<int> visiblePositions)
        {
            var item = dataGrid == null ? null : (dataGrid.SelectedItem ?? dataGrid.CurrentItem);
            if (item == null)
            {
                return string.Empty;
            }

            var text = new StringBuilder();
            foreach (var column in dataGrid.Columns.Where(c => visiblePositions.Contains(c.VisiblePosition)).OrderBy(c => c.VisiblePosition))
            {
                var property = column.FieldName == null ? null : item.GetType().GetProperty(column.FieldName);
                var value = property == null ? null : property.GetValue(item, null);
                text.Append(value).Append('\t');
            }

            return text.ToString();
        }
    }
}
