namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Constants of the kit checks of the worklist imports: the tags the barcode validation service gives its results
    /// (an error, a warning) and the form of an expiry date.
    /// </summary>
    internal static class ValidationConstants
    {
        public const string ValidationTag = "GlobalResources:Error";

        /// <summary>
        /// Has the same value as ValidationTag, so the tag alone does not tell the two apart.
        /// </summary>
        public const string ValidationTagLot = "GlobalResources:Error";

        public const string WarningTag = "GlobalResources:Warning";

        public const string DateSeparator = ".";

        /// <summary>
        /// Day and month take two digits each and the year four, joined by DateSeparator.
        /// </summary>
        public const string DateFormat = "dd.MM.yyyy";
    }
}
