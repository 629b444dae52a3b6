// Stand-in for the host's LIMS worklist import data model (Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import):
// the XML file a LIMS writes, <LIMSWorklist Version="..."> with its order and its assays, each with its samples.
using System.Collections.Generic;
using System.Xml.Serialization;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.FifthLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.FourthLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.ThirdLevel;

namespace Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import
{
    /// <summary>The root of a LIMS worklist file.</summary>
    [XmlRoot("LIMSWorklist")]
    public class LIMSWorklist
    {
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlElement("WorklistOrder")]
        public WorklistOrderNode WorklistOrderNode { get; set; }

        [XmlElement("Assays")]
        public AssaysNode AssaysNode { get; set; }
    }

    /// <summary>The order: its id and, optionally, the rotor type (rotor gene id) and reaction volume.</summary>
    public class WorklistOrderNode
    {
        public string OrderID { get; set; }

        public string RotorType { get; set; }

        public string ReactionVolume { get; set; }
    }

    public class AssaysNode
    {
        public AssaysNode()
        {
            this.AssayNodeList = new List<AssayNodeList>();
        }

        [XmlElement("Assay")]
        public List<AssayNodeList> AssayNodeList { get; set; }
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.ThirdLevel
{
    /// <summary>One assay of the LIMS worklist: its profile, kit and samples.</summary>
    public class AssayNodeList
    {
        public string AssayProfileName { get; set; }

        [XmlElement("AssayProfileVersion")]
        public AssayProfileVersionNode AssayProfileVersionNode { get; set; }

        /// <summary>"Closed" or "Research".</summary>
        public string LoginMode { get; set; }

        public string LotNumber { get; set; }

        /// <summary>ddMMyyyy.</summary>
        public string LotExpiryDate { get; set; }

        public string MaterialCode { get; set; }

        [XmlElement("Samples")]
        public SamplesNode SamplesNode { get; set; }
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.FourthLevel
{
    public class AssayProfileVersionNode
    {
        public int MajorVersion { get; set; }

        public int MinorVersion { get; set; }

        public int MaintenanceVersion { get; set; }
    }

    public class SamplesNode
    {
        public SamplesNode()
        {
            this.SampleNodeList = new List<SampleNodeList>();
        }

        [XmlElement("Sample")]
        public List<SampleNodeList> SampleNodeList { get; set; }
    }
}

namespace Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.FifthLevel
{
    /// <summary>One sample of an assay.</summary>
    public class SampleNodeList
    {
        public string SampleID { get; set; }

        public string SampleType { get; set; }

        public string UpstreamStatus { get; set; }

        public int FirstTubeIndex { get; set; }

        public int NumberOfCoveredTubes { get; set; }

        public string Concentration { get; set; }
    }
}
