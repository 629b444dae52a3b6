// Stand-in for the host's object model: worklists, their assays, samples and kits (Ident.ObjectModel.Worklists).
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.FourthLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.TalriTro.ThirdLevel;

namespace Ident.ObjectModel.Worklists
{
    /// <summary>A worklist: the assays and samples of one run.</summary>
    [Serializable]
    public class Worklist
    {
        public Worklist()
        {
            this.WorklistAssays = new RalsatraObservableList<WorklistAssay>();
            this.WorklistTubes = new List<WorklistTube>();
            this.Messages = new RalsatraObservableList<TalriTroMessage>();
            this.SamplePrepBatches = new RalsatraObservableList<SamplePrepBatch>();
            this.SamplePrepLoadedKits = new RalsatraObservableList<SamplePrepLoadedKit>();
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

        /// <summary>The rack the assays were set up in (instrument import).</summary>
        public string AssayRackId { get; set; }

        /// <summary>The LIMS order the worklist was imported from.</summary>
        public string ExternalOrderID { get; set; }

        // What a worklist imported from a TalriTro result file keeps of the sample preparation run.
        public string SoftwareVersion { get; set; }

        public string QSOperatorName { get; set; }

        public string ProcessConfigurationProfile { get; set; }

        public DateTime StartOfAssaySetupRun { get; set; }

        public DateTime? EndOfAssaySetupRun { get; set; }

        public string QSASSerialNumber { get; set; }

        public string SPDeviceSerial { get; set; }

        public string SamplePrepTimeZone { get; set; }

        public RalsatraObservableList<TalriTroMessage> Messages { get; private set; }

        public RalsatraObservableList<SamplePrepBatch> SamplePrepBatches { get; private set; }

        public RalsatraObservableList<SamplePrepLoadedKit> SamplePrepLoadedKits { get; private set; }

        public RalsatraObservableList<WorklistAssay> WorklistAssays { get; private set; }

        /// <summary>The rotor positions the worklist occupies.</summary>
        public List<WorklistTube> WorklistTubes { get; private set; }

        public ValidationResults Validate()
        {
            return Validation.Validate(this);
        }

        /// <summary>A copy of the worklist, its assays, samples, targets and tubes, without ids (to be stored as a new worklist).</summary>
        public Worklist DeepCloneWithoutPersistenceInformation()
        {
            var clone = (Worklist)this.MemberwiseClone();
            clone.Id = 0;
            clone.WorklistAssays = new RalsatraObservableList<WorklistAssay>(this.WorklistAssays.Select(a => a.DeepCloneWithoutPersistenceInformation()));
            clone.WorklistTubes = this.WorklistTubes.Select(t => new WorklistTube { Position = t.Position }).ToList();
            return clone;
        }
    }

    /// <summary>A rotor position a worklist occupies.</summary>
    [Serializable]
    public class WorklistTube
    {
        public int Position { get; set; }
    }

    /// <summary>Data a plugin keeps with a worklist assay.</summary>
    [Serializable]
    public class WorklistAssayPluginData
    {
        public string Data { get; set; }

        public WorklistAssayPluginData DeepCloneWithoutPersistenceInformation()
        {
            return new WorklistAssayPluginData { Data = this.Data };
        }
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

        public ApplicationMode ApplicationMode { get; set; }

        public RalsatraVersion AssayProfileVersion { get; set; }

        public string AssayProfileName { get; set; }

        public string AssayProfileShortName { get; set; }

        public bool HasStripTubePattern { get; set; }

        public bool NumberOfSamplesHasBeenEdited { get; set; }

        public Kit AssayKit { get; set; }

        public WorklistAssayPluginData WorklistAssayPluginData { get; set; }

        public RalsatraObservableList<WorklistSample> WorklistSamples { get; private set; }

        public WorklistAssay DeepCloneWithoutPersistenceInformation()
        {
            var clone = (WorklistAssay)this.MemberwiseClone();
            clone.Id = 0;
            clone.AssayKit = this.AssayKit == null ? null : (Kit)this.AssayKit.Clone();
            clone.WorklistAssayPluginData = this.WorklistAssayPluginData == null ? null : this.WorklistAssayPluginData.DeepCloneWithoutPersistenceInformation();
            clone.WorklistSamples = new RalsatraObservableList<WorklistSample>(this.WorklistSamples.Select(s => s.DeepCloneWithoutPersistenceInformation()));
            return clone;
        }
    }

    /// <summary>The kit used for an assay of a worklist.</summary>
    [Serializable]
    public class Kit
    {
        public DateTime? ExpiryDate { get; set; }

        public string LotNumber { get; set; }

        public string MaterialNumber { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>A sample of a worklist assay.</summary>
    [Serializable]
    public class WorklistSample
    {
        public WorklistSample()
        {
            this.WorklistTargets = new List<WorklistTarget>();
            this.StateHistoryItems = new List<TalriTroStateHistoryItem>();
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

        /// <summary>The sample preparation batch the sample came from (instrument import).</summary>
        public string SPBatchId { get; set; }

        public string KitRef { get; set; }

        public string ICKitRef { get; set; }

        /// <summary>The internal control's concentration (instrument import).</summary>
        public double ICConcentration { get; set; }

        public string ICConcentrationFormatted { get; set; }

        public string ICConcentrationUnit { get; set; }

        public List<WorklistTarget> WorklistTargets { get; private set; }

        /// <summary>The sample's state changes on the sample preparation instrument (TalriTro import).</summary>
        public List<TalriTroStateHistoryItem> StateHistoryItems { get; private set; }

        public WorklistSample DeepCloneWithoutPersistenceInformation()
        {
            var clone = (WorklistSample)this.MemberwiseClone();
            clone.Id = 0;
            clone.CurveVisualization = this.CurveVisualization == null ? null : this.CurveVisualization.DeepClone();
            clone.WorklistTargets = this.WorklistTargets.Select(t => t.DeepClone()).ToList();
            clone.StateHistoryItems = new List<TalriTroStateHistoryItem>(this.StateHistoryItems);
            return clone;
        }
    }

    /// <summary>A target measured in a worklist sample's tube.</summary>
    [Serializable]
    public class WorklistTarget
    {
        public string TargetProfileName { get; set; }

        public int RelativeTubePosition { get; set; }

        public double? Concentration { get; set; }

        /// <summary>The rotor positions of the target's tubes.</summary>
        public List<int> TubePositions
        {
            get { return this.tubePositions ?? (this.tubePositions = new List<int>()); }
            set { this.tubePositions = value; }
        }

        private List<int> tubePositions;

        public WorklistTarget DeepClone()
        {
            var clone = (WorklistTarget)this.MemberwiseClone();
            clone.tubePositions = new List<int>(this.TubePositions);
            return clone;
        }
    }
}
