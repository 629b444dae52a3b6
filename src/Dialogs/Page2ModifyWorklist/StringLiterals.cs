namespace Ident.Setup.Dialogs.Page2ModifyWorklist
{
    /// <summary>
    /// Fixed strings of the worklist wizard's pages: titles, region names, grid field names and validation tags.
    /// </summary>
    internal static class StringLiterals
    {
        /// <summary>Title of step 4 (kit information).</summary>
        public const string KitInformationPageTitle = "Kit Information";

        /// <summary>The region step 4 shows the assay kit information tabs in.</summary>
        public const string KitInformationContentRegion = "KitInformationContentRegion";

        /// <summary>Step 4 validates its page on every change.</summary>
        public const bool CompletePageValidationDisabled = false;

        /// <summary>Tags of the plugins' kit information findings that make the page invalid.</summary>
        public const string ErrorValidationTag = "GlobalResources:Error";

        /// <summary>
        /// A finding tagged Warning blocks the kit information page like an Error. These tags must
        /// equal the tags the plugins return from ValidateAssayKitInformation.
        /// </summary>
        public const string WarningValidationTag = "GlobalResources:Warning";

        /// <summary>Field name of the select column of the sample ID selection grid.</summary>
        public const string FieldNameSelect = "IsSampleSelected";
    }
}
