/*
 * Runs on a worker thread of the async-service base. It takes a worklist id and a target path,
 * reads the worklist inside a unit of work and writes it to the path through the XML serialization
 * service. Every outcome is reported by a completed event. Success carries the worklist name and
 * path. A wrong argument, an unknown id or any exception goes through CreateExceptionArguments,
 * which wraps the message in a localized export-failed error. The fields targetPath and
 * worklistName carry state from DoWork into CreateExceptionArguments, so DoWork sets them before
 * the first step that can throw.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;

namespace Ident.Setup.Services.WorklistImportExport
{
    /// <summary>
    /// Writes a worklist to a worklist file (.iwl): the worklist as <see cref="IXmlSerializationService"/> writes it, which is
    /// what <see cref="IdentWorklistImportWorker"/> reads.
    /// </summary>
    public class IdentWorklistExportWorker : WorkerThreadBase<IdentWorklistExportCompletedEvent, IdentWorklistExportCompletedArgs,
        AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
    {
        /// <summary>
        /// Resolves the unit-of-work factory, the worklist repository and the serialization service
        /// on each run, not at construction.
        /// </summary>
        private readonly IUnityContainer container;
        private string targetPath;
        private string worklistName;

        public IdentWorklistExportWorker(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher,
            IRalsatraLoggerFacade logger, IUnityContainer container) : base(name, handle, eventAggregator, dispatcher, logger)
        {
            this.container = container;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "All occuring exceptions are handled the same way.")]
        public override void DoWork(object data)
        {
            // The expected payload is the worklist id (Item1) and the target file path (Item2);
            // any other type, or null, yields null here.
            Tuple<int, string> exportArgs = data as Tuple<int, string>;
            if (exportArgs == null)
            {
                SendCompletedEvent(CreateExceptionArguments(new ArgumentNullException(nameof(data))));
                return;
            }

            this.targetPath = exportArgs.Item2;
            // Cleared so that a failure before the worklist is found reports an empty name, not
            // the name of an earlier run on this instance.
            this.worklistName = string.Empty;
            try
            {
                Worklist worklist;
                // Only the lookup runs inside the unit of work; serialization happens after it is
                // disposed.
                using (this.container.Resolve<IUnitOfWorkFactory>().Create())
                {
                    worklist = this.container.Resolve<IWorklistRepository>().GetByIdPrefetched(exportArgs.Item1);
                }

                // An unknown id, for example 42, throws "No worklist with id 42". The catch below
                // reports it like any other failure, with the name still empty.
                if (worklist == null)
                {
                    throw new ArgumentException("No worklist with id " + exportArgs.Item1, nameof(data));
                }

                this.worklistName = worklist.Name;
                this.container.Resolve<IXmlSerializationService>().Serialize(worklist, this.targetPath);
                // The null error and the success flag true mark the export as done;
                // CreateExceptionArguments passes an error and false.
                SendCompletedEvent(new IdentWorklistExportCompletedArgs(null, ShouldStop(), Handle, true, this.worklistName, this.targetPath));
            }
            catch (Exception ex)
            {
                SendCompletedEvent(CreateExceptionArguments(ex));
            }
        }

        protected override IdentWorklistExportCompletedArgs CreateExceptionArguments(Exception ex)
        {
            RalsatraException ralsatraException = ex as RalsatraException;
            // Whichever branch is taken, the original message becomes an argument of the
            // export-failed message, next to the target path.
            string message = ralsatraException != null ? ralsatraException.Message : ex.Message;
            // The original exception is kept as the inner exception, so its type and stack stay
            // available to whoever handles the event.
            return new IdentWorklistExportCompletedArgs(
                new RalsatraException(new RalsatraMessage(ErrorMessages.MessageKeys.IdentWorklistImportExportService_ExportFailed_ExceptionOccured, this.targetPath, message), ex),
                ShouldStop(), Handle, false, this.worklistName, this.targetPath);
        }
    }
}
