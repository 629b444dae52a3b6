/*
 * Wraps one worklist row (a sample, control or empty tube) as a serializable, self-validating
 * transfer object whose properties call OnPropertyChanged when set. The two Create overloads build
 * a row from a stored worklist sample or from a bare sample profile, and CreateEmptySample builds
 * a placeholder tube row. Both Create overloads copy type, colour and line style, then fill the
 * per-tube Targets and TargetsTooltip lists through AddTargets. Validation_SampleTO_SampleID
 * checks the sample identifier only on rows whose IsNotEmptyTubeBetweenAssay flag is true.
 */
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Experiments;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Resources;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Ralsatra.ApplicationFramework.Foundation.Model;
using Ralsatra.ApplicationFramework.Internationalization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace Ident.Setup.TransferObjects
{
	[Serializable]
	[HasSelfValidation]
	public class WorklistSampleTO : TransferObjectBase
	{
        /// <summary>
        /// Backing field for IsNotEmptyTubeBetweenAssay; when false, the sample-ID self-validation
        /// is skipped.
        /// </summary>
        private bool verifyEmptyTubeBetweenAssay;
        private IList<int> tubePositions;
        private SampleType sampleType;
        private ControlType controlType;
        private string sampleTypeEnumRepresentation;
        private string sampleTypeEnumRepresentationToolTip;
        /// <summary>
        /// Not serialized, so a deserialized instance has default(Color), all channels zero, until
        /// SampleColor is set again.
        /// </summary>
        [NonSerialized]
        private Color color;
        private CurveStyle lineStyle;
        private int numberOfTubes;
        private bool allowReplicates;
        private string comment;
        private string sampleIdentifier;
        private string sampleProfileName;
        private string assayShortName;
        private string assayTooltip;
        /// <summary>
        /// Holds one entry per tube; it stays null unless a factory method assigns a list, so
        /// Targets can return null.
        /// </summary>
        private IList<string> targets;
        /// <summary>
        /// Parallel to targets, with the same index for each tube.
        /// </summary>
        private IList<string> targetsTooltip;
        private bool verifyWorklistSampleSelected;
        private bool verifyEditableSampleIdCellSelected;
        private UpstreamStatus upstreamStatus;

        /// <summary>
        /// Instances come only from the static factories or subclasses. A fresh row starts with one
        /// tube and an empty, non-null TubePositions list, which its private setter never replaces
        /// afterwards.
        /// </summary>
        protected WorklistSampleTO()
        {
            this.numberOfTubes = 1;
            this.TubePositions = new List<int>();
        }

        /// <summary>
        /// Builds a row from a stored sample. The short type text comes from the sample's own
        /// types, while the tooltip text comes from the profile's types. Target lists come from the
        /// profile's tube layout, not from the sample's target entries.
        /// </summary>
        public static WorklistSampleTO Create(WorklistSample sample, SampleProfile sampleProfile)
		{
			WorklistSampleTO worklistSampleTO = new WorklistSampleTO
			{
                SampleTypeEnumRepresentation = new Ident.ObjectModel.Experiments.Sample { ControlType = sample.ControlType, SampleType = sample.SampleType }.MapSampleOrControlTypeToString(),
                SampleTypeEnumRepresentationToolTip = sampleProfile.SampleType == SampleType.Control ? new EnumTranslator<ControlType>().Translate(sampleProfile.ControlType).Translation.ToStringUI() : new EnumTranslator<SampleType>().Translate(sampleProfile.SampleType).Translation.ToStringUI(),
                SampleType = sample.SampleType,
				ControlType = sample.ControlType,
				SampleProfileName = sample.SampleProfileName,
				SampleIdentifier = sample.SampleId,
				SampleColor = new Color
				{
					A = sample.CurveVisualization.Color.Alpha,
					R = sample.CurveVisualization.Color.Red,
					G = sample.CurveVisualization.Color.Green,
					B = sample.CurveVisualization.Color.Blue
				},
				LineStyle = sample.CurveVisualization.Style,
				UpstreamStatus = sample.UpstreamStatus,
                IsNotEmptyTubeBetweenAssay = true
			};
			// A null order comment becomes an empty string, so Comment is never null on rows built
			// here.
			if (sample.OrderComment == null)
			{
				worklistSampleTO.Comment = string.Empty;
			}
			else
			{
				worklistSampleTO.Comment = sample.OrderComment;
			}
			worklistSampleTO.AllowReplicates = sampleProfile.AllowReplicates;
			// Targets are filled only when the sample has at least one worklist target. Otherwise
			// Targets and TargetsTooltip stay null and NumberOfTubes keeps the constructor's value
			// of 1.
			if (sample.WorklistTargets != null && sample.WorklistTargets.Count > 0)
			{
				// AddTargets appends to these lists through the getters, so they must exist before
				// the call.
				worklistSampleTO.targets = new List<string>();
				worklistSampleTO.targetsTooltip = new List<string>();
				// Reading Value throws InvalidOperationException if the profile's tube count is
				// null.
				worklistSampleTO.NumberOfTubes = sampleProfile.NumberOfTubes.Value;
				AddTargets(sampleProfile, worklistSampleTO);
			}
			return worklistSampleTO;
		}

        /// <summary>
        /// Builds a new row straight from a profile, with no stored sample behind it. Target lists
        /// are always created here, and the tube count comes from the profile.
        /// </summary>
        public static WorklistSampleTO Create(SampleProfile sampleProfile)
        {
            WorklistSampleTO worklistSampleTO = new WorklistSampleTO
            {
                SampleTypeEnumRepresentation = new Ident.ObjectModel.Experiments.Sample { ControlType = sampleProfile.ControlType, SampleType = sampleProfile.SampleType }.MapSampleOrControlTypeToString(),
                SampleTypeEnumRepresentationToolTip = sampleProfile.SampleType == SampleType.Control ? new EnumTranslator<ControlType>().Translate(sampleProfile.ControlType).Translation.ToStringUI() : new EnumTranslator<SampleType>().Translate(sampleProfile.SampleType).Translation.ToStringUI(),
                SampleType = sampleProfile.SampleType,
                ControlType = sampleProfile.ControlType,
                SampleProfileName = sampleProfile.Name,
                Comment = string.Empty,
                AllowReplicates = sampleProfile.AllowReplicates,
                SampleColor = new Color
                {
                    A = sampleProfile.CurveVisualization.Color.Alpha,
                    R = sampleProfile.CurveVisualization.Color.Red,
                    G = sampleProfile.CurveVisualization.Color.Green,
                    B = sampleProfile.CurveVisualization.Color.Blue
                },
                LineStyle = sampleProfile.CurveVisualization.Style,

                NumberOfTubes = sampleProfile.NumberOfTubes.Value,

                IsNotEmptyTubeBetweenAssay = true
            };
            // Normal samples start with a blank identifier for the user to fill in. Every other
            // type takes the profile name, for example a control profile named "PosCtrl" gets
            // "PosCtrl" as its identifier.
            if (sampleProfile.SampleType == SampleType.NormalSample)
            {
                worklistSampleTO.SampleIdentifier = string.Empty;
            }
            else
            {
                worklistSampleTO.SampleIdentifier = sampleProfile.Name;
            }
            worklistSampleTO.targets = new List<string>();
            worklistSampleTO.targetsTooltip = new List<string>();
            AddTargets(sampleProfile, worklistSampleTO);
            return worklistSampleTO;
        }

        /// <summary>
        /// Adds one Targets entry and one matching tooltip entry for each tube, in tube order.
        /// Relative tube positions are 1-based, so loop index i matches position i + 1. Example:
        /// with 2 tubes, keys A and B at position 1 and none at position 2, Targets becomes ["A,
        /// B", EmptyTubeProfileName]. If NumberOfTubes is null, the comparison is false and nothing
        /// is added.
        /// </summary>
        private static void AddTargets(SampleProfile sampleProfile, WorklistSampleTO worklistSampleTO)
        {
            for (int i = 0; i < sampleProfile.NumberOfTubes; i++)
            {
                // Lazy query; each Count() or Join call below runs it again over
                // TargetProfileKeys.
                IEnumerable<string> tpks = from tpk in sampleProfile.TargetProfileKeys
                                           where tpk.RelativeTubePosition == i + 1
                                           select tpk.TargetProfileName;
                if (tpks.Count() > 0)
                {
                    var targetsString = string.Join(", ", tpks);
                    worklistSampleTO.Targets.Add(targetsString);
                    worklistSampleTO.TargetsTooltip.Add(targetsString);
                }
                else
                {
                    // A tube with no target profile still gets an entry, so list indexes stay
                    // aligned with tube numbers.
                    worklistSampleTO.Targets.Add(Ident.ObjectModel.Resources.Labels.EmptyTubeProfileName);
                    worklistSampleTO.TargetsTooltip.Add(Ident.ObjectModel.Resources.Labels.EmptyTubeProfileName);
                }
            }
        }

        /// <summary>
        /// Builds a placeholder empty-tube row. IsNotEmptyTubeBetweenAssay is false, so sample-ID
        /// validation skips it, and UpstreamStatus is set to Error.
        /// </summary>
        public static WorklistSampleTO CreateEmptySample()
        {
            // Order inside this initializer matters. The targets and targetsTooltip fields must be
            // assigned before the Targets = { ... } and TargetsTooltip = { ... } collection
            // initializers, which call Add on the lists those getters return.
            return new WorklistSampleTO
            {
                IsNotEmptyTubeBetweenAssay = false,
                NumberOfTubes = 1,
                AllowReplicates = false,
                AssayShortName = string.Empty,
                AssayTooltip = string.Empty,
                Comment = string.Empty,
                ControlType = ControlType.EmptyTube,
                IsWorklistSampleSelected = false,
                LineStyle = CurveStyle.DrawThinDotted,
                SampleIdentifier = string.Empty,
                SampleProfileName = string.Empty,
                SampleType = SampleType.EmptyTube,
                SampleTypeEnumRepresentation = string.Empty,
                SampleTypeEnumRepresentationToolTip = string.Empty,
                targets = new List<string>(),
                Targets = { Ident.ObjectModel.Resources.Labels.EmptyTubeProfileName },
                targetsTooltip = new List<string>(),
                TargetsTooltip = { Setup.Resources.Labels.EmptyTube_Tooltip_lbl },
                UpstreamStatus = UpstreamStatus.Error
            };
        }

        /// <summary>
        /// Like most setters here, this one calls OnPropertyChanged only when the value actually
        /// changes.
        /// </summary>
        public UpstreamStatus UpstreamStatus 
        { 
            get 
            {
                return this.upstreamStatus;
            } 
            set 
            {
                if (this.upstreamStatus != value)
                {
                    this.upstreamStatus = value;
                    this.OnPropertyChanged("UpstreamStatus");
                }
            } 
        }

        /// <summary>
        /// Only the constructor assigns this; callers change the contents of the list, not the
        /// reference.
        /// </summary>
        public IList<int> TubePositions
        {
            get
            {
                return this.tubePositions;
            }
            private set
            {
                if (this.tubePositions != value)
                {
                    this.tubePositions = value;
                    this.OnPropertyChanged("TubePositions");
                }
            }
        }

        public SampleType SampleType
        {
            get
            {
                return this.sampleType;
            }
                protected set
            {
                if (this.sampleType != value)
                {
                    this.sampleType = value;
                    this.OnPropertyChanged("SampleType");
                }
            }
        }

        /// <summary>
        /// True for every type except NormalSample, including controls and empty tubes.
        /// </summary>
        public bool IsNotTestSampleType
        {
            get
            {
               return this.SampleType != SampleType.NormalSample;
            }
        }


        /// <summary>
        /// Constant false: no row ever reports colour or line style as read-only.
        /// </summary>
        public bool IsColorAndLineStyleChangeReadOnly
        {
            get
            {
                return false;
            }
        }

        public ControlType ControlType
        {
            get
            {
                return this.controlType;
            }
            protected set
            {
                if (this.controlType != value)
                {
                    this.controlType = value;
                    this.OnPropertyChanged("ControlType");
                }
            }
        }

        public string SampleTypeEnumRepresentation
        {
            get
            {
                return this.sampleTypeEnumRepresentation;
            }
            protected set
            {
                if (this.sampleTypeEnumRepresentation != value)
                {
                    this.sampleTypeEnumRepresentation = value;
                    this.OnPropertyChanged("SampleTypeEnumRepresentation");
                }
            }
        }

        public string SampleTypeEnumRepresentationToolTip
        {
            get
            {
                return this.sampleTypeEnumRepresentationToolTip;
            }
            protected set
            {
                if (this.sampleTypeEnumRepresentationToolTip != value)
                {
                    this.sampleTypeEnumRepresentationToolTip = value;
                    this.OnPropertyChanged("SampleTypeEnumRepresentationToolTip");
                }
            }
        }
        
        public Color SampleColor
        {
            get
            {
                return this.color;
            }
            set
            {
                if (this.color != value)
                {
                    this.color = value;
                    this.OnPropertyChanged("SampleColor");
                }
            }
        }

        public CurveStyle LineStyle
        {
            get
            {
                return this.lineStyle;
            }
            set
            {
                if (this.lineStyle != value)
                {
                    this.lineStyle = value;
                    this.OnPropertyChanged("LineStyle");
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one calls OnPropertyChanged even when the value is
        /// unchanged.
        /// </summary>
        public bool IsNotEmptyTubeBetweenAssay
        {
            get
            {
                return this.verifyEmptyTubeBetweenAssay;
            }
            set
            {
                this.verifyEmptyTubeBetweenAssay = value;
                this.OnPropertyChanged("IsNotEmptyTubeBetweenAssay");
            }
        }

        /// <summary>
        /// Set from the profile's tube count. A row built from a sample without worklist targets
        /// keeps the default of 1.
        /// </summary>
        public int NumberOfTubes
        {
            get
            {
                return this.numberOfTubes;
            }
            protected set
            {
                if (this.numberOfTubes != value)
                {
                    this.numberOfTubes = value;
                    this.OnPropertyChanged("NumberOfTubes");
                }
            }
        }

        /// <summary>
        /// Upper bound is 256 characters inclusive, and no lower bound applies. Failures use the
        /// WorklistSample_Validation_CommentLength resource message.
        /// </summary>
        [StringLengthValidator(0, RangeBoundaryType.Ignore, 256, RangeBoundaryType.Inclusive, MessageTemplateResourceName = "WorklistSample_Validation_CommentLength", MessageTemplateResourceType = typeof(ErrorMessages))]
        public string Comment
        {
            get
            {
                return this.comment;
            }
            set
            {
                if (this.comment != value)
                {
                    this.comment = value;
                    this.OnPropertyChanged("Comment");
                }
            }
        }

        /// <summary>
        /// Publicly settable so the grid can edit it. Its content rules live in
        /// Validation_SampleTO_SampleID, not in this setter.
        /// </summary>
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
                    this.OnPropertyChanged("SampleIdentifier");
                }
            }
        }

        public string SampleProfileName
        {
            get
            {
                return this.sampleProfileName;
            }
            protected set
            {
                if (this.sampleProfileName != value)
                {
                    this.sampleProfileName = value;
                    this.OnPropertyChanged("SampleProfileName");
                }
            }
        }

        public bool AllowReplicates
        {
            get
            {
                return this.allowReplicates;
            }
            protected set
            {
                if (this.allowReplicates != value)
                {
                    this.allowReplicates = value;
                    this.OnPropertyChanged("AllowReplicates");
                }
            }
        }


        /// <summary>
        /// Read-only reference. Contents are filled by AddTargets or the empty-sample initializer,
        /// and the value can be null as noted on the field.
        /// </summary>
        public IList<string> Targets
        {
            get
            {
                return this.targets;
            }
        }

        public IList<string> TargetsTooltip
        {
            get
            {
                return this.targetsTooltip;
            }
        }

        public string AssayShortName
        {
            get
            {
                return this.assayShortName;
            }
            set
            {
                if (this.assayShortName != value)
                {
                    this.assayShortName = value;
                    this.OnPropertyChanged("AssayShortName");
                }
            }
        }

        public string AssayTooltip
        {
            get
            {
                return this.assayTooltip;
            }
            set
            {
                if (this.assayTooltip != value)
                {
                    this.assayTooltip = value;
                    this.OnPropertyChanged("AssayTooltip");
                }
            }

        }

        /// <summary>
        /// Pure UI selection state. It is not set by either Create overload and only starts out
        /// false in CreateEmptySample.
        /// </summary>
        public bool IsWorklistSampleSelected
        {
            get
            {
                return this.verifyWorklistSampleSelected;
            }
            set
            {
                if (this.verifyWorklistSampleSelected != value)
                {
                    this.verifyWorklistSampleSelected = value;
                    this.OnPropertyChanged("IsWorklistSampleSelected");
                }
            }
        }

        public bool IsEditableSampleIdCellSelected
        {
            get
            {
                return this.verifyEditableSampleIdCellSelected;
            }
            set
            {
                if (this.verifyEditableSampleIdCellSelected != value)
                {
                    this.verifyEditableSampleIdCellSelected = value;
                    this.OnPropertyChanged("IsEditableSampleIdCellSelected");
                }
            }
        }

        /// <summary>
        /// Runs through Enterprise Library self-validation. All failures are reported against the
        /// SampleIdentifier property, so the UI can mark that one cell.
        /// </summary>
        [SelfValidation]
        public void Validation_SampleTO_SampleID(ValidationResults results)
        {
            // Placeholder empty tubes carry no identifier, so they are exempt from these checks.
            if (!this.IsNotEmptyTubeBetweenAssay)
            {
                return;
            }

            // A null identifier gets both the length message and the format message, because
            // neither check can run on null.
            if (this.SampleIdentifier == null)
            {
                RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.WorklistSample_Validation_SampleId);
                results.AddResult(new ValidationResult(message, this, "SampleIdentifier", string.Empty, null));
                message = new RalsatraMessage(ErrorMessages.MessageKeys.WorklistSample_Validation_SampleId_Regex);
                results.AddResult(new ValidationResult(message, this, "SampleIdentifier", string.Empty, null));
            }

            else
            {
                // Count() counts the string's characters, so this is a 1 to 40 length check.
                if (this.SampleIdentifier.Count() < 1 ||
                    this.SampleIdentifier.Count() > 40)
                {
                    RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.WorklistSample_Validation_SampleId);
                    results.AddResult(new ValidationResult(message, this, "SampleIdentifier", string.Empty, null));
                }

                // Matches 1 to 40 characters that include none of / : * ? " < > | or backslash.
                // Because it also enforces length, an empty or 41-character ID gets both messages.
                // For example, "" fails the length check above and this pattern, while "A:1"
                // passes the length check but fails here.
                var regex = new System.Text.RegularExpressions.Regex("^[^\\/:\\*\\?\"<>|\\\\"+"]{1,40}$");
                if (!regex.IsMatch(this.SampleIdentifier))
                {
                    RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.WorklistSample_Validation_SampleId_Regex);
                    results.AddResult(new ValidationResult(message, this, "SampleIdentifier", string.Empty, null));
                }
            }
        }
	}
}
