using System;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel
{
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes", Justification = "AB: The IComparable interface is only used to allow the sorting of a list of objects of this class. The comparison operators are not intended to be used.")]
    public class AssayPointTrackNode : ObjectModelBase, IComparable
    {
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
        private int rotorPosition;
        private string spBatchId;
        private string kitRef;
        private string icKitRef;
        private string icConcentration;
        private string icConcentrationFormatted;
        private string icConcentrationUnit;
        private string additionalExternalControl;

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
                if (this.outputPosition != value)
                {
                    this.outputPosition = value;
                    OnPropertyChanged(ProtectedStrings.Get(50580));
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
                    OnPropertyChanged(ProtectedStrings.Get(2336));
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
                    OnPropertyChanged(ProtectedStrings.Get(2000));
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
                    OnPropertyChanged(ProtectedStrings.Get(50612));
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
                    OnPropertyChanged(ProtectedStrings.Get(50658));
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
                    OnPropertyChanged(ProtectedStrings.Get(50692));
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
                    OnPropertyChanged(ProtectedStrings.Get(50722));
                }
            }
        }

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
                    OnPropertyChanged(ProtectedStrings.Get(50760));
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
                    OnPropertyChanged(ProtectedStrings.Get(50792));
                }
            }
        }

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
                    OnPropertyChanged(ProtectedStrings.Get(50822));
                }
            }
        }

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
                    OnPropertyChanged(ProtectedStrings.Get(50860));
                }
            }
        }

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
                    OnPropertyChanged(ProtectedStrings.Get(50888));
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
                    OnPropertyChanged(ProtectedStrings.Get(50918));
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
                    OnPropertyChanged(ProtectedStrings.Get(50940));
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
                    OnPropertyChanged(ProtectedStrings.Get(50956));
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
                    OnPropertyChanged(ProtectedStrings.Get(50976));
                }
            }
        }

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
                    OnPropertyChanged(ProtectedStrings.Get(51010));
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
                    OnPropertyChanged(ProtectedStrings.Get(51062));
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
                    OnPropertyChanged(ProtectedStrings.Get(51104));
                }
            }
        }

        public int CompareTo(object obj)
        {
            AssayPointTrackNode other = obj as AssayPointTrackNode;

            if (other == null)
            {
                return 1;
            }

            return this.RotorPosition.CompareTo(other.RotorPosition);
        }
    }
}
