namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;
    using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;

    using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;

    /// <summary>
    /// Result file.
    /// </summary>
    [XmlRoot(ElementName = "BatchTrack")]
    public class ResultFile
    {
        #region fields

        /// <summary>
        /// Created once in the constructor and never replaced, because the property has no setter.
        /// XmlSerializer therefore adds each element it reads to this existing list.
        /// </summary>
        private readonly List<OutputPlateTrackNode> outputPlateTrackNodes;

        private string systemSerialNumber;

        private string processConfigurationProfile;

        private string softwareVersion;

        private int batchId;

        private string operatorValue;

        private string orderingTime;

        private string startOfRun;

        private string endOfRun;

        private bool isClosedIntegratedMode;

        private readonly List<AssayInfoTrackNode> assayInfoTrackNode;

        private SamplePreparationTrackNode samplePreparationTrackNode;

        private SPLoadedReagentTrackNode sampleLoadedReactgentTrackNode;

        private RalsatraObservableList<MessageNode> messageNode;
        #endregion

        /// <summary>
        /// Initializes a new instance of the ResultFile class.
        /// </summary>
        public ResultFile()
        {
            // These lists must exist before deserialization starts. The get-only properties hand
            // them to XmlSerializer to fill, and a null here would leave nowhere to put the items.
            this.outputPlateTrackNodes = new List<OutputPlateTrackNode>();
            this.assayInfoTrackNode = new List<AssayInfoTrackNode>();
            this.messageNode = new RalsatraObservableList<MessageNode>();
        }

        #region properties

        /// <summary>
        /// Gets or sets the QSASV serial number
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709", Justification = "RB: Named for better understanding of field value.")]
        [XmlElement(ElementName = "Instrument")]
        public string QSASSerialNumber
        {
            // The public name, the field name and the XML element name "Instrument" all differ.
            // Renaming the property does not change the file format, but changing the ElementName
            // does.
            get { return this.systemSerialNumber; }
            set { this.systemSerialNumber = value; }
        }

        /// <summary>
        /// Gets or sets the current profile running.
        /// </summary>
        public string ProcessConfigurationProfile
        {
            get { return this.processConfigurationProfile; }
            set { this.processConfigurationProfile = value; }
        }

        /// <summary>
        /// Gets or sets the software version.
        /// </summary>
        public string SoftwareVersion
        {
            get { return this.softwareVersion; }
            set { this.softwareVersion = value; }
        }

        /// <summary>
        /// Gets or sets the batch id.
        /// </summary>
        [XmlElement(ElementName = "BatchID")]
        public int BatchId
        {
            // Read as an int, so a non-numeric or out-of-range BatchID element makes
            // deserialization of the whole file fail.
            get { return this.batchId; }
            set { this.batchId = value; }
        }

        /// <summary>
        /// Gets or sets the operator.
        /// </summary>
        public string Operator
        {
            get { return this.operatorValue; }
            set { this.operatorValue = value; }
        }

        /// <summary>
        /// Gets or sets time when the run was ordered.
        /// </summary>
        public string OrderingTime
        {
            // Times are kept as plain strings, so they pass through in whatever format the file
            // holds, with no parsing or conversion. The same applies to StartOfRun and EndOfRun.
            get { return this.orderingTime; }
            set { this.orderingTime = value; }
        }

        /// <summary>
        /// Gets or sets time when run (batches) had started.
        /// </summary>
        public string StartOfRun
        {
            get { return this.startOfRun; }
            set { this.startOfRun = value; }
        }

        /// <summary>
        /// Gets or sets time when run (ALL batches) had finished.
        /// </summary>
        public string EndOfRun
        {
            get { return this.endOfRun; }
            set { this.endOfRun = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the closed integrated mode was used for processing.
        /// </summary>
        [XmlElement(ElementName = "ClosedIntegratedMode")]
        public bool IsClosedIntegratedMode
        {
            // XmlSerializer accepts only the xsd:boolean forms here (true, false, 1, 0). Any other
            // text fails the read.
            get { return this.isClosedIntegratedMode; }
            set { this.isClosedIntegratedMode = value; }
        }

        /// <summary>
        /// Gets output plate track nodes
        /// </summary>
        [XmlElement(ElementName = "")]
        public List<OutputPlateTrackNode> OutputPlateTrack
        {
            // XmlElement on a list writes each item as a repeated element directly under
            // BatchTrack, with no wrapping element. Callers add to this list rather than replace
            // it.
            get { return this.outputPlateTrackNodes; }
        }

        /// <summary>
        /// Gets assay info track node
        /// </summary>
        [XmlElement(ElementName = "")]
        public List<AssayInfoTrackNode> AssayInfoTrack
        {
            get { return this.assayInfoTrackNode; }
        }

        /// <summary>
        /// Gets or sets sample preparation track node
        /// </summary>
        [XmlElement(ElementName = "")]
        public SamplePreparationTrackNode SamplePreparationTrack
        {
            get { return this.samplePreparationTrackNode; }
            set { this.samplePreparationTrackNode = value; }
        }

        /// <summary>
        /// Gets or sets sample loaded reagent track node
        /// </summary>
        [XmlElement(ElementName = "")]
        public SPLoadedReagentTrackNode SPLoadedReagentTrack
        {
            get { return this.sampleLoadedReactgentTrackNode; }
            set { this.sampleLoadedReactgentTrackNode = value; }
        }

        /// <summary>
        /// Gets the message node list.
        /// </summary>
        [XmlElement(ElementName = "Message")]
        public virtual RalsatraObservableList<MessageNode> MessagesList
        {
            get
            {
                // Each MessageNode is written as its own "Message" element. The list is created in
                // the constructor and there is no setter, so a derived class overriding this must
                // still return a non-null list.
                return this.messageNode;
            }
        }

        #endregion
    }
}
