using System;
using System.Collections.Generic;
using System.Linq;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.Setup.TransferObjects
{
    /// <summary>
    /// Data transfer object for TheAssayProfile type
    /// </summary>
    [Serializable]
    public class AssayProfileTO : TransferObjectBase
    {
        #region Fields

        private readonly List<string> rotorTypeNames;
        private readonly List<double> tubeVolumes;
        private int id;
        private string name;
        private string shortName;
        private int samples;
        private int initialNumberOfTubes;
        private ApplicationMode mode;
        private RalsatraVersion version;
        private AssayProfileKey assayProfileKey;
        private ActivationState activationState;
        private bool verifyVisible;
        private bool verifyAssayCompatible;


        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AssayProfileTO"/> class.
        /// </summary>
        protected AssayProfileTO()
        {
            // Visibility and assay compatibility start true and Create never changes them, so only
            // a caller can turn them off. The lists are created once here and are readonly, so
            // Create fills them rather than replacing them.
            this.verifyVisible = true;
            this.verifyAssayCompatible = true;
            this.rotorTypeNames = new List<string>();
            this.tubeVolumes = new List<double>();
        }

        #endregion Constuctors

        #region Attributes

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id
        {
            get => this.id;

            // Setters are protected so values come from Create. The equality check stops a
            // reassignment of the same value from raising PropertyChanged.
            protected set
            {
                if (this.id == value)
                {
                    return;
                }

                this.id = value;
                this.OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get => this.name;

            protected set
            {
                if (this.name == value)
                {
                    return;
                }

                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the short name.
        /// </summary>
        /// <value>The short name.</value>
        public string ShortName
        {
            get => this.shortName;

            protected set
            {
                if (this.shortName == value)
                {
                    return;
                }

                this.shortName = value;
                this.OnPropertyChanged("ShortName");
            }
        }

        /// <summary>
        /// Gets or sets the Number of samples.
        /// </summary>
        /// <value>The Number of samples.</value>
        public int Samples
        {
            get => this.samples;

            protected set
            {
                if (this.samples == value)
                {
                    return;
                }

                this.samples = value;
                this.OnPropertyChanged("Samples");
            }
        }

        /// <summary>
        /// Gets or sets the initial number of tubes.
        /// </summary>
        /// <value>The initial number of tubes.</value>
        public int InitialNumberOfTubes
        {
            get => this.initialNumberOfTubes;

            protected set
            {
                if (this.initialNumberOfTubes == value)
                {
                    return;
                }

                this.initialNumberOfTubes = value;
                this.OnPropertyChanged("InitialNumberOfTubes");
            }
        }

        /// <summary>
        /// Gets or sets the application mode.
        /// </summary>
        /// <value>The application mode.</value>
        public ApplicationMode Mode
        {
            get => this.mode;

            protected set
            {
                if (this.mode == value)
                {
                    return;
                }

                this.mode = value;
                this.OnPropertyChanged("Mode");
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public RalsatraVersion Version
        {
            get => this.version;

            protected set
            {
                if (this.version == value)
                {
                    return;
                }

                this.version = value;
                this.OnPropertyChanged("Version");
            }
        }

        /// <summary>
        /// Gets or sets the assay profile key.
        /// </summary>
        /// <value>The assay profile key.</value>
        public AssayProfileKey AssayProfileKey
        {
            get => this.assayProfileKey;

            protected set
            {
                if (this.assayProfileKey == value)
                {
                    return;
                }

                this.assayProfileKey = value;
                this.OnPropertyChanged("AssayProfileKey");
            }
        }

        /// <summary>
        /// Gets or sets the activation state.
        /// </summary>
        /// <value>The activation state.</value>
        public ActivationState ActivationState
        {
            get => this.activationState;

            protected set
            {
                if (this.activationState == value)
                {
                    return;
                }

                this.activationState = value;
                this.OnPropertyChanged("ActivationState");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        public bool IsVisible
        {
            get => this.verifyVisible;
            // Unlike the profile data, IsVisible and IsAssayCompatible have public setters and
            // stay settable after Create. Each raises PropertyChanged only on a real change.
            set
            {
                if (this.verifyVisible == value)
                {
                    return;
                }

                this.verifyVisible = value;
                this.OnPropertyChanged(nameof(this.IsVisible));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is assay compatible.
        /// </summary>
        public bool IsAssayCompatible
        {
            get => this.verifyAssayCompatible;
            set
            {
                if (this.verifyAssayCompatible == value)
                {
                    return;
                }

                this.verifyAssayCompatible = value;
                this.OnPropertyChanged(nameof(this.IsAssayCompatible));
            }
        }

        /// <summary>
        /// Gets the rotor type names.
        /// </summary>
        public List<string> RotorTypeNames
        {
            // RotorTypeNames and TubeVolumes expose the live lists, so callers can add or remove
            // entries without any PropertyChanged notification.
            get { return this.rotorTypeNames; }
        }

        /// <summary>
        /// Gets the tube volumes.
        /// </summary>
        public List<double> TubeVolumes => this.tubeVolumes;

        #endregion Attributes

        #region CreateAssayProfileTransferObject

        /// <summary>
        /// Create method for AssayProfileTO
        /// </summary>
        /// <param name="assayProfile">the assay profile</param>
        /// <returns>an AssayProfileTO</returns>
        public static AssayProfileTO Create(AssayProfile assayProfile)
        {
            // Samples and InitialNumberOfTubes count tubes, not sample profiles: each sums
            // NumberOfTubes over the NormalSample or the Control profiles. For normal profiles of
            // 2 and 3 tubes and one control of 4 tubes, Samples is 5 and InitialNumberOfTubes is
            // 4. With no matching profile the sum is 0, and profiles of any other sample type are
            // counted in neither.
            AssayProfileTO assayProfileTO = new AssayProfileTO
            {
                Id = assayProfile.Id,
                ActivationState = assayProfile.ActivationState,
                Name = assayProfile.Name,
                ShortName = assayProfile.ShortName,
                Mode = assayProfile.ApplicationMode,
                Version = assayProfile.Version,
                AssayProfileKey = assayProfile.AssayProfileKey,
                Samples = assayProfile.SampleProfiles.Where(
                    sampleProfile =>
                        sampleProfile.SampleType == SampleType.NormalSample)
                    .Sum(sp => sp.NumberOfTubes.Value),
                InitialNumberOfTubes =
                    assayProfile.SampleProfiles.Where(
                        sp => sp.SampleType == SampleType.Control)
                        .Sum(sp => sp.NumberOfTubes.Value)
            };

            // AddRange copies the elements into this object's own lists, so later adds or removals
            // on the profile's collections are not seen here.
            assayProfileTO.RotorTypeNames.AddRange(assayProfile.RotorTypeNames);
            // Writes through the field, which is the same list TubeVolumes returns; the profile's
            // order of reaction volumes is kept.
            assayProfileTO.tubeVolumes.AddRange(assayProfile.ReactionVolumes);

            return assayProfileTO;
        }

        #endregion CreateAssayProfileTransferObject
    }
}
