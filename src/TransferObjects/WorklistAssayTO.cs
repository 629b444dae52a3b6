/*
 * Builds a serializable, change-notifying view of one assay on a worklist, either from a saved
 * worklist assay plus its profile or from a profile alone. Both Create factories take the assay's
 * short name and activation state from the profile, and derive two tube counts from it: the tubes
 * for controls and the tubes per test sample. Kit data comes from the worklist assay's kit when
 * there is one; otherwise it is left blank. Setters raise property-changed only on a real change,
 * and the two inputs of NumberOfSampleTubes also announce it. AddEmptyTubes always clears old
 * padding through RemoveEmptyTube before adding new rows, so repeated calls replace padding rather
 * than stack it.
 */
using System;
using System.Linq;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;

namespace Ident.Setup.TransferObjects
{
    [Serializable]
    public class WorklistAssayTO : TransferObjectBase
    {
        /// <summary>
        /// Tubes per strip; AddEmptyTubes pads the tube total up to the next multiple of this.
        /// </summary>
        private  const int NumberOfTubesInStrip = 4;
        private  const string Rotor72WellTypeName = "72-Well Rotor";

        /// <summary>
        /// Created once in the constructor and readonly, so the same list instance lives as long as
        /// the object; factories and padding methods add and remove rows in place.
        /// </summary>
        private readonly RalsatraObservableList<WorklistSampleTO> worklistSamples;

        private AssayProfileKey assayProfileKey;
        private string shortName;
        private int initialNumberOfTubes;
        private int? numberOfSamples;
        private bool hasStripTube;
        /// <summary>
        /// Backing field for IsStripTubePatternEnable.
        /// </summary>
        private bool verifyStripTubePatternEnable;
        private DateTime? kitExpiryDate;
        private string lotNumber;
        private int numberOfTubesPerTestSample;
        private ActivationState activationState;
        private string materialNumber;
        private int assayProfileId;

        /// <summary>
        /// Protected, so instances come from the Create factories or derived classes; the sample
        /// list is never null afterwards.
        /// </summary>
        protected WorklistAssayTO()
        {
            worklistSamples = new RalsatraObservableList<WorklistSampleTO>();
        }

        /// <summary>
        /// Strip pattern is enabled only for a "72-Well Rotor" selection with a nonzero
        /// numberOfWorklistAssaysTO. NumberOfSamples becomes the count of normal-sample rows only
        /// when the saved assay marks it as edited, else null.
        /// </summary>
        public static WorklistAssayTO Create(WorklistAssay worklistAssay, AssayProfile assayProfile, string selectedRotorType, int numberOfWorklistAssaysTO)
        {
            var worklistAssayTO = new WorklistAssayTO() { AssayProfileId = assayProfile.Id, AssayProfileKey = worklistAssay.AssayProfileKey, HasStripTube = worklistAssay.HasStripTubePattern, IsStripTubePatternEnable = selectedRotorType=="72-Well Rotor"? (numberOfWorklistAssaysTO != 0) : false};

            if(worklistAssay.WorklistSamples.Count > 0)
            {
                foreach(var sample in worklistAssay.WorklistSamples)
                {
                    // Each saved sample is matched to the profile's sample profile by name; First
                    // throws InvalidOperationException if no profile carries that name.
                    worklistAssayTO.WorklistSamples.Add(WorklistSampleTO.Create(sample, assayProfile.SampleProfiles.First(sp => sp.Name == sample.SampleProfileName)));
                }
            }
            else
            {
                // With no saved samples, every sample profile becomes a row, test samples
                // included, unlike the profile-only factory.
                foreach(var sample in assayProfile.SampleProfiles)
                {
                    worklistAssayTO.WorklistSamples.Add(WorklistSampleTO.Create(sample));
                }
            }

            // Set number of samples
            worklistAssayTO.NumberOfSamples = worklistAssay.NumberOfSamplesHasBeenEdited ?
                worklistAssayTO.WorklistSamples.Where(worklistSample => worklistSample.SampleType == SampleType.NormalSample).Count() :
                (int?)null;

            if(worklistAssay.AssayKit != null)
            {
                worklistAssayTO.KitExpiryDate = worklistAssay.AssayKit.ExpiryDate;
                // Null lot and material numbers become empty strings, so these properties hold no
                // null after this factory.
                worklistAssayTO.LotNumber = worklistAssay.AssayKit.LotNumber != null ? worklistAssay.AssayKit.LotNumber : string.Empty;
                worklistAssayTO.MaterialNumber = worklistAssay.AssayKit.MaterialNumber != null ? worklistAssay.AssayKit.MaterialNumber : string.Empty;
            }
            else
            {
                worklistAssayTO.KitExpiryDate = null;
                worklistAssayTO.LotNumber = string.Empty;
                worklistAssayTO.MaterialNumber = string.Empty;
            }

            worklistAssayTO.ShortName = assayProfile.ShortName;
            worklistAssayTO.ActivationState = assayProfile.ActivationState;
            // Sum of tube counts over control sample profiles, e.g. controls with 1 and 2 tubes
            // give 3; Value throws if a control has no tube count.
            worklistAssayTO.InitialNumberOfTubes = assayProfile.SampleProfiles.Where(sp => sp.SampleType == SampleType.Control).Sum(sp => sp.NumberOfTubes.Value);
            // Taken from the first normal-sample profile; NumberOfSampleTubes multiplies the
            // sample count by this.
            worklistAssayTO.NumberOfTubesPerTestSample = assayProfile.SampleProfiles.FirstOrDefault(sp => sp.SampleType == SampleType.NormalSample).NumberOfTubes.Value;
            return worklistAssayTO;
        }

