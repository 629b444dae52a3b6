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
    /// Imports a worklist file (.iwl) that an Ident export wrote.
    /// </summary>
    public class IdentWorklistImportService : AsyncServiceBase, IIdentWorklistImportService
    {
        private readonly IUnityContainer container;

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentWorklistImportService" /> class.
        /// </summary>
        public IdentWorklistImportService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDispatcher dispatcher, IUnityContainer container)
            : base(eventAggregator, logger, dispatcher)
        {
            this.container = container;
        }

        /// <summary>
        /// Imports the worklist file; if a worklist of its name exists, the completed event reports it and nothing is imported.
        /// </summary>
        [Tag("ServiceCall")]
        public void ImportIdentWorklistAsync(ServiceHandle handle, string sourcePath)
        {
            // The worklist import worker expects a Tuple<string, bool> of source path and
            // overwrite flag; false here means an existing name is only reported.
            StartThread(handle, new Tuple<string, bool>(sourcePath, false));
        }

        /// <summary>
        /// Imports the worklist file, replacing a worklist of its name.
        /// </summary>
        [Tag("ServiceCall")]
        public void ImportAndReplaceIdentWorklistAsync(ServiceHandle handle, string sourcePath)
        {
            // True makes the worker delete the worklist of the same name and save the imported one
            // in its place.
            StartThread(handle, new Tuple<string, bool>(sourcePath, true));
        }

        /// <summary>
        /// Never reports busy, so each call gets its own worker.
        /// </summary>
        protected override bool IsBusy
        {
            get { return false; }
        }

        /// <summary>
        /// A fresh worker per handle; the worker keeps per-run state in fields.
        /// </summary>
        protected override IWorkerThread CreateWorkerThread(ServiceHandle handle)
        {
            return new IdentWorklistImportWorker("IdentWorklistImportWorker", handle, EventAggregator, Dispatcher, Logger, container);
        }
    }
}
