/*
 * Imports a worklist from an XML file on a worker thread and reports the outcome through a
 * completed event. The file is deserialized, then checked against the current session mode, the
 * stored assay profiles and their kit data, the sample IDs and the rotor type. If any check fails,
 * all collected messages go out together as one composite exception and nothing is stored.
 * Otherwise the name is cut to 80 characters and looked up case-insensitively in the current mode.
 * A new worklist is reset and saved; an existing one is deleted and replaced in one transaction
 * only when overwrite is set, and otherwise the event flags the name clash.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Each DoWork call sets the fields below before calling the helper methods, which read them,
    /// so the helpers depend on DoWork having run first.
    /// </summary>
    public class IdentWorklistImportWorker : WorkerThreadBase<IdentWorklistImportCompletedEvent, IdentWorklistImportCompletedArgs,
        AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        private readonly IUnityContainer container;
        private string worklistPath;
        /// <summary>
        /// Backing field for the IdentAuditTrailLogger property, which fills it on first use.
        /// </summary>
        private IIdentAuditTrailLogger iIdentAuditTrailLogger;
        private IBarcodeValidationService barcodeValidationService;
        /// <summary>
        /// Session mode captured in DoWork; the name lookup uses it to search only worklists of
        /// this mode.
        /// </summary>
        private ApplicationMode worklistMode;

        public IdentWorklistImportWorker(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, 
            IRalsatraLoggerFacade logger, IUnityContainer container) : base(name, handle, eventAggregator, dispatcher, logger)
        {
            this.container = container;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "JS: All occuring exceptions would be handled the same way.")]
        public override void DoWork(object data)
        {
            // The argument must be a Tuple<string, bool> holding the file path and the overwrite
            // flag; null or any other type ends the call with a failure event carrying an
            // ArgumentNullException.
            Tuple<string, bool> importArgs = data as Tuple<string, bool>;
            if (importArgs == null)
            {
                SendCompletedEvent(CreateExceptionArguments(new ArgumentNullException(nameof(data))));
                return;
            }

            List<RalsatraMessageBase> errorMessages = new List<RalsatraMessageBase>();
            this.worklistPath = importArgs.Item1;
            bool overwrite = importArgs.Item2;
            // This is resolved before the try block, so an exception thrown here is not turned
            // into a completed event by the handler below.
            this.barcodeValidationService = this.container.Resolve<IBarcodeValidationService>();
            try
            {
                Worklist worklist = DeserializeWorklist();
                this.worklistMode = GetCurrentMode();
                // A mode mismatch is only recorded and the remaining checks still run, so the user
                // receives every problem in a single message.
                if (worklist.ApplicationMode != this.worklistMode)
                {
                    errorMessages.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_ApplicationModeMismatch, this.worklistPath));
                }

                // The unit of work spans both validation and saving; SaveWorklist starts its
                // transaction on it.
                using (IUnitOfWork unitOfWork = this.container.Resolve<IUnitOfWorkFactory>().Create())
                {
                    CheckAssayProfiles(errorMessages, worklist);
                    CheckSamplesID(errorMessages, worklist);
                    CheckRotorType(errorMessages, worklist);

                    // Any collected error stops the import before the name is trimmed or anything
                    // is stored; the args carry success false and a false clash flag.
                    if (errorMessages.Count > 0)
                    {
                        CompositeRalsatraMessage errorMessage = new CompositeRalsatraMessage(errorMessages);
                        SendCompletedEvent(new IdentWorklistImportCompletedArgs(
                            new RalsatraException(errorMessage), ShouldStop(), Handle, false, this.worklistPath, worklist.Name, false));
                        return;
                    }

                    // Trimming happens before the lookup, so an over-long name is both compared
                    // and stored in its 80-character form.
                    worklist.Name = CheckWorkListNameLengthAndModify(worklist.Name);

                    IWorklistRepository worklistRepository = this.container.Resolve<IWorklistRepository>();
                    // The match ignores case within the current mode, e.g. an imported "Run A"
                    // finds a stored "run a".
                    Worklist existingWorklist = worklistRepository.GetByNameIgnoreCase(worklist.Name, this.worklistMode);
                    if (existingWorklist == null)
                    {
                        AdaptWorklist(worklist);
                        ImportWorklist(worklist, unitOfWork, worklistRepository);
                        SendCompletedEvent(new IdentWorklistImportCompletedArgs(null, ShouldStop(), Handle, true, this.worklistPath, worklist.Name, false));
                    }
                    else
                    {
                        if (overwrite)
                        {
                            AdaptWorklist(worklist);
                            OverwriteWorklist(existingWorklist, worklist, unitOfWork, worklistRepository);
                            SendCompletedEvent(new IdentWorklistImportCompletedArgs(null, ShouldStop(), Handle, true, this.worklistPath, worklist.Name, false));
                        }
                        else
                        {
                            // Without overwrite nothing is stored; the args report success true,
                            // and the last argument set to true marks that a worklist with this
                            // name already exists.
                            SendCompletedEvent(new IdentWorklistImportCompletedArgs(null, ShouldStop(), Handle, true, this.worklistPath, worklist.Name, true));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SendCompletedEvent(CreateExceptionArguments(ex));
            }
        }

        private string CheckWorkListNameLengthAndModify(string workListName)
        {
            // Count() enumerates the characters; an 85-character name keeps its first 80
            // characters, while an 80-character name is returned unchanged.
            return workListName.Count() > 80 ? workListName.Remove(80) : workListName;
        }

        private void ImportWorklist(Worklist worklist, IUnitOfWork unitOfWork, IWorklistRepository worklistRepository)
        {
            SaveWorklist(worklist, unitOfWork, worklistRepository,
                new RalsatraMessage(LogMessages.MessageKeys.WorklistImported_adt, worklist.Name));
        }

        private void OverwriteWorklist(Worklist existingWorklist, Worklist worklist, IUnitOfWork unitOfWork, IWorklistRepository worklistRepository)
        {
            SaveWorklist(worklist, unitOfWork, worklistRepository,
                new RalsatraMessage(LogMessages.MessageKeys.WorklistOverwritten_adt, worklist.Name), existingWorklist);
        }

        /// <summary>Stores the worklist and its audit entry in one transaction, with the deletion of the worklist it replaces, if any.</summary>
        private void SaveWorklist(Worklist worklist, IUnitOfWork unitOfWork, IWorklistRepository worklistRepository, RalsatraMessage auditTrailMessage, Worklist replacedWorklist = null)
        {
            // Commit is reached only if the delete, the save and the audit log entry all return
            // without throwing, so the audit entry is part of the same unit as the data change.
            using (IGenericTransaction transaction = unitOfWork.StartTransaction())
            {
                if (replacedWorklist != null)
                {
                    // The old worklist is removed inside the same transaction, before the
                    // replacement is saved.
                    DeleteWorklist(replacedWorklist, worklistRepository);
                }

                worklistRepository.SaveOrUpdate(worklist);

                this.IdentAuditTrailLogger.Log(AuditTrailContext.Worklists, auditTrailMessage);
                transaction.Commit();
            }
        }

        private static void DeleteWorklist(Worklist existingWorklist, IWorklistRepository worklistRepository)
        {
            worklistRepository.Delete(existingWorklist);
        }

        private void CheckRotorType(ICollection<RalsatraMessageBase> errorMessages, Worklist worklist)
        {
            // A worklist with no rotor type name passes; only a name that master data cannot
            // resolve is an error.
            if (worklist.RotorTypeName != null)
            {
                var masterDataService = this.container.Resolve<IMasterDataService>();
                RotorType rotorType = masterDataService.GetRotorTypeByName(worklist.RotorTypeName);
                if (rotorType == null)
                {
                    errorMessages.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_RotorTypeUnknown, this.worklistPath));
                }
            }
        }

        /// <summary>
        /// Per assay, a profile missing from the database adds one error and skips that assay's kit
        /// checks via continue. A profile that is not activated adds an error but still gets its
        /// kit checked. The name check then adds at most one error for all assays together.
        /// </summary>
        private void CheckAssayProfiles(List<RalsatraMessageBase> errorMessages, Worklist worklist)
        {
            if (worklist.WorklistAssays.Count > 0)
            {
                var assayProfileRepository = this.container.Resolve<IAssayProfileRepository>();
                foreach (WorklistAssay worklistAssay in worklist.WorklistAssays)
                {
                    AssayProfile assayProfile = assayProfileRepository.GetByNameVersionAndMode(worklistAssay.AssayProfileKey);

                    if (assayProfile == null)
                    {
                        errorMessages.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_AssayProfileNotInDatabase, this.worklistPath));
                        continue;
                    }

                    if (assayProfile.ActivationState != ActivationState.Activated)
                    {
                        errorMessages.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_AssayProfileNotActivated, this.worklistPath));
                    }

                    IList<RalsatraMessageBase> kitInformationErrorMessages = CheckAssayKitInformation(worklistAssay, assayProfile);
                    errorMessages.AddRange(kitInformationErrorMessages);
                }

                // Fails if any assay profile name is longer than 50 characters, empty or
                // whitespace only; a single message covers every bad name.
                bool stringsContainsErrors = worklist.WorklistAssays.Any(assay => assay.AssayProfileName.Count() > 50 || string.IsNullOrEmpty(assay.AssayProfileName) || string.IsNullOrWhiteSpace(assay.AssayProfileName));
                if (stringsContainsErrors)
                {
                    errorMessages.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_InvalidAssayProfileName, this.worklistPath));
                }
            }
        }

        /// <summary>
        /// Sample IDs longer than 41 characters, empty or whitespace only are invalid; e.g. a
        /// 42-character ID fails.
        /// </summary>
        private void CheckSamplesID(List<RalsatraMessageBase> errorMessages, Worklist worklist)
        {
            if (worklist.WorklistAssays.Count > 0)
            {
                foreach (WorklistAssay worklistAssay in worklist.WorklistAssays)
                {
                    bool stringsContainsErrors = worklistAssay.WorklistSamples.Any(Sample => Sample.SampleId.Count() > 41 || string.IsNullOrEmpty(Sample.SampleId) || string.IsNullOrWhiteSpace(Sample.SampleId));

                    if (stringsContainsErrors)
                    {
                        errorMessages.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_InvalidSampleId, this.worklistPath));
                        // Stops at the first assay with a bad sample, so this check adds at most
                        // one error however many samples fail.
                        break;
                    }
                }
            }
        }

        private Worklist DeserializeWorklist()
        {
            var xmlSerializationService = this.container.Resolve<IXmlSerializationService>();
            // Reads the file at the path set in DoWork; parse or file errors surface as exceptions
            // caught in DoWork.
            return xmlSerializationService.Deserialize<Worklist>(this.worklistPath, false, false);
        }

        private ApplicationMode GetCurrentMode()
        {
            ISessionController sessionController = this.container.Resolve<ISessionController>();
            return sessionController.CurrentSession.Mode;
        }

        /// <summary>
        /// Both branches build the same result: the ExceptionOccured message with the path and the
        /// exception's own message, the original exception as inner exception, success false and an
        /// empty worklist name.
        /// </summary>
        protected override IdentWorklistImportCompletedArgs CreateExceptionArguments(Exception ex)
        {
            RalsatraException ralsatraException = ex as RalsatraException;
            if (ralsatraException != null)
            {
                return new IdentWorklistImportCompletedArgs(
                    new RalsatraException(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_ExceptionOccured, this.worklistPath, ralsatraException.Message), ex),
                    ShouldStop(), Handle, false, this.worklistPath, string.Empty, false);
            }

            return new IdentWorklistImportCompletedArgs(
                new RalsatraException(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_ExceptionOccured, this.worklistPath, ex.Message), ex),
                ShouldStop(), Handle, false, this.worklistPath, string.Empty, false);
        }

        /// <summary>
        /// Runs the expiry date, lot number and material number checks and merges their results
        /// into one collection.
        /// </summary>
        private IList<RalsatraMessageBase> CheckAssayKitInformation(WorklistAssay assay, AssayProfile assayProfile)
        {
            var errors = new List<RalsatraMessageBase>();
            var validationResult = new ValidationResults();
            validationResult.AddAllResults(this.barcodeValidationService.CheckKitExpiryDate(assay.AssayProfileName, assay.AssayKit.ExpiryDate));
            validationResult.AddAllResults(this.barcodeValidationService.CheckLotNumber(assay.AssayProfileName, assay.AssayKit.LotNumber));
            validationResult.AddAllResults(this.barcodeValidationService.CheckMaterialNumber(assay.AssayProfileName, assay.AssayKit.MaterialNumber, assayProfile));
            // No results at all means the kit is accepted with no messages.
            if (validationResult.Count == 0)
            {
                return errors;
            }

            // Only results tagged "GlobalResources:Error" count as failures; results with any
            // other tag are dropped. However many errors there are, the assay gets at most one
            // message naming its profile.
            if (validationResult.Where(r => r.Tag == "GlobalResources:Error").Count() > 0)
            {
                errors.Add(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ImportFailed_AssayKitInvalid_msg, this.worklistPath, assay.AssayProfileName));
            }

            return errors;
        }

        /// <summary>
        /// Called only on the paths that store the worklist, so the import starts from a fresh run
        /// state: pending, no last use date and no last user.
        /// </summary>
        private static void AdaptWorklist(Worklist worklist)
        {
            worklist.LastUsedDate = null;
            worklist.WorklistRunStatus = WorklistRunStatus.Pending;
            worklist.LastUserName = string.Empty;
            // A locked worklist is stored as finished; an unlocked one is stored as not finished.
            worklist.IsMarkedAsFinished = worklist.IsLocked ? true : false;

            // Both dates are converted to UTC before saving.
            worklist.CreationDate = worklist.CreationDate.ToUniversalTime();
            worklist.LastModifiedDate = worklist.LastModifiedDate.ToUniversalTime();
        }

        /// <summary>
        /// Resolved from the container on first access and cached, so one logger serves every later
        /// save by this worker.
        /// </summary>
        private IIdentAuditTrailLogger IdentAuditTrailLogger => this.iIdentAuditTrailLogger ?? (this.iIdentAuditTrailLogger = this.container.Resolve<IIdentAuditTrailLogger>());
    }
}
