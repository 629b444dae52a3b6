/*
 * WPF one-way converter that returns the first space-separated token of a string, and null for
 * null, empty or whitespace-only text; converting back is not supported.
 */
namespace Ident.Setup.Converter
{
    using System;
    using System.Linq;
    using System.Windows.Data;

    [ValueConversion(typeof(string), typeof(string))]
    public class ExtractNumberFromStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var text = (string)value;
            if (string.IsNullOrWhiteSpace(text))
                return null; // No text so no number to get

            var spaceDelimiters = new char[] { ' ' };
            var values = text.Split(spaceDelimiters);
            if (values.Count() == 0)
                return null;

            // Split without options always returns at least one element, so index 0 exists: "12
            // ml" yields "12", while " 12 ml" yields an empty string.
            return values[0];
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
