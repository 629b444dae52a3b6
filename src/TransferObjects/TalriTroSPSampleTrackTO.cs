/*
 * Describes one sample row from a result file: its position, id, status, assay control set,
 * validity, an untyped upstream status and a selection flag. Each setter stores the new value and
 * raises PropertyChanged with the property's own name only when the value differs, so assigning
 * the same value twice is silent. The parameterless public constructor leaves every string and the
 * upstream status null and both flags false.
 */
using System;
using Ralsatra.ApplicationFramework.Foundation.Model;

namespace Ident.Setup.TransferObjects
{
    [Serializable]
    public class TalriTroSPSampleTrackTO : TransferObjectBase
    {

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TalriTroSPSampleTrack class.
        /// </summary>
        public TalriTroSPSampleTrackTO() { }
        #endregion

        #region Fields
        /// <summary>
        /// Positions are held as text, so no numeric range is enforced here.
        /// </summary>
        private string samplePosition;
        private string sampleID;
        private string sampleStatus;
        private string assayControlSet;
        /// <summary>
        /// Backs IsSampleValid; it starts false, so a new track counts as not valid until it is
        /// set.
        /// </summary>
        private bool canSampleValid;
        /// <summary>
        /// Backs UpstreamStatus; because it is typed as object, it can hold any type, including
        /// boxed values.
        /// </summary>
        private object upstreamStatus;
        private bool verifySampleSelected;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the SamplePosition.
        /// </summary>
        public string SamplePosition
        {
            get
            {
                return this.samplePosition;
            }
            set
            {
                // String inequality here compares content, so assigning an equal but separate
                // string raises no event.
                if (this.samplePosition != value)
                {
                    this.samplePosition = value;
                    this.OnPropertyChanged("SamplePosition");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SampleID.
        /// </summary>
        public string SampleID
        {
            get
            {
                return this.sampleID;
            }
            set
            {
                if (this.sampleID != value)
                {
                    this.sampleID = value;
                    this.OnPropertyChanged("SampleID");
                }
            }
        }

        /// <summary>
        /// Gets or sets the SampleStatus.
        /// </summary>
        public string SampleStatus
        {
            get
            {
                return this.sampleStatus;
            }
            set
            {
                if (this.sampleStatus != value)
                {
                    this.sampleStatus = value;
                    this.OnPropertyChanged("SampleStatus");
                }
            }
        }

        /// <summary>
        /// Gets or sets the AssayControlSet.
        /// </summary>
        public string AssayControlSet
        {
            get
            {
                return assayControlSet;
            }
            set
            {
                if(this.assayControlSet != value)
                {
                    this.assayControlSet = value;
                    this.OnPropertyChanged("AssayControlSet");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsSampleValid.
        /// </summary>
        public bool IsSampleValid
        {
            get
            {
                return this.canSampleValid;
            }
            set
            {
                if (this.canSampleValid != value)
                {
                    this.canSampleValid = value;
                    this.OnPropertyChanged("IsSampleValid");
                }
            }
        }

        /// <summary>
        /// Gets or sets the UpStreamStatus.
        /// </summary>
        public object UpstreamStatus
        {
            get
            {
                return this.upstreamStatus;
            }
            set
            {
                // This is reference inequality on object. Two separately boxed equal values, such
                // as two boxed 3s, count as different and raise the event. Strings stored here are
                // also compared by reference rather than by content.
                if (this.upstreamStatus != value)
                {
                    this.upstreamStatus = value;
                    this.OnPropertyChanged("UpstreamStatus");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IsSampleSelected
        /// </summary>
        public bool IsSampleSelected
        {
            get
            {
                return this.verifySampleSelected;
            }
            set
            {
                // Setting the selection to its current value does nothing; only a real toggle
                // notifies listeners.
                if(this.verifySampleSelected != value)
                {
                    this.verifySampleSelected = value;
                    this.OnPropertyChanged("IsSampleSelected");
                }
            }
        }
        #endregion
    }
}
