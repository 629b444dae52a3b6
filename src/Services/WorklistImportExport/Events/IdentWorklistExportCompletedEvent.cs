namespace Ident.Setup.Services.WorklistImportExport.Events
{
    using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;

    /// <summary>
    /// Worklist import/export completed argument class.
    /// </summary>
    public class IdentWorklistExportCompletedArgs : AsyncServiceCompletedArgs
    {
        #region fields

        private readonly bool success;

        private readonly string worklistName;

        private readonly string path;

        #endregion

        /// <summary>
        /// Initializes a new instance of the IdentWorklistExportCompletedArgs class.
        /// </summary>
        /// <param name="error">Exception</param>
        /// <param name="canceled">Is service canceled?</param>
        /// <param name="handle">Asynchronous service handle.</param>
        /// <param name="success">import/export successfully?</param>
        /// <param name="worklistName">Name of the worklist</param>
        /// <param name="path">File path to read/write the worklist.</param>
        public IdentWorklistExportCompletedArgs(RalsatraException error, bool canceled, ServiceHandle handle, bool success, string worklistName, string path)
            : base(error, canceled, handle)
        {
            this.success = success;
            this.worklistName = worklistName;
            // All values are stored as passed, with no null or empty check.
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
                // The base-class check runs before the flag is returned. TargetPath and
                // WorklistName have no such check and stay readable after an error or cancel.
                this.RaiseExceptionIfNecessary();

                return this.success;
            }
        }

        /// <summary>
        /// Gets the target path of the worklist.
        /// </summary>
        public string TargetPath
        {
            get { return this.path; }
        }

        /// <summary>
        /// Gets the name of the worklist.
        /// </summary>
        public string WorklistName
        {
            get { return this.worklistName; }
        }

        #endregion
    }

    /// <summary>
    /// Subscribers receive IdentWorklistExportCompletedArgs through this event type.
    /// </summary>
    public class IdentWorklistExportCompletedEvent : AsyncServiceCompletedEvent<IdentWorklistExportCompletedArgs>
    {
    }
}
