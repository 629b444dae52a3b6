namespace Ident.Setup.Services
{
    /// <summary>
    /// Tags and keys of the validation results of the worklist editor.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Tags set on validation results to tell errors from warnings.
        /// </summary>
        public const string ErrorTag = "Error";

        public const string WarningTag = "Warning";

        public const string WorklistNameValidationResultKey = "WorklistName";

        public const string ExternalOrderIdValidationResultKey = "ExternalOrderId";
    }
}
