namespace Ident.Setup.Services.WorklistImportExport.Events
{
    using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;

    /// <summary>
    /// Worklist import/export completed argument class.
    /// </summary>
    public class IdentWorklistImportCompletedArgs : AsyncServiceCompletedArgs
    {
        #region fields

        private readonly bool success;
        private readonly string path;
        private readonly string worklistName;
        private readonly bool alreadyExistsInDatabase;
        #endregion

        /// <summary>
        /// Initializes a new instance of the IdentWorklistImportCompletedArgs class.
        /// </summary>
        /// <param name="error">Exception</param>
        /// <param name="canceled">Is service canceled?</param>
        /// <param name="handle">Asynchronous service handle.</param>
        /// <param name="success">import/export successfully?</param>
        /// <param name="path">File path to read/write the worklist.</param>
        /// <param name="worklistName">Name of the worklist</param>
        /// <param name="alreadyExistsInDatabase">Worklist already exists in database</param>
        public IdentWorklistImportCompletedArgs(RalsatraException error, bool canceled, ServiceHandle handle, bool success, string path, string worklistName, bool alreadyExistsInDatabase)
            : base(error, canceled, handle)

        {
            // The constructor takes path before worklistName, the reverse of
            // IdentWorklistExportCompletedArgs. Both are strings, so passing them swapped compiles
            // without warning.
            this.alreadyExistsInDatabase = alreadyExistsInDatabase;
            this.success = success;
            this.worklistName = worklistName;
            this.path = path;
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the import/export is successful.
        /// </summary>
        public bool Success
        {
            //// Retrieve after possible canceling.
            get
            {
                // Reading Success goes through the base-class check first. WorklistName,
                // SourcePath and AlreadyExistsInDatabase return their values without it.
                this.RaiseExceptionIfNecessary();

                return this.success;
            }
        }

        /// <summary>
        /// Gets the name of the worklist.
        /// </summary>
        public string WorklistName
        {
            get { return this.worklistName; }
        }

        /// <summary>
        /// Gets the source path of the worklist.
        /// </summary>
        public string SourcePath
        {
            get { return this.path; }
        }

        /// <summary>
        /// Gets a value indicating whether the worklist already exists in db.
        /// </summary>
        public bool AlreadyExistsInDatabase
        {
            // This is set independently of success. The constructor does not enforce any
            // combination of the two flags.
            get { return this.alreadyExistsInDatabase; }
        }

        #endregion
    }

    /// <summary>
    /// Subscribers receive IdentWorklistImportCompletedArgs through this event type.
    /// </summary>
    public class IdentWorklistImportCompletedEvent : AsyncServiceCompletedEvent<IdentWorklistImportCompletedArgs>
    {
    }
}
