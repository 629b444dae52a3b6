/*
 * Reads, validates and deletes worklists through repositories resolved from the Unity container on
 * each call. Every public method opens its own unit of work and does all repository access inside
 * it. Deletions run in a transaction and write an audit trail entry for each removed worklist
 * before committing. Assay validation and rack id checks are passed to a plugin import service,
 * chosen by the plugin key of each assay's profile.
 */
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.ObjectModel;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Worklists;
using static Ident.Setup.Resources.LogMessages;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.Theme.Utility;
using System.Collections.Generic;
using System.Linq;


namespace Ident.Setup.Services
{
    public class CommonWorklistService : ServiceBase, ICommonWorklistService
    {
        private readonly IUnityContainer _container;
        private readonly IEventAggregator _eventAggregator;
        private readonly IRalsatraLoggerFacade _logger;
        private IIdentAuditTrailLogger _auditTrail;

        /// <summary>
        /// The audit trail logger is resolved from the container on first use and then reused, so
        /// the container is consulted only once for it.
        /// </summary>
        private IIdentAuditTrailLogger AuditTrail
        {
            get { return _auditTrail ?? (_auditTrail = _container.Resolve<IIdentAuditTrailLogger>()); }
        }

        public CommonWorklistService(IUnityContainer container, IEventAggregator eventAggregator, IRalsatraLoggerFacade logger) : base(eventAggregator, logger)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            _logger = logger;
        }

        /// <summary>
        /// Builds the transfer object while the unit of work is still open. Returns null when no
        /// worklist has the given id.
        /// </summary>
        public WorklistTO GetWorklistTO(int selectedWorklistWithId)
        {
            WorklistTO worklistTO = null;
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklistRepository = _container.Resolve<IWorklistRepository>();
                var worklist = worklistRepository.GetById(selectedWorklistWithId);
                if (worklist != null)
                {
                    worklistTO = WorklistTO.Create(worklist);
                }
            }

