/*
 * Holds one batch record: its identifier, start and end times, run mode, and the users who ordered
 * and started it. It also holds two lists, one of messages and one of kit information. Scalar
 * setters call OnPropertyChanged only when the value changes. Both lists are created in the
 * constructor and exposed without setters. In XML the lists appear as repeated Message and
 * KitInformation elements, and BatchId and SamplePrepRunMode use BatchID and SPRunMode.
 */
using System;
using System.Xml.Serialization;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel
{
    /// <summary>
    /// The [Serializable] marker applies to runtime serialization. The XML element names come from
    /// the XmlElement attributes.
    /// </summary>
    [Serializable]
    public class SPBatchNode : ObjectModelBase
    {
        private RalsatraObservableList<KitInformationNode> kitInformationList;
        private RalsatraObservableList<MessageNode> messageList;
        private string batchId;
        private string endBatchTime;
        private string spRunMode;
        private string startBatchTime;
        private string userNameOrdered;
        private string userNameStarted;

        /// <summary>
        /// Creating both lists here keeps MessagesList and KitInformationList from ever being null,
        /// for callers and for a reader adding items.
        /// </summary>
        public SPBatchNode()
        {
            this.kitInformationList = new RalsatraObservableList<KitInformationNode>();
            this.messageList = new RalsatraObservableList<MessageNode>();
        }

        [XmlElement(ElementName = "BatchID")]
        public string BatchId
        { 
            get 
            {
                return this.batchId;
            } 
            set
            {
                if (this.batchId != value)
                {
                    this.batchId = value;
                    OnPropertyChanged("BatchId");
                }
            }
        }

        /// <summary>
        /// Batch times are kept as text. Nothing checks that EndBatchTime falls after
        /// StartBatchTime.
        /// </summary>
        public string EndBatchTime
        {
            get 
            {
                return this.endBatchTime;
            }
            set
            {
                if (this.endBatchTime != value)
                {
                    this.endBatchTime = value;
                    OnPropertyChanged("EndBatchTime");
                }
            }
        }

        [XmlElement(ElementName = "SPRunMode")]
        public string SamplePrepRunMode
        {
            get
            {
                return this.spRunMode;
            }
            set
            {
                if (this.spRunMode != value)
                {
                    this.spRunMode = value;
                    // The notification uses the property name SamplePrepRunMode, not the field
                    // name or the XML name, so bindings must use that name.
                    OnPropertyChanged("SamplePrepRunMode");
                }
            }
        }

        public string StartBatchTime
        {
            get 
            {
                return this.startBatchTime;
            }
            set
            {
                if (this.startBatchTime != value)
                {
                    this.startBatchTime = value;
                    OnPropertyChanged("StartBatchTime");
                }
            }
        }

        public string UserNameOrdered
        {
            get 
            {
                return this.userNameOrdered;
            }
            set
            {
                if (this.userNameOrdered != value)
                {
                    this.userNameOrdered = value;
                    OnPropertyChanged("UserNameOrdered");
                }
            }
        }

        public string UserNameStarted
        {
            get 
            {
                return this.userNameStarted;
            }
            set
            {
                if (this.userNameStarted != value)
                {
                    this.userNameStarted = value;
                    OnPropertyChanged("UserNameStarted");
                }
            }
        }

        /// <summary>
        /// The property name MessagesList differs from the element name. Each message becomes one
        /// Message element directly under the batch.
        /// </summary>
        [XmlElement(ElementName = "Message")]
        public virtual RalsatraObservableList<MessageNode> MessagesList
        {
            get
            {
                return this.messageList;
            }
        }

        /// <summary>
        /// Each kit entry becomes one KitInformation element. Items are added to the existing list,
        /// because the property cannot be reassigned.
        /// </summary>
        [XmlElement(ElementName = "KitInformation")]
        public virtual RalsatraObservableList<KitInformationNode> KitInformationList
        {
            get
            {
                return this.kitInformationList;
            }
        }
    }
}
