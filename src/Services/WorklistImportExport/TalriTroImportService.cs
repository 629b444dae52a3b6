/*
 * Imports worklists from a path, for a given user and application mode, on a background worker run
 * through the async service base. Both public entry points copy the caller's path, user and mode
 * into a four-item tuple whose last flag marks a manual (false) or automatic (true) import, then
 * pass it with the service handle to StartThread. CancelImport stops the thread tied to that same
 * handle. CreateWorkerThread builds a TalriTroImportWorker with every injected dependency, which
 * is the only place the fields are read.
 */
using System;
using System.Data.SqlClient;
using Ident.Controls;
using Ident.Infrastructure;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel;
using Ident.Setup.Properties;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Microsoft.Practices.Composite.Events;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// This service allows to import TalriTro worklists to Ident Software
    /// </summary>
    public class TalriTroImportService : AsyncServiceBase, ITalriTroImportService
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and only forwarded to each new worker; this class does no
        /// import work with them itself.
        /// </summary>
        private readonly IUnityContainer m_Container;
        private readonly IDateTime m_DateTime;
        private readonly IAssayProfileRepository m_AssayProfileRepository;
        private readonly IWorklistRepository m_WorklistRepository;
        private readonly IUnitOfWorkFactory m_UnitOfWorkFactory;
        private readonly IAssayProfileCompatibilityService m_AssayProfileCompatibilityService;
        private readonly IMasterDataService m_MasterDataService;
        private readonly IIdentAuditTrailLogger m_AuditTrailLogger;

        #endregion
 
        #region Ctor

        public TalriTroImportService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDispatcher dispatcher,
            IUnityContainer container, IDateTime dateTime,
            IAssayProfileRepository assayProfileRepository, IWorklistRepository worklistRepository, IUnitOfWorkFactory unitOfWorkFactory,
            IAssayProfileCompatibilityService assayProfileCompatibilityService, IMasterDataService masterDataService, IIdentAuditTrailLogger auditTrailLogger)
            : base(eventAggregator, logger, dispatcher)
        {
            m_Container = container;
            m_DateTime = dateTime;
            m_AssayProfileRepository = assayProfileRepository;
            m_WorklistRepository = worklistRepository;
            m_UnitOfWorkFactory = unitOfWorkFactory;
            m_AssayProfileCompatibilityService = assayProfileCompatibilityService;
            m_MasterDataService = masterDataService;
            m_AuditTrailLogger = auditTrailLogger;
        }
        #endregion

        #region PublicInterface

        /// <summary>
        /// The tag marks the method for Unity interception policies that match on the "ServiceCall"
        /// tag.
        /// </summary>
        [Tag("ServiceCall")]
        public void ImportTalriTroAsync(ServiceHandle handle, Tuple<string/*Path*/, string/*User*/, ApplicationMode> pathUserApplicationMode)
        {
            // The tuple cannot be changed after creation, so a new one is built with false
            // appended to mark a manual import.
            var param = new Tuple<string/*Path*/, string/*User*/, ApplicationMode, bool>(pathUserApplicationMode.Item1, pathUserApplicationMode.Item2, pathUserApplicationMode.Item3 , false);
            StartThread(handle, param);
        }

        [Tag("ServiceCall")]
        public void AutoImportTalriTroAsync(ServiceHandle handle, Tuple<string/*Path*/, string/*User*/, ApplicationMode> pathUserApplicationMode)
        {
            // Identical to the manual path except the flag is true, so the worker receives the
            // same data and can tell the two cases apart.
            var param = new Tuple<string/*Path*/, string/*User*/, ApplicationMode, bool>(pathUserApplicationMode.Item1, pathUserApplicationMode.Item2, pathUserApplicationMode.Item3, true);
            StartThread(handle, param);
        }

        [Tag("ServiceCall")]
        public void CancelImport(ServiceHandle handle)
        {
            // Uses the handle given to the start call to stop that particular import.
            StopThread(handle);
        }

        #endregion

        #region Overrides of AsyncServiceBase

        protected override bool IsBusy
        {
            // Returns false unconditionally; this class keeps no state that could report it as
            // busy.
            get { return false; }
        }

        protected override IWorkerThread CreateWorkerThread(ServiceHandle handle)
        {
            // The worker gets a resource string plus the handle and base-class services, followed
            // by the injected dependencies in constructor order.
            return new TalriTroImportWorker(Properties.Resources.TalriTroImportService_CreateWorkerThread_TalriTroImportService, handle, EventAggregator, Dispatcher,
                Logger, m_Container, m_DateTime, m_AssayProfileRepository, m_WorklistRepository, m_UnitOfWorkFactory, m_AssayProfileCompatibilityService, m_MasterDataService, m_AuditTrailLogger);
        }

        #endregion
    }
}
