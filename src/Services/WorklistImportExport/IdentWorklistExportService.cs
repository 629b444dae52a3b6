using System;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Exports a worklist to a worklist file (.iwl) that the Ident worklist import reads.
    /// </summary>
    public class IdentWorklistExportService : AsyncServiceBase, IIdentWorklistExportService
    {
        private readonly IUnityContainer container;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentWorklistExportService" /> class.
        /// </summary>
        public IdentWorklistExportService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDispatcher dispatcher, IUnityContainer container)
            : base(eventAggregator, logger, dispatcher)
        {
            this.container = container;
        }

        /// <summary>
        /// Writes the worklist of the given id to the target path.
        /// </summary>
        [Tag("ServiceCall")]
        public void ExportIdentWorklistAsync(ServiceHandle handle, int hibernateId, string targetPath)
        {
            // The id and path are packed as Item1 and Item2. Whatever reads this state must take
            // the id from Item1 and the path from Item2.
            StartThread(handle, new Tuple<int, string>(hibernateId, targetPath));
        }

        /// <summary>
        /// Cancels the export.
        /// </summary>
        [Tag("ServiceCall")]
        public void CancelExport(ServiceHandle handle)
        {
            // Stops the worker thread that was started for this handle.
            StopThread(handle);
        }

        protected override bool IsBusy
        {
            // Always false, so the base class never sees this service as busy.
            get { return false; }
        }

        protected override IWorkerThread CreateWorkerThread(ServiceHandle handle)
        {
            // A new worker is created for each call, and the container is passed on to it
            // unchanged.
            return new IdentWorklistExportWorker("IdentWorklistExportWorker", handle, EventAggregator, Dispatcher, Logger, container);
        }
    }
}
