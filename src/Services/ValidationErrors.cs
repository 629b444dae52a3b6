namespace Ident.Setup.Services
{
    /// <summary>
    /// Tags of the validation results that make an assay kit invalid (BarcodeValidationService tags a result
    /// that is an error because the worklist settings require the kit information with "GlobalResources:Error").
    /// </summary>
    public static class ValidationErrors
    {
        /// <summary>
        /// Both tags have the same value. Comparing a result's tag shows that it is such an error,
        /// but not which of the two checks raised it.
        /// </summary>
        public const string AssayKitExpiredValidationErrorTag = "GlobalResources:Error";

        public const string MaterialNumberValidationErrorTag = "GlobalResources:Error";
    }
}
