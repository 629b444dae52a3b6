/*
 * XML node for one output plate: slot name, plate id, well and row counts, a heterogeneity flag
 * and its assay point track entries. Unlike the nodes that derive from ObjectModelBase, its
 * setters just store values and raise no change notifications.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel
{
    public class OutputPlateTrackNode
    {
        /// <summary>
        /// Created in the constructor and exposed without a setter; XmlSerializer fills a get-only
        /// list by adding to it, so it has to exist before reading.
        /// </summary>
        private readonly List<AssayPointTrackNode> assayPointTrack;
        private string slotName;
        private string plateId;
        private int numberOfWells;
        private int numberOfRows;
        private bool isHeterogenous;

        public OutputPlateTrackNode()
        {
            this.assayPointTrack = new List<AssayPointTrackNode>();
        }

        public string SlotName
        {
            get
            {
                return slotName;
            }
            set
            {
                slotName = value;
            }
        }

        /// <summary>
        /// Serialized as the element PlateID, not PlateId.
        /// </summary>
        [XmlElement(ElementName = "PlateID")]
        public string PlateId
        {
            get
            {
                return plateId;
            }
            set
            {
                plateId = value;
            }
        }

        public int NumberOfWells
        {
            get
            {
                return numberOfWells;
            }
            set
            {
                numberOfWells = value;
            }
        }

        public int NumberOfRows
        {
            get
            {
                return numberOfRows;
            }
            set
            {
                numberOfRows = value;
            }
        }

        /// <summary>
        /// Serialized as the element Heterogenous, without the Is prefix.
        /// </summary>
        [XmlElement(ElementName = "Heterogenous")]
        public bool IsHeterogenous
        {
            get
            {
                return isHeterogenous;
            }
            set
            {
                isHeterogenous = value;
            }
        }

        /// <summary>
        /// XmlElement on a list writes each entry as a repeated AssayPointTrack element directly
        /// under this node, with no wrapper element.
        /// </summary>
        [XmlElement(ElementName = "AssayPointTrack")]
        public List<AssayPointTrackNode> AssayPointTrack
        {
            get
            {
                return assayPointTrack;
            }
        }
    }
}
