namespace Ident.Setup.Services.WorklistImportExport.Events
{
    using System;
    using System.Collections.Generic;

    using Ralsatra.ApplicationFramework.Internationalization;

    /// <summary>
    /// Event Argument for the Autoimport TalriTro worklist notification event.
    /// </summary>
    public class AutoImportTalriTroFileNotificationEventArguments
    {
        #region fields

        private List<string> importedFiles;

        private List<Tuple<string, string>> failedFiles;

        private RalsatraMessageBase generalErrorMessage;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the AutoImportTalriTroFileNotificationEventArguments class.
        /// </summary>
        /// <param name="importedFiles">List of imported files.</param>
        /// <param name="failedFiles">List of failed files.</param>
        /// <param name="errorMessage">Occured error message.</param>
        public AutoImportTalriTroFileNotificationEventArguments(List<string> importedFiles, List<Tuple<string, string>> failedFiles, RalsatraMessageBase errorMessage)
        {
            // The incoming lists are copied, so later changes by the caller do not alter these
            // arguments. AddRange throws on a null argument, so neither list may be null. The
            // error message is stored as given and may be null.
            this.ImportedFiles = new List<string>();
            this.ImportedFiles.AddRange(importedFiles);
            this.FailedFiles = new List<Tuple<string, string>>();
            this.FailedFiles.AddRange(failedFiles);
            this.GeneralErrorMessage = errorMessage;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the files which are imported.
        /// </summary>
        public List<string> ImportedFiles
        {
            get { return this.importedFiles; }
            // Only the constructor assigns these lists. The getters still return the mutable
            // lists, so any receiver can change their contents for every other receiver.
            private set { this.importedFiles = value; }
        }

        /// <summary>
        /// Gets names of files which could not been imported.
        /// </summary>
        public List<Tuple<string, string>> FailedFiles
        {
            get { return this.failedFiles; }
            private set { this.failedFiles = value; }
        }

        /// <summary>
        /// Gets a error message if some error occurred while walk through the target directory.
        /// </summary>
        public RalsatraMessageBase GeneralErrorMessage
        {
            get { return this.generalErrorMessage; }
            private set { this.generalErrorMessage = value; }
        }

        #endregion
    }
}
