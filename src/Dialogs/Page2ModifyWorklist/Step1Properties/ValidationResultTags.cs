using Ident.Setup.Services;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties
{
    /// <summary>
    /// Tags of the worklist properties' validation results (as the worklist editor controller writes them).
    /// </summary>
    internal static class ValidationResultTags
    {
        /// <summary>A finding on the form of a property (a warning).</summary>
        public const string FormattingInformation = Constants.WarningTag;

        /// <summary>A finding on the underlying worklist (an error).</summary>
        public const string DomainObject = Constants.ErrorTag;
    }
}
