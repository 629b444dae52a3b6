// Stand-in for the host framework's value converters (Ralsatra.ApplicationFramework.Presentation.Converters).
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ralsatra.ApplicationFramework.Presentation.Converters
{
    /// <summary>Shows an enumeration value as text (here: its name).</summary>
    public class AttributedEnumValueToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? string.Empty : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
