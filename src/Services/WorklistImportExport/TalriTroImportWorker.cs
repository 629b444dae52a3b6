/*
 * Imports a TalriTro XML result file on a worker thread. DoWork unpacks the caller's tuple, resets
 * the per-run state and deserializes the file into a ResultFile. The file must then pass
 * signature, software version and content checks before any plate is touched. Each output plate is
 * checked for plausibility inside its own unit of work, and only plausible plates are turned into
 * stored worklists. The per-slot error and violation dictionaries, the success flags and the
 * worklist names are instance fields shared by all these steps and passed to every completed
 * event, so InitializeResultFileInfos must run before any check.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.SecondLevel;
using Ident.Setup.Services.WorklistImportExport.DataModel.TalriTro.ThirdLevel;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Ralsatra.ApplicationFramework.Internationalization;


namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Import worker for TalriTro files
    /// </summary>
    public partial class TalriTroImportWorker : WorkerThreadBase<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        #region Fields

        /// <summary>
        /// _unityContainer
        /// </summary>
        private readonly IUnityContainer _unityContainer;

        /// <summary>
        /// _dateTime
        /// </summary>
        private readonly IDateTime _dateTime;

        /// <summary>
        /// _assayProfileRepository
        /// </summary>
        private readonly IAssayProfileRepository _assayProfileRepository;

        /// <summary>
        /// _worklistRepository
        /// </summary>
        private readonly IWorklistRepository _worklistRepository;

        /// <summary>
        /// _unitOfWorkFactory
        /// </summary>
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// _assayProfileCompatibilityService
        /// </summary>
        private readonly IAssayProfileCompatibilityService _assayProfileCompatibilityService;

        /// <summary>
        /// _masterDataService
        /// </summary>
        private readonly IMasterDataService _masterDataService;

        /// <summary>
        /// _auditTrailLogger
        /// </summary>
        private readonly IIdentAuditTrailLogger _auditTrailLogger;

        /// <summary>
        /// _logger
        /// </summary>
        private readonly IRalsatraLoggerFacade _logger;

        /// <summary>
        /// SLOTNAMES_A1_TO_B3
        /// </summary>
        private readonly string[] SLOTNAMES_A1_TO_B3 = { "A1",
                                                         "A2",
                                                         "A3",
                                                         "B1",
                                                         "B2",
                                                         "B3" };

        /// <summary>
        /// ViolationList
        /// </summary>
        private readonly Dictionary<string, List<RalsatraMessageBase>> _violationList;

        /// <summary>
        /// PlausibilityErrorList
        /// </summary>
        private readonly Dictionary<string, List<RalsatraMessageBase>> _plausibilityErrorList;

        /// <summary>
        /// AssayInfoTracks
        /// </summary>
        private readonly Dictionary<AssayProfileKey, int> _assayInfoTracks;
        
        /// <summary>
        ///  AssayParameterSetNames
        /// </summary>
        private readonly List<AssayParameterSetName> _assayParameterSetNames;

        /// <summary>
        /// ParameterSetsOnThisPlate
        /// </summary>
        private readonly List<string> _parameterSetsOnThisPlate;

        /// <summary>
        /// PlateImportSuccessful
        /// </summary>
        private readonly List<bool> _plateImportSuccessful;

        /// <summary>
        /// WorklistNames
        /// </summary>
        private readonly List<string> _worklistNames;

        /// <summary>
        /// _settingsFile
        /// </summary>
        private LocalSettings _settingsFile;

        /// <summary>
        /// FileName
        /// </summary>
        private string _fileNameFullPath;

        /// <summary>
        /// File name as passed in by the caller
        /// </summary>
        private string _fileName;

        /// <summary>
        /// Flag to indicate, in what mode the application is currently running.
        /// </summary>
        private ApplicationMode _applicationMode;

        /// <summary>
        /// CreationTimestamp
        /// </summary>
        private DateTime _creationTimestamp;

        /// <summary>
        /// FileTimestamp
        /// </summary>
        private DateTime _fileTimestamp;

        /// <summary>
        /// Flag to indicate if TalriTro integrated mode is enabled
        /// </summary>
        private bool _isIntegratedModeEnabled;
        
        /// <summary>
        /// IsAssayTooManyForAssayCountCheck
        /// </summary>
        private bool _isAssayTooManyForAssayCountCheck;
        
        /// <summary>
        /// IsMixedAnalyteAnalyteContentAssay
        /// </summary>
        private bool _isMixedAnalyteAnalyteContentAssay;

        /// <summary>
        /// FilenameForShow
        /// </summary>
        private string _filenameForShow;

        /// <summary>
        /// ResultFile
        /// </summary>
        private ResultFile _resultFile;

        /// <summary>
        /// Slotname which should be processed
        /// </summary>
        private string _processSlotName;

        /// <summary>
        /// CurrentVolumePair
        /// </summary>
        private Tuple<string, string> _currentVolumePair;

        /// <summary>
        /// _barcodeValidationService
        /// </summary>
        private IBarcodeValidationService _barcodeValidationService;

        /// <summary>
        /// ResultFileMajorVersion
        /// </summary>
        private int _resultFileMajorVersion;

        /// <summary>
        /// ResultFileMinorVersion
        /// </summary>
        private int _resultFileMinorVersion;

        /// <summary>
        /// ResultFilePatchVersion
        /// </summary>
        private int _resultFilePatchVersion;

        /// <summary>
        /// IsSimulatedRun
        /// </summary>
        private bool _isSimulatedRun;

        /// <summary>
        /// Additional external controls are moved into the sample block while no positive control was removed
        /// </summary>
        private bool _areAdditionalExternalControlsMoved = true;

        /// <summary>
        /// Set when no assay point of an assay has a usable state, so that no volume pair could be compared
        /// </summary>
        private bool _hasNoValidSamples;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the injected services and creates the shared collections once. They are readonly,
        /// so later runs only clear them, and the same instances reach every completed event.
        /// </summary>
        public TalriTroImportWorker(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, IRalsatraLoggerFacade logger,
            IUnityContainer unityContainer, IDateTime dateTime, IAssayProfileRepository assayProfileRepository, IWorklistRepository worklistRepository,
            IUnitOfWorkFactory unitOfWorkFactory, IAssayProfileCompatibilityService assayProfileCompatibilityService, IMasterDataService masterDataService,
            IIdentAuditTrailLogger auditTrailLogger)
            : base(name, handle, eventAggregator, dispatcher, logger)
        {
            _logger = logger;
            _unityContainer = unityContainer;
            _dateTime = dateTime;
            _assayProfileRepository = assayProfileRepository;
            _worklistRepository = worklistRepository;
            _unitOfWorkFactory = unitOfWorkFactory;
            _assayProfileCompatibilityService = assayProfileCompatibilityService;
            _masterDataService = masterDataService;
            _auditTrailLogger = auditTrailLogger;
            _violationList = new Dictionary<string, List<RalsatraMessageBase>>();
            _plausibilityErrorList = new Dictionary<string, List<RalsatraMessageBase>>();
            _assayInfoTracks = new Dictionary<AssayProfileKey, int>();
            _assayParameterSetNames = new List<AssayParameterSetName>();
            _parameterSetsOnThisPlate = new List<string>();
            _plateImportSuccessful = new List<bool>();
            _worklistNames = new List<string>();
        }

        #endregion

        #region Members

        /// <summary>
        /// DoWork
        /// </summary>
        /// <param name="data">Input data</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "AB: All occuring exceptions are intended to be handled the same way.")]
        public override void DoWork(object data)
        {
            // Expected tuple: full path, file name, application mode and a flag. Any other payload
            // type yields null here and is rejected below.
            var input = data as Tuple<string, string, ApplicationMode, bool>;

            // Only the two strings are validated. The mode and the flag are value types and always
            // present once the tuple itself exists.
            if (input == null ||
                string.IsNullOrWhiteSpace(input.Item1) ||
                string.IsNullOrWhiteSpace(input.Item2))
            {
                SendCompletedEvent(CreateExceptionArguments(new ArgumentNullException(ErrorMessages.GeneralException_none_msg)));
                return;
            }

            // Local settings are read fresh on each run rather than once in the constructor.
            _settingsFile = _unityContainer.Resolve<ISettingsManager>().GetLocalSettings();
            // The fourth tuple item is also read into the integrated-mode flag by
            // InitializeResultFileInfos.
            _isSimulatedRun = input.Item4;

            // Must come before any check, because the error paths below read the file name fields
            // and hand over the shared lists this call clears.
            InitializeResultFileInfos(input);

            _barcodeValidationService = _unityContainer.Resolve<IBarcodeValidationService>();

            try
            {
                // From here on, any exception, including XML parse errors, falls to the catch at
                // the end and becomes exception arguments.
                XmlSerializer serializer = new XmlSerializer(typeof(ResultFile));

                using (var reader = System.Xml.XmlReader.Create(_fileNameFullPath))
                {
                    // CanDeserialize only tests whether the reader sits on a root element the
                    // ResultFile serializer accepts. A file with the wrong root is reported as
                    // invalid content rather than thrown.
                    if (!serializer.CanDeserialize(reader))
                    {
                        var message = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidContent_msg, _filenameForShow);

                        // The lists passed along were just cleared, so an early rejection reports
                        // no plates, names or errors.
                        SendCompletedEvent(new TalriTroImportCompletedArgs(
                                               new RalsatraException(message),
                                               ShouldStop(),
                                               Handle,
                                               _plateImportSuccessful,
                                               _worklistNames,
                                               _plausibilityErrorList,
                                               _violationList,
                                               _fileNameFullPath));
                        return;
                    }

                    // Deserialization stays inside the using block so the reader is still open.
                    // The file is closed again before the signature check reads it by path.
                    _resultFile = (ResultFile)serializer.Deserialize(reader);
                }

                // The file is verified in a fixed order: signature, software version, content. The
                // first failure sends a completed event carrying a RalsatraException with its own
                // message key and stops the run.
                if (!CheckTalriTroFileChecksum())
                {
                    var message = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidChecksum_msg, _filenameForShow);

                    SendCompletedEvent(new TalriTroImportCompletedArgs(
                                           new RalsatraException(message),
                                           ShouldStop(),
                                           Handle,
                                           _plateImportSuccessful,
                                           _worklistNames,
                                           _plausibilityErrorList,
                                           _violationList,
                                           _fileNameFullPath));
                    return;
                }

                // The version is checked only after the signature, so the version string being
                // parsed comes from a file that passed verification.
                if (!CheckTalriTroFileVersion())
                {
                    var message = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidFileVersion_msg, _filenameForShow);

                    SendCompletedEvent(new TalriTroImportCompletedArgs(
                                           new RalsatraException(message),
                                           ShouldStop(),
                                           Handle,
                                           _plateImportSuccessful,
                                           _worklistNames,
                                           _plausibilityErrorList,
                                           _violationList,
                                           _fileNameFullPath));
                    return;
                }

                // Content rules are checked before integrated mode so that even a skipped file
                // must be well formed.
                if (!CheckTalriTroFileContent())
                {
                    var message = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidContent_msg, _filenameForShow);

                    SendCompletedEvent(new TalriTroImportCompletedArgs(
                                           new RalsatraException(message),
                                           ShouldStop(),
                                           Handle,
                                           _plateImportSuccessful,
                                           _worklistNames,
                                           _plausibilityErrorList,
                                           _violationList,
                                           _fileNameFullPath));
                    return;
                }

                // With integrated mode on, a file not marked as closed for integrated mode is
                // dropped silently. The completed event carries no exception and empty lists, so
                // the caller sees a successful run with nothing imported.
                if (_isIntegratedModeEnabled                  &&
                    !_resultFile.IsClosedIntegratedMode)
                {
                    // Do not import any data
                    // No invalid file message
                    SendCompletedEvent(new TalriTroImportCompletedArgs(
                                           null,
                                           ShouldStop(),
                                           Handle,
                                           _plateImportSuccessful,
                                           _worklistNames,
                                           _plausibilityErrorList,
                                           _violationList,
                                           _fileNameFullPath));

                    return;
                }

                // The timestamp is set before plates are processed, presumably for use while
                // worklists are built.
                SetFileTimestamp();

                CheckPlateTrack();

                // A null exception marks success at file level. Per-plate failures are reported
                // only through the error dictionaries and the success flags.
                SendCompletedEvent(new TalriTroImportCompletedArgs(
                                       null,
                                       ShouldStop(),
                                       Handle,
                                       _plateImportSuccessful,
                                       _worklistNames,
                                       _plausibilityErrorList,
                                       _violationList,
                                       _fileNameFullPath));
            }
            catch (Exception ex)
            {
                // Covers exceptions from every step above, including Dictionary.Add on a repeated
                // slot name in CheckPlatePlausibility.
                SendCompletedEvent(CreateExceptionArguments(ex));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prefers the run start time written in the file. If ParseDateTime yields no value, it
        /// falls back to the time captured when the run was initialized.
        /// </summary>
        private void SetFileTimestamp()
        {
            var tempTimestamp = ParseDateTime(_resultFile.StartOfRun);

            _fileTimestamp = tempTimestamp == null ? _creationTimestamp : tempTimestamp.Value;
        }

        private void CheckPlateTrack()
        {
            // Plates are handled in file order. Each call to CheckPlatePlausibility appends one
            // entry to the success and name lists, so their indexes follow this order.
            foreach (var plate in _resultFile.OutputPlateTrack)
            {
                // Each plate gets its own unit of work, disposed after that plate. A failing plate
                // therefore shares no unit of work with the plates around it.
                using (IUnitOfWork unitOfWork = _unitOfWorkFactory.Create())
                {
                    if (CheckPlatePlausibility(plate))
                    {
                        // Only reached for a plausible plate. The file's message list is passed on
                        // with each plate.
                        CreateAndStoreWorklist(plate, _resultFile.MessagesList, unitOfWork);
                    }
                }
            }
        }

        private void InitializeResultFileInfos(Tuple<string, string, ApplicationMode, bool> parameters)
        {
            // Path used for reading and signature checking.
            _fileNameFullPath = parameters.Item1;
            _fileName = parameters.Item2;
            _applicationMode = parameters.Item3;
            _isIntegratedModeEnabled = parameters.Item4;
            _creationTimestamp = _dateTime.Now;
            // Short name used in user-facing messages, for example "run.xml" for a full path
            // ending in that name.
            _filenameForShow = Path.GetFileName(_fileNameFullPath);
            // Clearing these collections lets a second DoWork on the same instance start with no
            // results from the earlier run.
            _plausibilityErrorList.Clear();
            _violationList.Clear();
            _plateImportSuccessful.Clear();
            _worklistNames.Clear();

            // Empty until the first plate sets it in CheckPlatePlausibility.
            _processSlotName = string.Empty;
        }

        /// <summary>
        /// Creates the exception arguments.
        /// </summary>
        /// <param name="ex">The exception instance.</param>
        /// <returns></returns>
        protected override TalriTroImportCompletedArgs CreateExceptionArguments(Exception ex)
        {
            // A RalsatraException already carries a user message, so it is logged and passed on
            // unchanged.
            RalsatraException ralsatraException = ex as RalsatraException;

            if (ralsatraException != null)
            {
                Log(RalsatraLogLevel.Error, RalsatraLogCategory.Presentation, ralsatraException.MessageWrapper);

                return new TalriTroImportCompletedArgs(
                    ralsatraException, ShouldStop(), Handle, _plateImportSuccessful, _worklistNames, _plausibilityErrorList, _violationList,
                    _fileNameFullPath);
            }

            // Any other exception is wrapped in a message naming the shown file and the exception
            // text, and the original is kept as the inner exception.
            RalsatraMessage message = new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_ExceptionOccurred_msg, _filenameForShow, ex.Message);

            Log(RalsatraLogLevel.Error, RalsatraLogCategory.Presentation, message);

            return new TalriTroImportCompletedArgs(
                new RalsatraException(message, ex), ShouldStop(), Handle, _plateImportSuccessful, _worklistNames, _plausibilityErrorList, _violationList,
                _fileNameFullPath);
        }

        private bool CheckTalriTroFileChecksum()
        {
            // Delegates to the signer service, which checks the file on disk by path rather than
            // the deserialized object. The service is resolved on each call.
            return _unityContainer.Resolve<ITalritroSignerService>().VerifySignature(_fileNameFullPath);
        }

        private bool CheckTalriTroFileVersion()
        {
            // A file without a software version is rejected outright.
            if (_resultFile.SoftwareVersion == null)
            {
                return false;
            }

            // Expects at least major.minor.patch. A string with fewer parts throws on indexing,
            // and DoWork's catch turns that into exception arguments.
            string[] version = _resultFile.SoftwareVersion.Split('.');

            var culture = System.Globalization.CultureInfo.CurrentCulture;

            // Parsed with the current culture. A file major version below the required one fails
            // at once.
            if (Convert.ToInt32(version[0], culture) < _resultFileMajorVersion)
            {
                return false;
            }

            // A higher major version is accepted whatever its minor and patch. For example, 3.0.0
            // passes against a required 2.1.3.
            if (Convert.ToInt32(version[0], culture) > _resultFileMajorVersion)
            {
                return true;
            }

            // With equal majors, the minor must match exactly. For example, 2.0.9 and 2.2.0 both
            // fail against 2.1.3.
            if (Convert.ToInt32(version[1], culture) < _resultFileMinorVersion ||
                Convert.ToInt32(version[1], culture) > _resultFileMinorVersion)
            {
                return false;
            }

            // Only the first character of the patch part is compared. For example, 2.1.5 passes
            // against 2.1.3, and 2.1.12 is read as patch 1.
            if (char.GetNumericValue(version[2].FirstOrDefault()) < _resultFilePatchVersion)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Structural limits on the deserialized file. Failing any of them makes DoWork report
        /// invalid content.
        /// </summary>
        private bool CheckTalriTroFileContent()
        {
            // more than three OutputPlateTracks are not allowed
            if (_resultFile.OutputPlateTrack.Count > 3)
            {
                // For example, four output plates are rejected even if each plate is valid on its
                // own.
                return false;
            }

            // at least one OutputPlateTrack and one AssayInfoTrackNode has to be in the result file
            if ((_resultFile.OutputPlateTrack.Count == 0) ||
                (_resultFile.AssayInfoTrack.Count == 0))
            {
                return false;
            }

            // Verify that an AssayParameterSetName string is not empty and does not have more than 50 chars.
            if (_resultFile.AssayInfoTrack.Any(Assay => Assay.AssayParameterSetName.Count() > 50 ||
                                                        string.IsNullOrEmpty(Assay.AssayParameterSetName) || 
                                                        string.IsNullOrWhiteSpace(Assay.AssayParameterSetName)))
            {
                // A blank or whitespace-only set name, or one longer than 50 characters, in any
                // assay info track fails the file.
                return false;
            }

            // Verify that for any assay point the sample barcode string is not empty and does not have more than 40 chars.
            var containsCorrectSamples = true;

            // A single bad sample identifier on any plate fails the whole file, so the loop stops
            // at the first one.
            foreach (var plate in _resultFile.OutputPlateTrack)
            {
                // A sample identifier must be non-blank and at most 40 characters.
                if (plate.AssayPointTrack.Any(apt => apt.SampleIdentifier.Count() > 40                    ||
                                                     string.IsNullOrEmpty(apt.SampleIdentifier)           ||
                                                     string.IsNullOrWhiteSpace(apt.SampleIdentifier)))
                {
                    containsCorrectSamples = false;
                    break;
                }
            }

            return containsCorrectSamples;
        }

        /// <summary>
        /// CheckPlatePlausibility
        /// </summary>
        /// <param name="plate">plate</param>
        /// <remarks>private</remarks>
        /// <returns>plate is plausible?</returns>
        private bool CheckPlatePlausibility(OutputPlateTrackNode plate)
        {
            // This is used to distinguish the different slots of a plate
            _plausibilityErrorList.Add(plate.SlotName, new List<RalsatraMessageBase>());
            // Entries are created before any check, so even a rejected plate gets its own error
            // and violation lists. A slot name that appears twice makes Dictionary.Add throw.
            _violationList.Add(plate.SlotName, new List<RalsatraMessageBase>());
            // Placeholders keep the success and name lists aligned by index with the plates. This
            // method leaves them at false and null.
            _plateImportSuccessful.Add(false);
            _worklistNames.Add(null);

            // Later checks use this to find the error list for the current slot.
            _processSlotName = plate.SlotName;

            // These collections describe only the current plate, so they are reset for each plate.
            _parameterSetsOnThisPlate.Clear();
            _assayInfoTracks.Clear();
            _assayParameterSetNames.Clear();

            // Only the six slots A1 to B3 are accepted. The error is filed under the rejected slot
            // name itself.
            if (!SLOTNAMES_A1_TO_B3.Contains(plate.SlotName))
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidSlot_msg, plate.SlotName));
                return false;
            }

            // A plate needs at least one assay point and no more points than wells. For example,
            // 97 points on a 96-well plate fail.
            if ((plate.AssayPointTrack.Count == 0) ||
                (plate.NumberOfWells < plate.AssayPointTrack.Count))
            {
                _plausibilityErrorList[_processSlotName].Add(new RalsatraMessage(ErrorMessages.MessageKeys.TalriTroImport_InvalidNumberOfAssayPoints_msg, plate.AssayPointTrack.Count));
                return false;
            }

            // The checks are ordered, and each one returns at its first failure, so a plate
            // reports the errors of one check at most.
            if (!CheckAssayPointTrackSPBatchIdReference(plate))
                return false;

            if (!CheckAssayPointTrackKitReference(plate))
                return false;

            if (!AreAssayPointsAllowed(plate))
                return false;

            // Identify the AssayInfoTracks of the plate and save them in a list.
            _parameterSetsOnThisPlate.AddRange(plate.AssayPointTrack.Select(apt => apt.AssayParameterSetName).Distinct());

            // Identify all assay infos which are referenced by an assay info track
            foreach (var referencedTrack in _resultFile.AssayInfoTrack.Where(ait => _parameterSetsOnThisPlate.Contains(ait.AssayParameterSetName)))
            {
                // Builds a set-name descriptor from each assay info track whose name appears on
                // this plate, keeping its authenticity flag and major version.
                var curAssayParameterSetName = new AssayParameterSetName();

                curAssayParameterSetName.Name = referencedTrack.AssayParameterSetName;
                curAssayParameterSetName.IsRalsatraOriginal = referencedTrack.AssayParameterSetAuthentic;
                curAssayParameterSetName.MajorVersion = referencedTrack.MajorVersion;

                _assayParameterSetNames.Add(curAssayParameterSetName);
            }

            // Load assay profile
            var assayProfiles = _assayProfileRepository.GetAllActiveAssayProfilesByApplicationMode(_applicationMode);

            // The loaded profiles are reused below for the rotor check.
            if (!RetrieveMatchingAssayProfiles(assayProfiles, plate))
                return false;

            // A single matching assay profile key needs no further checks.
            if (_assayInfoTracks.Count == 1)
                return true;

            // Reached only when _assayInfoTracks does not hold exactly one entry. The referenced
            // rotors are then checked against the active profiles.
            if (!CheckReferencedRotors(assayProfiles))
                return false;

            // A violation found at this point rejects the plate, and its message goes to the
            // plausibility errors of the current slot.
            if(IsViolationPresent(out var msg))
            {
                _plausibilityErrorList[_processSlotName].Add(msg);
                return false;
            }

            // The plate passed every check, so CheckPlateTrack will create and store a worklist
            // for it.
            return true;
        }
        #endregion
    }
}
