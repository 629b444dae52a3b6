/*
 * Imports a LIMS worklist XML file into a new locked Worklist, which is saved unless a worklist
 * with the same name already exists in the same application mode. DoWork reads the root element's
 * Version attribute and compares it with the system's LIMS import version. It then deserializes
 * the file into a LIMSWorklist and runs checksum, content and plausibility checks before building
 * and saving the worklist. The check methods share state through fields: blocking problems go to
 * workflowMessages, warnings to analysisMessages, matched profiles to assayProfiles, and assays,
 * samples, targets and tubes to the worklist field. Each exit sends a LimsImportCompletedArgs
 * carrying both message lists, and only the final path reports success with the worklist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Ident.Infrastructure;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Services;
using Ident.Infrastructure.Services.WorklistImportExport.Events;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.FifthLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.FourthLevel;
using Ident.ObjectModel.Worklists.WorklistImportExport.LIMS.Import.ThirdLevel;
using static Ident.Setup.Resources.ErrorMessages;
using ErrorMessages = Ident.Setup.Resources.ErrorMessages;
using LogMessages = Ident.Setup.Resources.LogMessages;
using ExceptionMessages = Ident.Setup.Resources.ExceptionMessages;
using Ident.ObjectModel.AuditTrail;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Contains the LimsWorker
    /// </summary>
    public class LimsImportWorker : WorkerThreadBase<LimsImportCompletedEvent, LimsImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        #region Fields
        /// <summary>
        /// Resolves further services on demand: system constants, the signer, the plugin manager,
        /// barcode validation and a second unit-of-work factory.
        /// </summary>
        readonly IUnityContainer container;
        readonly IDateTime dateTimeService;
        readonly IAssayProfileRepository assayRepository;
        readonly IWorklistRepository worklistRepository;
        readonly IUnitOfWorkFactory unitOfWorkFactory;
        readonly IAssayProfileCompatibilityService assayProfileCompatibilityService;
        readonly IMasterDataService mdService;
        readonly IIdentAuditTrailLogger auditTrailLogger;
        readonly IWorklistSettingsService worklistSettingsService;
        /// <summary>
        /// Assay profiles matched by CheckLimsAssayPlausibility, in file order. The first entry
        /// supplies the default rotor type and reaction volume, and it is the reference the others
        /// are checked against for compatibility.
        /// </summary>
        readonly List<AssayProfile> assayProfiles = new List<AssayProfile>();
        /// <summary>
        /// Problems that block the import. CheckWorkListPlausibility treats any entry as failure,
        /// so a message added by an earlier check also stops the later checks.
        /// </summary>
        readonly List<RalsatraMessageBase> workflowMessages = new List<RalsatraMessageBase>();
        /// <summary>
        /// Warning-tagged barcode validation results, handed to the completed event without failing
        /// the import.
        /// </summary>
        readonly List<RalsatraMessageBase> analysisMessages = new List<RalsatraMessageBase>();
        /// <summary>
        /// Accepted SampleType strings; each has a matching case in MapSampleType.
        /// </summary>
        readonly string[] sampleTypes = new[] { "ExternalPatientSample", "Calibrator", "Positive", "High", "Low", "Negative", "NonTemplateControl", "CountingControl" };
        /// <summary>
        /// Accepted UpstreamStatus strings. A sample whose status is missing or any other text
        /// fails CheckWorkListPlausibility.
        /// </summary>
        readonly string[] upstreamstatuses = new[] { "Haemolytic", "Icteric", "Lipemic" };
        string limsFileName;
        ApplicationMode applicationMode;
        string userName;
        LIMSWorklist limsWorklist;
        Worklist worklist;
        /// <summary>
        /// Set when a worklist with the same name exists. The import still reports success, but the
        /// worklist is not saved.
        /// </summary>
        bool isDuplicateWorklist;
        /// <summary>
        /// Set when an assay profile named in the file is not found; the rotor type and reaction
        /// volume checks are then skipped.
        /// </summary>
        bool limsImportFailed;
        /// <summary>
        /// Set once a rotor type is resolved, even if some profiles do not support it; it gates the
        /// reaction volume check.
        /// </summary>
        bool rotorTypeCheckPassed;
        /// <summary>
        /// Start tube and tube span of the previously checked sample, carried across assays so
        /// samples must follow each other without gaps. Reset at the end of
        /// CheckWorkListPlausibility.
        /// </summary>
        int firstTubeIndex;
        int usedNumberOfTubes;
        /// <summary>
        /// Until the first sample has been checked, a start tube of 1 is accepted without comparing
        /// it to a predecessor.
        /// </summary>
        bool isFirstAssay = true;
        #endregion Fields

        /// <summary>
        /// Only stores the collaborators; no file is touched until DoWork runs.
        /// </summary>
        public LimsImportWorker(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, IRalsatraLoggerFacade logger,
            IUnityContainer container, IDateTime dateTime, IAssayProfileRepository assayProfileRepository, IWorklistRepository worklistRepository, IUnitOfWorkFactory unitOfWorkFactory,
            IAssayProfileCompatibilityService assayProfileCompatibilityService, IMasterDataService masterDataService, IIdentAuditTrailLogger auditTrailLogger, IWorklistSettingsService worklistSettingsService)
            : base(name, handle, eventAggregator, dispatcher, logger)
        {
            this.container = container;
            this.dateTimeService = dateTime;
            this.assayRepository = assayProfileRepository;
            this.worklistRepository = worklistRepository;
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.assayProfileCompatibilityService = assayProfileCompatibilityService;
            this.mdService = masterDataService;
            this.auditTrailLogger = auditTrailLogger;
            this.worklistSettingsService = worklistSettingsService;
        }

        #region Methods

        /// <summary>
        /// Imports the LIMS worklist file passed in the data.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "JS: All occuring exceptions are intended to be handled the same way.")]
        public override void DoWork(object data)
        {
            // Expects the tuple (file path, user name, application mode). A blank path or user
            // name fails at once with an ArgumentNullException in the completed event.
            var input = data as Tuple<string, string, ApplicationMode>;
            if (input == null || string.IsNullOrWhiteSpace(input.Item1) || string.IsNullOrWhiteSpace(input.Item2))
            {
                SendCompletedEvent(CreateExceptionArguments(new ArgumentNullException(ExceptionMessages.LimsExportNullArgumentsException_msg)));
                return;
            }

            // Set field variables
            this.limsFileName = input.Item1;
            this.userName = input.Item2;
            this.applicationMode = input.Item3;

            // Initialize message collections
            this.workflowMessages.Clear();
            // Cleared per run so a duplicate result from an earlier import is not reported again.
            this.isDuplicateWorklist = false;

            try
            {
                var serializer = new XmlSerializer(typeof(LIMSWorklist));
                var fileVersion = string.Empty;
                // Formatted with the invariant culture because it is compared as text with the
                // file's Version attribute.
                var limsImportVersion = this.container.Resolve<ISystemConstantsService>().LimsImportVersion.ToString(CultureInfo.InvariantCulture);
                using (var reader = XmlReader.Create(this.limsFileName))
                {
                    // TryReadFileVersion leaves the reader on the LIMSWorklist element, and
                    // CanDeserialize and Deserialize start from that node, so these calls must
                    // stay in this order. Each helper has already sent the completed event when it
                    // fails, so a plain return is enough here.
                    if (!this.TryReadFileVersion(limsImportVersion, reader, ref fileVersion))
                    {
                        return;
                    }

                    if (this.IsVersionMismatch(limsImportVersion, fileVersion))
                    {
                        return;
                    }

                    if (!this.CanDeserialize(reader, serializer))
                    {
                        return;
                    }

                    this.limsWorklist = serializer.Deserialize(reader) as LIMSWorklist;
                }

                // Unlike the reader helpers above, the checksum and content checks only return a
                // result, so the failure event is sent here.
                if (!this.CheckLimsFileChecksum())
                {
                    this.SendCompletedEvent(new LimsImportCompletedArgs(null, ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
                    return;
                }

                if (!this.CheckLimsFileContent())
                {
                    // Inserted at the front so the general invalid-content message leads the list.
                    this.workflowMessages.Insert(0, new RalsatraMessage(ErrorMessages.MessageKeys.LimsImport_InvalidContent_msg, this.limsFileName));
                    this.SendCompletedEvent(new LimsImportCompletedArgs(null, ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
                    return;
                }

                var name = this.GetWorklistName();
                this.CreateNewWorklist(name);
    
                // The plausibility checks query repositories while they fill the worklist, so they
                // run in the same unit of work as the save.
                using (var unitOfWork = this.unitOfWorkFactory.Create())
                {
                    if (!this.CheckWorkListPlausibility())
                    {
                        this.SendCompletedEvent(new LimsImportCompletedArgs(null, ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
                        return;
                    }

                    // Runs only after every plausibility check passed, because it expects each
                    // worklist assay to have a matching stored profile.
                    this.SetAnalysisResultFromPlugin(this.worklist);
                    this.SaveWorklistIfNotDuplicate(unitOfWork);
                }

                // Also reports success for a duplicate; receivers tell the two apart through the
                // isDuplicateWorklist flag.
                this.SendCompletedEvent(new LimsImportCompletedArgs(null, ShouldStop(), Handle, true, worklist, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
            }
            catch (Exception e)
            {
                // Also catches the RalsatraExceptions thrown for an unknown login mode or missing
                // kit data, plus conversion errors from numeric fields in the file.
                this.SendCompletedEvent(this.CreateExceptionArguments(e));
            }
        }

        /// <summary>
        /// Builds the worklist shell stamped with the importing user and the current time converted
        /// to UTC. It starts locked and marked as finished, and it carries the LIMS order ID.
        /// </summary>
        private void CreateNewWorklist(string name)
        {
            // Create worklist
            this.worklist = new Worklist
            {
                Source = WorklistSource.Imported,
                WorklistRunStatus = WorklistRunStatus.NotStarted,
                ApplicationMode = this.applicationMode,
                CreatorName = this.userName,
                CreationDate = this.dateTimeService.Now.ToUniversalTime(),
                LastModifierName = this.userName,
                LastModifiedDate = this.dateTimeService.Now.ToUniversalTime(),
                LastUsedDate = null,
                LastUserName = string.Empty,
                Name = name,
                IsLocked = true,
                IsMarkedAsFinished = true,
                ExternalOrderID = this.limsWorklist.WorklistOrderNode.OrderID
            };
        }

        /// <summary>
        /// For each assay, loads its stored profile in its own unit of work, lets the profile's
        /// plugin add plugin-specific data, and asks the plugin whether the analysis is valid.
        /// </summary>
        private void SetAnalysisResultFromPlugin(Worklist worklistObj)
        {
            bool canRunProhibited = false;
            foreach (var worklistAssay in worklistObj.WorklistAssays)
            {
                AssayProfile assayProfile = null;

                using (var repo = this.container.Resolve<IUnitOfWorkFactory>().Create())
                {
                    assayProfile = this.assayRepository.GetByNameVersionAndMode(worklistAssay.AssayProfileKey);
                }

                // The plugin is chosen per assay by the profile's PluginKey.
                var plugin = this.container.Resolve<IPluginManager>().Resolve<IPluginWorklistImportService>(assayProfile.PluginKey);

                plugin.SetPluginSpecificWorklistData(worklistAssay);

                List<RalsatraMessage> analysisMessages = new List<RalsatraMessage>();
                // The first assay the plugin rejects prohibits running the whole worklist and ends
                // the loop, so later assays get no SetPluginSpecificWorklistData call. The
                // messages returned here stay in this local list.
                if (!plugin.CanAnalysisValid(assayProfile, worklistAssay, out analysisMessages))
                {
                    canRunProhibited = true;
                    break;
                }
            }

            worklistObj.CanRunProhibited = canRunProhibited;
        }

        /// <summary>
        /// Scans forward to the first LIMSWorklist element and reads its Version attribute. If the
        /// element is never found, fileVersion stays empty; if the attribute is missing, it becomes
        /// null. Neither can equal the formatted import version. Malformed XML before the root is
        /// reported, and the completed event is sent.
        /// </summary>
        private bool TryReadFileVersion(string limsImportVersion, XmlReader reader, ref string fileVersion)
        {
            var result = true;
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "LIMSWorklist")
                    {
                        fileVersion = reader.GetAttribute("Version");
                        break;
                    }
                }
            }
            catch (XmlException)
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_malformedXml_msg, limsImportVersion, fileVersion));
                this.SendCompletedEvent(new LimsImportCompletedArgs(null, this.ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// XmlSerializer.CanDeserialize checks whether the reader's current element is one the
        /// LIMSWorklist serializer accepts; a different root fails as invalid content.
        /// </summary>
        private bool CanDeserialize(XmlReader reader, XmlSerializer serializer)
        {
            var result = true;
            if (!serializer.CanDeserialize(reader))
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidContent_msg, this.limsFileName));
                this.SendCompletedEvent(new LimsImportCompletedArgs(null, this.ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Plain string comparison: if the import version formats as 2, a file declaring 2.0 is
        /// rejected as a mismatch.
        /// </summary>
        private bool IsVersionMismatch(string limsImportVersion, string fileVersion)
        {
            var result = false;
            if (fileVersion != limsImportVersion)
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_VersionMismatch_msg, limsImportVersion, fileVersion));
                this.SendCompletedEvent(new LimsImportCompletedArgs(null, this.ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist));
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Gets the name of the worklist.
        /// </summary>
        /// <returns></returns>
        private string GetWorklistName()
        {
            // Uses the file name without folder or extension, cut to 80 characters; a 95-character
            // name keeps its first 80.
            var name = Path.GetFileNameWithoutExtension(this.limsFileName);
            if (name.Count() > 80)
            {
                return name.Remove(80);
            }

            return name;
        }

        private void SaveWorklistIfNotDuplicate(IUnitOfWork unitOfWork)
        {
            // Start transaction
            using (var transaction = unitOfWork.StartTransaction())
            {
                // Case-insensitive lookup scoped to the application mode, so "Run1" blocks "RUN1"
                // in the same mode but not in another mode.
                if (this.worklistRepository.GetByNameIgnoreCase(this.worklist.Name, this.applicationMode) != null)
                {
                    this.isDuplicateWorklist = true;
                }

                // Saving
                if (!this.isDuplicateWorklist)
                {
                    this.worklistRepository.SaveOrUpdate(this.worklist);

                    var logMsg = new RalsatraMessage(LogMessages.MessageKeys.WorklistImported_adt, this.worklist.Name);
                    this.auditTrailLogger.Log(AuditTrailContext.WorklistImport, logMsg);
                }

                // Committed on both branches; a duplicate only skips the save and the audit entry.
                transaction.Commit();
            }
        }

        /// <inheritdoc />
        protected override LimsImportCompletedArgs CreateExceptionArguments(Exception ex)
        {
            // Failed imports come in three kinds. IO errors, including FileNotFoundException from
            // XmlReader.Create, become a connection-lost message. Other non-Ralsatra exceptions
            // become a generic import failure. RalsatraExceptions pass through unchanged. All are
            // reported as unsuccessful with no worklist.
            var ralsatraException = ex as RalsatraException;
            RalsatraMessage msg = null;

            if (ex is IOException)
            {
                msg = new RalsatraMessage(ErrorMessages.MessageKeys.LimsImport_LimsFileConncetionLost_msg);
                this.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Application, msg);
                return new LimsImportCompletedArgs(new RalsatraException(msg, ex), this.ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist);
            }

            if (ralsatraException == null)
            {
                var message = new RalsatraMessage(ErrorMessages.MessageKeys.LimsImportFailed_Msg);

                this.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Application, message);

                return new LimsImportCompletedArgs(new RalsatraException(message, ex), this.ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist);
            }

            return new LimsImportCompletedArgs(ralsatraException, this.ShouldStop(), this.Handle, false, null, this.workflowMessages, this.analysisMessages, this.isDuplicateWorklist);
        }

        /// <summary>
        /// Missing AssaysNode or WorklistOrderNode elements deserialize as null, and a file with
        /// zero assays is also rejected, so later steps can index the first assay and read the
        /// order node.
        /// </summary>
        private bool CheckLimsFileContent()
        {
            // LIMS Worklist Object is not null but was not deserialized properly
            if (this.limsWorklist.AssaysNode == null || this.limsWorklist.WorklistOrderNode == null)
            {
                return false;
            }

            // Check if there are any assays in the worklist
            if (this.limsWorklist.AssaysNode.AssayNodeList.Count == 0)
            {
                return false;
            }

            return true;
        }

        private bool CheckLimsFileChecksum()
        {
            // Verify checksum
            if (this.worklistSettingsService.EnableChecksumForLIMSImport && this.container.Resolve<ITalritroSignerService>().VerifySignature(this.limsFileName) == false)
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidChecksum_msg, this.limsFileName));
                return false;
            }

            return true;
        }

        private bool CheckWorkListPlausibility()
        {
            if (!this.CheckApplicationMode())
            {
                return false;
            }

            // An assay profile name that is blank, whitespace or longer than 50 characters rejects
            // the file at once with a single message.
            if (this.limsWorklist.AssaysNode.AssayNodeList.Any(AssayNode => string.IsNullOrEmpty(AssayNode.AssayProfileName)
            || string.IsNullOrWhiteSpace(AssayNode.AssayProfileName) || AssayNode.AssayProfileName.Count() > 50))
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidAssayProfileName_msg, this.limsFileName));
                return false;
            }

            // Collects one message per sample with an unknown type or status across all assays, so
            // the user sees every bad value at once.
            foreach (var assay in this.limsWorklist.AssaysNode.AssayNodeList)
            {
                foreach (var sample in assay.SamplesNode.SampleNodeList)
                {
                    if (!this.sampleTypes.Contains(sample.SampleType))
                    {
                        this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidSampleType_msg, sample.SampleType));
                    }

                    if (!this.upstreamstatuses.Contains(sample.UpstreamStatus))
                    {
                        this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidUpstreamstatus_msg, sample.UpstreamStatus));
                    }
                }
            }

            foreach (var assay in this.limsWorklist.AssaysNode.AssayNodeList)
            {
                // Sample IDs must be non-blank and at most 40 characters. The first assay with a
                // bad ID adds one message and ends the scan.
                if (assay.SamplesNode.SampleNodeList.Any(sampleNode => string.IsNullOrEmpty(sampleNode.SampleID) || string.IsNullOrWhiteSpace(sampleNode.SampleID) || sampleNode.SampleID.Count() > 40))
                {
                    this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidSampleId_msg, this.limsFileName));
                    break;
                }
            }

            // User must fix the incorrect samplearrangements before rotorType and reaction volume checks are performed
            if (this.workflowMessages.Count > 0)
            {
                return false;
            }

            // Each assay is checked and turned into a WorklistAssay. An assay that fails keeps its
            // messages but is not added to the worklist.
            foreach (var assayNode in this.limsWorklist.AssaysNode.AssayNodeList)
            {
                this.CheckLimsAssayPlausibility(assayNode);
            }

            // If an assay profile could not be found, rotor type and reaction volume checks are skipped
            if (!this.limsImportFailed)
            {
                this.CheckLimsRototTypePlausibility();
            }

            if (!this.limsImportFailed && this.rotorTypeCheckPassed)
            {
                this.CheckLimsReactionVolumePlausibility();
            }

            // Runs whatever the earlier outcome, comparing only the profiles that were found.
            this.CheckAssayProfiles();

            // Reset here so the next import again expects its first sample to start at tube 1.
            this.firstTubeIndex = 0;
            this.usedNumberOfTubes = 0;
            this.isFirstAssay = true;

            return this.workflowMessages.Count == 0;
        }

        /// <summary>
        /// With two or more profiles, asks the compatibility service to compare the first profile's
        /// key against the others. Each non-empty result set becomes one composite message headed
        /// by a compatibility-failed message; a single profile needs no check.
        /// </summary>
        private void CheckAssayProfiles()
        {
            if (this.assayProfiles.Count > 1)
            {
                foreach (var result in this.assayProfileCompatibilityService.CheckCompatibility(this.assayProfiles.Take(1).Select(m => m.AssayProfileKey), this.assayProfiles.Skip(1).Select(m => m.AssayProfileKey), this.assayProfiles.Skip(1).Select(m => m.Id).ToList()))
                {
                    if (result.Count > 0)
                    {
                        var message = new CompositeRalsatraMessage();
                        message.AppendMessage(new RalsatraMessage(MessageKeys.LimsImport_AssayCheckCompatibilityFailed_msg));
                        foreach (var v in result)
                        {
                            message.AppendMessage(v.LazyResolvedMessage);
                        }

                        this.workflowMessages.Add(message);
                    }
                }
            }
        }

        /// <summary>
        /// All assays must use one login mode, and it must equal the mode passed to DoWork. Mixing
        /// "Closed" and "Research" gives two distinct modes and fails. An unknown mode throws from
        /// MapApplicationMode instead of adding a message.
        /// </summary>
        private bool CheckApplicationMode()
        {
            var applicationModes = this.limsWorklist.AssaysNode.AssayNodeList.Select(an => MapApplicationMode(an.LoginMode)).Distinct();

            if (applicationModes.Count() != 1 || applicationModes.First() != this.applicationMode)
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_AssayLoginModeNotCompatible_msg, this.applicationMode, applicationModes.FirstOrDefault()));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches one LIMS assay to a stored profile and builds its WorklistAssay. It checks the
        /// kit data and each sample against the profile's sample profiles in order, and enforces
        /// tube contiguity and the replicate rule before adding the assay to the worklist.
        /// </summary>
        private void CheckLimsAssayPlausibility(AssayNodeList assayNode)
        {
            var assayProfileKey = MapAssayProfileKey(assayNode);

            AssayProfile assayProfile = this.assayRepository.GetByNameVersionAndMode(assayProfileKey);

            // A missing profile stops this assay and sets limsImportFailed, so DoWork later skips
            // the rotor and volume checks.
            if (assayProfile == null)
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidAssay_msg, assayProfileKey.AssayProfileName, assayProfileKey.AssayProfileVersion.MajorVersion, assayProfileKey.AssayProfileVersion.MinorVersion, assayProfileKey.AssayProfileVersion.MaintenanceVersion));
                this.limsImportFailed = true;
                return;
            }

            this.assayProfiles.Add(assayProfile);
            
            // Missing lot number, expiry date or material code throws, ending the whole import
            // through DoWork's catch.
            if (assayNode.LotNumber == null || assayNode.LotExpiryDate == null || assayNode.MaterialCode == null)
            {
                this.LimsImportFailed_Msg();
            }

            var worklistAssay = new WorklistAssay
            {
                ApplicationMode = applicationMode,
                AssayProfileKey = assayProfile.AssayProfileKey,
                AssayProfileName = assayProfile.Name,
                AssayProfileShortName = assayProfile.ShortName,
                AssayProfileVersion = assayProfile.AssayProfileKey.AssayProfileVersion,
                AssayKit = new Kit
                {
                    LotNumber = assayNode.LotNumber,
                    MaterialNumber = assayNode.MaterialCode,
                }
            };

            this.CheckAssayKitInformation(assayNode, worklistAssay, assayProfile.Id);

            // Index into the profile's SampleProfiles. Each control moves it on by one, and a
            // normal sample moves it on only when the next sample is a control, so consecutive
            // patient samples share one profile. For Calibrator, Patient, Patient, Negative, the
            // indices are 0, 1, 1, 2.
            var index = 0;
            foreach (var sampleNode in assayNode.SamplesNode.SampleNodeList)
            {
                var sampleCheckResult = this.CheckLimsSamplePlausibility(worklistAssay, sampleNode, assayProfile, index);
                if (!sampleCheckResult)
                {
                    // A mismatched sample ends this assay's checks; the assay is not added, and
                    // tube tracking stops at its last good sample.
                    return;
                }

                if (this.MapSampleType(sampleNode.SampleType).Item2 == Ident.ObjectModel.DataTypes.SampleType.Control)
                {
                    index++;
                }
                else if (this.MapSampleType(sampleNode.SampleType).Item2 == Ident.ObjectModel.DataTypes.SampleType.NormalSample)
                {
                    // IndexOf finds the position of this node by equality, and adding 1 gives the
                    // index of the next sample.
                    int currentSampleNumber = assayNode.SamplesNode.SampleNodeList.IndexOf(sampleNode) + 1;
                    if (currentSampleNumber < assayNode.SamplesNode.SampleNodeList.Count && MapSampleType(assayNode.SamplesNode.SampleNodeList[currentSampleNumber].SampleType).Item2 == Ident.ObjectModel.DataTypes.SampleType.Control)
                    {
                        index++;
                    }
                }

                // Each sample must start right after the previous one's tubes. A sample at tube 1
                // covering 2 tubes requires the next sample, even in the next assay, to start at
                // tube 3.
                if (sampleNode.FirstTubeIndex != 1 || !this.isFirstAssay)
                {
                    if (sampleNode.FirstTubeIndex != this.firstTubeIndex + this.usedNumberOfTubes)
                    {
                        this.AddSampleArrangementMismatchError(assayProfile.Name);
                    }
                }

                this.firstTubeIndex = sampleNode.FirstTubeIndex;
                this.usedNumberOfTubes = sampleNode.NumberOfCoveredTubes;
                this.isFirstAssay = false;
            }

            // If the profile's first normal-sample profile does not allow replicates, or the
            // profile has none, any repeated SampleId within the assay, controls included, rejects
            // the assay.
            if (!this.AreReplicatesAllowed(assayProfile))
            {
                var numberOfSamples = worklistAssay.WorklistSamples.Select(sample => sample.SampleId).Distinct().Count();
                if (worklistAssay.WorklistSamples.Count != numberOfSamples)
                {
                    this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_ReplicatesInAssay_msg, assayProfile.Name));
                    return;
                }
            }

            this.worklist.WorklistAssays.Add(worklistAssay);
        }

        /// <summary>
        /// Fails with one message if any profile lists several rotor types. Otherwise it takes the
        /// rotor from the order node's numeric gene ID, or else from the first profile's first
        /// rotor type name. It then creates one tube per rotor position and adds a message for each
        /// profile that does not support that rotor.
        /// </summary>
        private void CheckLimsRototTypePlausibility()
        {
            if (this.assayProfiles.Any(a => a.RotorTypeNames.Count > 1))
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_AssayIncompatible_MultipleRotorTypeAndReactionVolume_msg));
                return;
            }

            RotorType rotorType = null;
            if (!string.IsNullOrEmpty(this.limsWorklist.WorklistOrderNode.RotorType))
            {
                // Convert.ToInt32 throws on non-numeric text, which DoWork reports as a failed
                // import.
                rotorType = this.mdService.GetRotorTypeByRotorGeneId(Convert.ToInt32(this.limsWorklist.WorklistOrderNode.RotorType, CultureInfo.InvariantCulture));
            }
            else
            {
                rotorType = this.mdService.GetRotorTypeByName(this.assayProfiles.FirstOrDefault().RotorTypeNames.FirstOrDefault());
            }

            if (rotorType != null)
            {
                this.worklist.RotorTypeName = rotorType.Name;

                // Tube positions are 1-based, so a 72-tube rotor yields positions 1 to 72.
                for (int i = 1; i <= rotorType.NumberOfTubes; i++)
                {
                    this.worklist.WorklistTubes.Add(new WorklistTube { Position = i });
                }

                foreach (var assayprofile in this.assayProfiles)
                {
                    if (!assayprofile.RotorTypeNames.Contains(this.worklist.RotorTypeName))
                    {
                        this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_AssayIncompatbleForRotorType_msg, this.worklist.RotorTypeName));
                    }
                }

                // Set even if incompatibility messages were added above; those messages already
                // fail the import.
                this.rotorTypeCheckPassed = true;
                return;
            }

            // Reached when no rotor type matches the gene ID or name.
            this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_InvalidRotorType_msg));
        }

        /// <summary>
        /// Like the rotor check, but it takes the volume from the order node or else from the first
        /// profile's first volume. It stops at the first profile lacking that volume, so at most
        /// one incompatibility message is added.
        /// </summary>
        private void CheckLimsReactionVolumePlausibility()
        {
            if (this.assayProfiles.Any(a => a.ReactionVolumes.Count > 1))
            {
                this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_AssayIncompatible_MultipleRotorTypeAndReactionVolume_msg));
                return;
            }

            double reactionVolume;
            if (!string.IsNullOrEmpty(this.limsWorklist.WorklistOrderNode.ReactionVolume))
            {
                // Parsed with the invariant culture, so the file must use a dot as decimal
                // separator.
                reactionVolume = Convert.ToDouble(this.limsWorklist.WorklistOrderNode.ReactionVolume, CultureInfo.InvariantCulture);
            }
            else
            {
                reactionVolume = this.assayProfiles.FirstOrDefault().ReactionVolumes.FirstOrDefault();
            }

            this.worklist.ReactionVolume = reactionVolume;

            foreach (var assayprofile in this.assayProfiles)
            {
                if (!assayprofile.ReactionVolumes.Contains(this.worklist.ReactionVolume))
                {
                    this.workflowMessages.Add(new RalsatraMessage(MessageKeys.LimsImport_AssayIncompatbleForReactionVolume_msg, this.worklist.ReactionVolume));
                    return;
                }
            }
        }

        private bool AreReplicatesAllowed(AssayProfile profile)
        {
            return profile.SampleProfiles.Where(sample => sample.SampleType == SampleType.NormalSample).Select(sample => sample.AllowReplicates).FirstOrDefault();
        }

        /// <summary>
        /// Validates one sample against the sample profile at index. The checks are: an index
        /// beyond the profile's sample profiles, a different sample type, a different control type
        /// for controls, and a covered tube count that differs from the profile. Each adds the
        /// arrangement mismatch error and returns false; only a fully matching sample is added to
        /// the assay.
        /// </summary>
        private bool CheckLimsSamplePlausibility(WorklistAssay assay, SampleNodeList sampleNode, AssayProfile profileassay, int index)
        {
            if (profileassay.SampleProfiles.Count <= index)
            {
                this.AddSampleArrangementMismatchError(profileassay.Name);
                return false;
            }

            var profileToMatch = profileassay.SampleProfiles[index];
            var sampleworklist = new WorklistSample()
            {
                ControlType = MapSampleType(sampleNode.SampleType).Item1,
                SampleType = MapSampleType(sampleNode.SampleType).Item2,
                SampleId = sampleNode.SampleID,
                OrderComment = string.Empty,
                CurveVisualization = profileToMatch.CurveVisualization.DeepClone(),
                SampleProfileName = profileToMatch.Name,
                UpstreamStatus = MapUpstreamStatus(sampleNode.UpstreamStatus)
            };

            if (profileToMatch.SampleType != sampleworklist.SampleType)
            {
                this.AddSampleArrangementMismatchError(profileassay.Name);
                return false;
            }

            if (sampleworklist.SampleType == Ident.ObjectModel.DataTypes.SampleType.Control)
            {
                if (profileToMatch.ControlType != sampleworklist.ControlType)
                {
                    this.AddSampleArrangementMismatchError(profileassay.Name);
                    return false;
                }
            }

            sampleworklist.SampleProfileName = profileToMatch.Name;
            // Targets are added before the tube count check, but a failing sample is never added
            // to the assay, so its targets are dropped with it.
            this.AddTargets(sampleworklist, profileToMatch, sampleNode.FirstTubeIndex, sampleNode.Concentration);
            if (sampleNode.NumberOfCoveredTubes != (int)profileToMatch.NumberOfTubes)
            {
                this.AddSampleArrangementMismatchError(profileassay.Name);
                return false;
            }

            assay.WorklistSamples.Add(sampleworklist);

            return true;
        }

        /// <summary>
        /// Adds the arrangement mismatch message at most once per assay profile name. Further
        /// mismatches for the same profile are dropped by comparing the full message text with its
        /// ID, while other profiles still get their own entry.
        /// </summary>
        private void AddSampleArrangementMismatchError(string assayProfileName)
        {
            var message = new RalsatraMessage(MessageKeys.LimsImport_AssayProfileMismatch_msg, assayProfileName);

            int errorMessageId = MessageKeys.LimsImport_AssayProfileMismatch_msg.Id;
            if (this.workflowMessages.Any(m => m.MessageId.Id == errorMessageId))
            {
                string errorMessageTextWithId = message.ToStringWithId();
                if (this.workflowMessages.Select(m => m.ToStringWithId()).Where(m => m == errorMessageTextWithId).Count() == 0)
                {
                    this.workflowMessages.Add(message);
                }

                return;
            }

            this.workflowMessages.Add(message);
        }

        /// <summary>
        /// Creates one target per target profile key of the sample profile, each with the sample's
        /// concentration and its absolute tube. For example, start tube 5 with relative position 2
        /// gives tube 6. A null concentration converts to 0, and non-numeric text throws.
        /// </summary>
        private void AddTargets(WorklistSample sampleworklist, SampleProfile profileToMatch, int firstTubeIndex, string concentration)
        {
            foreach (var targetProfileKey in profileToMatch.TargetProfileKeys)
            {
                sampleworklist.WorklistTargets.Add(new WorklistTarget { TargetProfileName = targetProfileKey.TargetProfileName, Concentration = Convert.ToDouble(concentration, CultureInfo.InvariantCulture) });
                // When two keys share a target name, First returns the earlier target, so both
                // tube positions end up on it.
                sampleworklist.WorklistTargets.First(t => t.TargetProfileName == targetProfileKey.TargetProfileName).TubePositions.Add(firstTubeIndex + (int)targetProfileKey.RelativeTubePosition - 1);
            }
        }

        private static AssayProfileKey MapAssayProfileKey(AssayNodeList assayNode)
        {
            var applicationMode = MapApplicationMode(assayNode.LoginMode);
            var ralsatraVersion = MapVersion(assayNode.AssayProfileVersionNode);
            return new AssayProfileKey(assayNode.AssayProfileName, ralsatraVersion, applicationMode);
        }

        /// <summary>
        /// "Closed" maps to Closed and "Research" to UserDefinedTest. Any other text throws a
        /// RalsatraException that fails the import.
        /// </summary>
        private static ApplicationMode MapApplicationMode(string loginMode)
        {
            if (loginMode == "Closed")
            {
                return ApplicationModes.Closed;
            }

            if (loginMode == "Research")
            {
                return ApplicationModes.UserDefinedTest;
            }

            throw new RalsatraException(new RalsatraMessage(MessageKeys.LimsImport_InvalidModeContent_msg, loginMode));
        }

        /// <summary>
        /// Unknown strings map to (None, Unknown). Controls carry their control type, and patient
        /// samples map to (None, NormalSample).
        /// </summary>
        private Tuple<ControlType, SampleType> MapSampleType(string sampleType)
        {
            switch (sampleType)
            {
                case "Calibrator":
                    return new Tuple<ControlType, SampleType>(ControlType.Standard, SampleType.Control);
                case "Positive":
                    return new Tuple<ControlType, SampleType>(ControlType.Positive, SampleType.Control);
                case "High":
                    return new Tuple<ControlType, SampleType>(ControlType.High, SampleType.Control);
                case "Low":
                    return new Tuple<ControlType, SampleType>(ControlType.Low, SampleType.Control);
                case "Negative":
                    return new Tuple<ControlType, SampleType>(ControlType.Negative, SampleType.Control);
                case "NonTemplateControl":
                    return new Tuple<ControlType, SampleType>(ControlType.NonTemplateControl, SampleType.Control);
                case "CountingControl":
                    return new Tuple<ControlType, SampleType>(ControlType.CountingControl, SampleType.Control);
                case "ExternalPatientSample":
                    return new Tuple<ControlType, SampleType>(ControlType.None, SampleType.NormalSample); 
            }

            return new Tuple<ControlType, SampleType>(ControlType.None, SampleType.Unknown);
        }

        /// <summary>
        /// Text other than the three listed statuses maps to None.
        /// </summary>
        private static UpstreamStatus MapUpstreamStatus(string upstreamStatus)
        {
            var result = UpstreamStatus.None;

            switch (upstreamStatus)
            {
                case "Haemolytic":
                    result = UpstreamStatus.Haemolytic;
                    break;
                case "Icteric":
                    result = UpstreamStatus.Icteric;
                    break;
                case "Lipemic":
                    result = UpstreamStatus.Lipemic;
                    break;
            }

            return result;
        }

        private static RalsatraVersion MapVersion(AssayProfileVersionNode versionNode)
        {
            return new RalsatraVersion { MajorVersion = versionNode.MajorVersion, MinorVersion = versionNode.MinorVersion, MaintenanceVersion = versionNode.MaintenanceVersion };
        }

        /// <summary>
        /// LotExpiryDate is read as eight digits: day, month, year (ddMMyyyy). It is rebuilt with
        /// the validation separator and parsed with the validation date format. A date that does
        /// not parse is flagged as invalid, and an empty value clears the expiry. Whitespace-only
        /// text or another length leaves the kit's expiry as initialized. Then all barcode checks
        /// run.
        /// </summary>
        private void CheckAssayKitInformation(AssayNodeList limsAssay, WorklistAssay assay, int assayProfileId)
        {
            var invalidDate = false;
            if (!string.IsNullOrWhiteSpace(limsAssay.LotExpiryDate) && limsAssay.LotExpiryDate.Length == 8)
            {
                DateTime result;
                var day = limsAssay.LotExpiryDate.Substring(0, 2);
                var month = limsAssay.LotExpiryDate.Substring(2, 2);
                var year = limsAssay.LotExpiryDate.Substring(4, 4);

                if (DateTime.TryParseExact(day + ValidationConstants.DateSeparator + month + ValidationConstants.DateSeparator + year, ValidationConstants.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
                {
                    assay.AssayKit.ExpiryDate = result;
                }
                else
                {
                    invalidDate = true;
                }
            }
            else if (string.IsNullOrEmpty(limsAssay.LotExpiryDate))
            {
                assay.AssayKit.ExpiryDate = null;
            }

            this.ValidateBarcode(limsAssay, assay, assayProfileId, invalidDate);
        }

        /// <summary>
        /// Runs three checks, each through EvaluateResults. The expiry check uses either the
        /// validation service or a ready-made invalid-date result. Lot number and material number
        /// are always checked, even after an expiry failure.
        /// </summary>
        private void ValidateBarcode(AssayNodeList limsAssay, WorklistAssay assay, int assayProfileId, bool checkInvalidDate)
        {
            var validationService = this.container.Resolve<IBarcodeValidationService>();
            var result = new ValidationResults();

            if (!checkInvalidDate)
            {
                result = validationService.CheckKitExpiryDate(assay.AssayProfileName, assay.AssayKit.ExpiryDate);
            }
            else
            {
                var invalidDateMessage = new RalsatraMessage(MessageKeys.ScanKitBarcode_BarcodeHasInvalidExpiryDate_msg, assay.AssayProfileName);
                // Tagged with ValidationTag so EvaluateResults files it as a blocking workflow
                // message.
                result.AddResult(new ValidationResult(invalidDateMessage, null, "KitExpiryDate", ValidationConstants.ValidationTag, null));
            }

            this.EvaluateResults(result);

            result = validationService.CheckLotNumber(assay.AssayProfileName, limsAssay.LotNumber);

            this.EvaluateResults(result);

            result = validationService.CheckMaterialNumber(assay.AssayProfileName, limsAssay.MaterialCode, assayProfileId);

            this.EvaluateResults(result);
        }

        /// <summary>
        /// Sorts a result set by tag. If any result carries an error tag, every result in the set
        /// goes to workflowMessages; if any carries the warning tag, every result goes to
        /// analysisMessages. A mixed set is copied into both lists.
        /// </summary>
        private void EvaluateResults(ValidationResults results)
        {
            if (results.Where(r => r.Tag == ValidationConstants.ValidationTag || r.Tag == ValidationConstants.ValidationTagLot).Count() > 0)
            {
                foreach (var result in results)
                {
                    this.workflowMessages.Add(result.LazyResolvedMessage);
                }
            }

            if (results.Where(r => r.Tag == ValidationConstants.WarningTag).Count() > 0)
            {
                foreach (var result in results)
                {
                    this.analysisMessages.Add(result.LazyResolvedMessage);
                }
            }
        }

        /// <summary>
        /// Throws instead of adding a message, so missing kit data aborts the import through
        /// DoWork's catch.
        /// </summary>
        private void LimsImportFailed_Msg()
        {
            throw new RalsatraException(new RalsatraMessage(ErrorMessages.MessageKeys.LimsImportFailed_Msg));
        }
        #endregion Methods
    }
}
