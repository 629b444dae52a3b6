/*
 * Prepares a loaded worklist for the run check and starts the run. Initialize is needed first. It
 * reads the worklist inside one unit of work, then fills CurrentWorklist, the summary for each
 * assay and the allowed optical configuration ids, and it clears the experiment name and the
 * instrument. The run check then sets the experiment name, instrument serial number and cycler
 * type. StartRun checks these and sends a RunStartRequest. Any failure, including a failed check,
 * is published as StartRunFailedEvent and is not thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ident.Infrastructure.Events.Process;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.TransferObjects;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Services.ObjectNameValidation;
using EP = Ident.Setup.Resources.ErrorMessages.MessageKeys;

namespace Ident.Setup.Services
{
    /// <summary>
    /// Holds the worklist, the experiment name and the instrument of the run check and hands the run to the host's
    /// process service. The result of StartRun arrives as ProcessStartedEvent or StartRunFailedEvent.
    /// </summary>
    public class SetupRunController : ServiceBase, ISetupRunController
    {
        /// <summary>
        /// Services are resolved from the container at each use, not held as fields.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Refilled by each Initialize; the property returns this same list, not a copy.
        /// </summary>
        private readonly List<WorklistAssaySummaryTO> _worklistAssaysSummary = new List<WorklistAssaySummaryTO>();
        /// <summary>
        /// Empty unless an assay profile of the worklist restricts the optical configuration.
        /// </summary>
        private readonly List<int> _allowedOpticalConfigurationIds = new List<int>();
        /// <summary>
        /// Null until SetExperimentName is called; StartRun validates it again, so a start without
        /// a name fails.
        /// </summary>
        private string _experimentName;
        /// <summary>
        /// Set to empty by Initialize; StartRun refuses to start while it is null or empty.
        /// </summary>
        private string _instrumentSerialNumber;
        /// <summary>
        /// Not reset by Initialize; it keeps the last value set, or its default before any
        /// SetInstrumentCyclerType.
        /// </summary>
        private CyclerType _cyclerType;

        public SetupRunController(IUnityContainer container, IEventAggregator eventAggregator, IRalsatraLoggerFacade logger)
            : base(eventAggregator, logger)
        {
            _container = container;
        }

        /// <summary>
        /// Null until Initialize succeeds; then it is a transfer object of the loaded worklist with
        /// the optical and tube-position values set here.
        /// </summary>
        public WorklistTO CurrentWorklist { get; private set; }

        public IList<WorklistAssaySummaryTO> WorklistAssaysSummary
        {
            get { return _worklistAssaysSummary; }
        }

        public IList<int> AllowedOpticalConfigurationIds
        {
            get { return _allowedOpticalConfigurationIds; }
        }

        public void Initialize(int worklistId)
        {
            // All repository reads below happen inside this unit of work, which is disposed at the
            // end of the block.
            using (_container.Resolve<IUnitOfWorkFactory>().Create())
            {
                Worklist worklist = _container.Resolve<IWorklistRepository>().GetByIdPrefetched(worklistId);
                if (worklist == null)
                {
                    // Thrown before any state changes, so the previous worklist, lists and names
                    // stay as they were.
                    throw new RalsatraException(new RalsatraMessage(EP.SetupRunController_Exception_NoWorklist_lbl));
                }

                if (worklist.WorklistAssays.Count == 0)
                {
                    throw new RalsatraException(new RalsatraMessage(EP.SetupRunController_Exception_NoWorklistAssays_lbl));
                }

                CurrentWorklist = WorklistTO.Create(worklist);

                var assayProfileRepository = _container.Resolve<IAssayProfileRepository>();
                // Holds one entry per worklist assay in the same order, with null where no profile
                // was found; the tube count below relies on this order when it zips the two.
                var assayProfiles = worklist.WorklistAssays
                    .Select(assay => assayProfileRepository.GetByNameVersionAndMode(assay.AssayProfileKey)).ToList();

                // the cyclers allowed are those whose optical configuration every restricting assay profile allows
                var restrictingProfiles = assayProfiles
                    .Where(profile => profile != null && profile.RestrictOpticalConfiguration).ToList();
                CurrentWorklist.IsOpticalConfigurationRestricted = restrictingProfiles.Count > 0;
                _allowedOpticalConfigurationIds.Clear();
                // Aggregate without a seed throws on an empty sequence, so the intersection is
                // built only when at least one profile restricts; e.g. {1,2,3} and {2,3,4} give
                // {2,3}.
                if (restrictingProfiles.Count > 0)
                {
                    _allowedOpticalConfigurationIds.AddRange(restrictingProfiles
                        .Select(profile => (IEnumerable<int>)profile.AllowedOpticalConfigurationIds)
                        .Aggregate((allowed, next) => allowed.Intersect(next)));
                }

                _worklistAssaysSummary.Clear();
                // NumberOfSamples counts only samples of type NormalSample.
                _worklistAssaysSummary.AddRange(worklist.WorklistAssays.Select(assay => new WorklistAssaySummaryTO
                {
                    Name = assay.AssayProfileName,
                    ShortName = assay.AssayProfileShortName,
                    NumberOfSamples = assay.WorklistSamples.Count(sample => sample.SampleType == SampleType.NormalSample)
                }));

                // the rotor's positions that the samples' tubes (as many as their sample profiles have) leave free
                var rotorType = _container.Resolve<IMasterDataService>().GetRotorTypeByName(worklist.RotorTypeName);
                // Each sample adds the NumberOfTubes of the sample profile that has its
                // SampleProfileName, and an assay without a profile adds 0; e.g. samples of 2 and
                // 1 tubes need 3 positions.
                var numberOfSampleTubes = worklist.WorklistAssays.Zip(assayProfiles, (assay, profile) => profile == null ? 0 : assay.WorklistSamples
                    .Sum(sample => profile.SampleProfiles.First(sp => sp.Name == sample.SampleProfileName).NumberOfTubes.Value)).Sum();
                // e.g. a rotor with 72 tubes and 3 sample tubes leaves 69; an unknown rotor type
                // gives 0, and the value is not clamped, so it can go below 0.
                CurrentWorklist.NumberOfFreeTubePositions = rotorType == null ? 0 : rotorType.NumberOfTubes - numberOfSampleTubes;
            }

            // Cleared only after the worklist has loaded, so a new run check starts with no
            // experiment name and no instrument.
            _experimentName = null;
            _instrumentSerialNumber = string.Empty;
        }

        public void SetExperimentName(string newExperimentName)
        {
            _experimentName = newExperimentName;
        }

        public string CreateDefaultExperimentName()
        {
            var now = _container.Resolve<IDateTime>().Now;
            // Gives the worklist name, a space and the current time as year-month-day hour-minute
            // with dashes; the invariant culture keeps the digits and separators the same in every
            // locale.
            return CurrentWorklist.Name + " " + now.ToString("yyyy-MM-dd HH-mm", CultureInfo.InvariantCulture);
        }

        public ValidationResults ValidateExperimentName(string name)
        {
            var validationResults = new ValidationResults();
            // An empty or whitespace-only name gets only the empty-name message, and the name
            // service is not called.
            if (string.IsNullOrWhiteSpace(name))
            {
                validationResults.AddResult(CreateExperimentNameValidationResult(new RalsatraMessage(EP.RunCheckExperimentNameIsEmpty_msg)));
                return validationResults;
            }

            try
            {
                // The name service reports an invalid name by throwing RalsatraException, which is
                // turned into one error result and not passed on.
                _container.Resolve<IObjectNameValidationService>().Validate(name, ObjectName.Experiment);
            }
            catch (RalsatraException)
            {
                validationResults.AddResult(CreateExperimentNameValidationResult(new RalsatraMessage(EP.RunCheckExperimentNameIsNotValid_msg)));
            }

            return validationResults;
        }

        public void SetInstrumentSerialNumber(string serialNumber)
        {
            _instrumentSerialNumber = serialNumber;
        }

        public void SetInstrumentCyclerType(CyclerType cyclerType)
        {
            _cyclerType = cyclerType;
        }

        public void StartRun()
        {
            try
            {
                // These checks throw into the catch below, so each failure ends as
                // StartRunFailedEvent.
                if (CurrentWorklist == null)
                {
                    throw new RalsatraException(new RalsatraMessage(EP.SetupRunController_Exception_NoWorklist_lbl));
                }

                if (string.IsNullOrEmpty(_instrumentSerialNumber))
                {
                    throw new RalsatraException(new RalsatraMessage(EP.SetupRunController_Exception_NoInstrument_lbl));
                }

                // The name is checked again at start, so a name that no longer passes, or was
                // never set, stops the run.
                if (ValidateExperimentName(_experimentName).Count != 0)
                {
                    throw new RalsatraException(new RalsatraMessage(EP.SetupRunController_Exception_ExperimentNotValidAnymore_lbl));
                }

                // The experiment name is trimmed before it is sent, and the user name is taken
                // from the current session.
                _container.Resolve<IProcessService>().StartRun(new RunStartRequest
                {
                    WorklistId = CurrentWorklist.WorklistId,
                    WorklistName = CurrentWorklist.Name,
                    ExperimentName = _experimentName.Trim(),
                    InstrumentSerialNumber = _instrumentSerialNumber,
                    CyclerType = _cyclerType,
                    UserName = _container.Resolve<ISessionController>().CurrentSession.CurrentUser.UserName
                });
            }
            catch (Exception ex)
            {
                // the run check waits for ProcessStartedEvent or StartRunFailedEvent; its handlers change the screen, so the
                // event is published through the registered dispatcher (on the UI thread in the host)
                _container.Resolve<IDispatcher>().Invoke(new Action(() =>
                    EventAggregator.GetEvent<StartRunFailedEvent>().Publish(Tuple.Create(_instrumentSerialNumber, ex))));
            }
        }

        /// <summary>
        /// Every experiment name result carries the key "ExperimentName" and Constants.ErrorTag, so
        /// it counts as an error.
        /// </summary>
        private static ValidationResult CreateExperimentNameValidationResult(RalsatraMessageBase message)
        {
            return new ValidationResult(message, null, "ExperimentName", Constants.ErrorTag, null);
        }
    }
}
