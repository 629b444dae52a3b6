/*
 * Keeps the editable state of one worklist in memory (its name, external order id, rotor choice,
 * an ordered list of assay transfer objects with their samples, and a parallel list of kit
 * information) and turns it back into a Worklist entity on save. Initialize picks create,
 * duplicate or modify from a WorklistEditorAction and fills all state through CreateInitialValues
 * inside a unit of work. The methods that add, remove or move assays or change test sample counts
 * share one pattern: detach sample handlers, raise SampleListContentChanging, change the lists,
 * adjust empty strip tubes where needed, reassign tube positions, revalidate, reattach handlers
 * and raise SampleListContentChanged. ValidateWorklist gathers assay, kit, sample and property
 * results into IsCurrentWorklistValid. SaveChangedWorklist writes the entity with an audit-trail
 * entry in one transaction, then switches to Modify and reloads. A PersistenceCheckEvent
 * subscription reports unsaved changes and is removed by Dispose.
 */
namespace Ident.Setup.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows.Media;
    using LM = Ident.Setup.Resources.LogMessages.MessageKeys;
    using LP = Ident.Setup.Resources.Labels;
    using EP = Ident.Setup.Resources.ErrorMessages.MessageKeys;
    using Ident.Infrastructure.TransferObjects;
    using Ident.Infrastructure.Interfaces;
    using Ident.Infrastructure.Interfaces.ApplicationSettings;
    using Ident.Infrastructure.Interfaces.Plugins;
    using Ident.Infrastructure.Services;
    using Ident.Infrastructure.Utility;
    using Ident.ObjectModel.AuditTrail;
    using Ident.ObjectModel.DataTypes;
    using Ident.ObjectModel.Profiles.Assay;
    using Ident.ObjectModel.Worklists;
    using Ident.Setup.TransferObjects;
    using Ident.Setup.Utility;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Unity.InterceptionExtension;
    using Ralsatra.ApplicationFramework.Internationalization;
    using Ralsatra.ApplicationFramework.Foundation.Model;
    using Ralsatra.ApplicationFramework.Foundation.Data;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;
    using Ralsatra.ApplicationFramework.Foundation.Logging;
    using Ralsatra.ApplicationFramework.Foundation.Security;
    using Ralsatra.ApplicationFramework.Foundation.Services;
    using Ralsatra.ApplicationFramework.Foundation.Utility;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
    using Ralsatra.ApplicationFramework.Presentation;
    using Ralsatra.ApplicationFramework.Presentation.Events;
    using Ralsatra.ApplicationFramework.Presentation.Services.ObjectNameValidation;
    using Ralsatra.Theme.Utility;
    using MessageItem = Ralsatra.Theme.Utility.MessageItem;

    /// <summary>
    /// The class depends on Initialize having run first: SelectedRotorType looks names up in
    /// _rotorTypes, and most editing methods find assays by key in lists that Initialize fills.
    /// IDisposable is there to remove the PersistenceCheckEvent subscription made in the
    /// constructor.
    /// </summary>
    public class WorklistEditorController : ServiceBase, IWorklistEditorController, IDisposable
    {
        #region member variables

        /// <summary>
        /// Message items for violations kept outside the ValidationResults. Only
        /// ValidateExternalOrderId changes this collection: it adds its item when the order id is
        /// over 40 characters and removes it once the id fits, checking with Contains before each
        /// add or remove.
        /// </summary>
        private readonly RalsatraObservableCollection<MessageItem> _nonWorklistViolationsErrorMessages =
            new RalsatraObservableCollection<MessageItem>();

        private readonly IUnityContainer _unityContainer;
        private readonly IRalsatraLoggerFacade _logger;
        private readonly IDateTime _dateTime;
        private readonly ISessionController _sessionController;
        private readonly IAssayProfileRepository _assayProfileRepository;
        private readonly IWorklistRepository _worklistRepository;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IRotorTypeRepository _rotorTypeRepository;
        private readonly IWorklistSettingsService _worklistSettingsService;
        private readonly IObjectNameValidationService _objectNameValidationService;
        private readonly ISystemConstantsService _systemConstantsService;
        /// <summary>
        /// Ordered assays of the worklist. This order is the order of tubes on the rotor, because
        /// every position and empty-tube calculation walks this list from index 0. The add, remove
        /// and move methods keep _worklistAssayKitInformationTos in the same order.
        /// </summary>
        private readonly RalsatraObservableList<WorklistAssayTO> _worklistAssay = new RalsatraObservableList<WorklistAssayTO>();

        /// <summary>
        /// Kit information, one entry per assay key, added, moved and removed together with
        /// _worklistAssay. Save looks entries up by AssayProfileKey, and validation resolves the
        /// import plugin of each entry through its PluginKey.
        /// </summary>
        private readonly RalsatraObservableList<WorklistAssayKitInformationTO> _worklistAssayKitInformationTos =
            new RalsatraObservableList<WorklistAssayKitInformationTO>();

        /// <summary>
        /// Rotor names offered for selection. _rotorTypes below holds the entities with their tube
        /// counts, and InitializeRotorTypeDetails reloads both together.
        /// </summary>
        private readonly RalsatraObservableList<string> _rotorTypeList = new RalsatraObservableList<string>();

        private readonly RalsatraObservableList<AssayProfileTO> _assayProfileList =
            new RalsatraObservableList<AssayProfileTO>();

        /// <summary>
        /// Flat view of every sample of every assay in assay order. It is rebuilt from
        /// _worklistAssay after each load or edit rather than updated in place.
        /// </summary>
        private readonly RalsatraObservableList<WorklistSampleTO> _sampleList = new RalsatraObservableList<WorklistSampleTO>();

        private readonly List<RotorType> _rotorTypes = new List<RotorType>();
        /// <summary>
        /// Running index handed to WorklistAssayTO.Create for each new assay and then incremented.
        /// CreateInitialValues resets it to 0, so three loaded assays get 0, 1 and 2 and leave it
        /// at 3. RemoveAssayFromWorklist sets it to the remaining assay count.
        /// </summary>
        private int _worklistTubePositionIndex;
        private bool _isCurrentWorklistValid;
        private bool _areUnsavedChangesPresent;
        private bool _isResetButtonEnabled;
        private bool _isConfirmationDialogAcceptedOnce;
        /// <summary>
        /// Copy of the RequireExpiryDate setting, taken at each Initialize. When true, loading
        /// clears the ready-to-be-executed flag if any assay kit lacks an expiry date or has
        /// already expired.
        /// </summary>
        private bool _isExpiryDateRequired;
        private int _worklistId;
        private string _worklistName;
        private string _worklistCreated;
        private string _worklistModified;
        private string _worklistLastUsed;
        private string _externalOrderId;
        private bool _isWorklistEditable;
        private bool _isWorklistReadyToBeExecuted;
        private string _selectedRotorType;
        /// <summary>
        /// Tube count of the selected rotor, set together with the name in SelectedRotorType and 0
        /// when no rotor is selected. Capacity checks, free positions and tube assignment all use
        /// it.
        /// </summary>
        private int _numberOfRotorTubes;
        private double _reactionVolume;
        private bool _isAssayKitInformationValid;
        private bool _isKitInformationModified;
        /// <summary>
        /// Resolved from the container on first use by GetIdentAuditTrailLoggerDevelopmentPurpose
        /// and then cached.
        /// </summary>
        private IIdentAuditTrailLogger _identAuditTrailLoggerDevelopmentPurpose;

        #endregion member variables

        #region Constructor

        public WorklistEditorController(IUnityContainer unityContainer, Microsoft.Practices.Composite.Events.IEventAggregator eventAggregator, IRalsatraLoggerFacade logger)
            : base(eventAggregator, logger)
        {
            this._unityContainer = unityContainer;
            this._logger = logger;
            this._dateTime = unityContainer.Resolve<IDateTime>();
            this._sessionController = unityContainer.Resolve<ISessionController>();
            this._assayProfileRepository = unityContainer.Resolve<IAssayProfileRepository>();
            this._worklistRepository = unityContainer.Resolve<IWorklistRepository>();
            this._unitOfWorkFactory = unityContainer.Resolve<IUnitOfWorkFactory>();
            this._rotorTypeRepository = unityContainer.Resolve<IRotorTypeRepository>();
            this._worklistSettingsService = unityContainer.Resolve<IWorklistSettingsService>();
            this._objectNameValidationService = unityContainer.Resolve<IObjectNameValidationService>();
            this._systemConstantsService = unityContainer.Resolve<ISystemConstantsService>();
            // This subscription lets OnPersistenceCheck answer when the user tries to leave the
            // work area; Dispose(true) removes it again.
            this.EventAggregator.GetEvent<PersistenceCheckEvent>().Subscribe(this.OnPersistenceCheck);
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// Raised after an add, remove, move or sample count change has finished updating the assay
        /// lists. SampleListContentChanging below is raised before such a change starts, so
        /// subscribers can bracket the update.
        /// </summary>
        public event EventHandler SampleListContentChanged;

        public event EventHandler SampleListContentChanging;

        /// <summary>
        /// Raised through NotifyWorklistContentChanged whenever AreUnsavedChangesPresent is
        /// assigned, and when the editable or ready-to-be-executed flags change.
        /// </summary>
        public event EventHandler WorklistContentChangedEvent;

        /// <summary>
        /// Raised on every assignment to IsCurrentWorklistValid, which means on every
        /// ValidateWorklist run, whether or not the value changed.
        /// </summary>
        public event EventHandler WorklistValidationChanged;

        /// <summary>
        /// Raised at the end of ResetChanges and SaveChangedWorklist, after the state has been
        /// reloaded.
        /// </summary>
        public event EventHandler ResetAndSaveEventTriggered;

        #endregion Events

        #region Properties

        /// <summary>
        /// Decides how CreateInitialValues fills the date strings and the unsaved flag, how
        /// SaveChangedWorklist obtains the entity, and which names count as unique. Initialize sets
        /// it, a successful save switches it to Modify, and CancelEditingWorklist sets it to
        /// Invalid.
        /// </summary>
        public WorklistEditorAction CurrentAction { get; private set; }

        public int WorklistId
        {
            get { return _worklistId; }
            private set { _worklistId = value; }
        }

        public string WorklistName
        {
            get { return _worklistName; }
            set
            {
                // ValidateWorklist runs before the unsaved flag is set, so
                // WorklistValidationChanged is raised before WorklistContentChangedEvent.
                // Assigning the same name again does nothing.
                if (_worklistName != value)
                {
                    _worklistName = value;
                    ValidateWorklist();
                    AreUnsavedChangesPresent = true;
                }
            }
        }

        /// <summary>
        /// DuplicateWorklist sets this to the name of the source worklist.
        /// </summary>
        public string WorklistDuplicateName { get; set; }

        public bool IsWorklistEditable
        {
            get { return _isWorklistEditable; }
            set
            {
                // Writes _areUnsavedChangesPresent directly instead of going through
                // AreUnsavedChangesPresent. As a result, a lock change neither clears the
                // ready-to-be-executed flag nor enables the reset button; it raises
                // WorklistContentChangedEvent itself.
                if (_isWorklistEditable != value)
                {
                    _isWorklistEditable = value;
                    _areUnsavedChangesPresent = true;
                    this.NotifyWorklistContentChanged();
                }
            }
        }

        public bool IsWorklistReadyToBeExecuted
        {
            get { return _isWorklistReadyToBeExecuted; }
            set
            {
                // Assignments are ignored while the worklist is locked. When it is editable, every
                // assignment, even of the same value, marks unsaved changes. It bypasses the
                // AreUnsavedChangesPresent setter, which would otherwise clear the value just set.
                if (_isWorklistEditable)
                {
                    _isWorklistReadyToBeExecuted = value;
                    _areUnsavedChangesPresent = true;
                    this.NotifyWorklistContentChanged();
                }
            }
        }

        public bool IsCurrentWorklistValid
        {
            // Validation results alone are not enough: NumberOfAssayViolations, which is set from
            // outside, must also be 0. So a passing ValidateWorklist combined with two assay
            // violations still reads false.
            get { return _isCurrentWorklistValid && this.NumberOfAssayViolations == 0; }
            private set
            {
                _isCurrentWorklistValid = value;

                //Update the Save button according to IsModelValid of the Worklist
                NotifyWorklistValidationChanged();
            }
        }

        /// <summary>
        /// Changing this count raises no WorklistValidationChanged; the new value only shows the
        /// next time IsCurrentWorklistValid is read.
        /// </summary>
        public int NumberOfAssayViolations { get; set; }

        public bool AreUnsavedChangesPresent
        {
            get { return _areUnsavedChangesPresent; }
            private set
            {
                // Any assignment, true or false, clears the ready-to-be-executed flag while the
                // worklist is editable, and true enables the reset button. Nothing here disables
                // the reset button again; only CreateInitialValues does. Every assignment raises
                // WorklistContentChangedEvent.
                _areUnsavedChangesPresent = value;

                if (_isWorklistEditable)
                {
                    _isWorklistReadyToBeExecuted = false;
                }

                if (value)
                {
                    _isResetButtonEnabled = true;
                }

                NotifyWorklistContentChanged();
            }
        }

        public bool IsResetButtonEnabled => _isResetButtonEnabled;

        public string WorklistCreated => _worklistCreated;

        public string WorklistModified => _worklistModified;

        public string WorklistLastUsed => _worklistLastUsed;

        public string ExternalOrderId
        {
            get { return _externalOrderId; }
            set
            {
                // Same order as WorklistName: revalidate first, then mark unsaved. The id's length
                // is only judged in ValidateExternalOrderId, and only while the worklist is
                // editable.
                if (_externalOrderId != value)
                {
                    _externalOrderId = value;
                    ValidateWorklist();
                    AreUnsavedChangesPresent = true;
                }
            }
        }

        public IRalsatraObservableList<string> RotorTypeList => _rotorTypeList;

        public string SelectedRotorType
        {
            get { return _selectedRotorType; }
            set
            {
                // The name must be in _rotorTypes, otherwise First throws
                // InvalidOperationException, so rotor types have to be loaded before this is set.
                // Null clears the selection and sets the tube count to 0. Setting it changes no
                // flag, raises no event, and neither reassigns tube positions nor revalidates.
                if (_selectedRotorType != value)
                {
                    if (value != null)
                    {
                        var rotor = _rotorTypes.First(r => r.Name == value);

                        _selectedRotorType = value;
                        _numberOfRotorTubes = rotor.NumberOfTubes;
                    }
                    else
                    {
                        _selectedRotorType = null;
                        _numberOfRotorTubes = 0;
                    }
                }
            }
        }

        public IRalsatraObservableList<AssayProfileTO> AssayProfileList => _assayProfileList;

        public IRalsatraObservableList<WorklistAssayTO> WorklistAssayList => _worklistAssay;

        public IRalsatraObservableList<WorklistSampleTO> WorklistSampleList => _sampleList;

        public IRalsatraObservableList<WorklistAssayKitInformationTO> WorklistAssayKitInformationList =>
            _worklistAssayKitInformationTos;

        public int NumberOfFreePositions
        {
            get
            {
                // Counts the tubes of normal samples and controls in all assays, plus the tubes of
                // entries whose IsNotEmptyTubeBetweenAssay is false in every assay except the
                // last, and subtracts the total from the rotor size. Example: a 72-tube rotor with
                // 30 normal-sample tubes, 6 control tubes and 3 empty tubes gives 72 - 39 = 33.
                // The result goes below zero when the assays exceed the rotor, and is 0 whenever
                // no rotor is selected.
                var freePositions = 0;

                if (_worklistAssay.Count > 0)
                {
                    var numberOfNormalSamples = _worklistAssay
                        .SelectMany(wa => wa.WorklistSamples.Where(ws => ws.SampleType == SampleType.NormalSample))
                        .Sum(ws => ws.NumberOfTubes);
                    var numberOfNonTestSamples = _worklistAssay
                        .SelectMany(wa => wa.WorklistSamples.Where(ws => ws.SampleType == SampleType.Control))
                        .Sum(ws => ws.NumberOfTubes);
                    var numberOfEmptyTubes = _worklistAssay
                        .Where(wa => !ReferenceEquals(wa, _worklistAssay.Last())) //only last one can have an empty last tube
                        .SelectMany(wa => wa.WorklistSamples.Where(ws => !ws.IsNotEmptyTubeBetweenAssay))
                        .Sum(ws => ws.NumberOfTubes);

                    if (this._selectedRotorType != null)
                    {
                        freePositions = this._numberOfRotorTubes -
                                        (numberOfNormalSamples + numberOfNonTestSamples + numberOfEmptyTubes);
                    }
                }
                else if (this._selectedRotorType != null)
                {
                    freePositions = this._numberOfRotorTubes;
                }

                return freePositions;
            }
        }

        public double ReactionVolume
        {
            // Plain storage, written to the entity on save. Assigning it neither marks unsaved
            // changes nor revalidates.
            get { return _reactionVolume; }
            set { _reactionVolume = value; }
        }

        public bool IsAssayKitInformationValid
        {
            get { return _isAssayKitInformationValid; }
            set
            {
                // While IsKitInformationModified is true, every assignment, even of an unchanged
                // value, marks unsaved changes. Validation reruns only when the value actually
                // changes.
                if (IsKitInformationModified)
                {
                    AreUnsavedChangesPresent = true;
                }

                if (_isAssayKitInformationValid != value)
                {
                    _isAssayKitInformationValid = value;
                    this.ValidateWorklist();
                }
            }
        }

        public bool IsKitInformationModified
        {
            // Only stored; within this class it is read by IsAssayKitInformationValid and never
            // reset, not even by CreateInitialValues.
            get { return _isKitInformationModified; }
            set
            {
                if (_isKitInformationModified != value)
                {
                    _isKitInformationModified = value;
                }
            }
        }

        public bool IsConfirmationDialogAcceptedOnce
        {
            get { return _isConfirmationDialogAcceptedOnce; }
            set { _isConfirmationDialogAcceptedOnce = value; }
        }

        #endregion Properties

        #region Service methods

        [Tag("ServiceCall")]
        public void Initialize(WorklistEditorAction worklistEditorAction, int worklistId)
        {
            // The expiry-date setting comes from a freshly resolved service at every Initialize,
            // so a changed setting applies on the next load or reset. CurrentAction is set before
            // the dispatch because CreateInitialValues branches on it.
            _isExpiryDateRequired = _unityContainer.Resolve<IWorklistSettingsService>().RequireExpiryDate;
            this.CurrentAction = worklistEditorAction;
            WorklistId = worklistId;

            switch (worklistEditorAction)
            {
                case WorklistEditorAction.Create:
                    CreateNewWorklist();
                    break;

                case WorklistEditorAction.Duplicate:
                    DuplicateWorklist(worklistId);
                    break;

                case WorklistEditorAction.Modify:
                    ModifyWorklist(worklistId);
                    break;

                default:
                    // Any other action, Invalid included, throws, so ResetChanges after
                    // CancelEditingWorklist ends here. For Create, worklistId is stored but
                    // nothing is loaded with it.
                    throw new InvalidOperationException();
            }

            // Validation and the sample-list rebuild run again here after CreateInitialValues has
            // done both. For a duplicate, this second run is the one that sees the cleared name.
            this.ValidateWorklist();
            _sampleList.Clear();
            _sampleList.AddRange(_worklistAssay.SelectMany(wa => wa.WorklistSamples.Select(ws => ws)));
        }

        /// <summary>
        ///     Creates a new worklist
        /// </summary>
        private void CreateNewWorklist()
        {
            var emptyWorklist = new Worklist();
            emptyWorklist.Name = string.Empty;
            emptyWorklist.CreatorName = string.Empty;
            emptyWorklist.LastUsedDate = null;
            emptyWorklist.IsLocked = false;
            emptyWorklist.IsMarkedAsFinished = false;
            emptyWorklist.ReactionVolume = 0;

            // The unit of work is needed even for an empty worklist, because CreateInitialValues
            // reads rotor types and manual assay profiles from repositories. With CurrentAction
            // Create, the editor starts flagged as unsaved with empty date strings.
            using (_unitOfWorkFactory.Create())
            {
                CreateInitialValues(emptyWorklist);
            }
        }

        /// <summary>
        ///     Prepares modifying an existing worklist.
        /// </summary>
        private void ModifyWorklist(int worklistId)
        {
            using (_unitOfWorkFactory.Create())
            {
                // Because CurrentAction is Modify, CreateInitialValues fills the created, modified
                // and last-used strings and clears the unsaved flag.
                var existingWorklist = _worklistRepository.GetByIdPrefetched(worklistId);
                CreateInitialValues(existingWorklist);
            }
        }

        private void DuplicateWorklist(int worklistId)
        {
            // Create copy of existing worklist
            using (_unitOfWorkFactory.Create())
            {
                var worklist = _worklistRepository.GetByIdPrefetched(worklistId);
                // The loaded entity is unlocked, unmarked as finished and given no assay kits in
                // memory before CreateInitialValues, so the copy starts editable, not ready and
                // without kits. SaveChangedWorklist later loads and clones the source again
                // instead of using this instance.
                worklist.IsLocked = false;
                worklist.IsMarkedAsFinished = false;
                foreach (var worklistAssay in worklist.WorklistAssays)
                {
                    worklistAssay.AssayKit = null;
                }

                CreateInitialValues(worklist);
                WorklistDuplicateName = worklist.Name;
                // The backing field is written directly, so no validation runs here. The
                // validation inside CreateInitialValues saw the source name; the one at the end of
                // Initialize sees the empty name.
                _worklistName = string.Empty;
            }
        }

        private void SubscribeToChangedEvents()
        {
            // Each call adds one more handler to every current sample, so it has to be paired with
            // UnsubscribeFromChangedEvents. Editing methods detach before changing the lists,
            // because only samples still in the lists can be detached later.
            foreach (var worklistAssayTo in _worklistAssay)
            {
                foreach (var worklistSampleTo in worklistAssayTo.WorklistSamples)
                {
                    worklistSampleTo.PropertyChanged += OnWorklistPropertiesChanged;
                }
            }
        }

        private void UnsubscribeFromChangedEvents()
        {
            // Detaches only from samples currently in the lists; a sample already taken out of an
            // assay keeps whatever handler it had.
            foreach (var worklistAssayTo in _worklistAssay)
            {
                foreach (var worklistSampleTo in worklistAssayTo.WorklistSamples)
                {
                    worklistSampleTo.PropertyChanged -= OnWorklistPropertiesChanged;
                }
            }
        }

        [Tag("ServiceCall")]
        public void AddAssayToWorklist(AssayProfileKey assayProfileKey)
        {
            UnsubscribeFromChangedEvents();
            NotifySampleListChanging();
            using (_unitOfWorkFactory.Create())
            {
                // The assay and its kit information are both appended at the end, keeping the two
                // lists in step. WorklistAssayTO.Create receives the current rotor name and the
                // next running index. No empty-tube recomputation is done for the new assay.
                var assayProfile = _assayProfileRepository.GetByNameVersionAndMode(assayProfileKey);
                this._worklistAssay.Add(WorklistAssayTO.Create(assayProfile, SelectedRotorType, _worklistTubePositionIndex++));

                this._worklistAssayKitInformationTos.Add(WorklistAssayKitInformationTO.Create(assayProfile));
            }

            //Update the sample display with the new tube position and not empty tube information
            UpdateSampleAndTubeDisplayInformation();
            SubscribeToChangedEvents();
            NotifySampleListChanged();
        }

        [Tag("ServiceCall")]
        public void RemoveAssayFromWorklist(AssayProfileKey assayProfileKey)
        {
            UnsubscribeFromChangedEvents();
            NotifySampleListChanging();

            // Both indexes start at -1, meaning not found. An unknown key removes nothing from
            // either list, but the empty-tube steps and the display refresh below still run.
            var indexToRemoveWorklistAssayTo = -1;
            var indexToRemoveWorklistAssayKitInformationTo = -1;

            //Determine the indexes of the assay and the assay kit information to remove
            indexToRemoveWorklistAssayTo =
                this._worklistAssay.IndexOf(this._worklistAssay.FirstOrDefault(assay => assay.AssayProfileKey == assayProfileKey));

            if (indexToRemoveWorklistAssayTo >= 0)
            {
                this._worklistAssay.RemoveAt(indexToRemoveWorklistAssayTo);
                // After a removal the running index becomes the remaining count, e.g. 2 after
                // removing one of three assays.
                _worklistTubePositionIndex = _worklistAssay.Count;
            }

            // Kit information is found and removed by key, independently of the assay index.
            foreach (var item in this._worklistAssayKitInformationTos)
            {
                if (item.AssayProfileKey == assayProfileKey && item.AssayProfileKey == assayProfileKey)
                {
                    indexToRemoveWorklistAssayKitInformationTo = this._worklistAssayKitInformationTos.IndexOf(item);
                    break;
                }
            }

            if (indexToRemoveWorklistAssayKitInformationTo >= 0)
            {
                this._worklistAssayKitInformationTos.RemoveAt(indexToRemoveWorklistAssayKitInformationTo);
            }


            // Modify the empty tubes displayed above and below the removed assay.
            if (indexToRemoveWorklistAssayTo == 0 && _worklistAssay.Count > 0 && SelectedRotorType == _systemConstantsService.Rotor72WellTypeName)
            {
                _worklistAssay.ElementAt(0).HasStripTube = true;
                _worklistAssay.ElementAt(0).IsStripTubePatternEnable = false;
            }

            // Removing B (index 1) leaves C at index 1, which differs from the new count 2. C's
            // surroundings are then recomputed: the empty tubes of A above it, and those of C and
            // below.
            if (indexToRemoveWorklistAssayTo > 0 && indexToRemoveWorklistAssayTo != _worklistAssay.Count && SelectedRotorType == _systemConstantsService.Rotor72WellTypeName)
            {
                var followingAssay = _worklistAssay.ElementAtOrDefault(indexToRemoveWorklistAssayTo);
                this.ModifyEmptyTubesAboveToSelectedAssay(followingAssay);
                this.ModifyEmptyTubesAndBelowToSelectedAssay(followingAssay);
            }
            else if (indexToRemoveWorklistAssayTo == _worklistAssay.Count)
            {
                var lastAssay = _worklistAssay.ElementAtOrDefault(indexToRemoveWorklistAssayTo - 1);

                if (lastAssay != null)
                {
                    lastAssay.RemoveEmptyTube();
                    ModifyEmptyTubesAboveToSelectedAssay(lastAssay);
                }
            }

            UpdateSampleAndTubeDisplayInformation();
            SubscribeToChangedEvents();
            NotifySampleListChanged();
        }

        [Tag("ServiceCall")]
        public void MoveAssayUp(AssayProfileKey key)
        {
            // Nothing moves with fewer than two assays, an unknown key, or an assay that is
            // already first.
            if (key == null || _worklistAssay.Count < 2)
            {
                return;
            }

            var assayToMove = _worklistAssay.FirstOrDefault(wa => wa.AssayProfileKey == key);
            var index = _worklistAssay.IndexOf(assayToMove);

            if (index == 0 || index == -1 || assayToMove == null)
            {
                return;
            }
            //Check if assay kit information and worklist assay information can be moved because of empty tube logic

            var assayKitInformationTO = _worklistAssayKitInformationTos.First(k => k.AssayProfileKey == key);

            var indexKitinformation = _worklistAssayKitInformationTos.IndexOf(assayKitInformationTO);

            // The lookup above throws for a key without kit information, before any list changes.
            // From here the assay and its kit information each move one place up by their own
            // index, so the two lists stay in step.
            UnsubscribeFromChangedEvents();
            NotifySampleListChanging();
            _worklistAssay.RemoveAt(index);
            _worklistAssay.Insert(index - 1, assayToMove);

            // A move from index 1 to 0 resets the strip tubes of the new first two assays. Every
            // assay's empty tubes are then recomputed for the new order before
            // UpdateAssayStripTube refreshes the moved assay's neighbours and the tube positions.
            UpdateAssayStripTubeInfoAfterMovement(index, canAssayMovedUp: true);
            UpdateEmptyTubesBetweenAssays();

            // Move the assay kit information as well to the moved assay
            _worklistAssayKitInformationTos.RemoveAt(indexKitinformation);
            _worklistAssayKitInformationTos.Insert(indexKitinformation - 1, assayKitInformationTO);
            // Passing the list's own element makes the HasStripTube copy inside
            // UpdateAssayStripTube change nothing; only its recomputation and display refresh
            // matter here.
            UpdateAssayStripTube(assayToMove);
            SubscribeToChangedEvents();
            NotifySampleListChanged();
        }

        [Tag("ServiceCall")]
        public void MoveAssayDown(AssayProfileKey key)
        {
            if (key == null || _worklistAssay.Count < 2)
            {
                return;
            }

            var assayToMove = _worklistAssay.FirstOrDefault(wa => wa.AssayProfileKey == key);
            var index = _worklistAssay.IndexOf(assayToMove);

            // Nothing moves with fewer than two assays, an unknown key, or an assay that is
            // already last.
            if (index == _worklistAssay.Count - 1 || index == -1 || assayToMove == null)
            {
                return;
            }
            //Check if assay kit information and worklist assay information can be moved because of empty tube logic

            var assayKitInformationTO = _worklistAssayKitInformationTos.First(k => k.AssayProfileKey == key);

            var indexKitinformation = _worklistAssayKitInformationTos.IndexOf(assayKitInformationTO);

            UnsubscribeFromChangedEvents();
            NotifySampleListChanging();
            _worklistAssay.RemoveAt(index);
            _worklistAssay.Insert(index + 1, assayToMove);
            // Without canAssayMovedUp, only a move from index 0 triggers the strip-tube reset. For
            // example, moving the first assay down gives the assay that rose to the top the strip
            // tube.
            UpdateAssayStripTubeInfoAfterMovement(index);
            UpdateEmptyTubesBetweenAssays();

            // Move the assay kit information as well to the moved assay
            _worklistAssayKitInformationTos.RemoveAt(indexKitinformation);
            _worklistAssayKitInformationTos.Insert(indexKitinformation + 1, assayKitInformationTO);
            UpdateAssayStripTube(assayToMove);
            SubscribeToChangedEvents();
            NotifySampleListChanged();
        }

        [Tag("ServiceCall")]
        public void UpdateAssayStripTube(WorklistAssayTO worklistAssayTO)
        {
            // The assay is found by key and takes HasStripTube from the given object; then the
            // assay above it, and everything from it downward, are recomputed and positions
            // refreshed. Unlike the list-editing methods, it neither detaches handlers nor raises
            // the sample list events itself. It always marks unsaved changes through
            // UpdateSampleAndTubeDisplayInformation.
            var assayControllerToUpdate = _worklistAssay.FirstOrDefault(wl => wl.AssayProfileKey == worklistAssayTO.AssayProfileKey);

            if (assayControllerToUpdate != null)
            {
                assayControllerToUpdate.HasStripTube = worklistAssayTO.HasStripTube;
            }

            this.ModifyEmptyTubesAboveToSelectedAssay(assayControllerToUpdate);
            this.ModifyEmptyTubesAndBelowToSelectedAssay(assayControllerToUpdate);
            UpdateSampleAndTubeDisplayInformation();
        }

        private void UpdateAssayStripTubeInfoAfterMovement(int index, bool canAssayMovedUp = false)
        {
            if (SelectedRotorType == _systemConstantsService.Rotor72WellTypeName)
            {
                // && binds tighter than ||, so this means index 0 (the first assay moved down) or
                // index 1 with canAssayMovedUp (the second assay moved to the top). In both cases
                // the first two places changed owners, and the move guards ensure at least two
                // assays exist.
                if (index == 0 || index == 1 && canAssayMovedUp)
                {
                    // update the top stip tube display info
                    var firstAssay = _worklistAssay.ElementAt(0);
                    var secondAssai = _worklistAssay.ElementAt(1);
                    firstAssay.HasStripTube = true;
                    firstAssay.IsStripTubePatternEnable = false;
                    secondAssai.HasStripTube = false;
                    secondAssai.IsStripTubePatternEnable = true;
                }
            }
        }

        private void UpdateEmptyTubesBetweenAssays()
        {
            // Only the 72-well rotor gets empty strip tubes between assays. For each assay with a
            // successor that has a strip tube, the number passed is the sum of NumberOfTubes over
            // the WorklistSamples of every assay above that successor, e.g. 10 + 6 = 16 when the
            // first two assays hold 10 and 6. The last assay gets the tubes above it plus its own,
            // but only when some assay from index 1 on has a strip tube.
            if (SelectedRotorType == _systemConstantsService.Rotor72WellTypeName)
            {
                for (var i = 0; i < _worklistAssay.Count; i++)
                {
                    var curentAssayTo = _worklistAssay.ElementAt(i);
                    var nextAssayTo = _worklistAssay.ElementAtOrDefault(i + 1);

                    //Determine if the current assay tube has not empty tube information from the next assay
                    if (nextAssayTo != null)
                    {
                        if (nextAssayTo.HasStripTube)
                        {
                            curentAssayTo.AddEmptyTubes(CalculateTotalNumberOfTubesAboveToAssay(this._worklistAssay.IndexOf(nextAssayTo)));
                        }
                        else
                        {
                            curentAssayTo.RemoveEmptyTube();
                        }
                    }
                    else
                    {
                        // Modify last assay strip tube consider previous strip tube or not
                        if (VerifyAnyAssayHasStripTubeInList())
                        {
                            curentAssayTo.RemoveEmptyTube();
                            // RemoveEmptyTube runs before this sum, so any entry that call removes
                            // from the assay is not counted in its own total.
                            var totalNumberOfSampleInAssay = curentAssayTo.WorklistSamples.Sum(sample => sample.NumberOfTubes);
                            curentAssayTo.AddEmptyTubes(
                                this.CalculateTotalNumberOfTubesAboveToAssay(this._worklistAssay.IndexOf(curentAssayTo)) +
                                totalNumberOfSampleInAssay);
                        }
                        else
                        {
                            curentAssayTo.RemoveEmptyTube();
                        }
                    }
                }
            }
        }

        private void ModifyEmptyTubesAboveToSelectedAssay(WorklistAssayTO assayToChange)
        {
            // Only the direct neighbour above is touched. It gets the tubes of all assays above
            // the given one when that assay has a strip tube, and loses its empty tube when it has
            // none. The first assay, or one not in the list, has no neighbour above, so nothing
            // changes; no rotor check is made here.
            var upperAssayTo = _worklistAssay.ElementAtOrDefault(_worklistAssay.IndexOf(assayToChange) - 1);

            if (upperAssayTo != null)
            {
                if (assayToChange.HasStripTube)
                {
                    var numberOfTubes = CalculateTotalNumberOfTubesAboveToAssay(this._worklistAssay.IndexOf(assayToChange));
                    upperAssayTo.AddEmptyTubes(numberOfTubes);
                }
                else
                {
                    upperAssayTo.RemoveEmptyTube();
                }
            }
        }

        private void ModifyEmptyTubesAndBelowToSelectedAssay(WorklistAssayTO assayToChange)
        {
            // Walks from the given assay to the end. Each assay with a successor first drops its
            // empty tube; if the successor has a strip tube, it then gets the tubes above it plus
            // its own tubes counted after the drop, e.g. 10 above and 6 own gives 16. The last
            // assay gets the same kind of total only when some assay from index 1 on has a strip
            // tube.
            for (var i = this._worklistAssay.IndexOf(assayToChange); i < _worklistAssay.Count; i++)
            {
                var curentAssayTo = _worklistAssay.ElementAtOrDefault(i);
                var nextAssayTo = _worklistAssay.ElementAtOrDefault(i + 1);

                //Determine if the current assay tube has not empty tube information from the next assay
                if (nextAssayTo != null)
                {
                    curentAssayTo.RemoveEmptyTube();

                    if (nextAssayTo.HasStripTube)
                    {
                        var numberOfTubes = CalculateTotalNumberOfTubesAboveToAssay(this._worklistAssay.IndexOf(curentAssayTo));
                        var numberOfSamples = curentAssayTo.WorklistSamples.Sum(s => s.NumberOfTubes);
                        curentAssayTo.AddEmptyTubes(numberOfTubes + numberOfSamples);
                    }
                }
                else
                {
                    // Verify for empty strip tube in all assays. Previous assay have strip tube or not.
                    if (VerifyAnyAssayHasStripTubeInList())
                    {
                        curentAssayTo.RemoveEmptyTube();
                        var numberOfTubes = CalculateTotalNumberOfTubesAboveToAssay(this._worklistAssay.IndexOf(curentAssayTo));
                        var numberOfSamples = curentAssayTo.WorklistSamples.Sum(s => s.NumberOfTubes);
                        curentAssayTo.AddEmptyTubes(numberOfTubes + numberOfSamples);
                    }
                    else
                    {
                        curentAssayTo.RemoveEmptyTube();
                    }
                }
            }
        }

        private bool VerifyAnyAssayHasStripTubeInList()
        {
            // Index 0 is skipped. RemoveAssayFromWorklist and
            // UpdateAssayStripTubeInfoAfterMovement set HasStripTube on the assay that ends up
            // first. Zero or one assay gives false.
            var verifyResult = false;

            for (var i = 1; i < _worklistAssay.Count; i++)
            {
                var curentAssayTo = _worklistAssay.ElementAt(i);
                if (curentAssayTo.HasStripTube)
                {
                    verifyResult = true;
                    break;
                }
            }

            return verifyResult;
        }

        private int CalculateTotalNumberOfTubesAboveToAssay(int assayIndex)
        {
            // Sums NumberOfTubes over all WorklistSamples of the assays before assayIndex,
            // empty-tube entries included. Index 0 or a negative index gives 0; an index past the
            // end sums every assay, because ElementAtOrDefault returns null beyond the list.
            var numberOfTubes = 0;

            for (var j = 0; j < assayIndex; j++)
            {
                var tempWorklistAssayTo = _worklistAssay.ElementAtOrDefault(j);

                if (tempWorklistAssayTo != null)
                {
                    numberOfTubes += tempWorklistAssayTo.WorklistSamples.Sum(sample => sample.NumberOfTubes);
                }
            }

            return numberOfTubes;
        }

        /// <param name="assayProfileKey"></param>
        /// <param name="changedNumberOfTestSamples"></param>
        [Tag("ServiceCall")]
        public void ChangeNumberOfTestSamples(AssayProfileKey assayProfileKey, int? changedNumberOfTestSamples)
        {
            // Lifted comparisons with null are false, so a null count skips the first branch and
            // reaches the second only through !HasValue. The assay is found with First, which
            // throws for an unknown key.
            UnsubscribeFromChangedEvents();
            NotifySampleListChanging();

            var tobeChanged = _worklistAssay.First(wa => wa.AssayProfileKey == assayProfileKey);

            var numberOfTestSample = tobeChanged.WorklistSamples.Count(ws => ws.SampleType == SampleType.NormalSample);

            if (changedNumberOfTestSamples > numberOfTestSample)
            {
                // Only the difference is added, e.g. going from 3 to 5 normal samples inserts two.
                // The unit of work covers the profile lookup in AddTestSamplesToAssay.
                var tobeAdded = changedNumberOfTestSamples - numberOfTestSample;
                using (_unitOfWorkFactory.Create())
                {
                    AddTestSamplesToAssay(tobeChanged, tobeAdded);
                }
            }
            else if (changedNumberOfTestSamples < numberOfTestSample || !changedNumberOfTestSamples.HasValue)
            {
                var items = tobeChanged.WorklistSamples.Where(ws => ws.SampleType == SampleType.NormalSample).ToList();

                // The list holds the samples to delete, so removing its first k entries keeps the
                // first k normal samples. Example: 5 samples and a new count of 2 deletes the last
                // three. A count of 0, a negative count or null deletes all of them.
                if (changedNumberOfTestSamples.HasValue && changedNumberOfTestSamples > 0)
                {
                    items.RemoveRange(0, changedNumberOfTestSamples.Value);
                }

                foreach (var worklistSampleTo in items)
                {
                    tobeChanged.WorklistSamples.Remove(worklistSampleTo);
                }
            }

            // Null stays null instead of becoming 0. CreateWorklistAssay turns NumberOfSamples !=
            // null into NumberOfSamplesHasBeenEdited, so any numeric entry, 0 included, counts as
            // edited.
            tobeChanged.NumberOfSamples = changedNumberOfTestSamples == null
                ? (int?)null
                : tobeChanged.WorklistSamples.Count(ws => ws.SampleType == SampleType.NormalSample);

            // A single assay has no neighbours to adjust. With more than one, the recomputation
            // runs for any rotor type.
            if (_worklistAssay.Count > 1)
            {
                this.ModifyEmptyTubesAboveToSelectedAssay(tobeChanged);
                this.ModifyEmptyTubesAndBelowToSelectedAssay(tobeChanged);
            }

            UpdateSampleAndTubeDisplayInformation();
            SubscribeToChangedEvents();
            NotifySampleListChanged();
        }

        /// <summary>
        ///     Notifies the subscribers of the sample list has changed
        /// </summary>
        private void NotifySampleListChanged()
        {
            if (SampleListContentChanged != null)
            {
                SampleListContentChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Will be call in right before we going modify the sample list.
        /// </summary>
        private void NotifySampleListChanging()
        {
            if (SampleListContentChanging != null)
            {
                SampleListContentChanging(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     This method is called to update the properties of the selected worklist after it has been changed
        /// </summary>
        /// <param name="assayProfileKey"></param>
        /// <param name="expiryDate"></param>
        /// <param name="lotNumber"></param>
        /// <param name="materialNumber"></param>
        [Tag("ServiceCall")]
        public void ChangeBarcodeParts(AssayProfileKey assayProfileKey, DateTime? expiryDate,
            string lotNumber, string materialNumber)
        {
            var worklistAssayTO = _worklistAssay.First(wa => wa.AssayProfileKey == assayProfileKey);


            if (expiryDate == null)
            {
                worklistAssayTO.KitExpiryDate = null;
            }
            else
            {
                // correct the expirydate with 00:00:00,then we do +1 day -1 sec to make sure that the expirydate will always be valid for a day 23:59:59
                var expiry = expiryDate.Value;

                // Only exact midnight values are moved: 00:00:00 becomes 23:59:59 of the same day,
                // while 14:30:00 is kept. Milliseconds are not checked, so 00:00:00.500 also
                // moves, to 23:59:59.500. The assay found by key with First must exist.
                if (expiry.Hour == 0 && expiry.Minute == 0 && expiry.Second == 0)
                {
                    worklistAssayTO.KitExpiryDate = expiry.AddDays(1).AddSeconds(-1);
                }
                else
                {
                    worklistAssayTO.KitExpiryDate = expiry;
                }
            }

            worklistAssayTO.LotNumber = lotNumber;
            worklistAssayTO.MaterialNumber = materialNumber;

            // The unsaved flag is set before validation, so content-changed subscribers run before
            // WorklistValidationChanged.
            AreUnsavedChangesPresent = true;
            ValidateWorklist();
        }

        /// <summary>
        ///     This method ensures the that all non persistent data, like sample color and profile color, will be reset
        ///     to their current persistent value. Furthermore, the reset will setup again all change events,
        ///     the save button and validate the worklist.
        /// </summary>
        [Tag("ServiceCall")]
        public void ResetChanges()
        {
            // Reloads from the repository using the current action and id, dropping all in-memory
            // edits. After a save these are Modify and the saved id, so a reset returns to the
            // saved state. Handlers are first detached from the samples about to be discarded.
            UnsubscribeFromChangedEvents();
            Initialize(CurrentAction, WorklistId);
            SubscribeToChangedEvents();
            NotifyOfResetAndSave();
        }

        /// <summary>
        ///     Build a new worklist and save it to the database.
        /// </summary>
        [Tag("ServiceCall")]
        public void SaveChangedWorklist()
        {
            // Handlers stay detached during the save; CreateInitialValues at the end attaches them
            // to the reloaded samples.
            UnsubscribeFromChangedEvents();
            using (var uow = this._unitOfWorkFactory.Create())
            {
                Worklist worklist;
                string currentWorlistName = string.Empty;

                // Create starts a fresh entity with Id 0, stamped with the current user, session
                // mode and UTC time. Modify updates the stored entity. Duplicate clones the source
                // still identified by WorklistId and keeps the source name for the audit message.
                switch (this.CurrentAction)
                {
                    case WorklistEditorAction.Create:
                        worklist = new Worklist()
                        {
                            Id = 0,
                            CreationDate = _dateTime.Now.ToUniversalTime(),// to ensure all databases got datetime in DateTimeKind.Utc
                            CreatorName = _sessionController.CurrentSession.CurrentUser.UserName,
                            LastUsedDate = null,
                            LastUserName = string.Empty,
                            ApplicationMode = _sessionController.CurrentSession.Mode,
                            Source = WorklistSource.Manual,
                            WorklistRunStatus = WorklistRunStatus.Waiting,
                        };
                        break;

                    case WorklistEditorAction.Modify:
                        worklist = this._worklistRepository.GetByIdPrefetched(this.WorklistId);
                        currentWorlistName = worklist.Name;
                        break;

                    case WorklistEditorAction.Duplicate:
                        worklist = this._worklistRepository.GetByIdPrefetched(this.WorklistId)
                            .DeepCloneWithoutPersistenceInformation();
                        currentWorlistName = worklist.Name;

                        worklist.CreationDate = _dateTime.Now.ToUniversalTime(); // to ensure all databases got datetime in DateTimeKind.Utc
                        worklist.CreatorName = _sessionController.CurrentSession.CurrentUser.UserName;
                        worklist.LastUsedDate = null;
                        worklist.WorklistRunStatus = WorklistRunStatus.Waiting;
                        worklist.LastUserName = string.Empty;
                        worklist.ApplicationMode = _sessionController.CurrentSession.Mode;
                        worklist.Source = WorklistSource.Manual;
                        break;

                    default:
                        throw new InvalidOperationException();
                }

                // Editor values overwrite whatever the entity held; IsLocked is the inverse of
                // IsWorklistEditable.
                worklist.Name = this.WorklistName;
                worklist.IsLocked = !this.IsWorklistEditable;
                worklist.IsMarkedAsFinished = this.IsWorklistReadyToBeExecuted;
                worklist.ReactionVolume = this._reactionVolume;
                worklist.RotorTypeName = this._selectedRotorType;
                worklist.ExternalOrderID = (this.ExternalOrderId);
                // Tubes and assays are rebuilt from the transfer objects, each collection cleared
                // first: tubes first, then assays with kits and samples.
                this.CreateWorklistTubesOnSave(worklist);
                this.CreateWorklistAssaysOnSave(worklist);
                // A failing model validation is only logged; the save goes ahead either way.
                this.ValidateWorklistObjectOnSave(worklist);

                using (var transaction = uow.StartTransaction())
                {
                    // Last-modified stamps are set inside the transaction. The audit message
                    // depends on the action, and a Modify under a new name is logged as a rename
                    // with the old and new names.
                    worklist.LastModifiedDate = _dateTime.Now.ToUniversalTime(); // to ensure all databases got datetime in DateTimeKind.Utc
                    worklist.LastModifierName = _sessionController.CurrentSession.CurrentUser.UserName;
                    this._worklistRepository.SaveOrUpdate(worklist);
                    if (CurrentAction == WorklistEditorAction.Create)
                    {
                        RalsatraMessage logMessage = new RalsatraMessage(LM.WorklistEditorController_WorklistCreated_adt, new object[] { worklist.Name });
                        this.GetIdentAuditTrailLoggerDevelopmentPurpose().Log(AuditTrailContext.WorklistManagement, logMessage);
                    }
                    else if (CurrentAction == WorklistEditorAction.Duplicate)
                    {
                        RalsatraMessage logMessage =
                            new RalsatraMessage(LM.WorklistEditorController_WorklistDuplicated_adt,
                                new object[] { worklist.Name, currentWorlistName });
                        this.GetIdentAuditTrailLoggerDevelopmentPurpose().Log(AuditTrailContext.WorklistManagement, logMessage);
                    }
                    else if (CurrentAction == WorklistEditorAction.Modify)
                    {
                        if (worklist.Name == currentWorlistName)
                        {
                            RalsatraMessage logMessage = new RalsatraMessage(LM.WorklistEditorController_WorklistUpdated_adt, new object[] { worklist.Name });
                            this.GetIdentAuditTrailLoggerDevelopmentPurpose().Log(AuditTrailContext.WorklistManagement, logMessage);
                        }
                        else
                        {
                            RalsatraMessage logMessage = new RalsatraMessage(LM.WokrlistEditorController_WorklistRenamed_adt, new object[] { currentWorlistName, worklist.Name });
                            this.GetIdentAuditTrailLoggerDevelopmentPurpose().Log(AuditTrailContext.WorklistManagement, logMessage);
                        }
                    }

                    transaction.Commit();

                    // After commit the saved record becomes the one being modified: later saves
                    // update it, and name uniqueness accepts its own name. CreateInitialValues
                    // reloads the display strings, clears the unsaved flag and disables reset.
                    this.WorklistId = worklist.Id;
                    this.CurrentAction = WorklistEditorAction.Modify;
                    CreateInitialValues(worklist);
                }
                this._logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Setup, new RalsatraMessage(LM.SetupRunController_WorklistModifyAuditTrailMessage, new object[]
                {
                    worklist.Name,
                    this._sessionController.CurrentSession.CurrentUser.UserName
                }));
            }

            NotifyOfResetAndSave();
        }

        /// <summary>
        ///     This method will change only the internal stage, if the mode "Edit" was done
        /// </summary>
        [Tag("ServiceCall")]
        public void CancelEditingWorklist()
        {
            // Clears the backing field without raising events. With CurrentAction Invalid,
            // OnPersistenceCheck stays silent. ResetChanges, or any validation that reaches
            // ValidateNewWorklistName, throws until Initialize is called again.
            _areUnsavedChangesPresent = false;
            CurrentAction = WorklistEditorAction.Invalid;
        }

        /// <summary>
        ///     Executes a validation and returns the result of assay in worklist.
        /// </summary>
        /// <param name="validationResults">ValidationResults where ValidationResult of the list is added.</param>
        /// <exception cref="ArgumentNullException">If validation result is null.</exception>
        [Tag("ServiceCall")]
        public void GetAssaysValidationResults(ValidationResults validationResults)
        {
            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }

            // With no assays a single error is added and the remaining checks are skipped, so no
            // capacity warning can appear.
            if (_worklistAssay.Count <= 0)
            {
                var worklistContainsNoAssay = new RalsatraMessage(EP.WorklistEditorController_WorklistContainsNoAssay_val);
                validationResults.AddResult(new ValidationResult(worklistContainsNoAssay, null, string.Empty, Constants.ErrorTag,
                            null));
                return;
            }

            var numberOfSamples = 0;

            // Every entry counts toward capacity, empty-tube entries included. Each assay that is
            // not Activated adds its own warning carrying its name and version.
            foreach (var worklistAssayTo in this._worklistAssay)
            {
                numberOfSamples += worklistAssayTo.WorklistSamples.Sum(ws => ws.NumberOfTubes);

                if (worklistAssayTo.ActivationState != ActivationState.Activated)
                {
                    var worklistContainsDeactivatedAssay =
                        new RalsatraMessage(EP.WorklistEditorController_WorklistContainsDeactivatedAssay_val,
                            new object[] { worklistAssayTo.AssayProfileKey.AssayProfileName, worklistAssayTo.AssayProfileKey.AssayProfileVersion });
                    validationResults.AddResult(new ValidationResult(worklistContainsDeactivatedAssay, null, string.Empty,
                        Constants.WarningTag, null));
                }
            }

            // Capacity overflow is only a warning, but ValidateWorklist treats warnings as invalid
            // too. With no rotor selected the tube count is 0, so any tube triggers it; 80 tubes
            // on a 72-tube rotor do as well.
            if (numberOfSamples > _numberOfRotorTubes)
            {
                var rotorCapacityExceeded = new RalsatraMessage(EP.WorklistEditorController_RotorCapacityExceeded_val);
                validationResults.AddResult(new ValidationResult(rotorCapacityExceeded, null, string.Empty,
                    Constants.WarningTag, null));
            }
        }

        /// <summary>
        ///     Executes validation of the kit information for assays and return the list of assay where kit information isn't
        ///     valid.
        /// </summary>
        /// <param name="validationResults">ValidationResults where ValidationResult of the list is added.</param>
        /// <exception cref="ArgumentNullException">If validation result is null.</exception>
        [Tag("ServiceCall")]
        public void GetKitInformationValidationResult(ValidationResults validationResults)
        {
            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }

            if (WorklistAssayKitInformationList.Count() > 0)
            {
                foreach (var worklistAssayKitInformationTo in WorklistAssayKitInformationList)
                {
                    // Each entry is validated by the import plugin resolved from its PluginKey.
                    // Only results tagged as error or warning are passed on; any others are
                    // dropped.
                    var results = this._unityContainer.Resolve<IPluginManager>()
                        .Resolve<IPluginWorklistImportService>(worklistAssayKitInformationTo.PluginKey)
                        .ValidateAssayKitInformation(worklistAssayKitInformationTo);

                    validationResults.AddAllResults(results.Where(result => result.Tag == Constants.ErrorTag || result.Tag == Constants.WarningTag));
                }
            }
        }

        /// <summary>
        ///     Executes validation of the sample and returns the list of samples in a worklist which isn't valid.
        /// </summary>
        /// <param name="validationResults">ValidationResults where ValidationResult of the list is added.</param>
        /// <exception cref="ArgumentNullException">If validation result is null.</exception>
        [Tag("ServiceCall")]
        public void GetSamplesValidationResults(ValidationResults validationResults)
        {
            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }
            else
            {
                // Duplicate-identifier checking runs first, attaching results keyed
                // "SampleIdentifier" to samples before each sample's own Validate below.
                ValidateSampleForReplication();
            }

            foreach (var assay in WorklistAssayList)
            {
                foreach (var sample in assay.WorklistSamples)
                {
                    var sampleValidationResult = sample.Validate();

                    // The scan stops at the first sample with any result, so at most one sample
                    // message is added. It is the identifier message when a result is keyed
                    // "SampleIdentifier", otherwise the comment-length message.
                    if (sampleValidationResult.Count > 0)
                    {
                        if (sampleValidationResult.Count(sv => sv.Key == "SampleIdentifier") > 0)
                        {
                            var samplesIdError = new RalsatraMessage(EP.WorklistSample_Validation_SampleId);
                            validationResults.AddResult(new ValidationResult(samplesIdError, null, string.Empty,
                                Constants.ErrorTag, null));
                        }
                        else
                        {
                            var samplesCommentLengthError =
                                new RalsatraMessage(EP.WorklistSample_Validation_CommentLength);
                            validationResults.AddResult(new ValidationResult(samplesCommentLengthError, null,
                                string.Empty,
                                Constants.ErrorTag, null));
                        }

                        return;
                    }
                }
            }
        }

        [Tag("ServiceCall")]
        public void GetPropertiesValidationResults(ValidationResults validationResults)
        {
            if (validationResults == null)
            {
                throw new ArgumentNullException("validationResults");
            }

            // Name checks, then the external order id, both into the same results.
            this.ValidateWorklistName(validationResults);
            this.ValidateExternalOrderId(validationResults);
        }

        [Tag("ServiceCall")]
        public string CreateDefaultWorklistName()
        {
            // Builds a name from the worklist settings and the current user name; WorklistName is
            // not assigned.
            return DefaultNameGenerator.GenerateDefaultWorklistName(new NameGeneratorTO
            {
                UserDefinedString = this._worklistSettingsService.UserDefinedWorklistName,
                UseDate = this._worklistSettingsService.ShouldAllowDate,
                UseTime = this._worklistSettingsService.ShouldAllowTime,
                UseOperatorName = this._worklistSettingsService.ShouldAllowOperator,
                OperatorName = this._sessionController.CurrentSession.CurrentUser.UserName
            });
        }

        /// <summary>
        ///     This event handler is called whenever any of the samples in the current worklist is modified
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnWorklistPropertiesChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsValid")
            {
                // A sample's IsValid change only triggers revalidation. Handlers are detached
                // meanwhile, so PropertyChanged events raised during the validation pass are not
                // handled by this method.
                UnsubscribeFromChangedEvents();

                //This is needed to update the number of free positions.
                ValidateWorklist();

                SubscribeToChangedEvents();
            }

            if (e.PropertyName == "ShortName" || e.PropertyName == "NumberOfSamples" ||
                e.PropertyName == "StripTubeColor" || e.PropertyName == "StraightTubeColor" ||
                e.PropertyName == "SampleIdentifier" || e.PropertyName == "Comment" ||
                e.PropertyName == "SampleColor" || e.PropertyName == "LineStyle")
            {
                // Edits to the listed properties also mark unsaved changes; other property names
                // are ignored.
                AreUnsavedChangesPresent = true;

                UnsubscribeFromChangedEvents();

                //This is needed to update the number of free positions.
                ValidateWorklist();

                SubscribeToChangedEvents();
            }
        }

        /// <summary>
        ///     This event handler is called in case the user tries to leave the current work area.
        /// </summary>
        /// <param name="eventargs">
        ///     Used to add more information about the unsaved changes and to avoid the user to leave the
        ///     work area
        /// </param>
        private void OnPersistenceCheck(PersistenceCheckEventArgs eventargs)
        {
            // Reports only while unsaved changes exist and an action is active. Duplicate uses the
            // Modify dialog title.
            if (AreUnsavedChangesPresent && CurrentAction != WorklistEditorAction.Invalid)
            {
                if (this.CurrentAction == WorklistEditorAction.Create)
                {
                    eventargs.AddDialog(LP.CreateWorkList_UnsavedChangesDialog_Title);
                }
                else
                {
                    eventargs.AddDialog(LP.ModifyWorkList_UnsavedChangesDialog_Title);
                }
            }
        }

        /// <summary>
        ///     Initializes all properties of the worklist editor dependent of the worklist.
        ///     After the initialization, the AreUnsaveChangesPresent is false when an existing worklist is modified,
        ///     because the data reflects the persistent datas.
        /// </summary>
        private void CreateInitialValues(Worklist worklist)
        {
            // Display strings are filled only for Modify, each as local short date, short time and
            // user name; other actions show empty strings.
            this._worklistTubePositionIndex = 0;

            if (CurrentAction == WorklistEditorAction.Modify)
            {
                this._worklistCreated = worklist.CreationDate.ToLocalTime().ToShortDateString() + " " +
                                        worklist.CreationDate.ToLocalTime().ToShortTimeString() + " " +
                                        worklist.CreatorName;
                this._worklistModified = worklist.LastModifiedDate.ToLocalTime().ToShortDateString() + " " +
                                         worklist.LastModifiedDate.ToLocalTime().ToShortTimeString() + " " +
                                         worklist.LastModifierName;
                if (worklist.LastUsedDate != null)
                {
                    var lastUsedDate = worklist.LastUsedDate.Value;
                    this._worklistLastUsed = lastUsedDate.ToLocalTime().ToShortDateString() + " " +
                                             lastUsedDate.ToLocalTime().ToShortTimeString() + " " +
                                             worklist.LastUserName;
                }
                else
                {
                    this._worklistLastUsed = string.Empty;
                }
            }
            else
            {
                this._worklistCreated = string.Empty;
                this._worklistModified = string.Empty;
                this._worklistLastUsed = string.Empty;
            }

            // Fields are written directly, so no setter validates or raises events during the
            // load. Rotor details come before assay details, because WorklistAssayTO.Create takes
            // SelectedRotorType and tube tagging needs _numberOfRotorTubes.
            this._worklistName = worklist.Name;
            this._externalOrderId = worklist.ExternalOrderID;
            this._reactionVolume = worklist.ReactionVolume;
            this._isWorklistEditable = !worklist.IsLocked;
            this._isWorklistReadyToBeExecuted = worklist.IsMarkedAsFinished;
            this.InitializeRotorTypeDetails(worklist);

            this.InitializeWorklistAssayDetails(worklist);

            // Modify starts clean. Create and Duplicate start as unsaved, so OnPersistenceCheck
            // reports them if the user leaves before saving.
            if (CurrentAction == WorklistEditorAction.Modify)
            {
                this._areUnsavedChangesPresent = false;
            }
            else
            {
                this._areUnsavedChangesPresent = true;
            }

            this._isResetButtonEnabled = false;
            this.InitializeWorklistSampleList();
            SubscribeToChangedEvents();
            ValidateWorklist();
        }

        private void InitializeRotorTypeDetails(Worklist worklist)
        {
            // Both rotor lists are refilled from the repository on every load.
            _rotorTypes.Clear();
            _rotorTypes.AddRange(this._rotorTypeRepository.GetAll().ToList());

            _rotorTypeList.Clear();
            _rotorTypeList.AddRange(_rotorTypes.Select(rt => rt.Name).ToList());

            // A stored rotor name must exist among the loaded types, or First throws. When the
            // worklist has no rotor name, the previous selection and its tube count are left
            // unchanged.
            if (!string.IsNullOrEmpty(worklist.RotorTypeName))
            {
                this.SelectedRotorType = _rotorTypeList.First(rt => rt == worklist.RotorTypeName);
            }
        }

        private void InitializeWorklistSampleList()
        {
            this._sampleList.Clear();
            this._sampleList.AddRange(this._worklistAssay.SelectMany(wa => wa.WorklistSamples.Select(ws => ws)));
        }

        /// <summary>
        ///     Load the assays and their kit information for the current worklist.
        /// </summary>
        /// <param name="worklist"></param>
        private void InitializeWorklistAssayDetails(Worklist worklist)
        {
            // Only manual profiles of the session mode are offered. Each stored assay is matched
            // to one of them with First, so a stored assay whose profile is not among them makes
            // the load throw.
            var realmanualAssyProfiles =
                this._assayProfileRepository.GetAllManualAssayProfiles(_sessionController.CurrentSession.Mode);

            var assayProfileTOs = realmanualAssyProfiles.Select(AssayProfileTO.Create).ToList();
            _assayProfileList.Clear();
            _assayProfileList.AddRange(assayProfileTOs);
            _worklistAssay.Clear();
            _worklistAssayKitInformationTos.Clear();

            if (worklist.WorklistAssays != null && worklist.WorklistAssays.Count() > 0)
            {
                var worklistAssayTO = worklist.WorklistAssays.Select(
                        wa => WorklistAssayTO.Create(wa,
                            realmanualAssyProfiles.First(ap => ap.AssayProfileKey == wa.AssayProfileKey), this.SelectedRotorType,
                            this._worklistTubePositionIndex++)).ToList();
                _worklistAssay.AddRange(worklistAssayTO);
                // Empty tubes between assays are set right after the assays are added and before
                // tube tagging, and only for the 72-well rotor.
                this.UpdateEmptyTubesBetweenAssays();

                var tobeAdded = worklist.WorklistAssays.Select(
                    wa => WorklistAssayKitInformationTO.Create(wa,
                        realmanualAssyProfiles.First(ap => ap.AssayProfileKey == wa.AssayProfileKey))).ToList();
                _worklistAssayKitInformationTos.AddRange(tobeAdded);

                // The ready flag is cleared directly, without events, when any assay is not
                // activated. With the expiry setting on, it is also cleared when any kit has no
                // expiry date or one already past.
                if (_worklistAssay.Count(wa => !(wa.ActivationState == ActivationState.Activated)) > 0)
                {
                    _isWorklistReadyToBeExecuted = false;
                }

                if (_isExpiryDateRequired)
                {
                    if (_worklistAssay.Count(wa => !wa.KitExpiryDate.HasValue) > 0
                        || _worklistAssay.Count(wa => wa.KitExpiryDate < _dateTime.Now) > 0)
                    {
                        _isWorklistReadyToBeExecuted = false;
                    }
                }

                this.TagSamplesWithTubeInformation(worklist);
            }
        }

        /// <summary>
        ///     This method synchronized the worklist sample with the tube position of the worklist.
        /// </summary>
        /// <param name="worklist"></param>
        private void TagSamplesWithTubeInformation(Worklist worklist)
        {
            // Positions are 1-based and run consecutively across all assays in list order, each
            // entry taking NumberOfTubes slots: entries of 2, 3 and 1 tubes get 1-2, 3-5 and 6.
            // SetUpstremStatus does nothing for the null passed after edits.
            var currentPosition = 1;

            //Call it when you try to load an existing worklist for the first time
            SetUpstremStatus(worklist);

            foreach (var worklistAssayTo in this._worklistAssay)
            {
                foreach (var worklistSampleTo in worklistAssayTo.WorklistSamples)
                {
                    if (this._selectedRotorType != null && this._numberOfRotorTubes >= currentPosition)
                    {
                        // When loading, a position is kept only if the stored worklist has a tube
                        // there; otherwise 0 is recorded. After edits (null worklist), positions
                        // are assigned directly.
                        if (worklist != null && worklist.WorklistTubes != null)
                        {
                            var range = Enumerable.Range(currentPosition, worklistSampleTo.NumberOfTubes).Select(i => i);
                            worklistSampleTo.TubePositions.Clear();

                            foreach (var i in range)
                            {
                                var worklistTube = worklist.WorklistTubes.FirstOrDefault(wt => wt.Position == i);

                                if (worklistTube != null)
                                {
                                    worklistSampleTo.TubePositions.Add(i);

                                    // Get information for empty tube is on or not, then give assay name info as tooltip to render
                                    if (worklistSampleTo.IsNotEmptyTubeBetweenAssay)
                                    {
                                        worklistSampleTo.AssayShortName = worklistAssayTo.ShortName;
                                        worklistSampleTo.AssayTooltip = worklistAssayTo.AssayProfileKey.AssayProfileName;
                                    }
                                }
                                else
                                {
                                    worklistSampleTo.TubePositions.Add(0);
                                }
                            }
                        }
                        else
                        {
                            worklistSampleTo.TubePositions.Clear();
                            AddTubePositionsToWorklistSample(worklistSampleTo, currentPosition);

                            // Get information for empty tube is on or not, then give assay name info as tooltip to render
                            if (worklistSampleTo.IsNotEmptyTubeBetweenAssay)
                            {
                                worklistSampleTo.AssayShortName = worklistAssayTo.ShortName;
                                worklistSampleTo.AssayTooltip = worklistAssayTo.AssayProfileKey.AssayProfileName;
                            }
                        }
                    }
                    else
                    {
                        // With no rotor, or once the start position passes the rotor size, a
                        // single 0 is appended for the entry; the running position still advances.
                        worklistSampleTo.TubePositions.Add(0);
                    }

                    currentPosition += worklistSampleTo.NumberOfTubes;
                }
            }
        }

        /// <summary>
        ///     This method synchronized the worklist assay with the corresponding Upstream status.
        /// </summary>
        /// <param name="worklist"></param>
        private void SetUpstremStatus(Worklist worklist)
        {
            if (worklist == null)
            {
                return;
            }

            foreach (var worklistAssayTo in this._worklistAssay)
            {
                // UpstreamStatus is copied by index, pairing the i-th stored sample with the i-th
                // transfer-object sample. First throws when an assay key has no stored
                // counterpart.
                var corresponingAssay = worklist.WorklistAssays.First(item => item.AssayProfileKey.Equals(worklistAssayTo.AssayProfileKey));
                for (var i = 0; i < corresponingAssay.WorklistSamples.Count; i++)
                {
                    worklistAssayTo.WorklistSamples[i].UpstreamStatus = corresponingAssay.WorklistSamples[i].UpstreamStatus;
                }
            }
        }

        private void AddTestSamplesToAssay(WorklistAssayTO assayToChange, int? numberOfNewTestSamples)
        {
            // Null adds nothing.
            if (!numberOfNewTestSamples.HasValue)
            {
                return;
            }

            var assayProfile = this._assayProfileRepository.GetByNameVersionAndMode(assayToChange.AssayProfileKey);
            var testSampleProfile =
                assayProfile.SampleProfiles.First(sp => sp.SampleType == SampleType.NormalSample);

            // If normal samples already exist, the new ones go right after the last of them, in
            // order.
            if (assayToChange.WorklistSamples.Count(sample => sample.SampleType == SampleType.NormalSample) > 0)
            {
                var insertPosition = assayToChange.WorklistSamples.IndexOf(
                    assayToChange.WorklistSamples.Last(sample => sample.SampleType == SampleType.NormalSample)) + 1;
                for (var i = 0; i < numberOfNewTestSamples.Value; i++)
                {
                    assayToChange.WorklistSamples.Insert(insertPosition,
                        WorklistSampleTO.Create(testSampleProfile));
                    insertPosition++;
                }

                return;
            }

            // Without any, the place follows the profile order: a normal profile listed first
            // inserts at the start, and one listed last appends.
            var currentTestSampleIndex = assayProfile.SampleProfiles.IndexOf(
                assayProfile.SampleProfiles.First(sp => sp.SampleType == SampleType.NormalSample));

            // Add ST-Test at the beginning
            if (currentTestSampleIndex == 0)
            {
                for (var i = 0; i < numberOfNewTestSamples.Value; i++)
                {
                    assayToChange.WorklistSamples.Insert(i,
                        WorklistSampleTO.Create(testSampleProfile));
                }

                return;
            }

            // Add ST-Test at the end
            if (currentTestSampleIndex == assayProfile.SampleProfiles.Count - 1)
            {
                for (var i = 0; i < numberOfNewTestSamples.Value; i++)
                {
                    assayToChange.WorklistSamples.Add(WorklistSampleTO.Create(testSampleProfile));
                }

                return;
            }

            // Otherwise the new samples follow the last entry of the profile just before the
            // normal one; with profiles X, normal, Y they go after the last X entry. Last throws
            // when the assay holds no entry of that profile.
            var sampleProfileBeforeTestSamples = assayProfile.SampleProfiles[currentTestSampleIndex - 1];

            var indexOfLastPositiveControl =
                assayToChange.WorklistSamples.IndexOf(assayToChange.WorklistSamples.Last(
                    sample => sample.SampleProfileName == sampleProfileBeforeTestSamples.Name)) + 1;

            for (var i = 0; i < numberOfNewTestSamples.Value; i++)
            {
                assayToChange.WorklistSamples.Insert(indexOfLastPositiveControl, WorklistSampleTO.Create(testSampleProfile));
                indexOfLastPositiveControl++;
            }
        }

        private static void AddTubePositionsToWorklistSample(WorklistSampleTO worklistSampleTo, int currentPosition)
        {
            // Appends NumberOfTubes consecutive positions from currentPosition, e.g. 4 and 3 tubes
            // give 4, 5, 6. Zero tubes add nothing; a negative count makes Enumerable.Range throw
            // ArgumentOutOfRangeException.
            var range = Enumerable.Range(currentPosition, worklistSampleTo.NumberOfTubes).Select(i => i);

            foreach (var i in range)
            {
                worklistSampleTo.TubePositions.Add(i);
            }
        }

        #endregion Service methods

        #region IDisposable class

        /// <summary>
        /// Ensures the unsubscribe runs at most once.
        /// </summary>
        private bool disposed;

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Only the explicit Dispose path touches the event aggregator. The finalizer path
                // just sets the flag, since other managed objects may already be finalized at that
                // point.
                if (disposing)
                {
                    this.EventAggregator.GetEvent<PersistenceCheckEvent>().Unsubscribe(this.OnPersistenceCheck);
                }

                disposed = true;
            }
        }

        ~WorklistEditorController()
        {
            this.Dispose(false);
        }

        #endregion IDisposable class

        #region Private methods

        /// <summary>
        ///     Creates the worklist run tubes based based on the tube strip position from the assay on the worklist.
        ///     The Id element is initialized to 0 to be db independent so you can copy one db to another.
        /// </summary>
        /// <param name="worklist"></param>
        private void CreateWorklistTubesOnSave(Worklist worklist)
        {
            // Every position from 1 to the rotor's tube count gets one WorklistTube holding only
            // its position, occupied or not. With no rotor, the worklist keeps no tubes. On a
            // later load, TagSamplesWithTubeInformation looks positions up in these tubes.
            worklist.WorklistTubes.Clear();
            if (this._selectedRotorType != null)
            {
                worklist.RotorTypeName =
                    _rotorTypes.First(rt => rt.Name == _selectedRotorType).Name;

                for (var tubePosition = 1; tubePosition <= this._numberOfRotorTubes; tubePosition++)
                {
                    var worklistSamplerTo = _worklistAssay
                        .SelectMany(wa => wa.WorklistSamples.Where(ws => ws.TubePositions.Contains(tubePosition)))
                        .FirstOrDefault();

                    if (worklistSamplerTo != null && worklistSamplerTo.IsNotEmptyTubeBetweenAssay)
                    {
                        worklist.WorklistTubes.Add(new WorklistTube
                        {
                            Position = tubePosition
                        });
                    }
                    else
                    {
                        worklist.WorklistTubes.Add(new WorklistTube
                        {
                            Position = tubePosition
                        });
                    }
                }
            }
        }

        /// <summary>
        ///     Create the assays with the kit information at save of the worklist.
        ///     The Id element is initialized to 0 to be db independent so you can copy one db to another.
        /// </summary>
        /// <param name="worklist"></param>
        private void CreateWorklistAssaysOnSave(Worklist worklist)
        {
            worklist.WorklistAssays.Clear();
            // Empty-tube entries produce no WorklistSample. Each real sample advances the position
            // by its profile's NumberOfTubes, which must not be null. On the 72-well rotor, each
            // assay's empty-tube entries then advance it by their count. Example: two 2-tube
            // samples start at 1 and 3, and three empty-tube entries move the next assay's start
            // from 5 to 8.
            var tubePosition = 1;

            foreach (var worklistAssayTo in this._worklistAssay)
            {
                var worklistAssay = CreateWorklistAssay(worklistAssayTo);
                // Kit information is attached before the samples; SetWorklistKitInformation throws
                // when no kit entry exists for the key.
                SetWorklistKitInformation(worklistAssay);
                var assayProfile = this._assayProfileRepository.GetByNameVersionAndMode(worklistAssayTo.AssayProfileKey);

                foreach (var sampleTo in worklistAssayTo.WorklistSamples)
                {
                    if (sampleTo.IsNotEmptyTubeBetweenAssay)
                    {
                        var worklistSample = CreateWorklistSample(sampleTo);
                        var sampleProfile =
                            assayProfile.SampleProfiles.First(sp => sp.Name == worklistSample.SampleProfileName);
                        AddWorklistTargets(tubePosition, worklistSample, sampleProfile);
                        worklistAssay.WorklistSamples.Add(worklistSample);
                        tubePosition = tubePosition + sampleProfile.NumberOfTubes.Value;
                    }
                }

                worklist.WorklistAssays.Add(worklistAssay);

                if (SelectedRotorType == _systemConstantsService.Rotor72WellTypeName)
                {
                    // Verify number of empty tube between assay, not empty tube within samples
                    var numberOfStripTube = worklistAssayTo.WorklistSamples.Count(emptyTube => !emptyTube.IsNotEmptyTubeBetweenAssay);

                    tubePosition = tubePosition + numberOfStripTube;
                }
            }
        }

        /// <summary>
        ///     Add target to the worklist sample corresponding to the sample profile.
        /// </summary>
        /// <param name="tubePosition">Denotes the first tube position of the worklist sample.</param>
        /// <param name="sample">Contains the targets</param>
        /// <param name="sampleProfile">Read the relative tube position from the target.</param>
        private static void AddWorklistTargets(int tubePosition, WorklistSample sample, SampleProfile sampleProfile)
        {
            foreach (var targetProfileKey in sampleProfile.TargetProfileKeys)
            {
                var worklistTarget = new WorklistTarget
                {
                    TargetProfileName = targetProfileKey.TargetProfileName
                };

                // RelativeTubePosition is 1-based within the sample: a sample starting at tube 5
                // with a target at relative position 2 gets tube 6. A null relative position
                // throws.
                worklistTarget.TubePositions.Add(tubePosition + targetProfileKey.RelativeTubePosition.Value - 1);
                sample.WorklistTargets.Add(worklistTarget);
            }
        }

        /// <summary>
        ///     Creates a WorklistSample from a given WorklistSampleTO.
        /// </summary>
        /// <param name="worklistSampleTo"></param>
        private static WorklistSample CreateWorklistSample(WorklistSampleTO worklistSampleTo)
        {
            // The colour is copied channel by channel from the WPF Color, and the upstream status
            // is carried over; no tube position is stored on the sample itself.
            return new WorklistSample
            {
                ControlType = worklistSampleTo.ControlType,
                CurveVisualization = new CurveVisualization
                {
                    Color = new RgbColor
                    {
                        Alpha = worklistSampleTo.SampleColor.A,
                        Red = worklistSampleTo.SampleColor.R,
                        Green = worklistSampleTo.SampleColor.G,
                        Blue = worklistSampleTo.SampleColor.B
                    },
                    Style = worklistSampleTo.LineStyle
                },
                OrderComment = worklistSampleTo.Comment,
                SampleId = worklistSampleTo.SampleIdentifier,
                SampleProfileName = worklistSampleTo.SampleProfileName,
                SampleType = worklistSampleTo.SampleType,
                UpstreamStatus = worklistSampleTo.UpstreamStatus
            };
        }

        /// <summary>
        ///     Create the worklist kit information from the plugin.
        /// </summary>
        /// <param name="worklistAssay"></param>
        private void SetWorklistKitInformation(WorklistAssay worklistAssay)
        {
            var worklistAssayKitInformation = this.WorklistAssayKitInformationList.First(
                k => k.AssayProfileKey == worklistAssay.AssayProfileKey);

            if (worklistAssayKitInformation != null)
            {
                // A new Kit is built on each save from the lot and material numbers, with an
                // expiry date only when one is present.
                worklistAssay.AssayKit = new Kit
                {
                    LotNumber = worklistAssayKitInformation.LotNumber,
                    MaterialNumber = worklistAssayKitInformation.MaterialNumber
                };

                if (worklistAssayKitInformation.KitExpiryDate.HasValue)
                {
                    worklistAssay.AssayKit.ExpiryDate = worklistAssayKitInformation.KitExpiryDate.Value;
                }

                // Worklist creation, assay kit information initial is null
                if (worklistAssayKitInformation.WorklistAssayPluginData != null)
                {
                    // Existing plugin data is attached as a clone made by
                    // DeepCloneWithoutPersistenceInformation. When there is none, the plugin
                    // resolved from PluginKey writes its own data into the assay.
                    worklistAssay.WorklistAssayPluginData =
                        worklistAssayKitInformation.WorklistAssayPluginData.DeepCloneWithoutPersistenceInformation();
                }
                else
                {
                    this._unityContainer.Resolve<IPluginManager>().Resolve<IPluginWorklistImportService>(worklistAssayKitInformation.PluginKey).SetPluginSpecificWorklistData(worklistAssay);
                }
            }
        }

        /// <summary>
        ///     Creates a worklist assay based on a worklist assay transfer object. It does not copy the kit information.
        /// </summary>
        /// <param name="worklistAssayTo"></param>
        private WorklistAssay CreateWorklistAssay(WorklistAssayTO worklistAssayTo)
        {
            // Kit information, samples and tubes are not set here. NumberOfSamplesHasBeenEdited is
            // true whenever NumberOfSamples holds a value.
            return new WorklistAssay
            {
                ApplicationMode = this._sessionController.CurrentSession.Mode,
                AssayProfileKey = worklistAssayTo.AssayProfileKey,
                AssayProfileName = worklistAssayTo.Name,
                AssayProfileShortName = worklistAssayTo.ShortName,
                AssayProfileVersion = worklistAssayTo.AssayProfileVersion,
                NumberOfSamplesHasBeenEdited = worklistAssayTo.NumberOfSamples != null,
                HasStripTubePattern = worklistAssayTo.HasStripTube
            };
        }

        /// <summary>
        ///     Executes a manual validation on the newly created worklist and logs any model errors that are detected.
        /// </summary>
        /// <param name="worklist"></param>
        private void ValidateWorklistObjectOnSave(Worklist worklist)
        {
            //Check if worklist is valid, if not log the reason
            var worklistResults = worklist.Validate();
            // Each message goes on its own line into one Info log entry, together with the
            // worklist name.
            if (worklistResults.Count > 0)
            {
                var stringBuilder = new StringBuilder();
                foreach (var result in worklistResults)
                {
                    stringBuilder.AppendLine(result.Message);
                }

                var message = new RalsatraMessage(LM.WorklistEditorController_WorklistValidationViolation,
                    new object[] { worklist.Name, stringBuilder.ToString() });
                this._logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Setup, message);
            }
        }

        /// <summary>
        ///     Validates the worklist.
        /// </summary>
        public void ValidateWorklist()
        {
            // The four steps add into one result set in this order. Anything tagged warning or
            // error makes the worklist invalid; results with other tags do not count. Each run
            // that gets through the earlier name checks ends in a repository lookup, and this
            // method runs on most edits.
            var validationResults = new ValidationResults();
            GetAssaysValidationResults(validationResults);
            GetKitInformationValidationResult(validationResults);
            GetSamplesValidationResults(validationResults);
            GetPropertiesValidationResults(validationResults);

            if (validationResults.Count == 0)
            {
                IsCurrentWorklistValid = true;
                return;
            }

            var numberOfWarnings =
                validationResults.Count(res => res.Tag == Constants.WarningTag);
            var numberOfErrors =
                validationResults.Count(res => res.Tag == Constants.ErrorTag);

            IsCurrentWorklistValid = numberOfWarnings + numberOfErrors == 0;
        }

        /// <summary>
        ///     Validates worklist external order id.
        /// </summary>
        /// <param name="validationResults">ValidationResults where ValidationResult of the list is added.</param>
        public void ValidateExternalOrderId(ValidationResults validationResults)
        {
            MessageItem messageItem = new ValidationErrorMessageItem(
                new RalsatraMessage(EP.WorklistPropertiesErrorMessage_ExternalOrderId));

            // The check runs only for an editable worklist with a non-null id: 40 characters pass,
            // 41 fail with an error under ExternalOrderIdValidationResultKey. For a locked
            // worklist, neither results nor message items change.
            if (IsWorklistEditable && ExternalOrderId != null)
            {
                if (ExternalOrderId.Length > 40)
                {
                    var validationErrorResult = new ValidationResult(
                        new RalsatraMessage(EP.WorklistPropertiesErrorMessage_ExternalOrderId), null,
                        Constants.ExternalOrderIdValidationResultKey, Constants.ErrorTag, null);
                    validationResults.AddResult(validationErrorResult);

                    if (!this._nonWorklistViolationsErrorMessages.Contains(messageItem))
                    {
                        this._nonWorklistViolationsErrorMessages.Add(messageItem);
                    }
                }
                else
                {
                    if (this._nonWorklistViolationsErrorMessages.Contains(messageItem))
                    {
                        this._nonWorklistViolationsErrorMessages.Remove(messageItem);
                    }
                }
            }
        }

        public bool IsNewNameUnique()
        {
            // Opens its own unit of work for the lookup and applies the same action-dependent rule
            // as validation. WorklistName must not be null, because it is trimmed.
            using (_unitOfWorkFactory.Create())
            {
                if (!ValidateNewWorklistName(WorklistName))
                {
                    return false;
                }
            }

            return true;
        }

        #region WorklistName Validation

        /// <returns>Returns false if the validation was not successfull</returns>
        private bool ValidateWorklistNameEmpty(ValidationResults validationResults)
        {
            var isValid = true;
            // Null or empty names and whitespace-only names get different messages. Each failure
            // is also logged as a warning, on every validation run.
            if (string.IsNullOrEmpty(_worklistName))
            {
                isValid = false;
                validationResults.AddResult(CreateWorkListNameValidationResult(LM.WorklistProperties_WorklistNameValidation_Empty));
                this._logger.Log(RalsatraLogLevel.Warning, RalsatraLogCategory.Validation,
                    new RalsatraMessage(LM.WorklistProperties_WorklistNameValidation_Empty));
            }
            else if (string.IsNullOrWhiteSpace(this._worklistName))
            {
                isValid = false;
                validationResults.AddResult(CreateWorkListNameValidationResult(LM.WorklistProperties_WorklistNameValidation_OnlySpaceCharacters));
                this._logger.Log(RalsatraLogLevel.Warning, RalsatraLogCategory.Validation,
                    new RalsatraMessage(LM.WorklistProperties_WorklistNameValidation_OnlySpaceCharacters));
            }

            return isValid;
        }

        /// <returns>Returns false if the validation was not successfull</returns>
        private bool ValidateWorklistNameNotAlowedCharsAndWords(ValidationResults validationResults)
        {
            var isValid = true;
            try
            {
                // The service reports a disallowed character or word by throwing
                // RalsatraException, whose message becomes the result.
                _objectNameValidationService.Validate(_worklistName, ObjectName.WorkList);
            }
            catch (RalsatraException ex)
            {
                isValid = false;
                validationResults.AddResult(CreateWorkListNameValidationResult(ex.MessageWrapper));
            }

            return isValid;
        }

        /// <returns>Returns false if the validation was not successfull</returns>
        private bool ValidateWorklistNameExceedMaxLength(ValidationResults validationResults)
        {
            var isValid = true;
            // Runs only after the empty check has passed, so the name is not null here: 80
            // characters pass, 81 fail.
            if (this._worklistName.Length > 80)
            {
                isValid = false;
                validationResults.AddResult(CreateWorkListNameValidationResult(
                    LM.WorklistProperties_WorklistNameValidation_TooLong));
                this._logger.Log(RalsatraLogLevel.Warning, RalsatraLogCategory.Validation, new RalsatraMessage(LM.
                    WorklistProperties_WorklistNameValidation_TooLong));
            }

            return isValid;
        }

        /// <returns>Returns false if the validation was not successfull</returns>
        private bool ValidateWorklistNameExistsIndatabase(ValidationResults validationResults)
        {
            var isValid = true;
            using (_unitOfWorkFactory.Create())
            {
                isValid = false;
                // Adds an error when another worklist already uses the name; ValidateWorklistName
                // does not use the returned value.
                if (!ValidateNewWorklistName(this._worklistName))
                {
                    validationResults.AddResult(new ValidationResult(
                        new RalsatraMessage(LM.WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase), null,
                        Constants.WorklistNameValidationResultKey, Constants.ErrorTag, null));
                    this._logger.Log(RalsatraLogLevel.Warning, RalsatraLogCategory.Validation, new RalsatraMessage(LM.
                        WorklistProperties_WorklistNameValidation_AlreadyExistsInDatabase));
                }
            }

            return isValid;
        }

        private void ValidateWorklistName(ValidationResults validationResults)
        {
            // The checks stop at the first failure, so at most one name result is added. The
            // database is queried only for a non-empty, allowed name of at most 80 characters.
            if (ValidateWorklistNameEmpty(validationResults))
            {
                if (ValidateWorklistNameNotAlowedCharsAndWords(validationResults))
                {
                    if (ValidateWorklistNameExceedMaxLength(validationResults))
                    {
                        ValidateWorklistNameExistsIndatabase(validationResults);
                    }
                }
            }
        }

        private ValidationResult CreateWorkListNameValidationResult(MessageKey messageKey)
        {
            return CreateWorkListNameValidationResult(new RalsatraMessage(messageKey));
        }

        private ValidationResult CreateWorkListNameValidationResult(RalsatraMessageBase message)
        {
            // All name results share WorklistNameValidationResultKey and the error tag.
            return new ValidationResult(message, null, Constants.WorklistNameValidationResultKey, Constants.ErrorTag,
                null);
        }

        private bool ValidateNewWorklistName(string newName)
        {
            // The trimmed name is looked up with GetByNameIgnoreCase within the session mode.
            // Create and Duplicate pass only with no match. Modify also passes when the match
            // carries its own id, so keeping the current name is accepted. Any other action, such
            // as Invalid, throws.
            var newTrimmedName = newName.Trim();
            var checkthatname = this._worklistRepository.GetByNameIgnoreCase(newTrimmedName, _sessionController.CurrentSession.Mode);

            switch (CurrentAction)
            {
                case WorklistEditorAction.Create:
                case WorklistEditorAction.Duplicate:
                    return checkthatname == null;

                case WorklistEditorAction.Modify:
                    return checkthatname == null || checkthatname.Id == WorklistId;
            }

            throw new InvalidOperationException();
        }

        #endregion WorklistName Validation

        #region Sample Replication Validation

        private void ValidateSampleForReplication()
        {
            foreach (var Assay in this._worklistAssay)
            {
                // Assays with no normal sample that disallows replicates have their assay-level
                // result cleared and are skipped.
                if (Assay.WorklistSamples.Where(asy => asy.SampleType == SampleType.NormalSample && !asy.AllowReplicates).Count() <= 0)
                {
                    Assay.SetExternalValidationResult(this, null);
                    continue;
                }

                // Identifiers are grouped over all entries of the assay, controls and empty-tube
                // entries included, and null identifiers form a group too. The query is lazy and
                // is evaluated again on each use below.
                var _SampleWithDulicateIdentifier = Assay.WorklistSamples
                    .GroupBy(fil => fil.SampleIdentifier)
                    .Where(g => g.Count() > 1)
                    .Select(g => g.Key);

                if (_SampleWithDulicateIdentifier.Count() > 0)
                {
                    foreach (var sample in Assay.WorklistSamples)
                    {
                        // Only normal samples that disallow replicates get the error: with
                        // identifiers S1, S1, S2 on such samples, both S1 entries are flagged and
                        // S2 is cleared. Every other entry has its external result cleared.
                        if (_SampleWithDulicateIdentifier.Contains(sample.SampleIdentifier) && sample.SampleType == SampleType.NormalSample && !sample.AllowReplicates)
                        {
                            var samplesIdError = new ValidationResults();
                            var samplesDuplicateIdentifier =
                                new RalsatraMessage(EP.WorklistEditorController_Duplicate_Samples_NotAllowed);
                            samplesIdError.AddResult(new ValidationResult(samplesDuplicateIdentifier, null,
                                "SampleIdentifier",
                                Constants.ErrorTag, null));
                            sample.SetExternalValidationResult(this, samplesIdError);
                        }
                        else
                        {
                            sample.SetExternalValidationResult(this, null);
                        }
                    }
                    continue;
                }

                // No duplicates in this assay, so every sample's external result is cleared.
                foreach (var sample in Assay.WorklistSamples)
                {
                    sample.SetExternalValidationResult(this, null);
                }
            }
        }

        #endregion Sample Replication Validation

        #region Private notofication handler

        /// <summary>
        ///     Notify the subscribers that the content of the worklist has been changed
        /// </summary>
        private void NotifyWorklistContentChanged()
        {
            var handler = WorklistContentChangedEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Notify the subscribers that the validation of the  worklist has been changed
        ///     It is used to control the save button.
        /// </summary>
        public void NotifyWorklistValidationChanged()
        {
            var handler = this.WorklistValidationChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     Notify the subscribers that the Reset and Save event has been triggered
        /// </summary>
        private void NotifyOfResetAndSave()
        {
            var handler = this.ResetAndSaveEventTriggered;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion Private notofication handler

        #region MemberInitializer

        private IIdentAuditTrailLogger GetIdentAuditTrailLoggerDevelopmentPurpose()
        {
            // Resolved on the first save that writes an audit entry and reused afterwards.
            if (this._identAuditTrailLoggerDevelopmentPurpose == null)
            {
                this._identAuditTrailLoggerDevelopmentPurpose = this._unityContainer.Resolve<IIdentAuditTrailLogger>();
            }

            return this._identAuditTrailLoggerDevelopmentPurpose;
        }

        #endregion MemberInitializer

        /// <summary>
        /// Update sample and tube display information
        /// </summary>
        private void UpdateSampleAndTubeDisplayInformation()
        {
            // Passing null makes tube positions be assigned consecutively from the current lists.
            // Setting the unsaved flag last means WorklistContentChangedEvent is raised only after
            // the flat sample list has been rebuilt.
            this.TagSamplesWithTubeInformation(null);

            //Validate the worklist depending on the tubeInformation
            this.ValidateWorklist();

            _sampleList.Clear();
            this._sampleList.AddRange(this._worklistAssay.SelectMany(wa => wa.WorklistSamples.Select(ws => ws)));
            AreUnsavedChangesPresent = true;
        }

        #endregion Private methods
    }
}
