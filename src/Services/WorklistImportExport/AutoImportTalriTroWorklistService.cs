/*
 * Polls a configured folder on a timer and automatically imports worklist files that were created
 * or written after the last recorded run. On each tick, VerficationCheck returns early while the
 * machine is suspended, while a previous check is still running, or while the global
 * persistence-exception flag is set. It then runs only in closed application mode, with the import
 * permission and with auto-import enabled, and calls CheckNewFiles. CheckNewFiles reads the last
 * run time, scans the folder, and imports files one at a time: ImportFiles blocks on a shared
 * ManualResetEvent that OnTalriTroWorklistImportCompleted sets after recording each result. It
 * then stores the new run time, saves the collected error messages and publishes a notification.
 * Folder-level errors are saved only once per distinct message until that message is removed from
 * the tracking list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using Microsoft.Win32;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Services;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Internationalization;
using Ident.ObjectModel.ApplicationErrorMessages;
using Ident.ObjectModel.OverallApplicationVariables;
using Ident.Infrastructure.Services;
using System.Text;
using Ident.Setup.InternalEvents;
using static Ident.Setup.Resources.ErrorMessages;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ident.Infrastructure;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Utility;

namespace Ident.Setup.Services.WorklistImportExport
{
    public class AutoImportTalriTroWorklistService : ServiceBase, IAutoImportTalriTroWorklistService, IDisposable
    {
        /// <summary>
        /// Used both as the timer's first delay and period and as the upper bound on how long
        /// DisposeTimer waits for a running callback.
        /// </summary>
        private readonly int intervalCheckAutoImportMs;
        private Timer heartbeatTimer;
        private const int waitTimeForDisposeTimer = 60000;
        private bool serviceActivated;
        private bool hibernateInitiated;
        /// <summary>
        /// Set when DisposeTimer begins and reset only by StartHeartbeat, so repeated stop or
        /// dispose calls do not dispose the timer twice.
        /// </summary>
        private bool disposeTimerCallbackInProgress;
        /// <summary>
        /// Stops a timer tick or a time-change check from starting while another check, which may
        /// include a long import, is still running.
        /// </summary>
        private bool verificationCheckInProgress;
        private bool disposedValue;
        private IUnityContainer unityContainer;
        private ISessionController sessionController;
        /// <summary>
        /// Reset before each file import and set by the completion handler, which serializes the
        /// imports in ImportFiles.
        /// </summary>
        private ManualResetEvent waitHandle;
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Filled by the completion handler, copied into the notification and cleared at the end of
        /// each CheckNewFiles.
        /// </summary>
        private List<string> successfulImportFileList;
        /// <summary>
        /// Pairs of failed file path and message text; an empty text later produces a generic
        /// database error naming the file.
        /// </summary>
        private List<Tuple<string, string>> errorMessagesList;
        private readonly IIdentAuditTrailLogger auditTrailLogger;

        /// <summary>
        /// Holds the folder-level error from the latest scan; null after CheckFilesToImport means
        /// the scan succeeded, which allows the import and the run-time update.
        /// </summary>
        private RalsatraMessageBase errorMessageGenerated;
        private IRalsatraLoggerFacade loggerFacade;
        /// <summary>
        /// Folder-level messages already saved, compared by their id string so that a folder that
        /// stays missing or inaccessible is not saved again on every tick.
        /// </summary>
        private List<RalsatraMessageBase> autoImportErrorMessagesForLogFile;

        public AutoImportTalriTroWorklistService(IEventAggregator eventAggregator, IRalsatraLoggerFacade loggerFacade, IUnityContainer unityContainer,
            ISessionController sessionController, IIdentAuditTrailLogger auditTrailLogger, ILocalSettingsService localSettingsService)
            : base(eventAggregator, loggerFacade)
        {
            this.eventAggregator = eventAggregator;
            this.loggerFacade = loggerFacade;
            this.unityContainer = unityContainer;
            this.sessionController = sessionController;
            this.auditTrailLogger = auditTrailLogger;
            // Read once here, so a later change to the interval setting does not affect an
            // existing timer.
            this.intervalCheckAutoImportMs = localSettingsService.IntervalCheckAutoImportMs;
            this.waitHandle = new ManualResetEvent(false);
            this.successfulImportFileList = new List<string>();
            this.errorMessagesList = new List<Tuple<string, string>>();
            this.autoImportErrorMessagesForLogFile = new List<RalsatraMessageBase>();
            this.eventAggregator.GetEvent<DeleteErrorMessageFromAutoImportQWServiceEvent>().Subscribe(this.OnDeleteErrorMessageFromAutoImportQWService);
            // A clock change starts an immediate check, because new files are found by comparing
            // file times with the stored run time; this handler is removed in Dispose.
            SystemEvents.TimeChanged += this.OnTimeChanged;
        }

        [Tag("ServiceCall")]
        public void StartHeartbeat()
        {
            // Calling it again while active does nothing, so only one timer exists at a time.
            if (this.serviceActivated)
            {
                return;
            }

            // The first callback fires after one full interval, and later ones fire every interval
            // on thread-pool threads.
            heartbeatTimer = new Timer(this.VerficationCheck, null, intervalCheckAutoImportMs, intervalCheckAutoImportMs);
            // Re-enables DisposeTimer for the next stop.
            disposeTimerCallbackInProgress = false;
            serviceActivated = true;
            this.ActivateHibernateHandler();
        }

        [Tag("ServiceCall")]
        public void StopHeartbeat()
        {
            if (!this.serviceActivated)
            {
                return;
            }

            // The timer is disposed first, which waits for a pending callback up to the interval,
            // and only then are the lists cleared.
            this.DisposeTimer();
            // Clearing the tracking list means a folder that is still missing is reported and
            // saved again after a restart.
            this.ResetFields();
            this.DeactivateHibernateHandler();
        }

        private void ResetFields()
        {
            this.verificationCheckInProgress = false;
            this.serviceActivated = false;
            this.successfulImportFileList.Clear();
            this.errorMessagesList.Clear();
            this.autoImportErrorMessagesForLogFile.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
            {
                return;
            }

            if (disposing)
            {
                // Unhooks the static system events, which would otherwise keep this instance
                // reachable and keep calling it.
                SystemEvents.TimeChanged -= this.OnTimeChanged;
                this.DeactivateHibernateHandler();
                this.DisposeTimer();

                if (waitHandle != null)
                {
                    waitHandle.Dispose();
                }
            }

            disposedValue = true;
        }

        private void OnDeleteErrorMessageFromAutoImportQWService(DeleteErrorMessageFromAutoImportQWServiceEventArguments obj)
        {
            // Rebuilds the path-not-found message for the given path and removes matching entries,
            // so the next failure on that path is saved again; entries created with the
            // not-accessible key do not match here.
            RalsatraMessageBase pathNotFoundMessage = new RalsatraMessage(MessageKeys.AutoImportTalriTroWorklistService_PathNotFound, obj.Error.FailedFilePath);
            this.autoImportErrorMessagesForLogFile.RemoveAll(x => x.ToStringUIWithId() == pathNotFoundMessage.ToStringUIWithId());
        }

        /// <summary>
        /// Callback method of heartbeatTimer
        /// </summary>
        private void VerficationCheck(object stateInfo)
        {
            // Set while the system is suspended, so ticks that arrive during suspend or resume do
            // not touch the file system or the database.
            if (hibernateInitiated)
            {
                return;
            }

            if (verificationCheckInProgress)
            {
                return;
            }

            // Once a persistence exception has been flagged, every check is skipped.
            if (PersistenceExceptionHelper.IsPersistenceExceptionThrown)
            {
                return;
            }

            // The flag is cleared in the finally block, so an exception cannot leave checks
            // blocked.
            verificationCheckInProgress = true;

            // Resolved on every tick, so the current values of the auto-import switch and the
            // folder path are used.
            ILocalSettingsService identLocalSettingsService = unityContainer.Resolve<ILocalSettingsService>();
            try
            {
                if (sessionController.CurrentSession.Mode == ApplicationModes.Closed &&
                    sessionController.CurrentUserHasPermission(Permissions.SetupModuleImportExportRun) &&
                    identLocalSettingsService.AutoImportTalriTroWorklists)
                {
                    CheckNewFiles(identLocalSettingsService.PathForTalriTroWorklistsForAutoImport);
                }
            }
            catch (Exception exception)
            {
                // Persistence failures are published as an event instead of being saved, since
                // saving an error record also needs the database.
                if (exception.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    this.EventAggregator.GetEvent<AutoImportTalriTroWorklistExceptionEvent>().Publish(exception);
                }
                else
                {
                    // Any other exception is reported as path-not-found for the configured folder
                    // and saved only if the same message text is not already tracked.
                    string errorMessageCheckNewFiles = identLocalSettingsService.PathForTalriTroWorklistsForAutoImport;
                    this.errorMessageGenerated = new RalsatraMessage(MessageKeys.AutoImportTalriTroWorklistService_PathNotFound, errorMessageCheckNewFiles);

                    var isDuplicate = this.autoImportErrorMessagesForLogFile
                                            .Where(gemsg => gemsg.ToStringWithId() == this.errorMessageGenerated.ToStringWithId()).Count();
                    if (isDuplicate <= 0)
                    {
                        // first time exception is reported, save it
                        this.SaveAutoImportErrorMessage(this.errorMessageGenerated, DateTime.Now, errorMessageCheckNewFiles);
                        this.autoImportErrorMessagesForLogFile.Add(this.errorMessageGenerated);
                    }
                }
            }
            finally
            {
                verificationCheckInProgress = false;
            }
        }

        private void CheckNewFiles(string path)
        {
            List<String> newFiles = new List<string>();

            // Cleared so that only this scan's folder error decides whether import and the
            // run-time update happen.
            errorMessageGenerated = null;
            ApplicationVariables applicationVariables = null;
            // Stays at MinValue when no variables record exists, so on the first run every
            // matching file counts as new.
            var lastTalriTroAutoImportRuntime = DateTime.MinValue;

            using (IUnitOfWork unitOfWork = unityContainer.Resolve<IUnitOfWorkFactory>().Create())
            {
                applicationVariables = unityContainer.Resolve<IApplicationVariablesRepository>().ApplicationVariables;
                if (applicationVariables != null)
                {
                    // The run time is stored in UTC and converted to local time because the file
                    // time methods used in the scan return local times.
                    lastTalriTroAutoImportRuntime = applicationVariables.LastTalritroAutoImportRuntime.ToLocalTime();
                }
            }

            // check the specified folder, collect list of files which are created or modified after last import
            CheckFilesToImport(path, newFiles, lastTalriTroAutoImportRuntime);

            // After a folder error nothing is imported and the run time is not advanced, so the
            // same files are still newer than the stored time on the next successful scan.
            if (errorMessageGenerated == null)
            {
                // Taken before importing, so a file written during the import is newer on the next
                // tick; for example, with a run at 10:05 and a file written at 10:06, that file is
                // picked up again.
                lastTalriTroAutoImportRuntime = DateTime.Now;

                if (newFiles.Count > 0)
                {
                    this.ImportFiles(newFiles);
                }

                using (IUnitOfWork unitOfWork = unityContainer.Resolve<IUnitOfWorkFactory>().Create())
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    var identVariableRepository = unityContainer.Resolve<IApplicationVariablesRepository>();
                    applicationVariables = identVariableRepository.ApplicationVariables;
                    if (applicationVariables == null)
                    {
                        // Creates the record on the first successful run.
                        applicationVariables = new ApplicationVariables();
                    }

                    applicationVariables.LastTalritroAutoImportRuntime = lastTalriTroAutoImportRuntime.ToUniversalTime();

                    identVariableRepository.SaveOrUpdate(applicationVariables);
                    transaction.Commit();

                    this.Logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Error,
                        new RalsatraMessage(Resources.LogMessages.MessageKeys.AutoImportTalritroService_TimeSaved, lastTalriTroAutoImportRuntime));
                }
            }

            // save specific DB error messages
            foreach (Tuple<string, string> errorMessagePair in this.errorMessagesList)
            {
                RalsatraMessage importErrorMessage;
                // Errors without message text are saved with a generic database message naming
                // only the file; otherwise the collected text is saved as given.
                if (string.IsNullOrEmpty(errorMessagePair.Item2))
                {
                    importErrorMessage = new RalsatraMessage(MessageKeys.TalriTroAutoImport_DatabaseErrorMessage_FileInfo,
                                                           Path.GetFileName(errorMessagePair.Item1));
                }
                else
                {
                    importErrorMessage = new RalsatraMessage(MessageKeys.ErrorMessageCustomised, errorMessagePair.Item2);
                }

                this.SaveAutoImportErrorMessage(importErrorMessage, lastTalriTroAutoImportRuntime, errorMessagePair.Item1);
            }

            // The success list is copied before the event is published, because the original is
            // cleared right after publishing.
            AutoImportTalriTroFileNotificationEventArguments notificationArguments =
                new AutoImportTalriTroFileNotificationEventArguments(new List<string>(this.successfulImportFileList), this.errorMessagesList,
                                                                        this.errorMessageGenerated);
            EventAggregator.GetEvent<AutoImportTalriTroFileNotificationEvent>().Publish(notificationArguments);
            this.successfulImportFileList.Clear();
            this.errorMessagesList.Clear();
        }

        private void CheckFilesToImport(string path, List<string> newFiles, DateTime lastTalriTroAutoImportRuntime)
        {
            try
            {
                this.Logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Error,
                    new RalsatraMessage(Resources.LogMessages.MessageKeys.AutoImportTalritroService_ServiceCheckingFolders_log, path));
                // Searches all subfolders; in this pattern "?" matches zero or one character, so
                // both "run.qp" and "run.qpz" match.
                foreach (string item in Directory.EnumerateFiles(path, "*.qp?", SearchOption.AllDirectories))
                {
                    // Checked again because a file can be removed between enumeration and this
                    // check.
                    if (File.Exists(item))
                    {
                        var fileCreationTime = File.GetCreationTime(item);
                        var fileLastAccessedTime = File.GetLastWriteTime(item);

                        // Either time counts; for example, a file created at 09:00 and rewritten
                        // at 10:10 is imported when the last run was at 10:00.
                        if ((fileCreationTime > lastTalriTroAutoImportRuntime || fileLastAccessedTime > lastTalriTroAutoImportRuntime))
                        {
                            newFiles.Add(item);
                        }
                    }
                }
            }
            catch (DirectoryNotFoundException directoryNotFoundException)
            {
                // Takes the text after the first single quote up to the next one, which is where
                // the exception message quotes the path; for example, "...the path 'D:\in\sub'."
                // gives D:\in\sub. If there is no quote, the configured path is used.
                Regex regex = new Regex(@"'([^']*)");
                Match pathMatch = regex.Match(directoryNotFoundException.Message);
                string failedPath = pathMatch.Success ? pathMatch.Groups[1].Value : path;
                // Setting this field stops CheckNewFiles from importing and from moving the run
                // time forward.
                this.errorMessageGenerated = new RalsatraMessage(MessageKeys.AutoImportTalriTroWorklistService_PathNotFound, failedPath);

                // Saved only if this exact message text is not already tracked, so a folder that
                // stays missing is saved once and not on every tick.
                var isDuplicate = this.autoImportErrorMessagesForLogFile
                                        .Where(gemsg => gemsg.ToStringWithId() == this.errorMessageGenerated.ToStringWithId()).Count();
                if (isDuplicate <= 0)
                {
                    // first time exception is reported, save it
                    this.SaveAutoImportErrorMessage(this.errorMessageGenerated, DateTime.Now, failedPath);
                    this.autoImportErrorMessagesForLogFile.Add(this.errorMessageGenerated);
                }
            }
            catch(UnauthorizedAccessException exception)
            {
                Regex regex = new Regex(@"'([^']*)");
                Match pathMatch = regex.Match(exception.Message);
                string failedPath = pathMatch.Success ? pathMatch.Groups[1].Value : path;

                // Same handling as the missing-folder case, but saved with the not-accessible
                // message key.
                this.errorMessageGenerated = new RalsatraMessage(MessageKeys.AutoImportTalriTroWorklistService_DirectoryNotAccessible, failedPath);
                var isDuplicate = this.autoImportErrorMessagesForLogFile
                                        .Where(gemsg => gemsg.ToStringWithId() == this.errorMessageGenerated.ToStringWithId()).Count();
                if (isDuplicate <= 0)
                {
                    // first time exception is reported, save it
                    this.SaveAutoImportErrorMessage(this.errorMessageGenerated, DateTime.Now, failedPath);
                    this.autoImportErrorMessagesForLogFile.Add(this.errorMessageGenerated);
                }
            }
        }

        private void SaveAutoImportErrorMessage(RalsatraMessageBase errorMessageGenerated, DateTime autoImportRunTime, string failedFilePath)
        {
            // Each message is committed in its own transaction, with the run time in UTC and the
            // application id.
            using (IUnitOfWork unitOfWork = unityContainer.Resolve<IUnitOfWorkFactory>().Create())
            using (IGenericTransaction transaction = unitOfWork.StartTransaction())
            {
                Guid guidApplicationId = unityContainer.Resolve<IApplicationIdService>().GetApplicationId();
                var talritroAutoImportError = new TalriTroAutoImportError(errorMessageGenerated, autoImportRunTime.ToUniversalTime(), failedFilePath,
                                                                                    guidApplicationId);
                var quaImportErrorRepository = unityContainer.Resolve<ITalriTroAutoImportErrorRepository>();
                quaImportErrorRepository.SaveOrUpdate(talritroAutoImportError);
                transaction.Commit();

                this.Logger.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Error, errorMessageGenerated);
            }

            // Published only after the commit has succeeded; if saving throws, no event is raised.
            this.eventAggregator.GetEvent<ErrorOccurredEvent>().Publish(EmptyEventArgument.Empty);
        }

        private void ImportFiles(List<string> newFiles)
        {
            // User name and mode are captured once and passed with every file of this batch.
            ITalriTroImportService talritroImportService = unityContainer.Resolve<ITalriTroImportService>();
            string userName = sessionController.CurrentSession.CurrentUser.UserName;
            ApplicationMode currentSessionMode = sessionController.CurrentSession.Mode;
            foreach (string item in newFiles)
            {
                // Reset before subscribing and starting the import, so a set from the previous
                // file cannot release this wait early.
                waitHandle.Reset();
                // Subscribed once per file; the handler unsubscribes itself on its first call.
                eventAggregator.GetEvent<TalriTroImportCompletedEvent>().Subscribe(OnTalriTroWorklistImportCompleted);
                var feedParameters = new Tuple<string, string, ApplicationMode>(item, userName, currentSessionMode);
                talritroImportService.AutoImportTalriTroAsync(new ServiceHandle(), feedParameters);

                // Blocks the checking thread with no timeout until the completion handler sets the
                // handle, so files are imported one at a time in enumeration order.
                WaitHandle.WaitAll(new WaitHandle[]
                {
                    this.waitHandle
                });
            }
        }

        private void OnTimeChanged(object sender, EventArgs e)
        {
            // Runs on the system-event thread and goes through the same guards as a timer tick.
            this.VerficationCheck(null);
        }

        private void ActivateHibernateHandler()
        {
            hibernateInitiated = false;
            // Removing the handler before adding it prevents a second subscription if activation
            // runs twice.
            SystemEvents.PowerModeChanged -= this.OnPowerModeChanged;
            SystemEvents.PowerModeChanged += this.OnPowerModeChanged;
        }

        private void DeactivateHibernateHandler()
        {
            SystemEvents.PowerModeChanged -= this.OnPowerModeChanged;
            hibernateInitiated = false;
        }

        /// <summary>
        /// This method will be subscribed to the power mode changed event.
        /// Marks the hibernate state on suspend and clears it on resume.
        /// </summary>
        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Power modes other than suspend and resume leave the flag unchanged.
            if (e.Mode == PowerModes.Suspend)
            {
                hibernateInitiated = true;
            }
            else if (e.Mode == PowerModes.Resume)
            {
                hibernateInitiated = false;
            }
        }

        private void DisposeTimer()
        {
            // Returns when there is no timer or a disposal has already started since the last
            // StartHeartbeat.
            if (this.heartbeatTimer == null || disposeTimerCallbackInProgress)
            {
                return;
            }

            disposeTimerCallbackInProgress = true;

            // Wait for pending callback to complete.
            WaitHandle waitForTimerDispose = new AutoResetEvent(false);
            // The handle is signalled once all callbacks that were already queued have finished.
            this.heartbeatTimer.Dispose(waitForTimerDispose);
            // The wait is limited to one interval; if a longer import is still running, the timer
            // reference is cleared while that callback finishes.
            WaitHandle.WaitAll(new WaitHandle[]
            {
                waitForTimerDispose
            }, intervalCheckAutoImportMs);
            this.heartbeatTimer = null;
        }

        private void OnTalriTroWorklistImportCompleted(TalriTroImportCompletedArgs arguments)
        {
            // Unsubscribes first, so each import started in ImportFiles is handled exactly once by
            // this subscription.
            eventAggregator.GetEvent<TalriTroImportCompletedEvent>().Unsubscribe(this.OnTalriTroWorklistImportCompleted);

            // check if the exception is persistence exception
            if (arguments.Error != null)
            {
                if (arguments.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    // The handle is set before throwing, so ImportFiles is not left waiting
                    // forever.
                    this.waitHandle.Set();
                    throw new PersistenceException(new FixedValueRalsatraMessage(Resources.TechnicalMessages.Persistence_Error), arguments.Error);
                }
                else
                {
                    // Other failures are recorded with the exception message as the saved text.
                    this.errorMessagesList.Add(new Tuple<string, string>(arguments.ResultFilePath, arguments.Error.Message));
                }
            }
            else if (arguments.PlateErrorMessages.SelectMany(pe => pe.Value).Count() > 0)
            {
                foreach (KeyValuePair<string, List<RalsatraMessageBase>> errorMessages in arguments.PlateErrorMessages)
                {
                    //save the error message for every failed import of one plate only if there are error messages for one plate
                    if (errorMessages.Value.Count > 0)
                    {
                        // Each plate with messages becomes one entry: a header line with the plate
                        // name and file name, followed by one line per message.
                        RalsatraMessage filenameMessageErrorMessage = new RalsatraMessage(Resources.Messages.MessageKeys.TalriTroWorklistImport_BasePlateErrorMessage_msg,
                                                                                        errorMessages.Key, Path.GetFileName(arguments.ResultFilePath));

                        StringBuilder messageBuilder = new StringBuilder();
                        // first msg "Platename + filename" is added
                        messageBuilder.AppendLine(filenameMessageErrorMessage.ToString());
                        foreach (RalsatraMessageBase plateKeyErrorMessage in errorMessages.Value)
                        {
                            messageBuilder.AppendLine(plateKeyErrorMessage.ToString());
                        }
                        this.errorMessagesList.Add(new Tuple<string, string>(arguments.ResultFilePath, messageBuilder.ToString()));
                    }
                }
            }
            else if (arguments.PlateImportSuccessful.Count() > 0 && arguments.PlateImportSuccessful.First())
            {
                this.successfulImportFileList.Add(arguments.ResultFilePath);
            }

            // Set on every path that returns normally, so ImportFiles moves on to the next file.
            this.waitHandle.Set();
        }
    }
}
