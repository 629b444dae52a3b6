using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;

namespace Ident.Setup.Services.TalriTroSPImport
{
    /// <summary>
    /// Reads a TalriTro sample preparation result file, so that its sample ids can be taken into a worklist.
    /// </summary>
    public class TalriTroSPImportService : AsyncServiceBase, ITalriTroSPImportService
    {
        private readonly IUnityContainer container;

        /// <summary>
        /// Initializes a new instance of the <see cref="TalriTroSPImportService" /> class.
        /// </summary>
        public TalriTroSPImportService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDispatcher dispatcher, IUnityContainer container)
            : base(eventAggregator, logger, dispatcher)
        {
            this.container = container;
        }

        /// <summary>
        /// Imports a TalriTro sample preparation result file asynchronously.
        /// </summary>
        /// <param name="handle">A service handle</param>
        /// <param name="payload">The path of the result file.</param>
        [Tag("ServiceCall")]
        public void ImportTalriTroSPAsync(ServiceHandle handle, TalriTroSPImportPayload payload)
        {
            // Returns at once. The file is read on the worker thread from CreateWorkerThread, and
            // the result arrives as TalriTroSPImportCompletedEvent.
            StartThread(handle, payload);
        }

        /// <summary>
        /// Always false, so the service never reports itself busy.
        /// </summary>
        protected override bool IsBusy
        {
            get { return false; }
        }

        /// <summary>
        /// A new worker is created per call, so the state of one import lives only in its own
        /// worker.
        /// </summary>
        protected override IWorkerThread CreateWorkerThread(ServiceHandle handle)
        {
            return new TalriTroSPImportWorker("TalriTroSPImportWorker", handle, EventAggregator, Dispatcher, Logger, container);
        }
    }
}
