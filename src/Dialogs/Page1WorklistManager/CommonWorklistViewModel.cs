using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using Ident.Infrastructure;
using Ident.Infrastructure.Environments;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ApplicationSettings;
using Ident.Infrastructure.Services;
using Ident.Infrastructure.Utility;
using Ident.ObjectModel;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Dialogs;
using Ident.Setup.Dialogs.ErrorWarningInfoDialog;
using Ident.Setup.Dialogs.ScanAssayRackIdDialog;
using Ident.Setup.InternalEvents;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ident.Setup.TransferObjects;
using Ident.Setup.Utility;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Files;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Utility;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.Theme.Utility;
using Xceed.Wpf.DataGrid;

namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    /// <summary>
    /// Holds the loaded list, its sorted view, the current selection and a self-lock flag, and
    /// shares these between the load and all commands.
    /// </summary>
    public class CommonWorklistViewModel : ViewModelBase, ICommonWorklistViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly ISessionController sessionController;
        /// <summary>
        /// Backing list of the loaded worklists; it is cleared and refilled on every load and is
        /// the source of filteredWorklists, so the view follows each change.
        /// </summary>
        private readonly RalsatraObservableCollection<WorklistTO> worklists;
        /// <summary>
        /// Sorted grid view over worklists; bulk delete reads the header-selected rows from this
        /// view, not from the raw list.
        /// </summary>
        private readonly DataGridCollectionView filteredWorklists;
        private readonly IUnitOfWorkFactory unitOfWorkFactory;
        private readonly IWorklistValidationService worklistValidationService;
        private readonly IMostRecentlyUsedService mostRecentlyUsedService;
        private readonly IWorklistLockingService worklistLockingService;
        private readonly IWorklistSettingsService worklistSettingsService;
        private readonly List<WorklistTO> selectedCells;
        private ICommonWorklistService commonWorklistService;
        private bool worklistsFetched = false;
        /// <summary>
        /// Gate for starting a load: true means no load is running, so RefreshWorklistTable may
        /// start one. It is set false as a load starts and back to true in the load's finally
        /// block, so refresh calls that arrive during a load are dropped, not queued.
        /// </summary>
        private bool refreshRequiredOnViewActivation;
        /// <summary>
        /// Session mode captured at each refresh; the load queries and the error-and-warning check
        /// both use this copy rather than reading the session again.
        /// </summary>
        private ApplicationMode currentSessionMode;
        private Ident.Setup.TransferObjects.WorklistTO selectedWorklist;
        /// <summary>
        /// Resolved anew on each activation and used to show and close the progress display around
        /// an export.
        /// </summary>
        private IBusyDialogViewModel busyDialog;
        /// <summary>
        /// Chooses which query the load runs and whether the last-used column shows; it is set only
        /// by Initialize.
        /// </summary>
        private WorklistSection section;
        private bool isWorklistRowSelected;
        private bool isWorklistSelfLocked;
        private int worklistIdToRun;
        private bool requireAssayKit;
        private Environmental? environment;

        /// <summary>
        /// Resolves the services once from the container. The view is built over the empty list
        /// before the sort and item property setup, which both work on the view. The commands are
        /// created before any property setter can call ReevaluateCommandsCanExecute, which
        /// dereferences every command.
        /// </summary>
        public CommonWorklistViewModel(IUnityContainer container, IEventAggregator eventAggregator)
            : base(container)
        {
            this.eventAggregator = eventAggregator;
            sessionController = container.Resolve<ISessionController>();
            unitOfWorkFactory = container.Resolve<IUnitOfWorkFactory>();
            worklistValidationService = container.Resolve<IWorklistValidationService>();
            mostRecentlyUsedService = container.Resolve<IMostRecentlyUsedService>();
            worklistLockingService = container.Resolve<IWorklistLockingService>();
            worklistSettingsService = container.Resolve<IWorklistSettingsService>();
            commonWorklistService = container.Resolve<ICommonWorklistService>();
            selectedCells = new List<WorklistTO>();
            worklists = new RalsatraObservableCollection<WorklistTO>();
            filteredWorklists = new DataGridCollectionView(worklists, typeof(WorklistTO));
            InitializeFilteredWorklists();
            FillFilteredWorklistsItemProperties();
            CreateLocalCommands();

            // the first activation loads the worklists
            refreshRequiredOnViewActivation = true;
        }
        
        /// <summary>
        /// Each activation takes a fresh busy dialog, requests a reload and clears the row
        /// selection flag, so bulk delete starts disabled.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            busyDialog = Container.Resolve<IBusyDialogViewModel>();

            RefreshWorklistTable();

            IsWorklistRowSelected = false;
        }
        
        /// <summary>
        /// Must run before the first activation, since the load reads the section to choose its
        /// query.
        /// </summary>
        public void Initialize(WorklistSection section)
        {
            this.section = section;
        }

        /// <summary>
        /// Public entry for a reload; it is subject to the same gate, so it does nothing while a
        /// load is running.
        /// </summary>
        public void RefreshCommonWorklist()
        {
            RefreshWorklistTable();
        }

        /// <summary>
        /// Recomputes the session mode and the assay kit requirement on every call, even when a
        /// load is already running and no new one is started.
        /// </summary>
        private void RefreshWorklistTable()
        {
            using (new WaitCursorBlock())
            {
                currentSessionMode = sessionController.CurrentSession.Mode;
                // True when any one of material number, expiry date or lot number is required; for
                // example, only lot number required gives true, and none required gives false.
                RequireAssayKit = worklistSettingsService.RequireMaterialNumber || worklistSettingsService.RequireExpiryDate || worklistSettingsService.RequireLotNumber;
                // Closing the gate here, on the calling thread, before the task starts means a
                // second call made right after this one sees false and does not start a parallel
                // load.
                if (refreshRequiredOnViewActivation)
                {
                    refreshRequiredOnViewActivation = false;

                    // The load runs on a thread pool task. If it faults, the continuation rethrows
                    // the first inner exception on the dispatcher thread, keeping its stack trace
                    // through ExceptionDispatchInfo, so the failure surfaces on the UI thread
                    // instead of staying inside the task.
                    Task.Factory.StartNew(RefreshWorklists)
                        .ContinueWith(
                            t => Container.Resolve<IDispatcher>().BeginInvoke(new Action(() => ExceptionDispatchInfo.Capture(t.Exception.InnerException).Throw())),
                            TaskContinuationOptions.OnlyOnFaulted);
                }
            }
        }

        /// <summary>
        /// Every command works on this worklist by its id, so a change re-queries each command's
        /// can-execute state before announcing the new value.
        /// </summary>
        public WorklistTO SelectedWorklist
        {
            get => selectedWorklist;
            set
            {
                if (selectedWorklist != value)
                {
                    selectedWorklist = value;
                    ReevaluateCommandsCanExecute();
                    OnPropertyChanged(nameof(SelectedWorklist));
                }
            }
        }

        public int WorklistIdToRun
        {
            get => worklistIdToRun;
            set
            {
                if (worklistIdToRun != value)
                {
                    worklistIdToRun = value;
                    OnPropertyChanged(nameof(WorklistIdToRun));
                }
            }
        }

        // This column should only be displayed if view type is Processed
        public bool CanLastUsedDateColumnBeDisplayed => section == WorklistSection.Processed;

        public List<WorklistTO> SelectedCells => selectedCells;

        public RalsatraObservableCollection<WorklistTO> Worklists => worklists;

        public DataGridCollectionView FilteredWorklists => filteredWorklists;

        public bool IsWorklistSelected => SelectedWorklist != null;

        /// <summary>
        /// False while a load is running and true once it ends, whether it succeeded or threw,
        /// since the finally block sets it.
        /// </summary>
        public bool WorklistsFetched
        {
            get => worklistsFetched;
            private set
            {
                if (worklistsFetched != value)
                {
                    worklistsFetched = value;
                    OnPropertyChanged(nameof(WorklistsFetched));
                }
            }
        }
        
        /// <summary>
        /// Recomputed at each refresh from the three worklist settings.
        /// </summary>
        public bool RequireAssayKit
        {
            get => requireAssayKit;
            private set => requireAssayKit = value;
        }

        public Environmental? Environment
        {
            get => environment;
            private set => environment = value;
        }

        /// <summary>
        ///   Indicates if any worklist row is selected.
        /// </summary>
        public bool IsWorklistRowSelected
        {
            get => isWorklistRowSelected;
            // Only the bulk delete can-execute reads this flag, but all commands are re-queried
            // when it changes.
            set
            {
                if (isWorklistRowSelected != value)
                {
                    isWorklistRowSelected = value;
                    ReevaluateCommandsCanExecute();
                    OnPropertyChanged(nameof(IsWorklistRowSelected));
                }
            }
        }

        /// <summary>
        ///   Indicates if a worklist edit should handled by philosophy self locking:
        ///   if any lock is possible, acquire a lock for editing locally and release it afterwards.
        /// </summary>
        public bool IsWorklistSelfLocked
        {
            get => isWorklistSelfLocked;
            set
            {
                if (isWorklistSelfLocked != value)
                {
                    isWorklistSelfLocked = value;
                    OnPropertyChanged(nameof(IsWorklistSelfLocked));
                }
            }
        }

        #region Worklist loading
        private void RefreshWorklists()
        {
            WorklistsFetched = false;

            try
            {
                worklists.Clear();

                using (unitOfWorkFactory.Create())
                {
                    var worklistRepository = Container.Resolve<IWorklistRepository>();

                    if (section == WorklistSection.Processed)
                    {
                        var worklistList = worklistRepository.GetManualWorklistsByStatus(WorklistRunStatus.Completed, currentSessionMode);
                        worklists.AddRange(worklistValidationService.GetValidatedWorklists(worklistList));
                    }
                    else if (section == WorklistSection.Unprocessed)
                    {
                        var worklistList = worklistRepository.GetManualWorklistsByStatus(WorklistRunStatus.Enabled, currentSessionMode);
                        worklists.AddRange(worklistValidationService.GetValidatedWorklists(worklistList));
                    }
                    else if (section == WorklistSection.AutoGenerated)
                    {
                        var worklistList = worklistRepository.GetAutoGeneratedWorklists(currentSessionMode);
                        worklists.AddRange(worklistValidationService.GetValidatedWorklists(worklistList));
                    }
                }
            }
            finally
            {
                WorklistsFetched = true;
                refreshRequiredOnViewActivation = true;
            }
        }
        #endregion

        /// <summary>
        /// Commands that change or open a worklist show a wait cursor while they run; export,
        /// refresh and the error view run without it.
        /// </summary>
        private void CreateLocalCommands()
        {
            RemoveWorklistCommand = new RalsatraCommand(this, OnRemoveWorklistCommand, OnRemoveWorklistCommandCanExecute) { SetWaitCursorDuringExecution = true };
            ExecuteCommand = new RalsatraParameterCommand<WorklistTO>(this, OnExecuteCommand, OnExecuteCommandCanExecute) { SetWaitCursorDuringExecution = true };
            ExportWorklistCommand = new RalsatraCommand(this, OnExportWorklistCommand, OnExportWorklistCommandCanExecute);
            EditCommand = new RalsatraCommand(this, OnEditCommand, OnEditCommandCanExecute) { SetWaitCursorDuringExecution = true };
            DuplicateCommand = new RalsatraParameterCommand<WorklistTO>(this, OnDuplicateCommand, OnDuplicateCommandCanExecute) { SetWaitCursorDuringExecution = true };
            RefreshCommand = new RalsatraCommand(this, OnRefreshCommand, OnRefreshCommandCanExecute);
            ShowErrorAndWarningCommand = new RalsatraCommand(this, OnShowErrorAndWarningCommand, OnShowErrorAndWarningCommandCanExecute);
            DeleteSelectedWorklistCommand = new RalsatraCommand(this, OnDeleteSelectedWorklistCommand, OnDeleteSelectedWorklistCommandCanExecute) { SetWaitCursorDuringExecution = true };
        }

        /// <summary>
        /// Refresh and error display are not re-queried here; their can-execute methods return true
        /// unconditionally.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            RemoveWorklistCommand.RaiseCanExecuteChanged();
            ExecuteCommand.RaiseCanExecuteChanged();
            ExportWorklistCommand.RaiseCanExecuteChanged();
            EditCommand.RaiseCanExecuteChanged();
            DuplicateCommand.RaiseCanExecuteChanged();
            DeleteSelectedWorklistCommand.RaiseCanExecuteChanged();
        }

        #region Remove

        /// <summary>
        /// Removes the selected worklist.
        /// </summary>
        public RalsatraCommand RemoveWorklistCommand { get; private set; }

        /// <summary>
        /// Re-reads the worklist by the selected id. With the lock held, the user confirms: on OK
        /// the service removes it, and a false result means it was already gone; on cancel the lock
        /// is released. The workflow log entry is written whenever the worklist was found, whatever
        /// the outcome.
        /// </summary>
        private void OnRemoveWorklistCommand(EmptyCommandArgument obj)
        {
            WorklistTO worklistTO = commonWorklistService.GetWorklistTO(this.SelectedWorklist.WorklistId);
            if (worklistTO != null)
            {
                if (worklistLockingService.TryToAcquireLocks(worklistTO))
                {
                    isWorklistSelfLocked = true;
                    if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(
                            new RalsatraMessage(Labels.MessageKeys.WorklistSelectionStep_RemoveConfirmation_Text_lbl, worklistTO.Name),
                            Labels.WorklistSelectionStep_RemoveConfirmation_Header_lbl)
                        == MessageBoxResult.OK)
                    {
                        bool isRemovalSuccessful = commonWorklistService.RemoveWorklist(worklistTO.WorklistId);
                        if (!isRemovalSuccessful)
                        {
                            RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                            Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                        }
                        // Reloads after both a successful and a failed removal so the table
                        // matches the database.
                        RefreshWorklistTable();
                    }
                    else
                    {
                        // Clears the row's locked mark and releases the lock taken above, since
                        // nothing more is done with the worklist.
                        worklistTO.IsDatabaseLocked = false;
                        worklistLockingService.ReleaseLockAndFinalizeLockService(worklistTO.WorklistId);
                        isWorklistSelfLocked = false;
                    }
                }
                else
                {
                    NotifyUserAboutNotAcquiredLock(worklistTO);
                    RefreshWorklistTable();
                }
                WorkflowLog(
                    new RalsatraMessage(
                        LogMessages.MessageKeys.WorklistSetup_Page1_Remove,
                        worklistTO.Name));
                ReevaluateCommandsCanExecute();
            }
            else
            {
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
        }

        /// <summary>
        /// Always enabled; the handler itself deals with a worklist that no longer exists.
        /// </summary>
        private static bool OnRemoveWorklistCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }
        #endregion

        #region Execute

        /// <summary>
        /// Executes the selected worklist (open worklist editor in execution mode).
        /// </summary>
        public RalsatraParameterCommand<WorklistTO> ExecuteCommand { get; private set; }

        /// <summary>
        /// Loads the full worklist, whose AssayRackId is compared with a scanned id when the
        /// service says a rack id is enforced for it. A cancelled scan does nothing, and a mismatch
        /// shows the scanned id in an error. Without enforcement, or after a match, the run goes
        /// through ApplyWorklistRun, which takes the lock.
        /// </summary>
        private void OnExecuteCommand(WorklistTO obj)
        {
            Worklist worklistToRun = commonWorklistService.GetWorklist(this.SelectedWorklist.WorklistId);
            if (worklistToRun != null)
            {
                if (commonWorklistService.EnforceRackIdForExecuteWorklist(worklistToRun.Id))
                {
                    var scanAssayRackIdDialog = Container.Resolve<IScanAssayRackIdViewModel>();
                    if (scanAssayRackIdDialog.ShowDialog() == MessageBoxResult.OK)
                    {
                        if (worklistToRun.AssayRackId == scanAssayRackIdDialog.RackId)
                        {
                            ApplyWorklistRun(worklistToRun);
                        }
                        else
                        {
                            Container.Resolve<IErrorDialogViewModel>()
                                .ShowError(
                                    new RalsatraMessage(ErrorMessages.MessageKeys.WorklistView_WorklistWithWrongAssayRackID_msg,
                                        scanAssayRackIdDialog.RackId),
                                    Messages.WorklistView_WorklistWithWrongAssayRackID_Caption_Lbl);
                        }
                    }
                }
                else
                {
                    ApplyWorklistRun(worklistToRun);
                }
            }
            else
            {
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
        }

        /// <summary>
        ///   Execute command can execute.
        /// </summary>
        private bool OnExecuteCommandCanExecute(WorklistTO obj)
        {
            // A null parameter disables the command; otherwise the validation service decides.
            if (obj == null)
            {
                return false;
            }
            return worklistValidationService.CanExecuteWorklist(obj);
        }
        #endregion

        #region Export

        /// <summary>
        /// Exports the selected worklist and save the result on the disk.
        /// </summary>
        public RalsatraCommand ExportWorklistCommand { get; private set; }

        /// <summary>
        /// Follows the same lookup and lock steps as remove, but the lock stays held through the
        /// save dialog and the asynchronous export. It is released when the save dialog is
        /// cancelled or when the export completes without error.
        /// </summary>
        private void OnExportWorklistCommand(EmptyCommandArgument obj)
        {
            WorklistTO worklistTO = commonWorklistService.GetWorklistTO(this.SelectedWorklist.WorklistId);
            if (worklistTO != null)
            {
                if (worklistLockingService.TryToAcquireLocks(worklistTO))
                {
                    IsWorklistSelfLocked = true;
                    // Sets the flag through the property, so the change is announced.
                    ExportIdent();
                }
                else
                {
                    NotifyUserAboutNotAcquiredLock(worklistTO);
                    RefreshWorklistTable();
                }

                WorkflowLog(
                    new RalsatraMessage(
                        LogMessages.MessageKeys.WorklistSetup_Page1_Export,
                        worklistTO.Name));
                ReevaluateCommandsCanExecute();
            }
            else
            {
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
        }

        private static bool OnExportWorklistCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        /// <summary>
        /// Also called again after a failed export, so the user can choose another path while the
        /// lock is still held. Cancelling ends the export and releases the lock; on OK the chosen
        /// path becomes the next default before the export starts.
        /// </summary>
        private void ExportIdent()
        {
            ISaveFileDialogViewModel fileDialog = Container.Resolve<ISaveFileDialogViewModel>();
            if (fileDialog.ShowDialog(Labels.WorklistExportSaveDialog_Headline_lbl, mostRecentlyUsedService.IdentWorklistExportPath, Labels.WorklistImportExport_IWL_Filter, this.SelectedWorklist.Name) != MessageBoxResult.OK)
            {
                this.SelectedWorklist.IsDatabaseLocked = false;
                worklistLockingService.ReleaseLockAndFinalizeLockService(SelectedWorklist.WorklistId);
                IsWorklistSelfLocked = false;
                return;
            }
            mostRecentlyUsedService.IdentWorklistExportPath = fileDialog.SelectedPath;
            StartExport(fileDialog.SelectedPath);
        }
        #endregion

        #region Edit

        /// <summary>
        /// Opens a worklist editor for the selected worklist in editing mode.
        /// </summary>
        public RalsatraCommand EditCommand { get; private set; }

        /// <summary>
        /// When the lock is taken, publishes a request to open the editor in modify mode, passing
        /// the worklist's run-prohibited flag. The lock is not released in this method. Unlike
        /// remove and export, no workflow log entry is written.
        /// </summary>
        private void OnEditCommand(EmptyCommandArgument obj)
        {
            var worklistTo = commonWorklistService.GetWorklistTO(this.SelectedWorklist.WorklistId);
            if (worklistTo != null)
            {
                if (worklistLockingService.TryToAcquireLocks(worklistTo))
                {
                    eventAggregator.GetEvent<RequestOpenWorklistEditorEvent>().Publish(new RequestOpenWorklistEditorEventArguments(WorklistEditorAction.Modify, worklistTo.WorklistId, worklistTo.CanRunProhibited));
                }
                else
                {
                    NotifyUserAboutNotAcquiredLock(worklistTo);
                    RefreshWorklistTable();
                    ReevaluateCommandsCanExecute();
                }
            }
            else
            {
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
        }

        private static bool OnEditCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }
        #endregion

        #region Duplicate

        /// <summary>
        /// Duplicates the worklist by opening a worklist editor filled with the
        /// content of the selected worklist worklist.
        /// </summary>
        public RalsatraParameterCommand<WorklistTO> DuplicateCommand { get; private set; }

        /// <summary>
        /// Locks the selected worklist and publishes a duplicate-mode editor request built from the
        /// command parameter's id and the re-read worklist's run-prohibited flag. The log entry
        /// uses the parameter's name and is written whether or not the lock was taken.
        /// </summary>
        private void OnDuplicateCommand(WorklistTO obj)
        {
            var worklistTO = commonWorklistService.GetWorklistTO(this.SelectedWorklist.WorklistId);
            if (worklistTO != null)
            {
                if (worklistLockingService.TryToAcquireLocks(worklistTO))
                {
                    eventAggregator.GetEvent<RequestOpenWorklistEditorEvent>().Publish(new RequestOpenWorklistEditorEventArguments(WorklistEditorAction.Duplicate, obj.WorklistId, worklistTO.CanRunProhibited));
                }
                else
                {
                    NotifyUserAboutNotAcquiredLock(worklistTO);
                    RefreshWorklistTable();
                    ReevaluateCommandsCanExecute();
                }
                WorkflowLog(
                    new RalsatraMessage(
                        LogMessages.MessageKeys.WorklistSetup_Page1_Duplicate,
                        obj.Name));
            }
            else
            {
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
        }

        /// <summary>
        /// Enabled only for a manual worklist that is not locked in the database, refers to no
        /// expired assay profile, and is in neither deactivated-or-expired assay profile state. Any
        /// one failing check disables it, as does a null parameter.
        /// </summary>
        private static bool OnDuplicateCommandCanExecute(WorklistTO obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj.Source == WorklistSource.Manual
                && !obj.IsDatabaseLocked && !obj.RefersExpiredAssayProfile
                && (obj.WorklistState != WorklistState.DeactivatedOrExpiredAssayProfile
                    && obj.WorklistState != WorklistState.DeactivatedOrExpiredAssayProfileAndInvalidAssayKit);
        }

        #endregion

        #region RefreshCommand
        /// <summary>
        /// Reload the worklist table.
        /// </summary>
        public RalsatraCommand RefreshCommand { get; private set; }

        private void OnRefreshCommand(EmptyCommandArgument empty)
        {
            // Refresh command sometimes occurs after double click on a row as event that selection should be deleted
            IsWorklistRowSelected = false;
            RefreshWorklistTable();
        }

        private static bool OnRefreshCommandCanExecute(EmptyCommandArgument empty)
        {
            return true;
        }
        #endregion

        #region Show warning and error command
        /// <summary>
        /// Shows a dialog with all warning and errors regarding the worklist.
        /// It's a more verbose command than the validation are are confirming the
        /// actual state of the worklist.
        /// </summary>
        public RalsatraCommand ShowErrorAndWarningCommand { get; private set; }

        /// <summary>
        /// Validates the selected worklist in the captured session mode and shows the messages in a
        /// modal dialog. Once the dialog closes, it reloads the table and re-queries the commands.
        /// </summary>
        private void OnShowErrorAndWarningCommand(EmptyCommandArgument empty)
        {
            IErrorWarningInfoViewModel viewModel = Container.Resolve<ErrorWarningInfoViewModel>();
            RalsatraObservableCollection<MessageItem> validationResult
                = commonWorklistService.ShowErrorAndWarning(SelectedWorklist, currentSessionMode);
            viewModel.Initialize(validationResult);
            viewModel.ShowDialog();

            RefreshWorklistTable();
            ReevaluateCommandsCanExecute();
        }

        private static bool OnShowErrorAndWarningCommandCanExecute(EmptyCommandArgument empty)
        {
            return true;
        }
        #endregion

        /// <summary>
        /// Deletes all selected worklist.
        /// </summary>
        public RalsatraCommand DeleteSelectedWorklistCommand { get; private set; }

        /// <summary>
        /// Works on the rows whose header is ticked in the filtered view, in view order. If the
        /// service reports any of them already deleted, it informs the user, reloads and locks
        /// nothing. Otherwise it locks each row in turn and stops at the first failure. Deleting
        /// needs every lock plus confirmation; on cancel or a failed lock, the locks counted so far
        /// are released. After a delete, the locks are not released in this method.
        /// </summary>
        private void OnDeleteSelectedWorklistCommand(EmptyCommandArgument empty)
        {
            // Deferred query; it is enumerated again by the lock loop and by
            // ReleaseLockedWorklist, while selectedWorklists holds a list snapshot for the service
            // calls.
            var allSelectedWorklists = FilteredWorklists.Cast<WorklistTO>().Where(m => m.IsResultRowHeaderSelected);
            var selectedWorklists = allSelectedWorklists.ToList();
            int worklistLockedCount = 0;
            bool canDeleteSelectedAll = true;
            bool alreadyRemovedWorklistExists = false;
            // Checked before any lock is taken, so a stale selection leaves nothing to release.
            if (commonWorklistService.VerifyWorklistSelectedAlreadyDeleted(selectedWorklists))
            {
                canDeleteSelectedAll = false;
                alreadyRemovedWorklistExists = true;
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved_OnDeleteSelected);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
            if (!alreadyRemovedWorklistExists)
            {
                foreach (var selectedWorklist in allSelectedWorklists)
                {
                    if (!worklistLockingService.TryToAcquireLocks(selectedWorklist))
                    {
                        canDeleteSelectedAll = false;
                        NotifyUserAboutNotAcquiredLock(selectedWorklist);
                        RefreshWorklistTable();
                        break;
                    }
                    // Counts only locks actually taken. For example, with three rows and the
                    // second failing, the count is 1, so only the first row is released.
                    worklistLockedCount += 1;
                    IsWorklistSelfLocked = true;
                }
            }
            if (canDeleteSelectedAll)
            {
                if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(
                        new RalsatraMessage(Labels.MessageKeys.WorklistSelectionStep_DeleteConfirmation_lbl),
                        Labels.WorklistSelectionStep_RemoveConfirmation_Header_lbl)
                    == MessageBoxResult.OK)
                {
                    // Uses the snapshot list, so it gets the same rows that were locked.
                    commonWorklistService.DeleteMultipleSelectedWorklist(selectedWorklists);
                    RefreshWorklistTable();
                }
                else
                {
                    ReleaseLockedWorklist(worklistLockedCount, allSelectedWorklists);
                }
            }
            else
            {
                ReleaseLockedWorklist(worklistLockedCount, allSelectedWorklists);
            }
            ReevaluateCommandsCanExecute();
            IsWorklistRowSelected = false;
        }

        /// <summary>
        /// Releases the first worklistLockedCount items in enumeration order, which matches the
        /// order the locks were taken in the loop; with a count of 0 nothing is released.
        /// </summary>
        private void ReleaseLockedWorklist(int worklistLockedCount, IEnumerable<WorklistTO> selectedWorklists)
        {
            for (int counterIndex = 0; counterIndex < worklistLockedCount; counterIndex++)
            {
                var worklist = selectedWorklists.ElementAt(counterIndex);
                worklist.IsDatabaseLocked = false;
                worklistLockingService.ReleaseLockAndFinalizeLockService(worklist.WorklistId);
                IsWorklistSelfLocked = false;
            }
        }

        /// <summary>
        /// Enabled only while the row selection flag is set.
        /// </summary>
        private bool OnDeleteSelectedWorklistCommandCanExecute(EmptyCommandArgument empty)
        {
            if (isWorklistRowSelected)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// The default order of the table is by name, ascending.
        /// </summary>
        private void InitializeFilteredWorklists()
        {
            var sortDescription = filteredWorklists.SortDescriptions;
            sortDescription.Add(new SortDescription(PropertyHelper.GetPropertyName((WorklistTO m) => m.Name), ListSortDirection.Ascending));
        }

        /// <summary>
        ///   Worklist list view has a time column, that is time from different time zones.
        ///   So it should be sorted by the creation UTC time so this sort comparer will compare the UTC time.
        /// </summary>
        private void FillFilteredWorklistsItemProperties()
        {
            // Builds replacement item properties so both date string columns sort through
            // DateTimeStringComparer instead of as plain text.
            var creationDateItemProperty =
                new DataGridItemProperty(PropertyHelper.GetPropertyName((WorklistTO m) => m.CreationDateString), typeof(string))
                { SortComparer = new DateTimeStringComparer() };
            var lastUsedItemProperty =
                new DataGridItemProperty(PropertyHelper.GetPropertyName((WorklistTO m) => m.LastUsedDateString), typeof(string))
                { SortComparer = new DateTimeStringComparer() };
            // Swaps the matching entries in place. The name is read again after the first check,
            // so each index is tested against its current entry.
            for (int i = 0; i < FilteredWorklists.ItemProperties.Count; ++i)
            {
                string propertyName = FilteredWorklists.ItemProperties[i].Name;

                if (propertyName == PropertyHelper.GetPropertyName((WorklistTO m) => m.CreationDateString))
                {
                    FilteredWorklists.ItemProperties[i] = creationDateItemProperty;
                }
                string propertyName2 = FilteredWorklists.ItemProperties[i].Name;

                if (propertyName2 == PropertyHelper.GetPropertyName((WorklistTO m) => m.LastUsedDateString))
                {
                    FilteredWorklists.ItemProperties[i] = lastUsedItemProperty;
                }
            }
        }

        #region Import/export

        /// <summary>
        /// Each start adds one subscription, which OnIdentWorklistExportCompleted removes, so a
        /// retry after an error subscribes afresh.
        /// </summary>
        private void StartExport(string path)
        {
            // Register all needed completed events before calling export
            eventAggregator.GetEvent<IdentWorklistExportCompletedEvent>().Subscribe(OnIdentWorklistExportCompleted);
            // Start ident worklist export task
            Container.Resolve<IIdentWorklistExportService>()
                .ExportIdentWorklistAsync(
                    new ServiceHandle(),
                    this.SelectedWorklist.WorklistId,
                    path);
            // Shown after the asynchronous call is made; the completion handler closes it.
            busyDialog.Show(Labels.WorklistImportExport_ExportProgressDialog_Header_lbl);
        }

        /// <summary>
        /// Unsubscribes first, so this handler runs once per export. A persistence error is
        /// rethrown wrapped in a PersistenceException, with the lock still held. Any other error is
        /// shown and the save dialog reopens for another try, again with the lock held. Success
        /// releases the lock, clears the self-lock flag and reloads.
        /// </summary>
        private void OnIdentWorklistExportCompleted(IdentWorklistExportCompletedArgs arguments)
        {
            eventAggregator.GetEvent<IdentWorklistExportCompletedEvent>().Unsubscribe(OnIdentWorklistExportCompleted);
            busyDialog.Close();
            if (arguments.Error != null)
            {
                if (arguments.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(new FixedValueRalsatraMessage(TechnicalMessages.Persistence_Error), arguments.Error);
                }
                Container.Resolve<IErrorDialogViewModel>().ShowError(arguments.Error.MessageWrapper, Messages.WorklistError_Headline);
                ExportIdent();
            }
            else
            {
                this.SelectedWorklist.IsDatabaseLocked = false;
                worklistLockingService.ReleaseLockAndFinalizeLockService(SelectedWorklist.WorklistId);
                IsWorklistSelfLocked = false;
                RefreshWorklistTable();
            }
        }

        #endregion

        /// <summary>
        /// Ignores a null worklist; the message names the worklist and the lock owner's user name.
        /// </summary>
        private void NotifyUserAboutNotAcquiredLock(WorklistTO worklistTO)
        {
            if (worklistTO != null)
            {
                var title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_Locked_msg, worklistTO.Name, worklistTO.LockOwnerUserName);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistlView_LockNotAcquiredCaption_lbl);
            }
        }

        /// <summary>
        /// Workflow entries are logged at Info level in the Workflow category.
        /// </summary>
        private void WorkflowLog(RalsatraMessageBase msg)
        {
            GetLogger().Log(RalsatraLogLevel.Info, RalsatraLogCategory.Workflow, msg);
        }

        #region Worklist run via ident worklist list

        /// <summary>
        /// Looks up worklists by the entered rack id. Exactly one match runs through
        /// ApplyWorklistRun. No match, or a single null entry, shows the no-rack-id error. More
        /// than one match shows a separate error naming the rack id. The table reloads in every
        /// case.
        /// </summary>
        public void WorklistWithEnteredRackIdTORun(string rackId)
        {
            var selectedWorklistForRun = commonWorklistService.GetWorklistForEnteredRackId(rackId);

            if (selectedWorklistForRun.Count == 1)
            {
                var worklist = selectedWorklistForRun.FirstOrDefault();

                if (worklist != null)
                {
                    this.ApplyWorklistRun(worklist);
                }
                else
                {
                    WorklistWithNoAssayRackIdErrorMessage(rackId);
                }
            }
            else if (selectedWorklistForRun.Count == 0)
            {
                WorklistWithNoAssayRackIdErrorMessage(rackId);
            }
            else
            {
                Container.Resolve<IErrorDialogViewModel>()
                    .ShowError(
                        new RalsatraMessage(ErrorMessages.MessageKeys.WorklistView_WorklistListWithAssayRackID_msg,
                            rackId),
                        Messages.WorklistView_WorklistWithNoAssayRackID_Caption_Lbl);
            }

            RefreshWorklistTable();
        }

        /// <summary>
        /// Checks database space first and returns before any lock is taken when the main database
        /// is full. Otherwise it locks the worklist and publishes an execute request with its id;
        /// the lock is not released here. A null worklist is reported as already removed. The log
        /// entry is written on a lock failure too.
        /// </summary>
        public void ApplyWorklistRun(Worklist worklistToRun)
        {
            if (worklistToRun != null)
            {
                var databaseUsageService = Container.Resolve<IDatabaseUsageService>();
                if (databaseUsageService.IsMainDatabaseFull())
                {
                    Container.Resolve<IErrorDialogViewModel>().ShowError(
                        new RalsatraMessage(ErrorMessages.MessageKeys.WorklistView_ExecuteWorklist_DatabaseFull),
                        Messages.WorklistView_ExecuteWorklist_DatabaseFullCaption);
                    return;
                }

                WorklistTO worklistTO = commonWorklistService.GetWorklistTO(worklistToRun.Id);
                if (worklistLockingService.TryToAcquireLocks(worklistTO))
                {
                    int worklistId = worklistTO.WorklistId;
                    eventAggregator.GetEvent<RequestExecuteWorklistEvent>()
                        .Publish(new RequestExecuteWorklistEditorEventArguments(worklistId));
                }
                else
                {
                    NotifyUserAboutNotAcquiredLock(worklistTO);
                    RefreshWorklistTable();
                }

                WorkflowLog(
                    new RalsatraMessage(
                        LogMessages.MessageKeys.WorklistSetup_Page1_Execute,
                        worklistTO.Name));
            }
            else
            {
                RalsatraMessage title = new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_AlreadyRemoved);
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(title, Labels.WorklistView_Worklist_NotFound);
                RefreshWorklistTable();
            }
        }

        /// <summary>
        /// Shows the no-rack-id error for the entered id and reloads the table.
        /// </summary>
        private void WorklistWithNoAssayRackIdErrorMessage(string rackId)
        {
            Container.Resolve<IErrorDialogViewModel>()
                .ShowError(
                    new RalsatraMessage(ErrorMessages.MessageKeys.WorklistView_WorklistWithNoAssayRackID_msg,
                        rackId),
                    Messages.WorklistView_WorklistWithNoAssayRackID_Caption_Lbl);
            RefreshWorklistTable();
        }
        #endregion
    }
}
