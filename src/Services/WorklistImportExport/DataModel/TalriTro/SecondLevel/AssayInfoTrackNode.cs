/*
 * Holds one assay's kit and parameter-set data as plain fields that XmlSerializer maps to and from
 * elements. Unlike the third-level nodes, it has no base class, and its setters raise no change
 * notification. Two properties are renamed in XML: MaterialCode is written as ProductCode and
 * MasterMixVolume as MMXVolume. The rest use their property names.
 */
using System;
using System.Xml.Serialization;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel
{
    public class AssayInfoTrackNode
    {
        private string assayInfoId;
        private string assayParameterSetName;
        /// <summary>
        /// A bool field defaults to false, so a document without this element reads as not
        /// authentic.
        /// </summary>
        private bool assayParameterSetAuthentic;
        private string kitBarcode;
        private string materialCode;
        private string lotNumber;
        /// <summary>
        /// Dates and volumes are kept as the text carried in the XML. Nothing here parses or checks
        /// their format, so any checks fall to the code that reads these values.
        /// </summary>
        private string expiryDate;
        private string eluateVolume;
        private string masterMixVolume;
        /// <summary>
        /// These are nullable, so a missing version element leaves null rather than 0. This lets a
        /// reader tell an absent version apart from version 0.
        /// </summary>
        private int? majorVersion;
        private int? minorVersion;
        private int? fixVersion;

        public string AssayInfoId
        {
            get
            {
                return assayInfoId;
            }
            set
            {
                assayInfoId = value;
            }
        }

        public string AssayParameterSetName
        {
            get
            {
                return assayParameterSetName;
            }
            set
            {
                assayParameterSetName = value;
            }
        }

        public bool AssayParameterSetAuthentic
        {
            get
            {
                return assayParameterSetAuthentic;
            }
            set
            {
                assayParameterSetAuthentic = value;
            }
        }

        public string KitBarcode
        {
            get
            {
                return kitBarcode;
            }
            set
            {
                kitBarcode = value;
            }
        }

        /// <summary>
        /// The property name and the element name differ. Renaming the property keeps the XML
        /// shape, but changing ElementName stops existing files with ProductCode from filling this
        /// value.
        /// </summary>
        [XmlElement(ElementName = "ProductCode")]
        public string MaterialCode
        {
            get
            {
                return materialCode;
            }
            set
            {
                materialCode = value;
            }
        }

        public string LotNumber
        {
            get
            {
                return lotNumber;
            }
            set
            {
                lotNumber = value;
            }
        }

        public string ExpiryDate
        {
            get
            {
                return expiryDate;
            }
            set
            {
                expiryDate = value;
            }
        }

        public string EluateVolume
        {
            get
            {
                return eluateVolume;
            }
            set
            {
                eluateVolume = value;
            }
        }

        /// <summary>
        /// MasterMixVolume is read from and written to MMXVolume, so code that searches the XML by
        /// property name will not find it.
        /// </summary>
        [XmlElement(ElementName = "MMXVolume")]
        public string MasterMixVolume
        {
            get
            {
                return masterMixVolume;
            }
            set
            {
                masterMixVolume = value;
            }
        }

        /// <summary>
        /// Version, each Kit has its major.minor.fix version. 
        /// </summary>
        public int? MajorVersion
        {
            get
            {
                return majorVersion;
            }
            set
            {
                majorVersion = value;
            }
        }

        public int? MinorVersion
        {
            get
            {
                return minorVersion;
            }
            set
            {
                minorVersion = value;
            }
        }

        public int? FixVersion
        {
            get
            {
                return fixVersion;
            }
            set
            {
                fixVersion = value;
            }
        }
    }
}
