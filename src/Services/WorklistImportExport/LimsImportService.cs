using System;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Services;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Runs LIMS imports on worker threads managed by AsyncServiceBase, one worker per service
    /// handle.
    /// </summary>
    public class LimsImportService : AsyncServiceBase, ILimsImportService
    {
        /// <summary>
        /// The container
        /// </summary>
        private readonly IUnityContainer container;

        private readonly IDateTime dateTime;

        private readonly IAssayProfileRepository assayProfileRepository;

        private readonly IWorklistRepository worklistRepository;

        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        private readonly IAssayProfileCompatibilityService assayProfileCompatibilityService;

        private readonly IMasterDataService masterDataService;

        private readonly IIdentAuditTrailLogger auditTrailLogger;

        private readonly IWorklistSettingsService worklistSettingsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="LimsImportService" /> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="container">The container.</param>
        /// <param name="dateTime">The date and time service.</param>
        /// <param name="assayProfileRepository">The assay profile repository.</param>
        /// <param name="worklistRepository">The worklist repository.</param>
        /// <param name="unitOfWorkFactory">The unit of work factory.</param>
        public LimsImportService(
            IEventAggregator eventAggregator, 
            IRalsatraLoggerFacade logger, 
            IDispatcher dispatcher,
            IUnityContainer container,
            IDateTime dateTime,
            IAssayProfileRepository assayProfileRepository,
            IWorklistRepository worklistRepository,
            IUnitOfWorkFactory unitOfWorkFactory,
            IAssayProfileCompatibilityService assayProfileCompatibilityService,
            IMasterDataService masterDataService,
            IIdentAuditTrailLogger auditTrailLogger,
            IWorklistSettingsService worklistSettingsService)
            : base(eventAggregator, logger, dispatcher)
        {
            // None of these dependencies are used by the service itself; they are kept only to be
            // forwarded to each LimsImportWorker in CreateWorkerThread.
            this.container = container;
            this.dateTime = dateTime;
            this.assayProfileRepository = assayProfileRepository;
            this.worklistRepository = worklistRepository;
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.assayProfileCompatibilityService = assayProfileCompatibilityService;
            this.masterDataService = masterDataService;
            this.auditTrailLogger = auditTrailLogger;
            this.worklistSettingsService = worklistSettingsService;
        }

        /// <summary>
        /// Imports a lims file asynchronously.
        /// </summary>
        /// <param name="handle">A service handle</param>
        /// <param name="payload">The import payload, including the application mode.</param>
        [Tag("ServiceCall")]
        public void ImportLimsAsync(ServiceHandle handle, Tuple<string, string, ApplicationMode> payload)
        {
            // The payload goes to the base class unchanged; the two strings and the
            // ApplicationMode are read only by the worker thread.
            StartThread(handle, payload);
        }

        /// <summary>
        /// Cancel the lims import activity.
        /// </summary>
        /// <param name="handle">The service handle.</param>
        [Tag("ServiceCall")]
        public void CancelLimsImport(ServiceHandle handle)
        {
            // Stops the worker belonging to this handle; other handles are addressed separately.
            StopThread(handle);
        }

        /// <summary>
        /// Flag that indicates whether the import service is busy.
        /// </summary>
        /// <value><c>true</c> if this instance is busy.</value>
        protected override bool IsBusy
        {
            get
            {
                // Always reports not busy, whether or not an import worker is running, so this
                // flag never blocks a new import request.
                return false;
            }
        }

        /// <summary>
        /// Creates the worker thread.
        /// </summary>
        /// <param name="handle">The handle.</param>
        /// <returns>
        /// The created worker thread instance.
        /// </returns>
        protected override IWorkerThread CreateWorkerThread(ServiceHandle handle)
        {
            // A new worker is built for each handle and receives every dependency this service
            // holds. The argument order must match the LimsImportWorker constructor, since several
            // parameters could be confused if swapped.
            return new LimsImportWorker(
                "LimsImportWorker", 
                handle, 
                EventAggregator, 
                Dispatcher, 
                Logger, 
                container, 
                dateTime, 
                assayProfileRepository, 
                worklistRepository, 
                unitOfWorkFactory, 
                assayProfileCompatibilityService,
                masterDataService,
                auditTrailLogger,
                worklistSettingsService);
        }
    }
}
