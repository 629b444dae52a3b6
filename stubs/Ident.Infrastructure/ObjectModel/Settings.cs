// Stand-in for the host's object model: settings, application variables, rotor types, locks and audit trail contexts.
using System;
using System.IO;
using Ident.ObjectModel.DataTypes;

namespace Ident.ObjectModel.ApplicationSettings
{
    /// <summary>
    /// The settings of this workstation: which imports are offered, and the automatic TalriTro import (on or off, the folder
    /// it looks in, how often). Until set otherwise: every import offered, the automatic import off, the temp folder, every
    /// 30 seconds.
    /// </summary>
    [Serializable]
    public class LocalSettings
    {
        public LocalSettings()
        {
            this.ImportIdentWorklists = true;
            this.ImportLimsWorklists = true;
            this.ImportTalriTroWorklists = true;
            this.ImportTalriTroSP = true;
            this.PathForTalriTroWorklistsForAutoImport = Path.GetTempPath();
            this.IntervalCheckAutoImportMs = 30000;
        }

        public bool ImportIdentWorklists { get; set; }

        public bool ImportLimsWorklists { get; set; }

        public bool ImportTalriTroWorklists { get; set; }

        public bool ImportTalriTroSP { get; set; }

        public bool AutoImportTalriTroWorklists { get; set; }

        /// <summary>The folder the automatic import looks in.</summary>
        public string PathForTalriTroWorklistsForAutoImport { get; set; }

        /// <summary>How often the automatic import looks, in milliseconds.</summary>
        public int IntervalCheckAutoImportMs { get; set; }

        public bool EnableImportForUnclearSamplesIds { get; set; }

        /// <summary>The automatic TalriTro import only logs a plate whose assay profile is missing, instead of reporting an error.</summary>
        public bool IgnoreErrorForMissingAssayProfile { get; set; }
    }
}

namespace Ident.ObjectModel.OverallApplicationVariables
{
    /// <summary>Values the application keeps between its runs (one row).</summary>
    [Serializable]
    public class ApplicationVariables
    {
        public int Id { get; set; }

        /// <summary>When the automatic TalriTro import last looked at its folder (UTC).</summary>
        public DateTime LastTalritroAutoImportRuntime { get; set; }
    }
}

namespace Ident.ObjectModel.DataTypes
{
    /// <summary>A rotor: its name and how many tubes it holds.</summary>
    [Serializable]
    public class RotorType
    {
        public RotorType()
        {
        }

        public RotorType(string name, int numberOfTubes)
        {
            this.Name = name;
            this.NumberOfTubes = numberOfTubes;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public int NumberOfTubes { get; set; }

        /// <summary>The rotor's number in the cycler software (LIMS files name the rotor by it).</summary>
        public int RotorGeneId { get; set; }
    }

    /// <summary>A lock that an owner holds on a persistent object.</summary>
    [Serializable]
    public class ObjectLock
    {
        /// <summary>The group of objects the lock belongs to (e.g. the worklists).</summary>
        public string LockGroup { get; set; }

        public int ObjectId { get; set; }

        /// <summary>Identifies the holder (one lock service of one application).</summary>
        public Guid OwnerId { get; set; }

        /// <summary>The user who holds the lock.</summary>
        public string Username { get; set; }

        public DateTime AcquiredTime { get; set; }

        /// <summary>After this time (database time) anyone may take the lock over; DateTime.MaxValue while its owner keeps it.</summary>
        public DateTime ExpiryTime { get; set; }
    }
}

namespace Ident.ObjectModel.AuditTrail
{
    /// <summary>The area an audit trail entry belongs to. The names are labels; the module uses each of them.</summary>
    public enum AuditTrailContext
    {
        Application,
        ADSettingsEditor,
        ExternalEvent,
        ObjectManagement,
        SetupPage3RunCheckRunCouldNotBeStarted,
        WORKLIST,
        Worklist,
        Worklists,
        WorklistImport,
        WorklistManagement
    }
}
