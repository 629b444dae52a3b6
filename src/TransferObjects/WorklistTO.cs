/*
 * Holds a worklist as a row of display-ready, change-notifying values. Create copies a Worklist
 * into these values: it joins assay names into text, adds a unit to the reaction volume, and maps
 * the locked and finished states onto stored flags. Most setters call OnPropertyChanged with their
 * own property name, and only when the value really changes. IsEditable, IsExecutable and
 * IsExportAllowed are worked out on each read from stored flags together with the database lock,
 * the expiry and the run state, so their results can change without a notification under their own
 * names. The date strings are also formatted on each read, in local time and the current culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.TransferObjects
{
    [Serializable]
    public class WorklistTO : MultipleRowSelectionBehaviorTO
    {
        // do not remove!
        // Fixes issue with "Add New Row" in data grid not working.
        protected WorklistTO()
        {
            // Gives the lock owner, error tooltip and message collection non-null starting values,
            // so every instance, including those built by Create through this constructor, can use
            // them at once.
            lockOwnerUserName = string.Empty;
            errorTooltip = new StringBuilder();
            errorWarningMessages = new RalsatraObservableCollection<MessageItem>();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public WorklistTO(int worklistId, string worklistName)
        {
            lockOwnerUserName = string.Empty;
            errorTooltip = new StringBuilder();
            errorWarningMessages = new RalsatraObservableCollection<MessageItem>();

            // WorklistId has a private setter, so only this constructor and Create can assign it.
            WorklistId = worklistId;
            Name = worklistName;
        }

        /// <summary>
        /// Needs a non-null worklist. IsEditable receives the inverse of IsLocked and IsExecutable
        /// receives IsMarkedAsFinished. Both values land in the stored flags, and the getters then
        /// apply further conditions. Assays joins the short profile names with commas, so short
        /// names "A" and "B" give "A,B".
        /// </summary>
        public static WorklistTO Create(Worklist worklist)
        {
            var worklistTO = new WorklistTO
                {
                    WorklistId = worklist.Id,
                    Name = worklist.Name,
                    Author = worklist.CreatorName,
                    CreationDate = worklist.CreationDate,
                    UserThatModified = worklist.LastModifierName,
                    ModificationDate = worklist.LastModifiedDate,
                    UserThatUsedLast = worklist.LastUserName,
                    LastUsedDate = worklist.LastUsedDate,
                    CanRunProhibited = worklist.CanRunProhibited,
                    IsEditable = !worklist.IsLocked,
                    IsExecutable = worklist.IsMarkedAsFinished,
                    TalriTroAsResultFile = worklist.TalriTroAsResultFile,
                    Assays = string.Join(",", worklist.WorklistAssays.Select(wa => wa.AssayProfileShortName)),
                    Source = worklist.Source,
                    WorklistRunStatus = worklist.WorklistRunStatus
                };

            // When the rotor type name is null or empty, RotorType stays null instead of becoming
            // an empty string.
            if(!string.IsNullOrEmpty(worklist.RotorTypeName))
            {
                worklistTO.RotorType = worklist.RotorTypeName;
            }
            // Only a positive volume is shown. For example, 25 becomes "25µl", and any decimal
            // separator follows the current culture. A volume of zero or less leaves
            // ReactionVolume null.
            if (worklist.ReactionVolume > 0)
            {
                worklistTO.ReactionVolume = worklist.ReactionVolume.ToString(CultureInfo.CurrentCulture) + "µl";
            }

            if (worklist.WorklistAssays != null && worklist.WorklistAssays.Count > 0)
            {
                // concat into one string
                worklistTO.AssaysTooltip = worklist.WorklistAssays.Select(a => a.AssayProfileName).Aggregate((current, next) => current + Environment.NewLine + next);
            }   

            return worklistTO;
        }

        #region assays properties

        /// <summary>
        /// The identifier raises no change notification, because it is only set while the object is
        /// being built.
        /// </summary>
        public int WorklistId 
        {
            get { return worklistId; }
            private set { worklistId = value; }
        }  
        
        public string Name
        {
            get { return name; }
            protected set
            {
                // Comparing before assigning means that setting the same name again raises no
                // notification. Most properties below follow this pattern.
                if (name != value)
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        
        public string Assays
        {
            get { return assays; }
            protected set
            {
                if (assays != value)
                {
                    assays = value;
                    OnPropertyChanged("Assays");
                }
            }
        }

        public string AssaysTooltip
        {
            get { return assaysTooltip; }
            protected set
            {
                if (assaysTooltip != value)
                {
                    assaysTooltip = value;
                    OnPropertyChanged("AssaysTooltip");
                }
            }
        }

        /// <summary>
        /// Samples is the only nullable count and has a public setter. Create never sets it, so it
        /// stays null until a caller assigns it.
        /// </summary>
        public int? Samples
        {
            get { return samples; }
            set
            {
                if (samples != value)
                {
                    samples = value;
                    OnPropertyChanged("Samples");
                }
            }
        }
        
        public string RotorType
        {
            get { return rotorType; }
            protected set
            {
                if(rotorType != value)
                {
                    rotorType = value;
                    OnPropertyChanged("RotorType");
                }
            }
        }
        
        public string ReactionVolume
        {
            get { return reactionVolume; }
            protected set
            {
                if(reactionVolume != value)
                {
                    reactionVolume = value;
                    OnPropertyChanged("ReactionVolume");
                }
            }
        }
        
        public string Author
        {
            get { return author; }
            protected set
            {
                if(author != value)
                {
                    author = value;
                    OnPropertyChanged("Author");
                }
            }
        }
        
        public DateTime CreationDate
        {
            get { return creationDate; }
            protected set
            {
                if (creationDate != value)
                {
                    creationDate = value;
                    OnPropertyChanged("CreationDate");
                }
            }
        }

        /// <summary>
        /// Creation date formatted for culture.
        /// </summary>
        public string CreationDateString
        {
            // Formatted on every read. DateTime.ToLocalTime treats an Unspecified kind as UTC.
            // Setting CreationDate notifies only "CreationDate", never this string.
            get { return creationDate.ToLocalTime().ToString(CultureInfo.CurrentCulture); }
        }
        
        public string UserThatModified
        {
            get { return userThatModified; }
            protected set
            {
                if (userThatModified != value)
                {
                    userThatModified = value;
                    OnPropertyChanged("UserThatModified");
                }
            }
        }
        
        public DateTime ModificationDate
        {
            get { return modificationDate; }
            protected set
            {
                if(modificationDate != value)
                {
                    modificationDate = value;
                    OnPropertyChanged("ModificationDate");
                }
            }
        }

        /// <summary>
        /// Modification date formatted for culture.
        /// </summary>
        public string ModificationDateString
        {
            // Formatted the same way as the creation date. It is not notified when
            // ModificationDate changes.
            get { return modificationDate.ToLocalTime().ToString(CultureInfo.CurrentCulture); }
        }
        
        public string UserThatUsedLast
        {
            get { return userThatUsedLast; }
            protected set
            {
                if(userThatUsedLast != value)
                {
                    userThatUsedLast = value;
                    OnPropertyChanged("UserThatUsedLast");
                }
            }
        }
        
        public DateTime? LastUsedDate
        {
            get { return lastUsedDate; }
            protected set
            {
                if(lastUsedDate != value)
                {
                    lastUsedDate = value;
                    OnPropertyChanged("LastUsedDate");
                }
            }
        }

        /// <summary>
        /// Last used date as formatted string, if available, null otherwise.
        /// </summary>
        public string LastUsedDateString
        {
            get
            {
                // Returns null, not an empty string, for a worklist that has never been used, so a
                // consumer can tell "never used" apart from a formatted date.
                return lastUsedDate != null 
                    ? lastUsedDate.Value.ToLocalTime().ToString(CultureInfo.CurrentCulture) 
                    : null;
            }
        }
        
        public bool IsEditable
        {
            get 
            {
                // The stored flag is only the first condition. For example, an unlocked worklist
                // (flag true) whose run status is Ongoing reads as not editable, and so does one
                // that refers to an expired profile or is in either deactivated-or-expired state.
                // Changing IsDatabaseLocked, RefersExpiredAssayProfile, WorklistRunStatus or
                // WorklistState does not raise "IsEditable".
                return verifyEditable && 
                        !IsDatabaseLocked &&
                        WorklistRunStatus != WorklistRunStatus.Ongoing &&
                        !RefersExpiredAssayProfile &&
                        WorklistState != WorklistState.DeactivatedOrExpiredAssayProfileAndInvalidAssayKit &&
                        WorklistState != WorklistState.DeactivatedOrExpiredAssayProfile; 
            }
            protected set
            {
                // Compares against the stored flag, not against the combined getter result.
                // Setting true therefore notifies only when the stored flag was false, whatever
                // the getter returned before.
                if ( verifyEditable != value)
                {
                    verifyEditable = value;
                    OnPropertyChanged("IsEditable");
                }
            }
        }

        /// <summary>
        /// Create does not set the state, so it keeps the enum's default until a caller assigns it.
        /// IsEditable reads it.
        /// </summary>
        public WorklistState WorklistState
        {
            get { return worklistState; }
            set
            {
                if (worklistState != value)
                {
                    worklistState = value;
                    OnPropertyChanged("WorklistState");
                }
            }
        }

        public WorklistSource Source
        {
            get { return source; }
            protected set
            {
                if (source != value)
                {
                    source = value;
                    OnPropertyChanged("Source");
                }
            }
        }
        /// <summary>
        /// The status of this worklist according to the execution or not of its assay results.
        /// </summary>
        public WorklistRunStatus WorklistRunStatus
        {
            // A public setter that IsEditable depends on: while the status is Ongoing, the
            // worklist reads as not editable.
            get { return worklistRunStatus; }
            set
            {
                if (worklistRunStatus != value)
                {
                    worklistRunStatus = value;
                    OnPropertyChanged("WorklistRunStatus");
                }
            }
        }

        /// <summary>
        /// The builder is created once and never replaced. Callers change its contents in place,
        /// and no notification is raised when they do.
        /// </summary>
        private readonly StringBuilder errorTooltip;
        public StringBuilder ErrorTooltip
        {
            get { return errorTooltip; }
        }


        /// <summary>
        /// A single collection instance lives for the whole object, so bindings to it stay valid.
        /// Items are added and removed through the collection itself.
        /// </summary>
        private readonly RalsatraObservableCollection<MessageItem> errorWarningMessages;
        public RalsatraObservableCollection<MessageItem> ErrorWarningMessages
        {
            get { return errorWarningMessages; }
        }

        /// <summary>
        /// Indication if the worklist is executable (or at least subject to import) which is the case if it is marked as finished.
        /// </summary>
        public bool IsExecutable
        {
            // A finished worklist still reads as not executable while the database is locked. The
            // setter, like IsEditable's, compares only the stored flag.
            get { return verifyExecutable && !IsDatabaseLocked; }
            set
            {
                if (verifyExecutable != value)
                {
                    verifyExecutable = value;
                    OnPropertyChanged("IsExecutable");
                }
            }
        }

        public bool IsOpticalConfigurationRestricted
        {
            // A plain flag with no derived conditions, unlike the editable and executable getters.
            get { return verifyisOpticalConfigurationRestricted; }
            set
            {
                if (verifyisOpticalConfigurationRestricted != value)
                {
                    verifyisOpticalConfigurationRestricted = value;
                    OnPropertyChanged("IsOpticalConfigurationRestricted");
                }
            }
        }

        /// <summary>
        /// Number of free tube positions.
        /// </summary>
        public int NumberOfFreeTubePositions
        {
            get { return numberOfFreeTubePositions; }
            set
            {
                // Create never sets this count, so it is 0 until a caller assigns it.
                if (numberOfFreeTubePositions != value)
                {
                    numberOfFreeTubePositions = value;
                    OnPropertyChanged("NumberOfFreeTubePositions");
                }
            }
        }

        /// <summary>
        /// Indicates that the database is locked because a worklist is being used by other instance of IDENT (i.e. during execution).
        /// </summary>
        public bool IsDatabaseLocked 
        {
            get { return verifyDatabaseLocked; }
            set
            {
                // Unlike most setters, this one notifies on every assignment, even when the value
                // is unchanged. The dependent getters IsEditable, IsExecutable and IsExportAllowed
                // are not notified.
                verifyDatabaseLocked = value;
                OnPropertyChanged("IsDatabaseLocked");
            }
        }

        /// <summary>
        /// Databe not locked or does not refer to an expired assay profile, which means, we are allowed to export the associated file.
        /// </summary>
        public bool IsExportAllowed
        {
            // Export is allowed only when the database is unlocked and no expired profile is
            // referenced. For example, an unlocked worklist with an expired profile returns false.
            get { return !IsDatabaseLocked && !RefersExpiredAssayProfile; }
            set
            {
                verifyExportAllowed = value;
                OnPropertyChanged("IsExportAllowed");
            }
        }

        /// <summary>
        /// Worklist refers to expired assay.
        /// </summary>
        public bool RefersExpiredAssayProfile
        {
            get { return verifyRefersExpiredAssay; }
            set
            {
                // Notifies on every assignment without comparing. Both IsEditable and
                // IsExportAllowed read this flag.
                verifyRefersExpiredAssay = value;
                OnPropertyChanged("RefersExpiredAssayProfile");
            }
        }

        /// <summary>
        /// Gets the user name of the lock owner.
        /// </summary>
        public string LockOwnerUserName
        {
            get { return lockOwnerUserName; }
            set
            {
                // Nothing stops null from being assigned here, even though the constructors start
                // the value as an empty string.
                lockOwnerUserName = value; 
                OnPropertyChanged("LockOwnerUserName");
            }
        }

        public bool CanRunProhibited
        {
            get { return canRunProhibited; }
            set
            {
                // Create copies this value straight from the worklist, and no getter combines it
                // with other state.
                if (canRunProhibited != value)
                {
                    canRunProhibited = value;
                    OnPropertyChanged("CanRunProhibited");
                }
            }
        }

        public string TalriTroAsResultFile
        {
            get { return talriTroAsResultFile; }
            set
            {
                // Ordinal string comparison: a value differing only in case still counts as a
                // change and raises a notification.
                if (talriTroAsResultFile != value)
                {
                    talriTroAsResultFile = value;
                    OnPropertyChanged("TalriTroAsResultFile");
                }
            }
        }

        #endregion

        #region members

        /// <summary>
        /// The verify fields hold the raw flags behind the combined getters. A maintainer must read
        /// IsEditable, IsExecutable and IsExportAllowed to see how they are used, rather than using
        /// these fields directly.
        /// </summary>
        private int worklistId;
        private string name;
        private int? samples;
        private string assays;
        private string assaysTooltip;
        private string rotorType;
        private string reactionVolume;
        private string author;
        private DateTime creationDate;
        private string userThatModified;
        private DateTime modificationDate;
        private string userThatUsedLast;
        private DateTime? lastUsedDate;
        private bool verifyEditable;
        private bool verifyExecutable;
        private bool verifyExportAllowed;
        private bool verifyRefersExpiredAssay;
        private WorklistState worklistState;
        private WorklistSource source;
        private WorklistRunStatus worklistRunStatus;
        private bool verifyisOpticalConfigurationRestricted;
        private int numberOfFreeTubePositions;
        private bool verifyDatabaseLocked;
        private string lockOwnerUserName;
        private bool canRunProhibited;
        private string talriTroAsResultFile;

        #endregion
    }
}
