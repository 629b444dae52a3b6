/*
 * A modal dialog view model that lists stored auto-import failures and lets the user remove one or
 * retry it. Removing a failure deletes its record, publishes an event and writes an audit entry.
 * Retrying opens a file picker in the failed file's folder and starts an asynchronous import.
 * ShowDialog subscribes to ErrorOccurredEvent and fills the bound list, and the close command
 * unsubscribes. StartTalriTroImport subscribes to the completion event before starting the import,
 * and the completion handler unsubscribes and then reports top-level errors, per-plate errors and
 * successes. Each failure overwrites the stored error for the matching path and reloads the list,
 * and any plate success removes the selected row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.ApplicationErrorMessages;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Files;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ident.Setup.InternalEvents;
using Ident.Setup.TransferObjects;
using TalriTroAutoImportError = Ident.ObjectModel.ApplicationErrorMessages.TalriTroAutoImportError;
using Ident.ObjectModel.AuditTrail;

namespace Ident.Setup.Dialogs.AutoImportErrorInfoDialog
{
    /// <summary>
    /// Keeps talriTroAutoImportErrorListTO as the bound copy of the domain records: every reload
    /// clears it and rebuilds it from a fresh enumeration of the records.
    /// </summary>
    public class AutoImportErrorInfoViewModel : ModalDialogViewModelBase, IAutoImportErrorInfoViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly IMostRecentlyUsedService mostRecentlyUsedService;
        private readonly ISettingsManager settingsManager;
        /// <summary>
        /// Result file paths whose import failed during the current retry. ImportTalriTro clears it
        /// each time, and UpdateErrorRepositoryMessage walks the whole list, so every path gathered
        /// since then receives the newest error text.
        /// </summary>
        private List<string> unSuccessfulFileWatcherElements = new List<string>();
        private readonly ISessionController sessionController;
        /// <summary>
        /// Bound to the grid selection; both the import and the remove commands act only on this
        /// row and do nothing while it is null.
        /// </summary>
        private TalriTroAutoImportErrorTO selectedErrorRow;
        private IIdentAuditTrailLogger auditTrailLogger;
        private List<RalsatraMessageBase> errorMessageList = new List<RalsatraMessageBase>();
        private RalsatraMessageBase selectedErrorMessageToLog;
        private string fileName;
        private RalsatraCommand removeCommand;
        private RalsatraCommand importCommand;
        /// <summary>
        /// Resolved in OnActivate, so the dialog must have been activated before
        /// StartTalriTroImport shows it or the completion handler closes it.
        /// </summary>
        private IBusyDialogViewModel busyDialogViewModel;
        /// <summary>
        /// The most recently loaded records. ShowDialog, OnErrorOccured and each pass of
        /// UpdateErrorRepositoryMessage replace it.
        /// </summary>
        private IEnumerable<TalriTroAutoImportError> talriTroAutoImportErrorCollection;
        private RalsatraObservableCollection<TalriTroAutoImportErrorTO> talriTroAutoImportErrorListTO;
        private ITalriTroAutoImportErrorRepository talriTroAutoImportErrorInformationRepository;

        public AutoImportErrorInfoViewModel(IUnityContainer container, IDispatcher dispatcher,
            IComponentDispatcher componentDispatcher, IEventAggregator eventAggregator,
            IMostRecentlyUsedService mostRecentlyUsedService, ISettingsManager settingsManager,
            ISessionController sessionController)
            : base(container, dispatcher, componentDispatcher)
        {
            this.eventAggregator = eventAggregator;
            this.sessionController = sessionController;
            this.mostRecentlyUsedService = mostRecentlyUsedService;
            this.settingsManager = settingsManager;
            talriTroAutoImportErrorListTO = new RalsatraObservableCollection<TalriTroAutoImportErrorTO>();
            // Resolved once here and reused for reads and updates; DeleteSelectedRow resolves its
            // own repository instance instead.
            talriTroAutoImportErrorInformationRepository = Container.Resolve<ITalriTroAutoImportErrorRepository>();
            // Commands are created in the constructor so they already exist when the view binds to
            // ImportCommand and RemoveCommand.
            CreateLocalCommands();
            DisplayName = @"Auto Import Error Info";
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            busyDialogViewModel = Container.Resolve<IBusyDialogViewModel>();
        }

        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            // Matches the subscription made in ShowDialog, so a closed dialog no longer reloads
            // its list when another error is published.
            eventAggregator.GetEvent<ErrorOccurredEvent>().Unsubscribe(OnErrorOccured);
            Close();
        }

        protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }

        /// <summary>
        /// Resolved lazily on first use and cached in auditTrailLogger for all later audit entries.
        /// </summary>
        private IIdentAuditTrailLogger AuditTrailLogger
        {
            get
            {
                if (auditTrailLogger == null)
                {
                    auditTrailLogger = Container.Resolve<IIdentAuditTrailLogger>();
                }
                return auditTrailLogger;
            }
        }

        public string FileName
        {
            get { return fileName; }
            set
            {
                if (fileName != value)
                {
                    fileName = value;
                    OnPropertyChanged(@"FileName");
                }
            }
        }

        public RalsatraCommand ImportCommand
        {
            get { return importCommand; }
            set
            {
                if (importCommand != value)
                {
                    importCommand = value;
                    OnPropertyChanged(@"ImportCommand");
                }
            }
        }

        public TalriTroAutoImportErrorTO SelectedErrorRow
        {
            get { return selectedErrorRow; }
            set
            {
                if (selectedErrorRow != value)
                {
                    selectedErrorRow = value;
                    OnPropertyChanged(@"SelectedErrorRow");
                }
            }
        }

        public RalsatraCommand RemoveCommand
        {
            get { return removeCommand; }
            set
            {
                if (removeCommand != value)
                {
                    removeCommand = value;
                    OnPropertyChanged(@"RemoveCommand");
                }
            }
        }

        public RalsatraObservableCollection<TalriTroAutoImportErrorTO> TalriTroAutoImportErrorListTO
        {
            get { return talriTroAutoImportErrorListTO; }
        }

        /// <summary>
        /// Reloads every record for the application and rebuilds the list. The rebuild runs inside
        /// the using block, so the records are enumerated while the unit of work is still open.
        /// </summary>
        private void OnErrorOccured(EmptyEventArgument obj)
        {
            using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                talriTroAutoImportErrorCollection = talriTroAutoImportErrorInformationRepository.GetAllByApplicationId;
                RefreshAutoImportErrorList(talriTroAutoImportErrorCollection);
            }
        }

        /// <summary>
        /// Retry flow: it first checks that the failed file's folder exists. If so, it opens an XML
        /// file picker there and passes the chosen path to StartTalriTroImport; otherwise it shows
        /// an invalid-path error naming the failed file.
        /// </summary>
        private void ImportTalriTro()
        {
            var openFileDialogViewModel = Container.Resolve<IOpenFileDialogViewModel>();

            // Starts each retry with an empty failure list, so only this import's result path gets
            // its stored error overwritten.
            unSuccessfulFileWatcherElements.Clear();

            if (SelectedErrorRow != null)
            {
                // Points the most-recently-used path at the failed file so that the open dialog
                // starts in its folder.
                mostRecentlyUsedService.TalritroImportPath = SelectedErrorRow.FailedFilePath;

                if (Directory.Exists(Path.GetDirectoryName(SelectedErrorRow.FailedFilePath)))
                {
                    try
                    {
                        // Any result other than OK, such as cancelling, ends the retry without
                        // importing.
                        if (openFileDialogViewModel.ShowDialog(Labels.WorklistImportOpenDialog_Headline_lbl, mostRecentlyUsedService.TalritroImportPath, Labels.WorklistImportExport_XML_Filter) !=
                            MessageBoxResult.OK)
                        {
                            return;
                        }
                        StartTalriTroImport(openFileDialogViewModel.SelectedPath);
                    }
                    catch (DirectoryNotFoundException directoryNotFoundException)
                    {
                        // Takes every single-quoted substring of the exception message and uses
                        // the second one, quotes included. For example, a message containing 'a'
                        // and 'b' gives a failedfolderPath of 'b'.
                        var regex = new Regex(@"'.*?'");
                        var matches = regex.Matches(directoryNotFoundException.Message);
                        var failedfolderPath = matches[1].Value;

                        selectedErrorMessageToLog = new RalsatraMessage(Resources.ErrorMessages.MessageKeys.AutoImportTalriTroWorklistService_PathNotFound, failedfolderPath);

                        if (errorMessageList.Where(gemsg => gemsg.MessageId == selectedErrorMessageToLog.MessageId).Count() > 0)
                        {
                            AuditTrailLogger.Log(AuditTrailContext.Application, selectedErrorMessageToLog);
                        }
                    }
                }
                else
                {
                    // Reached when the folder of the failed file no longer exists, so no file
                    // picker is shown.
                    var errorDialogViewModel = Container.Resolve<IErrorDialogViewModel>();

                    var qiagenMsg = new RalsatraMessage(
                      Resources.ErrorMessages.MessageKeys.AutoImportTalriTroWorklistService_Error_InvalidPath, SelectedErrorRow.FailedFilePath);

                    errorDialogViewModel.ShowError(qiagenMsg, Labels.Error_Caption);

                }
            }
        }

        /// <summary>
        /// Packs the chosen path with the current user name and application mode into the tuple the
        /// import service takes, then starts the import without waiting. The busy dialog stays up
        /// until OnTalriTroWorklistImportCompleted closes it.
        /// </summary>
        private void StartTalriTroImport(string selectedPath)
        {
            // Subscribing before the import starts ensures the completion event cannot be
            // published before a handler is listening.
            eventAggregator.GetEvent<TalriTroImportCompletedEvent>().Subscribe(OnTalriTroWorklistImportCompleted);
            var worklistManager = Container.Resolve<ITalriTroImportService>();

            var userName = sessionController.CurrentSession.CurrentUser.UserName;
            var mode = sessionController.CurrentSession.Mode;

            var importTalriTro =
                new Tuple<string, string, ApplicationMode>(selectedPath, userName, mode);

            worklistManager.ImportTalriTroAsync(new ServiceHandle(), importTalriTro);

            busyDialogViewModel.Show(Labels.WorklistImportExport_TalriTroImportProgressDialog_Header_lbl);
        }


        //NOTE : Error Handling and logging
        private void OnTalriTroWorklistImportCompleted(TalriTroImportCompletedArgs arguments)
        {
            // StartTalriTroImport subscribes anew on every retry. Unsubscribing first means each
            // import is handled once and handlers do not pile up.
            eventAggregator.GetEvent<TalriTroImportCompletedEvent>().Unsubscribe(OnTalriTroWorklistImportCompleted);
            busyDialogViewModel.Close();

            // A top-level error has already been shown and stored at this point, so no plate
            // results are examined.
            if (CheckForTopLevelError(arguments))
            {
                return;
            }

            // Plate errors are shown and stored, but handling continues because other plates may
            // still have succeeded.
            CheckOutputPlateLevelError(arguments);

            var countSuccessfulFiles = arguments.PlateImportSuccessful.Count(s => s == true);
            // When no plate succeeded, the file picker is reopened for another attempt. For
            // example, PlateImportSuccessful {false, false} gives a count of 0 and loops back into
            // ImportTalriTro until the user cancels or a plate succeeds.
            if (countSuccessfulFiles == 0)
            {
                ImportTalriTro();
                return;
            }

            // Reached only when at least one plate imported.
            var compositeMessage = GetImportInfoMessage(arguments);

            var informationDialog = Container.Resolve<IInformationDialogViewModel>();
            informationDialog.ShowInformation(compositeMessage, Messages.WorklistImportSuccess_Headline_msg);

            // Any successful plate clears the stored failure for the selected row from both the
            // repository and the list.
            if (SelectedErrorRow != null)
            {
                DeleteSelectedRow();
            }
        }

        /// <summary>
        /// Returns true once a non-persistence error has been shown and stored. Persistence
        /// failures are not shown; they are rethrown wrapped in a new PersistenceException with the
        /// original as inner exception.
        /// </summary>
        private bool CheckForTopLevelError(TalriTroImportCompletedArgs arguments)
        {
            bool errorMessageOccured = false;
            if (arguments.Error != null)
            {
                if (arguments.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(new FixedValueRalsatraMessage(TechnicalMessages.Persistence_Error), arguments.Error);
                }

                // Registers the result path so UpdateErrorRepositoryMessage overwrites the stored
                // error for that file.
                unSuccessfulFileWatcherElements.Add(arguments.ResultFilePath);
                var errorDialog = Container.Resolve<IErrorDialogViewModel>();
                errorDialog.ShowError(arguments.Error.MessageWrapper, Messages.WorklistError_Headline);

                UpdateErrorRepositoryMessage(arguments.Error.MessageWrapper);
                errorMessageOccured = true;
            }
            return errorMessageOccured;
        }

        /// <summary>
        /// Each failed path gets its own unit of work and transaction. The handler reloads the
        /// records, takes the first one whose FailedFilePath matches, and overwrites its message,
        /// message id and runtime. The transaction commits even when nothing matched, and the list
        /// is rebuilt after every path.
        /// </summary>
        private void UpdateErrorRepositoryMessage(RalsatraMessageBase errorMessageOccured)
        {
            foreach (string failedFileInfo in unSuccessfulFileWatcherElements)
            {
                using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
                using (var transaction = unitOfWork.StartTransaction())
                {
                    talriTroAutoImportErrorCollection = talriTroAutoImportErrorInformationRepository.GetAllByApplicationId;

                    var errorInfoToBeUpdated = talriTroAutoImportErrorCollection.Where(n => n.FailedFilePath == failedFileInfo)
                        .FirstOrDefault();

                    if (errorInfoToBeUpdated != null)
                    {
                        // Built only to derive the message fields and the UTC runtime for the copy
                        // below; this object itself is not passed to the repository.
                        var newTalritroAutoImportError = new TalriTroAutoImportError(errorMessageOccured,
                            DateTime.Now.ToUniversalTime(), failedFileInfo, Guid.Empty);

                        errorInfoToBeUpdated.ErrorMessage = newTalritroAutoImportError.ErrorMessage;
                        errorInfoToBeUpdated.ErrorMessageId = newTalritroAutoImportError.ErrorMessageId;
                        errorInfoToBeUpdated.TalriTroAutoImportRuntime = newTalritroAutoImportError.TalriTroAutoImportRuntime;

                        talriTroAutoImportErrorInformationRepository.Update(errorInfoToBeUpdated);
                    }

                    transaction.Commit();
                }
                RefreshAutoImportErrorList(talriTroAutoImportErrorCollection);
            }
        }

        /// <summary>
        /// Runs only when at least one plate has error messages. For each such plate it builds text
        /// made of a header naming the plate key and result file name, followed by one line per
        /// error, and shows it in its own error dialog.
        /// </summary>
        private void CheckOutputPlateLevelError(TalriTroImportCompletedArgs arguments)
        {
            bool errorMessageOccured = false;
            if (arguments.PlateErrorMessages.SelectMany(pe => pe.Value).Count() > 0)
            {
                foreach (var plate in arguments.PlateErrorMessages)
                {
                    if (plate.Value.Count != 0)
                    {
                        var basePlateErrorDetails = new StringBuilder();
                        //NOTE: write base plate message
                        var baseplateMessage = new RalsatraMessage(Messages.MessageKeys.TalriTroWorklistImport_BasePlateErrorMessage_msg, plate.Key, Path.GetFileName(arguments.ResultFilePath));
                        basePlateErrorDetails.AppendLine(baseplateMessage.ToString());

                        foreach (var plateError in plate.Value)
                        {
                            basePlateErrorDetails.AppendLine(plateError.ToString());
                        }

                        var errorMessageSpecificToBasePlateandFile = new RalsatraMessage(Resources.ErrorMessages.MessageKeys.ErrorMessageCustomised, basePlateErrorDetails.ToString());

                        var errorDialog = Container.Resolve<IErrorDialogViewModel>();
                        errorDialog.ShowError(errorMessageSpecificToBasePlateandFile, Messages.WorklistError_Headline);

                        // The flag limits the repository write to the first failing plate. With
                        // two failing plates, both dialogs appear, but the stored error holds only
                        // the first plate's text.
                        if (!errorMessageOccured)
                        {
                            unSuccessfulFileWatcherElements.Add(arguments.ResultFilePath);

                            UpdateErrorRepositoryMessage(errorMessageSpecificToBasePlateandFile);
                            errorMessageOccured = true;
                        }
                    }
                }
            }
        }

        //NOTE: success message
        private static CompositeRalsatraMessage GetImportInfoMessage(TalriTroImportCompletedArgs arguments)
        {
            var compositeMessage = new CompositeRalsatraMessage();

            for (var iBasePlate = 0; iBasePlate < arguments.PlateImportSuccessful.Count(); iBasePlate++)
            {
                if (arguments.PlateImportSuccessful.ElementAt(iBasePlate))
                {
                    // The plate key shown in the success line comes from PlateErrorMessages at the
                    // same index, which is why that dictionary must hold an entry for every plate.
                    compositeMessage.AppendMessage(
                        new RalsatraMessage(
                            Messages.MessageKeys.TalriTroWorklistImport_Success_msg,
                            arguments.WorklistNames.ElementAt(iBasePlate),
                            Path.GetFileName(arguments.ResultFilePath),
                            arguments.PlateErrorMessages.ElementAt(iBasePlate).Key));

                    if (arguments.PlateInfoMessages.ElementAt(iBasePlate).Value.Count > 0)
                    {
                        foreach (var plateInfo in arguments.PlateInfoMessages.ElementAt(iBasePlate).Value)
                        {
                            compositeMessage.AppendMessage(plateInfo);
                        }
                    }
                }
            }

            return compositeMessage;
        }

        /// <summary>
        /// Entry point for callers. It stores and shows the given records, subscribes to error
        /// notifications, and blocks in ShowModal until the dialog closes, returning its result.
        /// </summary>
        public MessageBoxResult ShowDialog(IEnumerable<TalriTroAutoImportError> talritroAutoImportError)
        {
            eventAggregator.GetEvent<ErrorOccurredEvent>().Subscribe(OnErrorOccured);
            talriTroAutoImportErrorCollection = talritroAutoImportError;
            RefreshAutoImportErrorList(talritroAutoImportError);
            return ShowModal();
        }

        /// <summary>
        /// The parameter shadows the field of the same name; only the passed sequence is used. The
        /// list is cleared first, so an empty sequence leaves an empty grid.
        /// </summary>
        private void RefreshAutoImportErrorList(IEnumerable<TalriTroAutoImportError> talriTroAutoImportErrorCollection)
        {
            TalriTroAutoImportErrorListTO.Clear();
            foreach (TalriTroAutoImportError talritroerror in talriTroAutoImportErrorCollection)
            {
                TalriTroAutoImportErrorListTO.Add(TalriTroAutoImportErrorTO.Create(talritroerror));
            }
        }

        /// <summary>
        /// Deletes only after the user confirms with OK in a dialog that names the selected row's
        /// file.
        /// </summary>
        private void OnRemoveCommand(EmptyCommandArgument parameter)
        {
            if (SelectedErrorRow != null)
            {
                if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(new RalsatraMessage(Labels.MessageKeys.ErrorSelectionStep_RemoveConfirmation_Text_lbl, SelectedErrorRow.FileName), Labels.ErrorSelectionStep_RemoveConfirmation_Header_lbl)
                    == MessageBoxResult.OK)
                {
                    DeleteSelectedRow();
                }
            }
        }

        //NOTE: Delete the row, which already notified during unimported file retream watcher
        private void DeleteSelectedRow()
        {
            using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var errorMessageListInDatabase = Container.Resolve<ITalriTroAutoImportErrorRepository>();
                var selectedTalritroAutoImportError = errorMessageListInDatabase.GetAllByApplicationId.Where(x => x.FailedFilePath == SelectedErrorRow.FailedFilePath).FirstOrDefault();

                if (selectedTalritroAutoImportError != null)
                {
                    using (var transaction = unitOfWork.StartTransaction())
                    {
                        errorMessageListInDatabase.Delete(selectedTalritroAutoImportError);
                        eventAggregator.GetEvent<DeleteErrorMessageFromAutoImportQWServiceEvent>().Publish(new DeleteErrorMessageFromAutoImportQWServiceEventArguments(selectedTalritroAutoImportError));

                        var removedErrorMessageToLog = new RalsatraMessage(Resources.LogMessages.MessageKeys.AutoImportErrorInfoViewModel_SelectedError_adt, Path.GetFileName(selectedTalritroAutoImportError.FailedFilePath));
                        AuditTrailLogger.Log(AuditTrailContext.ObjectManagement, removedErrorMessageToLog);
                        transaction.Commit();
                    }
                }
                // The row leaves the list even when no stored record matched its path.
                TalriTroAutoImportErrorListTO.Remove(SelectedErrorRow);
            }
        }

        private void OnImportCommand(EmptyCommandArgument parameter)
        {
            ImportTalriTro();
        }

        /// <summary>
        /// Always executable, so the button stays enabled and a click with no selected row simply
        /// does nothing.
        /// </summary>
        private bool OnImportCommandCanExecute(EmptyCommandArgument parameter)
        {
            return true;
        }

        /// <summary>
        /// Always executable as well; OnRemoveCommand itself ignores the click when no row is
        /// selected.
        /// </summary>
        private bool OnRemoveCommandCanExecute(EmptyCommandArgument parameter)
        {
            return true;
        }

        private void CreateLocalCommands()
        {
            ImportCommand = new RalsatraCommand(this, OnImportCommand, OnImportCommandCanExecute);
            RemoveCommand = new RalsatraCommand(this, OnRemoveCommand, OnRemoveCommandCanExecute);
        }
    }
}
