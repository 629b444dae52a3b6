/*
 * Maps an upstream status to the icon URI shown for it, taken from the shared control icon set,
 * with no upstream result mapping to null so that no icon appears. Any status outside the four
 * handled cases throws, and converting back is not supported.
 */
namespace Ident.Setup.Converter
{
    using Ident.ObjectModel.DataTypes;
    using System;
    using System.Windows.Data;
    using Icons = Ident.Controls.Icons;

    [ValueConversion(typeof(UpstreamStatus), typeof(Uri))]
    public class UpstreamStatusIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An unboxing cast, so a null or non-UpstreamStatus value throws instead of returning
            // null.
            var upstreamStatus = (UpstreamStatus)value;

            switch (upstreamStatus)
            {
                case UpstreamStatus.NoUpstreamResult:
                    return null;

                case UpstreamStatus.SelectedAssayProfileInvalid:
                    return Icons.IdentControlIcons.InvalidIconExclamationUri;

                case UpstreamStatus.SelectedAssayProfileUnclear:
                    return Icons.IdentControlIcons.UnclearIconQuestionUri;

                case UpstreamStatus.SelectedAssayProfileValid:
                    return Icons.IdentControlIcons.ConfigurationValidGridIconRealUri;

                // Reached for any value not listed above, such as an undefined numeric value of
                // the enum.
                default:
                    throw new InvalidOperationException();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