        /// <summary>
        /// Builds an entry for a newly chosen profile: blank kit data, rows only for non-test
        /// sample profiles, and a null sample count.
        /// </summary>
        public static WorklistAssayTO Create(AssayProfile assayProfile, string selectedRotorType, int numberOfWorklistAssaysTO)
        {
            var worklistAssayTO = new WorklistAssayTO() { AssayProfileId = assayProfile.Id, AssayProfileKey = assayProfile.AssayProfileKey, ActivationState = assayProfile.ActivationState, ShortName = assayProfile.ShortName };
            worklistAssayTO.IsStripTubePatternEnable = selectedRotorType=="72-Well Rotor" ? (numberOfWorklistAssaysTO != 0):false;
            worklistAssayTO.KitExpiryDate = null;
            worklistAssayTO.LotNumber = string.Empty;
            worklistAssayTO.MaterialNumber = string.Empty;
            worklistAssayTO.NumberOfTubesPerTestSample = assayProfile.SampleProfiles.FirstOrDefault(sp => sp.SampleType == SampleType.NormalSample).NumberOfTubes.Value;
            worklistAssayTO.InitialNumberOfTubes = assayProfile.SampleProfiles.Where(sp => sp.SampleType == SampleType.Control).Sum(sp => sp.NumberOfTubes.Value);


            // Only add samples that are not test samples
            foreach(var sample in assayProfile.SampleProfiles.Where(item => item.SampleType != SampleType.NormalSample))
            {
                worklistAssayTO.WorklistSamples.Add(WorklistSampleTO.Create(sample));
            }

            // True only for the 72-well rotor when numberOfWorklistAssaysTO is zero, while
            // IsStripTubePatternEnable above needs it nonzero, so this factory never sets both to
            // true.
            worklistAssayTO.HasStripTube =  (selectedRotorType =="72-Well Rotor" && numberOfWorklistAssaysTO==0)?true:false;

            worklistAssayTO.NumberOfSamples = null;
            return worklistAssayTO;
        }

        public string Name
        {
            get
            {
                // Reads through assayProfileKey with no null check, so it relies on the key set by
                // both factories; AssayProfileVersion does the same.
                return assayProfileKey.AssayProfileName;
            }
        }

        public RalsatraObservableList<WorklistSampleTO> WorklistSamples
        {
            get
            {
                return worklistSamples;
            }
        }

        /// <summary>
        /// Private setter with no change notification, unlike the other properties.
        /// </summary>
        public int AssayProfileId { get { return assayProfileId; } private set { assayProfileId = value; } }

        public int InitialNumberOfTubes
        {
            get
            {
                return this.initialNumberOfTubes;
            }
            protected set
            {
                if(this.initialNumberOfTubes != value)
                {
                    this.initialNumberOfTubes = value;
                    OnPropertyChanged("InitialNumberOfTubes");
                }
            }
        }

        public string ShortName
        {
            get
            {
                return this.shortName;
            }
            protected set
            {
                if(this.shortName != value)
                {
                    this.shortName = value;
                    OnPropertyChanged("ShortName");
                }
            }
        }

        public int? NumberOfSamples
        {
            get
            {
                return this.numberOfSamples;
            }
            // Also raises NumberOfSampleTubes, because that value is derived from this one.
            set
            {
                if(this.numberOfSamples != value)
                {
                    this.numberOfSamples = value;
                    OnPropertyChanged("NumberOfSamples");
                    OnPropertyChanged("NumberOfSampleTubes");
                }
            }
        }

        public bool HasStripTube
        {
            get
            {
                return this.hasStripTube;
            }
            set
            {
                if(value != this.hasStripTube)
                {
                    this.hasStripTube = value;
                    OnPropertyChanged("HasStripTube");
                }
            }
        }

        public bool IsStripTubePatternEnable
        {
            get
            {
                return this.verifyStripTubePatternEnable;
            }
            set
            {
                if( value != this.verifyStripTubePatternEnable)
                {
                    this.verifyStripTubePatternEnable = value;
                    OnPropertyChanged("IsStripTubePatternEnable");
                }
            }
        }

        public int? NumberOfSampleTubes
        {
            get
            {
                // E.g. 5 samples at 2 tubes each give 10; a null sample count gives null rather
                // than 0.
                return this.numberOfSamples == null ? (int?)null : this.numberOfSamples.Value * this.numberOfTubesPerTestSample;
            }
        }

