/*
 * Serializable node of the TalriTro data model for one message: its text, id, command name and
 * timestamp, all as strings. Like the other nodes at this level, each setter stores the value and
 * raises PropertyChanged only when it changes.
 */
using System;
using System.Xml.Serialization;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel
{
    [Serializable]
    public class MessageNode : ObjectModelBase
    {
        private string messageText;
        private string messageId;
        private string commandName;
        /// <summary>
        /// The timestamp stays raw text; no parsing or time zone handling happens here.
        /// </summary>
        private string timestamp;

        public string MessageText
        {
            get
            {
                return this.messageText;
            }
            set
            {
                if (this.messageText != value)
                {
                    this.messageText = value;
                    OnPropertyChanged("MessageText");
                }
            }
        }

        /// <summary>
        /// XmlSerializer reads and writes this property as the element MessageID; the other
        /// properties use their own names.
        /// </summary>
        [XmlElement(ElementName = "MessageID")]
        public string MessageId
        {
            get
            {
                return this.messageId;
            }
            set
            {
                if (this.messageId != value)
                {
                    this.messageId = value;
                    // The notification uses the property name MessageId, not the XML element name.
                    OnPropertyChanged("MessageId");
                }
            }
        }

        public string CommandName
        {
            get
            {
                return this.commandName;
            }
            set
            {
                if (this.commandName != value)
                {
                    this.commandName = value;
                    OnPropertyChanged("CommandName");
                }
            }
        }

        public string Timestamp
        {
            get
            {
                return this.timestamp;
            }
            set
            {
                if (this.timestamp != value)
                {
                    this.timestamp = value;
                    OnPropertyChanged("Timestamp");
                }
            }
        }
    }
}
