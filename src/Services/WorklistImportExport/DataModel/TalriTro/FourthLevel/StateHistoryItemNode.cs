/*
 * Serializable node of the TalriTro data model for one state history entry: reason, reason code
 * and command, all as strings. Each setter raises PropertyChanged with the property's name only
 * when the value changes.
 */
using System;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.FourthLevel
{
    [Serializable]
    public class StateHistoryItemNode : ObjectModelBase
    {
        private string reason;
        /// <summary>
        /// The reason code is kept as text, so any value read is accepted without conversion.
        /// </summary>
        private string reasonCode;
        private string command;

        public string Reason
        {
            get
            {
                return this.reason;
            }
            set
            {
                // An equal string leaves the field unchanged and raises no notification.
                if (this.reason != value)
                {
                    this.reason = value;
                    OnPropertyChanged("Reason");
                }
            }
        }

        public string ReasonCode
        {
            get
            {
                return this.reasonCode;
            }
            set
            {
                if (this.reasonCode != value)
                {
                    this.reasonCode = value;
                    OnPropertyChanged("ReasonCode");
                }
            }
        }

        public string Command
        {
            get
            {
                return this.command;
            }
            set
            {
                if (this.command != value)
                {
                    this.command = value;
                    OnPropertyChanged("Command");
                }
            }
        }
    }
}
