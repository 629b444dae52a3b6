/*
 * Turns a TalriTroAutoImportError into a serializable transfer object whose properties raise
 * PropertyChanged through TransferObjectBase. Create copies the error's message, ids and failed
 * file path, and converts the run time to local time. It sets FileName from the failed path only
 * when that path is non-empty and names a file that exists at the moment of the call; otherwise
 * FileName is the empty string. Create does not fill the lock owner and database-locked
 * properties, so they keep their defaults until set later.
 */
using System;
using System.IO;
using Ident.ObjectModel.ApplicationErrorMessages;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Setup.TransferObjects
{
    [Serializable]
    public class TalriTroAutoImportErrorTO : TransferObjectBase
    {

        #region Constructor===

        /// <summary>
        /// Constructors
        /// </summary>
        protected TalriTroAutoImportErrorTO()
        {
            
        }

        #endregion

        #region CreateTalriTroErrorReportQueryTransferObject

        /// <summary>
        /// Both branches copy the same five values and differ only in FileName. A null argument
        /// throws NullReferenceException on the first member access.
        /// </summary>
        public static TalriTroAutoImportErrorTO Create(TalriTroAutoImportError talritroAutoImportError)
        {
            // string.IsNullOrEmpty short-circuits, so File.Exists is never asked about an empty
            // path. File.Exists also returns false for paths it cannot check, which sends those
            // cases to this branch as well.
            if (string.IsNullOrEmpty(talritroAutoImportError.FailedFilePath) || !File.Exists(talritroAutoImportError.FailedFilePath))
            {
                // ToLocalTime treats a value of Unspecified kind as UTC and returns a Local value
                // unchanged.
                return new TalriTroAutoImportErrorTO
                {
                    ErrorMessage = talritroAutoImportError.ErrorMessage,
                    FailedFilePath = talritroAutoImportError.FailedFilePath,
                    TalriTroAutoImportRuntime = talritroAutoImportError.TalriTroAutoImportRuntime.ToLocalTime(),
                    ErrorMessageId = talritroAutoImportError.ErrorMessageId,
                    ApplicationId = talritroAutoImportError.ApplicationId,
                    FileName = string.Empty
                };
            }

            // Path.GetFileName keeps only the part after the last directory separator; for
            // example, data\batch.txt becomes batch.txt.
            return new TalriTroAutoImportErrorTO
            {
                ErrorMessage = talritroAutoImportError.ErrorMessage,
                FailedFilePath = talritroAutoImportError.FailedFilePath,
                TalriTroAutoImportRuntime = talritroAutoImportError.TalriTroAutoImportRuntime.ToLocalTime(),
                ErrorMessageId = talritroAutoImportError.ErrorMessageId,
                ApplicationId = talritroAutoImportError.ApplicationId,
                FileName = Path.GetFileName(talritroAutoImportError.FailedFilePath)
            };
        }
        #endregion

        #region Attributes

        private string lockOwnerUserName;
        /// <summary>
        /// Gets or sets the locked database owner user name.
        /// </summary>
        /// <value>The locked database owner user name.</value>
        public string LockOwnerUserName
        {
            get { return lockOwnerUserName; }
            // Unlike the properties below, this setter raises PropertyChanged on every assignment,
            // even when the value is unchanged.
            set
            {
                lockOwnerUserName = value; 
                OnPropertyChanged("LockOwnerUserName");
            }
        }

        private bool verifyDatabaseLocked;
        /// <summary>
        /// Gets or sets a value indicating whether [database locked].
        /// </summary>
        /// <value><c>true</c> if [database locked] otherwise, <c>false</c>.</value>
        public bool IsDatabaseLocked
        {
            get { return verifyDatabaseLocked; }
            // Notifies on every assignment, the same as LockOwnerUserName.
            set
            {
                verifyDatabaseLocked = value;
                OnPropertyChanged("IsDatabaseLocked");
            }
        }

        /// <summary>
        /// FileName Attribute
        /// </summary>
        private string fileName;
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                // The equality check keeps repeated assignments of the same text from notifying
                // listeners. String inequality compares content, not references.
                if (fileName != value)
                {
                    fileName = value;
                    OnPropertyChanged("FileName");
                }
            }

        }

        /// <summary>
        /// Gets or Sets Error Message
        /// </summary>
        private string errorMessage;
		public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

        }

        private string failedFilePath;
        public string FailedFilePath
        {
            get { return failedFilePath; }
            set
            {
                if(failedFilePath != value)
                {
                    failedFilePath = value;
                    OnPropertyChanged("FailedFilePath");
                }
               
            }
        }

        private DateTime talriTroAutoImportRuntime;
        public DateTime TalriTroAutoImportRuntime
        {
            get { return talriTroAutoImportRuntime; }
            // DateTime inequality compares ticks only, so two values that differ just in Kind
            // count as equal and raise no notification.
            set
            {
                if (talriTroAutoImportRuntime != value)
                {
                    talriTroAutoImportRuntime = value;
                    OnPropertyChanged("TalriTroAutoImportRuntime");
                }
            }
        }

        private int errorMessageId;
        public int ErrorMessageId
        {
            get { return errorMessageId; }
            set
            {
                if(errorMessageId != value)
                {
                    errorMessageId = value;
                    OnPropertyChanged("ErrorMessageId");
                }
            }
        }

        private Guid applicationId;
        public Guid ApplicationId
        {
            get { return applicationId; }
            set
            {
                if (applicationId != value)
                {
                    applicationId = value;
                    OnPropertyChanged("ApplicationId");
                }
            }
        }

        #endregion
    }
}
