// Stand-in for the host's object model: data types and enumerations (Ident.ObjectModel.DataTypes).
using System;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.ObjectModel.DataTypes
{
    /// <summary>Identifies an assay profile by name, version and application mode.</summary>
    [Serializable]
    public class AssayProfileKey : IEquatable<AssayProfileKey>
    {
        public AssayProfileKey()
        {
        }

        public AssayProfileKey(string assayProfileName, RalsatraVersion assayProfileVersion, ApplicationMode applicationMode)
        {
            this.AssayProfileName = assayProfileName;
            this.AssayProfileVersion = assayProfileVersion;
            this.ApplicationMode = applicationMode;
        }

        public string AssayProfileName { get; set; }

        public RalsatraVersion AssayProfileVersion { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        /// <summary>Keys are equal when name, version and mode are (profiles hand out a new key each time).</summary>
        public static bool operator ==(AssayProfileKey left, AssayProfileKey right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(AssayProfileKey left, AssayProfileKey right)
        {
            return !(left == right);
        }

        public bool Equals(AssayProfileKey other)
        {
            return other != null && this.AssayProfileName == other.AssayProfileName
                && Equals(this.AssayProfileVersion, other.AssayProfileVersion) && Equals(this.ApplicationMode, other.ApplicationMode);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as AssayProfileKey);
        }

        public override int GetHashCode()
        {
            return (this.AssayProfileName ?? string.Empty).GetHashCode() ^ (this.AssayProfileVersion == null ? 0 : this.AssayProfileVersion.GetHashCode());
        }
    }

    /// <summary>A version number major.minor.maintenance.revision.</summary>
    [Serializable]
    public class RalsatraVersion : IEquatable<RalsatraVersion>, IComparable<RalsatraVersion>
    {
        public RalsatraVersion()
        {
        }

        public RalsatraVersion(string version)
        {
            var parsed = Version.Parse(version);
            this.MajorVersion = parsed.Major;
            this.MinorVersion = parsed.Minor;
            this.MaintenanceVersion = Math.Max(parsed.Build, 0);
            this.RevisionVersion = Math.Max(parsed.Revision, 0);
        }

        public RalsatraVersion(int major, int minor, int build, int revision)
        {
            this.MajorVersion = major;
            this.MinorVersion = minor;
            this.MaintenanceVersion = build;
            this.RevisionVersion = revision;
        }

        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int MaintenanceVersion { get; set; }

        public int RevisionVersion { get; set; }

        public int Major { get { return this.MajorVersion; } }

        public int Minor { get { return this.MinorVersion; } }

        public static bool operator ==(RalsatraVersion left, RalsatraVersion right)
        {
            return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
        }

        public static bool operator !=(RalsatraVersion left, RalsatraVersion right)
        {
            return !(left == right);
        }

        public bool Equals(RalsatraVersion other)
        {
            return !ReferenceEquals(other, null) && this.CompareTo(other) == 0;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as RalsatraVersion);
        }

        public override int GetHashCode()
        {
            return this.ToVersion().GetHashCode();
        }

        public int CompareTo(RalsatraVersion other)
        {
            return ReferenceEquals(other, null) ? 1 : this.ToVersion().CompareTo(other.ToVersion());
        }

        public override string ToString()
        {
            return this.ToVersion().ToString();
        }

        private Version ToVersion()
        {
            return new Version(this.MajorVersion, this.MinorVersion, this.MaintenanceVersion, this.RevisionVersion);
        }
    }

    public enum ActivationState
    {
        Activated,
        Deactivated,
        OutDated
    }

    /// <summary>Where a worklist comes from.</summary>
    public enum WorklistSource
    {
        Manual,
        User,
        Imported,
        QS,
        Autosave,
        DefaultWorklist
    }

    public enum WorklistRunStatus
    {
        NotStarted,
        Pending,
        Waiting,
        ReadyForRun,
        PreRun,
        Active,
        Ongoing,
        Enabled,
        Completed,
        Aborted
    }

    /// <summary>The result of a sample's preparation before the run (sample preparation instrument, LIMS).</summary>
    public enum UpstreamStatus
    {
        None,
        Ok,
        Warning,
        Error,
        Aborted,
        Haemolytic,
        Icteric,
        Lipemic,
        RejectedCustomer,
        RejectedOperator,
        NoUpstreamResult,
        SelectedAssayProfileValid,
        SelectedAssayProfileUnclear,
        SelectedAssayProfileInvalid
    }

    public enum SampleType
    {
        Unknown,
        NormalSample,
        Control,
        EmptyTube
    }

    public enum ControlType
    {
        None,
        Positive,
        Negative,
        NonTemplateControl,
        NegativeInhibition,
        NucleicAcidExtraction,
        ReverseTranscription,
        CopyNumber,
        CrossOver,
        CountingControl,
        Standard,
        High,
        Low,
        EmptyTube
    }

    public enum CurveStyle
    {
        DrawThinSolidLine,
        DrawThinDashed,
        DrawThinDotted,
        DrawThickSolidLine,
        DrawThickDashed,
        DrawThickDotted
    }

    public enum CyclerType
    {
        None
    }

    /// <summary>The workflow an assay profile is made for.</summary>
    public enum WorkflowType
    {
        None,
        SampleToResult
    }

    /// <summary>With which assays an assay may share a run: any (no group), those of its cycling group, or none.</summary>
    public enum AssayCompatibilityType
    {
        NoGroup,
        GroupCompatible,
        AbsoluteExclusive
    }
}
