namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Constants of the kit checks of the worklist imports: the tags the barcode validation service gives its results
    /// ("True": the value is required, an error; "False": a warning) and the form of an expiry date.
    /// </summary>
    internal static class ValidationConstants
    {
        public const string ValidationTag = "True";

        public const string ValidationTagLot = "True";

        public const string WarningTag = "False";

        public const string DateSeparator = ".";

        public const string DateFormat = "dd.MM.yyyy";
    }
}
