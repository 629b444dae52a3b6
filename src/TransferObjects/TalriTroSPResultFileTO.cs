/*
 * Holds one result file's name, an eluate rack id, a collection of error and warning messages and
 * a list of per-sample track objects. The two string properties raise PropertyChanged when their
 * values change. The two collections are created once in the constructor and exposed through
 * getter-only properties, so callers fill and clear them in place rather than replacing them.
 */
using System;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.TransferObjects
{
    [Serializable]
    public class TalriTroSPResultFileTO : TransferObjectBase
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TalriTroSPResult class.
        /// </summary>
        public TalriTroSPResultFileTO()
        {
            // The collections are created here because the fields are readonly; the properties
            // never return null.
            errorWarningMessages = new RalsatraObservableCollection<MessageItem>();
            symphonySampleTrack = new RalsatraObservableList<TalriTroSPSampleTrackTO>();
        }
        #endregion

        #region Fields

        private string symphonySPResultFileName;
        private string eluateRackId;
        private readonly RalsatraObservableCollection<MessageItem> errorWarningMessages;
        private readonly RalsatraObservableList<TalriTroSPSampleTrackTO> symphonySampleTrack;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the talriTroSPResultFileName.
        /// </summary>
        public string TalriTroSPResultFileName
        {
            get
            {
                return this.symphonySPResultFileName;
            }
            set
            {
                // The event carries the property name, not the name of the backing field, so
                // listeners bound to TalriTroSPResultFileName see the change.
                if (this.symphonySPResultFileName != value)
                {
                    this.symphonySPResultFileName = value;
                    this.OnPropertyChanged("TalriTroSPResultFileName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the EluateRackID.
        /// </summary>
        public string EluateRackID
        {
            get
            {
                return this.eluateRackId;
            }
            set
            {
                // Assigning the same rack id again is ignored and raises no event.
                if (this.eluateRackId != value)
                {
                    this.eluateRackId = value;
                    this.OnPropertyChanged("EluateRackID");
                }
            }
        }

        /// <summary>
        /// Gets the ErrorWarningMessages.
        /// </summary>
        public RalsatraObservableCollection<MessageItem> ErrorWarningMessages
        {
            get
            {
                return this.errorWarningMessages;
            }
        }

        /// <summary>
        /// Gets the SampleTrackList.
        /// </summary>
        public RalsatraObservableList<TalriTroSPSampleTrackTO> TalriTroSPSampleTrackList
        {
            get
            {
                return this.symphonySampleTrack;
            }
        }

        #endregion
    }
}