            return worklistTO;
        }

        /// <summary>
        /// Returns the entity itself after its unit of work has been disposed, or null when the id
        /// is unknown.
        /// </summary>
        public Worklist GetWorklist(int selectedWorklistWithId)
        {
            Worklist worklist = null;
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklistRepository = _container.Resolve<IWorklistRepository>();
                worklist = worklistRepository.GetById(selectedWorklistWithId);
            }

            return worklist;
        }

        /// <summary>
        /// Returns true only after the transaction has committed. An unknown id returns false
        /// without starting a transaction.
        /// </summary>
        public bool RemoveWorklist(int removeSelectedWorklistWithId)
        {
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklistRepository = _container.Resolve<IWorklistRepository>();
                Worklist worklist = worklistRepository.GetById(removeSelectedWorklistWithId);
                if (worklist != null)
                {
                    using (IGenericTransaction trx = uow.StartTransaction())
                    {
                        worklistRepository.Delete(worklist);
                        var message = new RalsatraMessage(MessageKeys.WorklistViewModel_WorklistDeleted_adt, worklist.Name);
                        // The audit entry is logged inside the transaction, before Commit, so it
                        // is written in the same step as the delete.
                        AuditTrail.Log(AuditTrailContext.WORKLIST, message);
                        trx.Commit();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Collects messages for each assay of the worklist, which is looked up by name and mode.
        /// An outdated profile gives one warning with its name and version. Otherwise the plugin's
        /// messages become validation errors when it rejects the analysis, or warnings when it
        /// accepts it but still reports messages. The selected worklist's own messages are added
        /// last.
        /// </summary>
        public RalsatraObservableCollection<MessageItem> ShowErrorAndWarning(WorklistTO selectedWorklist, ApplicationMode currentMode)
        {
            List<RalsatraMessage> expMessage;
            RalsatraObservableCollection<MessageItem> errorMessages = new RalsatraObservableCollection<MessageItem>();

            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var assayProfileRepository = _container.Resolve<IAssayProfileRepository>();
                var worklist = _container.Resolve<IWorklistRepository>().GetByNamePrefetched(selectedWorklist.Name, currentMode);
                errorMessages.Clear();
                foreach (var worklistAssay in worklist.WorklistAssays)
                {
                    var assayProfile = assayProfileRepository.GetByNameVersionAndMode(worklistAssay.AssayProfileKey);
                    if (assayProfile.ActivationState == ActivationState.OutDated)
                    {
                        errorMessages.Add(new WarningMessageItem(new RalsatraMessage(Resources.ErrorMessages.MessageKeys.WorklistView_OutdatedAssayProfile_Msg, assayProfile.Name,assayProfile.Version.ToString())));
                    }
                    else
                    {
                        // The import service comes from the plugin manager, keyed by the profile's
                        // plugin key, so each assay may be checked by a different plugin.
                        var importService = _container.Resolve<IPluginManager>().Resolve<IPluginWorklistImportService>(assayProfile.PluginKey);
                        if (importService.CanAnalysisValid(assayProfile, worklistAssay, out expMessage) == false)
                        {
                            foreach (RalsatraMessage qm in expMessage)
                            {
                                errorMessages.Add(new ValidationErrorMessageItem(qm));
                            }

                        }

                        else
                        if (importService.CanAnalysisValid(assayProfile, worklistAssay, out expMessage) && expMessage.Count != 0)
                        {
                            foreach (RalsatraMessage qm in expMessage)
                            {
                                errorMessages.Add(new WarningMessageItem(qm));
                            }
                        }
                    }
                }
                // Appending after the loop puts the per-assay messages first and the worklist's
                // existing messages after them.
                errorMessages.AddRange(selectedWorklist.ErrorWarningMessages);
            }
            return errorMessages;
        }

        
        /// <summary>
        /// Stops at the first listed id that no longer resolves and returns true. An empty list, or
        /// one where every id still exists, returns false.
        /// </summary>
        public bool VerifyWorklistSelectedAlreadyDeleted(List<WorklistTO> worklistsToDelete)
        {
            bool isSingleSelectedWorklistRemoved = false;
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklistRepository = _container.Resolve<IWorklistRepository>();             

                foreach (var item in worklistsToDelete)
                {
                    if (worklistRepository.GetById(item.WorklistId) == null)
                    {
                        isSingleSelectedWorklistRemoved = true;
                        break;
                    }
                }
            }
            return isSingleSelectedWorklistRemoved;
        }

        /// <summary>
        /// All deletions share one transaction that is committed once after the loop. Ids that no
        /// longer resolve are skipped without error.
        /// </summary>
        public void DeleteMultipleSelectedWorklist(List<WorklistTO> worklistsToDelete)
        {
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklistRepository = _container.Resolve<IWorklistRepository>();

                using (IGenericTransaction trx = uow.StartTransaction())
                {
                    foreach (var item in worklistsToDelete)
                    {
                        Worklist worklist = worklistRepository.GetById(item.WorklistId);
                        if (worklist != null)
                        {
                            worklistRepository.Delete(worklist);
                            var message = new RalsatraMessage(MessageKeys.WorklistViewModel_WorklistDeleted_adt, worklist.Name);
                            AuditTrail.Log(AuditTrailContext.WORKLIST, message);

                            // Besides the audit entry, each removal is also written to the
                            // workflow log at Info level.
                            WorkflowLog(new RalsatraMessage(MessageKeys.WorklistSetup_Page1_Remove, worklist.Name));
                        }
                    }
                    // Commit runs even if nothing was deleted, for example with an empty list.
                    trx.Commit();
                }
            }
        }

        /// <summary>
        /// Asks each assay's plugin whether its profile needs a rack id and stops at the first yes.
        /// For assays A (no), B (yes) and C, C is never checked and the result is true. A missing
        /// worklist, or one with no assays, gives false.
        /// </summary>
        public bool EnforceRackIdForExecuteWorklist(int executeSelectedWorklistWithId)
        {
            bool enforceRackIdForExecuteWorklist = false;
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklistRepository = _container.Resolve<IWorklistRepository>();
                var assayProfileRepository = _container.Resolve<IAssayProfileRepository>();

                var worklist = worklistRepository.GetById(executeSelectedWorklistWithId);
                if (worklist != null)
                {
                    foreach (var worklistAssay in worklist.WorklistAssays)
                    {
                        var assayProfile = assayProfileRepository.GetByNameVersionAndMode(worklistAssay.AssayProfileKey);
                        enforceRackIdForExecuteWorklist = _container.Resolve<IPluginManager>().Resolve<IPluginWorklistImportService>(assayProfile.PluginKey).AssayRackIdRequired(assayProfile);
                        if (enforceRackIdForExecuteWorklist == true)
                        {
                            break;
                        }
                    }
                    return enforceRackIdForExecuteWorklist;
                }
                return enforceRackIdForExecuteWorklist;
            }
        }

        public List<Worklist> GetWorklistForEnteredRackId(string rackId)
        {
            using (var uow = _container.Resolve<IUnitOfWorkFactory>().Create())
            {
                // Loads every worklist and filters them in memory by exact string equality on
                // AssayRackId. Returns an empty list when none match.
                return _container.Resolve<IWorklistRepository>().GetAll().Where(x => x.AssayRackId == rackId).ToList();
            }
        }

        /// <summary>
        /// Sends the message to the shared logger at Info level under the WORKFLOW category.
        /// </summary>
        private void WorkflowLog(RalsatraMessageBase msg)
        {
            _logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.WORKFLOW, msg);
        }
    }
}
