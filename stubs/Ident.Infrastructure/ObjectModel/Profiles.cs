// Stand-in for the host's object model: assay profiles and their sample profiles (Ident.ObjectModel.Profiles.Assay).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.ObjectModel.Profiles.Assay
{
    /// <summary>An assay profile: the samples, controls and targets of an assay.</summary>
    [Serializable]
    public class AssayProfile
    {
        public AssayProfile()
        {
            this.SampleProfiles = new Collection<SampleProfile>();
            this.RotorTypeNames = new List<string>();
            this.ReactionVolumes = new List<double>();
            this.AllowedKitMaterialNumbers = new List<AllowedKitMaterialNumber>();
            this.AllowedOpticalConfigurationIds = new List<int>();
            this.AllowedDistributionChannels = new List<int>();
            this.AssayParameterSetNames = new List<AssayParameterSetName>();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        /// <summary>The profile's name as the sample preparation import reports it.</summary>
        public string ProfileName
        {
            get { return this.Name; }
        }

        public RalsatraVersion Version { get; set; }

        public ApplicationMode ApplicationMode { get; set; }

        public ActivationState ActivationState { get; set; }

        public AssayProfileKey AssayProfileKey
        {
            get { return new AssayProfileKey(this.Name, this.Version, this.ApplicationMode); }
        }

        /// <summary>
        /// In their order on the rotor. A class, not an interface: XmlSerializer reads profiles (the example host's file).
        /// </summary>
        public Collection<SampleProfile> SampleProfiles { get; private set; }

        public List<string> RotorTypeNames { get; private set; }

        public List<double> ReactionVolumes { get; private set; }

        /// <summary>The key of the plugin that handles the profile's assays.</summary>
        public string PluginKey { get; set; }

        /// <summary>The material numbers of the kits the assay may be run with.</summary>
        public List<AllowedKitMaterialNumber> AllowedKitMaterialNumbers { get; private set; }

        public CyclerType AllowedCyclerType { get; set; }

        public string CyclingGroup { get; set; }

        public bool RestrictOpticalConfiguration { get; set; }

        public List<int> AllowedOpticalConfigurationIds { get; private set; }

        public bool RestrictDistributionChannel { get; set; }

        public List<int> AllowedDistributionChannels { get; private set; }

        /// <summary>The sample volume the assay takes (µl), if it prescribes one.</summary>
        public double? SampleInputVolume { get; set; }

        /// <summary>The eluate volume the assay takes (µl), if it prescribes one.</summary>
        public double? EluateVolume { get; set; }

        /// <summary>The assay parameter sets of the sample preparation instrument the profile takes samples from.</summary>
        public List<AssayParameterSetName> AssayParameterSetNames { get; private set; }

        /// <summary>The workflow the profile is made for; None if it cannot be set up from a sample preparation run.</summary>
        public WorkflowType WorkflowType { get; set; }

        /// <summary>With which other assays the profile may share a run (see CyclingGroup).</summary>
        public AssayCompatibilityType AssayCompatibilityType { get; set; }

        /// <summary>The cycling and the optical channels of the assay's run.</summary>
        public RunProfile RunProfile { get; set; }
    }

    /// <summary>Names of object model properties, as validation result keys.</summary>
    public static class PropertyNames
    {
        public static class AssayProfile
        {
            public const string RotorTypeNames = "RotorTypeNames";
        }
    }

    /// <summary>An assay parameter set of the sample preparation instrument (TalriTro), by name and major version.</summary>
    [Serializable]
    public class AssayParameterSetName
    {
        public string Name { get; set; }

        public bool IsRalsatraOriginal { get; set; }

        public int? MajorVersion { get; set; }
    }

    /// <summary>A kit material number an assay profile allows.</summary>
    [Serializable]
    public class AllowedKitMaterialNumber
    {
        public string MaterialNumber { get; set; }
    }

    /// <summary>A kind of sample or control that an assay profile holds, with the tubes and targets it needs.</summary>
    [Serializable]
    public class SampleProfile
    {
        public SampleProfile()
        {
            this.TargetProfileKeys = new List<TargetProfileKey>();
            this.CurveVisualization = new CurveVisualization();
        }

        public string Name { get; set; }

        public SampleType SampleType { get; set; }

        public ControlType ControlType { get; set; }

        public bool AllowReplicates { get; set; }

        public int? NumberOfTubes { get; set; }

        public CurveVisualization CurveVisualization { get; set; }

        public List<TargetProfileKey> TargetProfileKeys { get; private set; }
    }

    [Serializable]
    public class TargetProfileKey
    {
        public string TargetProfileName { get; set; }

        public int? RelativeTubePosition { get; set; }
    }
}

namespace Ident.ObjectModel.DataTypes
{
    /// <summary>How a sample's curve is drawn.</summary>
    [Serializable]
    public class CurveVisualization
    {
        public CurveVisualization()
        {
            this.Color = new RgbColor();
        }

        public RgbColor Color { get; set; }

        public CurveStyle Style { get; set; }

        public CurveVisualization DeepClone()
        {
            return new CurveVisualization
            {
                Color = this.Color == null ? null : new RgbColor { Alpha = this.Color.Alpha, Red = this.Color.Red, Green = this.Color.Green, Blue = this.Color.Blue },
                Style = this.Style
            };
        }
    }

    [Serializable]
    public class RgbColor
    {
        public byte Alpha { get; set; }

        public byte Red { get; set; }

        public byte Green { get; set; }

        public byte Blue { get; set; }
    }
}
