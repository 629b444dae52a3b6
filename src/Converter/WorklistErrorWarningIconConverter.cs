/*
 * Chooses a warning icon for a worklist row from its database lock flag and validity state. The
 * converter parameter supplies a framework element whose data context holds the shared worklist
 * view model. A locked database takes precedence over every state, and valid worklists show no
 * icon. Whether an invalid assay kit counts as an error or only as a warning depends on the view
 * model's assay-kit requirement.
 */
namespace Ident.Setup.Converter
{
    using Dialogs.Page1WorklistManager;
    using Ident.Controls;
    using Ident.Controls.Icons;
    using Ident.Setup.TransferObjects;
    using Ident.Setup.Utility;
    using System;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(WorklistTO), typeof(Uri))]
    public class WorklistErrorWarningIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var worklistTO = (WorklistTO)value;
            if (worklistTO == null || parameter == null)
                return null;

            // The parameter must be a FrameworkElement whose DataContext is a
            // CommonWorklistViewModel; other types throw on the cast, while a missing data context
            // returns null.
            var rootElement = (FrameworkElement)parameter;
            var viewModel = (CommonWorklistViewModel)rootElement.DataContext;
            if (viewModel == null)
                return null;

            // Checked before the state switch, so a locked worklist shows the lock icon even when
            // its state is invalid.
            if (worklistTO.IsDatabaseLocked)
                return IdentControlIcons.LockedIconUri;

            switch (worklistTO.WorklistState)
            {
                case WorklistState.Valid:
                    return null;

                // Invalid samples get the same question icon as unclear ones, not the exclamation
                // icon.
                case WorklistState.InvalidSamples:
                    return IdentControlIcons.UnclearIconQuestionUri;

                case WorklistState.UnclearSamples:
                    return IdentControlIcons.UnclearIconQuestionUri;

                case WorklistState.InvalidAssayKit:
                    // With RequireAssayKit true an invalid kit shows the exclamation icon;
                    // otherwise it shows the question icon.
                    return viewModel.RequireAssayKit ? IdentControlIcons.InvalidIconExclamationUri : IdentControlIcons.UnclearIconQuestionUri;

                case WorklistState.DeactivatedOrExpiredAssayProfile:
                case WorklistState.DeactivatedOrExpiredAssayProfileAndInvalidAssayKit:
                    return IdentControlIcons.InvalidIconExclamationUri;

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
