// Stand-in for the host's object model: worklists, their assays, samples and kits (Ident.ObjectModel.Worklists).
using System;
using System.Collections.Generic;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;

namespace Ident.ObjectModel.Worklists
{
    /// <summary>A worklist: the assays and samples of one run.</summary>
    [Serializable]
    public class Worklist
    {
        public Worklist()
        {
            this.WorklistAssays = new RalsatraObservableList<WorklistAssay>();
        }

        /// <summary>The database's id; not written to worklist files.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Id { get; set; }

        public string Name { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        public string CreatorName { get; set; }

        public DateTime CreationDate { get; set; }

        public string LastModifierName { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public string LastUserName { get; set; }

        public DateTime? LastUsedDate { get; set; }

        public bool CanRunProhibited { get; set; }

        public bool IsLocked { get; set; }

        public bool IsMarkedAsFinished { get; set; }

        public string TalriTroAsResultFile { get; set; }

        public WorklistSource Source { get; set; }

        public WorklistRunStatus WorklistRunStatus { get; set; }

        public string RotorTypeName { get; set; }

        public double ReactionVolume { get; set; }

        public RalsatraObservableList<WorklistAssay> WorklistAssays { get; private set; }

        public string ExternalOrderID { get; set; }

        public List<WorklistTube> WorklistTubes { get; } = new List<WorklistTube>();
    }

    /// <summary>A tube position of the worklist's rotor.</summary>
    [Serializable]
    public class WorklistTube
    {
        public int Position { get; set; }
    }

    /// <summary>One assay of a worklist with its samples.</summary>
    [Serializable]
    public class WorklistAssay
    {
        public WorklistAssay()
        {
            this.WorklistSamples = new RalsatraObservableList<WorklistSample>();
        }

        /// <summary>The database's id; not written to worklist files.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Id { get; set; }

        public AssayProfileKey AssayProfileKey { get; set; }

        public string AssayProfileName { get; set; }

        public string AssayProfileShortName { get; set; }

        public bool HasStripTubePattern { get; set; }

        public bool NumberOfSamplesHasBeenEdited { get; set; }

        public Kit AssayKit { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        public RalsatraVersion AssayProfileVersion { get; set; }

        public RalsatraObservableList<WorklistSample> WorklistSamples { get; private set; }
    }

    /// <summary>The kit used for an assay of a worklist.</summary>
    [Serializable]
    public class Kit
    {
        public DateTime? ExpiryDate { get; set; }

        public string LotNumber { get; set; }

        public string MaterialNumber { get; set; }
    }

    /// <summary>A sample of a worklist assay.</summary>
    [Serializable]
    public class WorklistSample
    {
        public WorklistSample()
        {
            this.WorklistTargets = new List<WorklistTarget>();
        }

        /// <summary>The database's id; not written to worklist files.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public int Id { get; set; }

        public string SampleId { get; set; }

        public string SampleProfileName { get; set; }

        public SampleType SampleType { get; set; }

        public ControlType ControlType { get; set; }

        public UpstreamStatus UpstreamStatus { get; set; }

        public string OrderComment { get; set; }

        public CurveVisualization CurveVisualization { get; set; }

        public List<WorklistTarget> WorklistTargets { get; private set; }
    }

    /// <summary>A target measured in a worklist sample's tube.</summary>
    [Serializable]
    public class WorklistTarget
    {
        public string TargetProfileName { get; set; }

        public int RelativeTubePosition { get; set; }

        public double Concentration { get; set; }

        public List<int> TubePositions { get; } = new List<int>();
    }
}
