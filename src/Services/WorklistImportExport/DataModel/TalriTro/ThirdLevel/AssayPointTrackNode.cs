/*
 * Represents one sample position as a bindable node. Each setter stores the new value and calls
 * OnPropertyChanged with the property's name, but only when the value differs from the stored one.
 * The state history is a list created once in the constructor and exposed without a setter.
 * XmlSerializer renames several properties (SampleID, SampleTransferVolume, BufferVolume,
 * SPBatchID, StateHistoryItem) and skips RotorPosition. IComparable lets a list of nodes be sorted
 * by RotorPosition, so nodes just read from XML all compare equal until RotorPosition is assigned.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel
{
    /// <summary>
    /// Only CompareTo is provided. The equality and relational operators are not overloaded, so ==
    /// between two nodes still compares references.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "AB: The IComparable interface is only used to allow the sorting of a list of objects of this class. The comparison operators are not intended to be used.")]
    public class AssayPointTrackNode : ObjectModelBase, IComparable
    {
        /// <summary>
        /// The list is created in the constructor and never replaced, since the property has no
        /// setter. Code that holds a reference to it keeps seeing the current items.
        /// </summary>
        private RalsatraObservableList<StateHistoryItemNode> stateHistoryItemList;
        private string outputPosition;
        private string sampleIdentifier;
        private string sampleType;
        private string assayParameterSetName;
        private string assayPointState;
        private string concentration;
        private string concentrationUnit;
        private string templateVolume;
        private string diluentVolume;
        private string sampleInputVolume;
        private string eluateVolume;
        /// <summary>
        /// This is a plain int, so it is 0 until assigned. CompareTo orders nodes by it.
        /// </summary>
        private int rotorPosition;
        private string spBatchId;
        private string kitRef;
        private string icKitRef;
        private string icConcentration;
        private string icConcentrationFormatted;
        private string icConcentrationUnit;
        private string additionalExternalControl;

        /// <summary>
        /// Building the history list here means StateHistoryItemList is never null, whether the
        /// node is made in code or by an XML reader.
        /// </summary>
        public AssayPointTrackNode()
        {
            this.stateHistoryItemList = new RalsatraObservableList<StateHistoryItemNode>();
        }

        /// <summary>
        /// TalriTro specific
        /// </summary>
        public string OutputPosition
        {
            get
            {
                return this.outputPosition;
            }
            set
            {
                // String != compares text by value and is case sensitive. Assigning the same text
                // again, or null when the field is already null, raises no notification.
                if (this.outputPosition != value)
                {
                    this.outputPosition = value;
                    // The name passed must match the property name exactly, or listeners bound to
                    // OutputPosition miss the change. The same holds for every setter below.
                    OnPropertyChanged("OutputPosition");
                }
            }
        }

        /// <summary>
        /// Sample ID
        /// </summary>
        [XmlElement(ElementName = "SampleID")]
        public string SampleIdentifier
        {
            get
            {
                return this.sampleIdentifier;
            }
            set
            {
                if (this.sampleIdentifier != value)
                {
                    this.sampleIdentifier = value;
                    OnPropertyChanged("SampleIdentifier");
                }
            }
        }

        /// <summary>
        /// Sample type
        /// </summary>
        public string SampleType
        {
            get
            {
                return this.sampleType;
            }
            set
            {
                if (this.sampleType != value)
                {
                    this.sampleType = value;
                    OnPropertyChanged("SampleType");
                }
            }
        }

        /// <summary>
        /// Name of assay parameter set
        /// </summary>
        public string AssayParameterSetName
        {
            get
            {
                return this.assayParameterSetName;
            }
            set
            {
                if (this.assayParameterSetName != value)
                {
                    this.assayParameterSetName = value;
                    OnPropertyChanged("AssayParameterSetName");
                }
            }
        }

        /// <summary>
        /// Sample point state
        /// </summary>
        public string AssayPointState
        {
            get
            {
                return this.assayPointState;
            }
            set
            {
                if (this.assayPointState != value)
                {
                    this.assayPointState = value;
                    OnPropertyChanged("AssayPointState");
                }
            }
        }

        /// <summary>
        /// Concentration of DNA/RNA in sample
        /// </summary>
        public string Concentration
        {
            get
            {
                return this.concentration;
            }
            set
            {
                if (this.concentration != value)
                {
                    this.concentration = value;
                    OnPropertyChanged("Concentration");
                }
            }
        }

        /// <summary>
        /// The unit of concentration.
        /// </summary>
        public string ConcentrationUnit
        {
            get
            {
                return this.concentrationUnit;
            }
            set
            {
                if (this.concentrationUnit != value)
                {
                    this.concentrationUnit = value;
                    OnPropertyChanged("ConcentrationUnit");
                }
            }
        }

        /// <summary>
        /// Each history item is written as its own StateHistoryItem element directly under this
        /// node, with no wrapping list element.
        /// </summary>
        [XmlElement(ElementName = "StateHistoryItem")]
        public virtual RalsatraObservableList<StateHistoryItemNode> StateHistoryItemList
        {
            get
            {
                return this.stateHistoryItemList;
            }
        }

        public string TemplateVolume
        {
            get
            {
                return this.templateVolume;
            }
            set
            {
                if (this.templateVolume != value)
                {
                    this.templateVolume = value;
                    OnPropertyChanged("TemplateVolume");
                }
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeCasedCorrectly", Justification = "CD: Naming is forced by domain terminology.")]
        public string DiluentVolume
        {
            get
            {
                return this.diluentVolume;
            }
            set
            {
                if (this.diluentVolume != value)
                {
                    this.diluentVolume = value;
                    OnPropertyChanged("DiluentVolume");
                }
            }
        }

        /// <summary>
        /// SampleInputVolume travels in XML as SampleTransferVolume.
        /// </summary>
        [XmlElement(ElementName = "SampleTransferVolume")]
        public string SampleInputVolume
        {
            get
            {
                return this.sampleInputVolume;
            }
            set
            {
                if (this.sampleInputVolume != value)
                {
                    this.sampleInputVolume = value;
                    OnPropertyChanged("SampleInputVolume");
                }
            }
        }

        /// <summary>
        /// EluateVolume travels in XML as BufferVolume. AssayInfoTrackNode's EluateVolume keeps its
        /// own name, so the two properties do not share an element name.
        /// </summary>
        [XmlElement(ElementName = "BufferVolume")]
        public string EluateVolume
        {
            get
            {
                return this.eluateVolume;
            }
            set
            {
                if (this.eluateVolume != value)
                {
                    this.eluateVolume = value;
                    OnPropertyChanged("EluateVolume");
                }
            }
        }

        /// <summary>
        /// RotorPosition is excluded from XML, so after reading a file every node has RotorPosition
        /// 0 until code sets it. Sorting before then leaves the order to the sort routine.
        /// </summary>
        [XmlIgnore]
        public int RotorPosition
        {
            get
            {
                return this.rotorPosition;
            }
            set
            {
                if (this.rotorPosition != value)
                {
                    this.rotorPosition = value;
                    OnPropertyChanged("RotorPosition");
                }
            }
        }

        [XmlElement(ElementName = "SPBatchID")]
        public string SPBatchId
        {
            get
            {
                return this.spBatchId;
            }
            set
            {
                if (this.spBatchId != value)
                {
                    this.spBatchId = value;
                    OnPropertyChanged("SPBatchId");
                }
            }
        }

        public string KitRef
        {
            get
            {
                return this.kitRef;
            }
            set
            {
                if (this.kitRef != value)
                {
                    this.kitRef = value;
                    OnPropertyChanged("KitRef");
                }
            }
        }

        public string ICKitRef
        {
            get
            {
                return this.icKitRef;
            }
            set
            {
                if (this.icKitRef != value)
                {
                    this.icKitRef = value;
                    OnPropertyChanged("ICKitRef");
                }
            }
        }

        public string ICConcentration
        {
            get
            {
                return this.icConcentration;
            }
            set
            {
                if (this.icConcentration != value)
                {
                    this.icConcentration = value;
                    OnPropertyChanged("ICConcentration");
                }
            }
        }

        /// <summary>
        /// This value is stored separately from ICConcentration. Setting one does not update the
        /// other.
        /// </summary>
        public string ICConcentrationFormatted
        {
            get
            {
                return this.icConcentrationFormatted;
            }
            set
            {
                if (this.icConcentrationFormatted != value)
                {
                    this.icConcentrationFormatted = value;
                    OnPropertyChanged("ICConcentrationFormatted");
                }
            }
        }

        public string ICConcentrationUnit
        {
            get
            {
                return this.icConcentrationUnit;
            }
            set
            {
                if (this.icConcentrationUnit != value)
                {
                    this.icConcentrationUnit = value;
                    OnPropertyChanged("ICConcentrationUnit");
                }
            }
        }

        public string AdditionalExternalControl
        {
            get
            {
                return this.additionalExternalControl;
            }

            set
            {
                if (this.additionalExternalControl != value)
                {
                    this.additionalExternalControl = value;
                    OnPropertyChanged("AdditionalExternalControl");
                }
            }
        }

        /// <summary>
        /// Returns a negative number, zero or a positive number as this node's RotorPosition is
        /// lower than, equal to or higher than the other node's.
        /// </summary>
        public int CompareTo(object obj)
        {
            AssayPointTrackNode other = obj as AssayPointTrackNode;

            // A null argument, or one that is not an AssayPointTrackNode, returns 1, so this node
            // sorts after it.
            if (other == null)
            {
                return 1;
            }

            // For example, positions 2 and 5 give 2.CompareTo(5), which is negative, so position 2
            // comes first. Two nodes at position 4 give 0.
            return this.RotorPosition.CompareTo(other.RotorPosition);
        }
    }
}