        public DateTime? KitExpiryDate
        {
            get
            {
                return this.kitExpiryDate;
            }
            set
            {
                if(this.kitExpiryDate != value)
                {
                    this.kitExpiryDate = value;
                    OnPropertyChanged("KitExpiryDate");
                }
            }
        }

        public string LotNumber
        {
            get
            {
                return this.lotNumber;
            }
            set
            {
                if(this.lotNumber != value)
                {
                    this.lotNumber = value;
                    OnPropertyChanged("LotNumber");
                }
            }
        }

        public string MaterialNumber
        {
            get { return materialNumber; }
            set
            {
                if (materialNumber != value)
                {
                    materialNumber = value;
                    OnPropertyChanged("MaterialNumber");
                }
            }
        }

        public AssayProfileKey AssayProfileKey
        {
            get
            {
                return this.assayProfileKey;
            }
            protected set
            {
                if(this.assayProfileKey != value)
                {
                    this.assayProfileKey = value;
                    OnPropertyChanged("AssayProfileKey");
                }
            }
        }

        public int NumberOfTubesPerTestSample
        {
            get
            {
                return this.numberOfTubesPerTestSample;
            }
            protected set
            {
                if(this.numberOfTubesPerTestSample != value)
                {
                    this.numberOfTubesPerTestSample = value;
                    OnPropertyChanged("NumberOfTubesPerTestSample");
                    // Announced here too, since NumberOfSampleTubes multiplies by this value.
                    OnPropertyChanged("NumberOfSampleTubes");
                }
            }
        }

        public RalsatraVersion AssayProfileVersion
        {
            get
            {
                return this.assayProfileKey.AssayProfileVersion;
            }
        }

        public ActivationState ActivationState
        {
            get
            {
                return this.activationState;
            }
            protected set
            {
                if(this.activationState != value)
                {
                    this.activationState = value;
                    this.OnPropertyChanged("ActivationState");
                }
            }
        }

        /// <summary>
        /// Adds the empty tubes after Assays in last 4 tubes or in last strip
        /// </summary>
        public void AddEmptyTubes()
        {
            // Zero makes the overload compute the total from this assay's own non-padding rows.
            AddEmptyTubes(0);
        }

        // Adds empty tubes after Assays with total numberofTubes
        public void AddEmptyTubes(int totalNumberOfTubes)
        {
            // if StripTube is selected then exit
            if (HasStripTube)
            {
                // With a strip tube no padding is added, and any existing padding rows are left as
                // they are.
                return;
            }

            if (totalNumberOfTubes ==0)
            {
                // Only rows where IsNotEmptyTubeBetweenAssay is true count, so earlier padding
                // never inflates the total.
                totalNumberOfTubes = worklistSamples.Where(sample => sample.IsNotEmptyTubeBetweenAssay).Sum(sample => sample.NumberOfTubes);
            }
            else
            {
                // the total counts this assay's empty tubes as well, which are removed below
                totalNumberOfTubes -= worklistSamples.Where(sample => !sample.IsNotEmptyTubeBetweenAssay).Sum(sample => sample.NumberOfTubes);
            }

            // Old padding goes before the count is used, so the rows added below are the only
            // padding left.
            RemoveEmptyTube();
            // E.g. 10 tubes give 10 % 4 = 2, so 4 − 2 = 2 empty rows are added to reach 12; 8
            // tubes give 0 and nothing is added.
            int emptySlots = totalNumberOfTubes % NumberOfTubesInStrip;
            if (emptySlots != 0)
            {
                int numberOfEmptyTubes = (NumberOfTubesInStrip - emptySlots);
                // Padding rows are appended, so they always sit after the assay's real samples.
                for (int emptyTube = 1; emptyTube <= numberOfEmptyTubes; emptyTube++)
                { 
                    WorklistSamples.Add(WorklistSampleTO.CreateEmptySample());
                }
            }
        }
        /// <summary>
        /// Removes the empty tube.
        /// </summary>
        public void RemoveEmptyTube()
        {
            // Counts padding rows first, then removes one per pass, searching again each time
            // because every removal shifts the indexes.
            int tubeCount = worklistSamples.Where(emptyTube => emptyTube.IsNotEmptyTubeBetweenAssay==false).Count();
            for (int i=0; i < tubeCount ;i++)
            {
                 // The search runs on the same list it removes from, so each pass finds the first
                 // remaining padding row.
                 int  itemIndex = WorklistSamples.IndexOf(worklistSamples.Where(emptyTube => emptyTube.IsNotEmptyTubeBetweenAssay == false).FirstOrDefault());
                     WorklistSamples.RemoveAt(itemIndex);
            }
         }

        /// <summary>
        /// Casts the result of the base class Clone; how deep the copy goes is set by that method.
        /// </summary>
        public WorklistAssayTO DeepClone()
        {
            return (WorklistAssayTO)this.Clone();
        }
    }
}
