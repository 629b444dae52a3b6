/*
 * Multi-binding converter that formats a total sample count (values[0]) and a remaining count
 * (values[1]) into a localized label. It returns null while the second binding is still unset or
 * the total has no value, and converting back is not supported.
 */
namespace Ident.Setup.Converter
{
    using Ralsatra.ApplicationFramework.Internationalization;
    using System;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// Converts number of samples and number of samples left to a string.
    /// </summary>
    [ValueConversion(typeof(int?), typeof(string))]
    public class NumberOfSamplesConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var numberOfSamples = (int?)values[0];

            // Checked before the cast below, because the unset marker is not an int? and casting
            // it would throw.
            if (values[1] == DependencyProperty.UnsetValue)
                return null;

            var numberOfSamplesLeft = (int?)values[1];

            if (!numberOfSamples.HasValue)
                return null;

            // Formats with the installed UI culture rather than the culture argument; the
            // remaining count may be null here.
            return StringFormatter.Format(System.Globalization.CultureInfo.InstalledUICulture, Resources.Labels.WorklistAssays_TestSamplePositions_lbl, numberOfSamples,
                numberOfSamplesLeft);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
