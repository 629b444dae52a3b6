/*
 * XML node that holds a device serial, a time zone and the SPBatch entries of a TalriTro track.
 * The batch list is observable and is created once, then filled in place.
 */
using System.Xml.Serialization;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel
{
    public class SamplePreparationTrackNode
    {
        private readonly RalsatraObservableList<SPBatchNode> spBatchList;
        private string spDeviceSerial;
        /// <summary>
        /// The time zone is kept as raw text; no conversion is applied to any time here.
        /// </summary>
        private string timeZone;

        public SamplePreparationTrackNode()
        {
            this.spBatchList = new RalsatraObservableList<SPBatchNode>();
        }

        public string SPDeviceSerial
        {
            get
            {
                return spDeviceSerial;
            }
            set
            {
                spDeviceSerial = value;
            }
        }

        public string TimeZone
        {
            get
            {
                return timeZone;
            }
            set
            {
                timeZone = value;
            }
        }

        /// <summary>
        /// Each batch is a repeated SPBatch element with no wrapper; the property has no setter, so
        /// deserializing adds to this list.
        /// </summary>
        [XmlElement(ElementName = "SPBatch")]
        public virtual RalsatraObservableList<SPBatchNode> SPBatchList
        {
            get
            {
                return spBatchList;
            }
        }
    }
}
