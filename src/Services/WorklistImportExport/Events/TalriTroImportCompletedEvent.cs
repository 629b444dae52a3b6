namespace Ident.Setup.Services.WorklistImportExport.Events
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;

    using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;
    using Ralsatra.ApplicationFramework.Internationalization;

    /// <summary>
    /// Worklist import/export completed argument class.
    /// </summary>
    public class TalriTroImportCompletedArgs : AsyncServiceCompletedArgs
    {
        #region fields

        /// <summary>
        /// This sequence and worklistNames are separate. Nothing here ties their lengths or order
        /// together, so pairing them by position relies on the producer building both the same way.
        /// </summary>
        private readonly IEnumerable<bool> plateImportSuccessful;

        private readonly IEnumerable<string> worklistNames;

        /// <summary>
        /// Each key maps to a list of message objects rather than joined text, so individual
        /// message ids survive. Error and info messages are kept in separate dictionaries.
        /// </summary>
        private readonly Dictionary<string, List<RalsatraMessageBase>> plateErrorMessages;

        private readonly Dictionary<string, List<RalsatraMessageBase>> plateInfoMessages;

        private readonly string resultFilePath;

        #endregion

        /// <summary>
        /// Initializes a new instance of the TalriTroImportCompletedArgs class.
        /// </summary>
        /// <param name="error">Exception</param>
        /// <param name="canceled">Is service canceled?</param>
        /// <param name="handle">Asynchronous service handle.</param>
        /// <param name="plateImportSuccessful">import/export successfully?</param>
        /// <param name="worklistNames">Name of the worklist</param>
        /// <param name="plateErrorMessages">Error messages</param>
        /// <param name="plateInfoMessages">Info messages</param>
        /// <param name="resultFilePath">Path of the result file.</param>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "MK: I use a list of ralsatra message base items to keep the individual message ids.")]
        public TalriTroImportCompletedArgs(
            RalsatraException error,
            bool canceled,
            ServiceHandle handle,
            IEnumerable<bool> plateImportSuccessful,
            IEnumerable<string> worklistNames,
            Dictionary<string, List<RalsatraMessageBase>> plateErrorMessages,
            Dictionary<string, List<RalsatraMessageBase>> plateInfoMessages,
            string resultFilePath)
            : base(error, canceled, handle)
        {
            // Every value is stored by reference, without a copy or null check. A lazily evaluated
            // IEnumerable is re-run each time a receiver enumerates it, and changes made to the
            // dictionaries are seen by all receivers.
            this.plateImportSuccessful = plateImportSuccessful;
            this.worklistNames = worklistNames;
            this.plateErrorMessages = plateErrorMessages;
            this.plateInfoMessages = plateInfoMessages;
            this.resultFilePath = resultFilePath;
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the import/export is successful.
        /// </summary>
        public IEnumerable<bool> PlateImportSuccessful
        {
            get
            {
                // Unlike Success in the Ident completed args, none of these getters performs the
                // base-class check, so they return data even after an error or cancel.
                return this.plateImportSuccessful;
            }
        }

        /// <summary>
        /// Gets the name of the worklist.
        /// </summary>
        public IEnumerable<string> WorklistNames
        {
            get { return this.worklistNames; }
        }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "MK: I use a list of ralsatra message base items to keep the individual message ids.")]
        public Dictionary<string, List<RalsatraMessageBase>> PlateErrorMessages
        {
            get
            {
                return this.plateErrorMessages;
            }
        }

        /// <summary>
        /// Gets the info messages.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "MK: I use a list of ralsatra message base items to keep the individual message ids.")]
        public Dictionary<string, List<RalsatraMessageBase>> PlateInfoMessages
        {
            get
            {
                return this.plateInfoMessages;
            }
        }

        /// <summary>
        /// Gets the result file path.
        /// </summary>
        public string ResultFilePath
        {
            get
            {
                return this.resultFilePath;
            }
        }

        #endregion
    }

    /// <summary>
    /// Subscribers receive TalriTroImportCompletedArgs through this event type.
    /// </summary>
    public class TalriTroImportCompletedEvent : AsyncServiceCompletedEvent<TalriTroImportCompletedArgs>
    {
    }
}
