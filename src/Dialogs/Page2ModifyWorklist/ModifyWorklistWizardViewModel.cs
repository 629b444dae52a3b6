using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using Ident.Infrastructure.Events.ReportViewer.WorklistReportGenerationEvents;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ReportGenerator;
using Ident.Infrastructure.Services;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples;
using Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation;
using Ident.Setup.InternalEvents;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ident.Setup.TransferObjects;
using Ident.Setup.Utility;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Files;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Utility;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist
{
    /// <summary>
    ///     This class represents the view logic of the ModifyWorklistWizardView and represents
    ///     the pages of the modify worklist wizard.
    /// </summary>
    public class ModifyWorklistWizardViewModel : FixedWizardViewModelBase, IModifyWorklistWizardViewModel
    {
        /// <summary>
        ///     Event Aggregator
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        ///     Locking Service.
        /// </summary>
        private readonly IWorklistLockingService _locker;

        /// <summary>
        ///     MostRecentlyUsedService
        /// </summary>
        private IMostRecentlyUsedService _mostRecentlyUsedService;

        /// <summary>
        ///     Stores the instance of the service used to access, store and manipulate all possible information for modifying a worklist
        /// </summary>
        private IWorklistEditorController _modifyWorklistController;

        private IWorklistPropertiesViewModel _step1PropertiesViewModel;

        private IAssaysViewModel _step2AssaysViewModel;

        private ISamplesViewModel _step3SamplesViewModel;

        private IKitInformationViewModel _step4KitInformationViewModel;

        /// <summary>
        ///  Stores if the wizard is already initialized 
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// Stores the definitive result of a yes/no dialog
        /// </summary>
        private MessageBoxResult _messageBoxResult;

        /// <summary>
        ///     Busy dialog shown while background operations are running.
        /// </summary>
        private IBusyDialogViewModel _busyDialog;

        /// <summary>
        ///     Is false while a lost lock notification still has to be shown.
        /// </summary>
        private bool _needToReportWorklistToEditor;

        /// <summary>
        ///     Determines whether an invalid analysis prevents the execution.
        /// </summary>
        private bool _canAnalysisInvalid;

        /// <summary>
        /// Name of a worklist the application lost lock for. 
        /// </summary>
        private string _lostWorklistLockInformationWorkList;

        /// <summary>
        ///     Current user access mode.
        /// </summary>
        private ApplicationMode _applicationMode;

        /// <summary>
        /// Path of exported report.
        /// </summary>
        private string _exportReportPath;

        /// <summary>
        ///     Is false if the user declined a confirmation.
        /// </summary>
        private bool _saveConfirmationDialogAcceptedOnce;

        /// <summary>
        ///     Initializes a new instance of the ModifyWorklistWizardViewModel class. Constructor.
        /// </summary>
        /// <param name="container">Use container</param>
        /// <param name="worklistEditorController">The controller, that holds and manages the worklist for editing</param>
        /// <param name="eventAggregator">Event aggregator needed to subscribe WorklistLostLock event.</param>
        /// <param name="worklistLockingService">Worklist lock service.</param>
        public ModifyWorklistWizardViewModel(
            IUnityContainer container,
            IWorklistEditorController worklistEditorController,
            IEventAggregator eventAggregator,
            IWorklistLockingService worklistLockingService)
            : base(container)
        {

            // local commands are required to display the buttons in the bottom area of the dialog
            CreateLocalCommands();

            // True means no lost-lock notification is pending.
            _needToReportWorklistToEditor = true;
            // True lets the first save show its confirmation normally.
            _saveConfirmationDialogAcceptedOnce = true;
            DisplayName = Messages.HeadlineModifyWorklist;
            _modifyWorklistController = worklistEditorController;
            _eventAggregator = eventAggregator;
            _locker = worklistLockingService;
        }

        /// <summary>
        ///     Sets up all the pages which are used in this wizard.
        /// </summary>
        protected override void OnRegisterFixedPageViewModels()
        {
            // get implementations of the interfaces via unity container
            _step1PropertiesViewModel = Container.Resolve<IWorklistPropertiesViewModel>();
            _step2AssaysViewModel = Container.Resolve<IAssaysViewModel>();
            _step3SamplesViewModel = Container.Resolve<ISamplesViewModel>();
            _step4KitInformationViewModel = Container.Resolve<IKitInformationViewModel>();

            // give models the currently worked on worklist
            _step2AssaysViewModel.Initialize(_modifyWorklistController);
            _step3SamplesViewModel.Initialize(_modifyWorklistController);
            _step1PropertiesViewModel.Initialize(_modifyWorklistController);
            _step4KitInformationViewModel.Initialize(_modifyWorklistController);

            // subscribe events for changing headline and notify worklist viewmodel of headline change
            ((INotifyPropertyChanged)_step2AssaysViewModel).PropertyChanged += PageViewModelHeadlinePropertyChanged;
            ((INotifyPropertyChanged)_step3SamplesViewModel).PropertyChanged += PageViewModelHeadlinePropertyChanged;
            ((INotifyPropertyChanged)_step1PropertiesViewModel).PropertyChanged += PageViewModelHeadlinePropertyChanged;
            ((INotifyPropertyChanged)_step4KitInformationViewModel).PropertyChanged += PageViewModelHeadlinePropertyChanged;

            // add view models to wizard-internal list
            AddFixedPageViewModel(_step2AssaysViewModel);
            AddFixedPageViewModel(_step4KitInformationViewModel);
            AddFixedPageViewModel(_step3SamplesViewModel);
            AddFixedPageViewModel(_step1PropertiesViewModel);
        }

        /// <summary>
        /// Propagates page view model header notification to binding.
        /// </summary>
        /// <param name="sender">The Sender.</param>
        /// <param name="e">The Argument.</param>
        private void PageViewModelHeadlinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only DisplayName changes affect StepHeadline.
            if (e.PropertyName == "DisplayName")
            {
                OnPropertyChanged("StepHeadline");
            }
        }

        /// <summary>
        ///     Is invoked when all pages have been completed successfully.
        /// </summary>
        protected override void OnFinishWizard()
        {
        }

        /// <summary>
        ///     Called when ViewModel is prepared.
        /// </summary>
        protected override void OnPrepare()
        {
            base.OnPrepare();

            // Initialize must run before the view model is prepared, because it sets this flag.
            // Otherwise preparing throws.
            if (!_initializing)
            {
                throw new InvalidOperationException();
            }

            // Any lost-lock state from an earlier use is cleared, so the commands that test it for
            // null can be enabled again.
            _lostWorklistLockInformationWorkList = null;
            // This subscription lasts from prepare to release, and OnRelease removes it.
            _eventAggregator.GetEvent<WorklistLostLockEvent>().Subscribe(OnWorklistLostLockEvent);

            ReevaluateCommandsCanExecute();
        }

        /// <summary>
        ///     Called when ViewModel is released.
        /// </summary>
        protected override void OnRelease()
        {
            _lostWorklistLockInformationWorkList = null;

            // This reads WorklistId, so it must run before the controller is disposed and set to
            // null below.
            _locker.ReleaseLockAndFinalizeLockService(_modifyWorklistController.WorklistId);

            if (_step1PropertiesViewModel != null)
            {
                _step1PropertiesViewModel.Dispose();
                _step1PropertiesViewModel = null;
            }
            if (_step2AssaysViewModel != null)
            {
                _step2AssaysViewModel.Dispose();
                _step2AssaysViewModel = null;
            }
            if (_step3SamplesViewModel != null)
            {
                _step3SamplesViewModel.Dispose();
                _step3SamplesViewModel = null;
            }

            // The page view models were initialized with this controller, so it is disposed after
            // them.
            if (_modifyWorklistController != null)
            {
                _modifyWorklistController.Dispose();
                _modifyWorklistController = null;
            }
            _eventAggregator.GetEvent<WorklistLostLockEvent>().Unsubscribe(OnWorklistLostLockEvent);

            base.OnRelease();
        }

        /// <summary>
        /// Called when ViewModel is activated.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            ReevaluateCommandsCanExecute();

            _mostRecentlyUsedService = Container.Resolve<IMostRecentlyUsedService>();

            _busyDialog = Container.Resolve<IBusyDialogViewModel>();

            // These handlers are attached on activate and detached in OnDeactivate, so a
            // deactivate/activate cycle does not attach them twice.
            _modifyWorklistController.WorklistContentChangedEvent += OnWorklistContentChanged;
            _modifyWorklistController.WorklistValidationChanged += OnWorklistContentChanged;
        }

        /// <summary>
        /// Called when ViewModel is deactivated
        /// </summary>
        protected override void OnDeactivate()
        {
            _modifyWorklistController.WorklistContentChangedEvent -= OnWorklistContentChanged;
            _modifyWorklistController.WorklistValidationChanged -= OnWorklistContentChanged;
            // This drops an export-completion subscription left by ExportWorklist when the wizard
            // is left before the export finishes.
            _eventAggregator.GetEvent<IdentWorklistExportCompletedEvent>().Unsubscribe(OnIdentWorklistExportCompleted);

            base.OnDeactivate();
        }

        /// <summary>
        /// Returns string property with headline of current page
        /// </summary>
        public string StepHeadline => CurrentPage.DisplayName;

        #region Visibilty

        /// <summary>
        /// Determines if the execute button in LabQCs is visible or not.
        /// </summary>
        public bool IsExecuteButtonVisible => (_step1PropertiesViewModel != null) && _step1PropertiesViewModel.IsPageActive;

        #endregion

        /// <summary>
        /// Creates the local commands.
        /// </summary>
        private void CreateLocalCommands()
        {
            ResetCommand = new RalsatraCommand(
                this,
                OnResetCommand,
                OnResetCommandCanExecute);

            SaveCommand = new RalsatraCommand(
                this,
                OnSaveCommand,
                OnSaveCommandCanExecute);

            CancelCommand = new RalsatraCommand(
                this,
                OnCancelCommand,
                OnCancelCommandCanExecute);

            ExecuteCommand = new RalsatraCommand(
                this,
                OnExecuteCommand,
                OnExecuteCommandCanExecute);

            SaveCloseCommand = new RalsatraCommand(
                this,
                OnSaveCloseCommand,
                OnSaveCloseCommandCanExecute);

            ExportCommand = new RalsatraCommand(
                this,
                OnExportCommand,
                OnExportCommandCanExecute);

            PrintWorklistCommand = new RalsatraCommand(
                this,
                OnPrintWorklistCommand,
                OnPrintWorklistCommandCanExecute);
        }

        /// <summary>
        /// Reevaluates can execute for all commands in the command bar
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();

            SaveCloseCommand.RaiseCanExecuteChanged();
            ResetCommand.RaiseCanExecuteChanged();
            SaveCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
            ExecuteCommand.RaiseCanExecuteChanged();
            ExportCommand.RaiseCanExecuteChanged();
            PrintWorklistCommand.RaiseCanExecuteChanged();

            // The samples and kit information pages are enabled only when the worklist has at
            // least one assay. With zero assays, both are disabled.
            _step3SamplesViewModel.IsPageEnabled = _modifyWorklistController.WorklistAssayList.Count > 0;
            _step4KitInformationViewModel.IsPageEnabled = _modifyWorklistController.WorklistAssayList.Count > 0;
            _step4KitInformationViewModel.UpdatePageValidationState();
            // These properties derive from the current page and from page activity, so bindings
            // are refreshed together with the commands.
            OnPropertyChanged("StepHeadline");
            OnPropertyChanged("IsExecuteButtonVisible");
        }

        #region Export-Command

        /// <summary>
        ///     Gets or sets the export command.
        /// </summary>
        public RalsatraCommand ExportCommand { get; private set; }

        /// <summary>
        /// Executes when the export command is invoked.
        /// </summary>
        /// <param name="obj">Method argument</param>
        private void OnExportCommand(EmptyCommandArgument obj)
        {
            // Export reads the stored worklist by id, so the user is asked to save pending changes
            // first. Without changes, the export starts at once.
            if (_modifyWorklistController.AreUnsavedChangesPresent)
            {
                // A duplicated worklist that is not ready for execution needs the applicability
                // confirmation. Declining that confirmation ends the export.
                if (!_modifyWorklistController.IsWorklistReadyToBeExecuted)
                {
                    if (_modifyWorklistController.CurrentAction == WorklistEditorAction.Duplicate)
                    {
                        if (!ConfirmationIsApplicableCheck())
                        {
                            return;
                        }
                    }
                }

                if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(
                        new RalsatraMessage(Messages.MessageKeys.ModifyWorklistWizard_Export_UnsavedChanges_Message),
                        Messages.ModifyWorklistWizard_Export_UnsavedChanges_Headline) != MessageBoxResult.OK)
                {
                    return;
                }

                if (!SaveWorklist())
                {
                    return;
                }

                // for unsaved changes we need to make sure that all plates and kit information are valid after save is done.
                if (!Pages.All(p => p.IsPageValid) && _messageBoxResult != MessageBoxResult.OK)
                {
                    return;
                }
            }

            ExportWorklist();
        }

        /// <summary>
        ///  Determines whether worklist exports button is enabled or not.
        /// </summary>
        /// <param name="obj">Method argument</param>
        /// <returns>exports button enabled or not.</returns>
        private bool OnExportCommandCanExecute(EmptyCommandArgument obj)
        {
            // Export needs a valid properties page and a held lock. It does not require unsaved
            // changes.
            return _step1PropertiesViewModel.IsPageValid && _lostWorklistLockInformationWorkList == null;
        }

        #endregion

        #region SaveClose-Command

        /// <summary>
        ///     Gets or sets the save close command.
        /// </summary>
        public RalsatraCommand SaveCloseCommand { get; private set; }

        /// <summary>
        /// Is called when the save  close button is clicked.
        /// </summary>
        /// <param name="obj">Method argument</param>
        private void OnSaveCloseCommand(EmptyCommandArgument obj)
        {
            // Nothing was saved, so the wizard stays open and the action is not logged.
            if (!SaveWorklist())
            {
                return;
            }

            // The wizard returns to the worklist manager when all pages are valid, or when they
            // are invalid but the user accepted saving anyway. Otherwise it stays open.
            if (!Pages.All(p => p.IsPageValid) && _messageBoxResult == MessageBoxResult.OK)
            {
                _eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Publish(EmptyEventArgument.Empty);
            }
            else if (Pages.All(p => p.IsPageValid))
            {
                _eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Publish(EmptyEventArgument.Empty);
            }

            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_SaveClose));
        }

        /// <summary>
        /// Determines if the save close command can be executed
        /// </summary>
        /// <param name="obj">Method argument</param>
        /// <returns>Boolean showing if command is executed</returns>
        private bool OnSaveCloseCommandCanExecute(EmptyCommandArgument obj)
        {
            // SaveClose is enabled on the same conditions as Save.
            return _modifyWorklistController.AreUnsavedChangesPresent
                   && _step1PropertiesViewModel.IsPageValid && _lostWorklistLockInformationWorkList == null;
        }
        #endregion

        #region Reset-Command

        /// <summary>
        /// Gets or sets the reset command
        /// </summary>
        public RalsatraCommand ResetCommand { get; private set; }

        /// <summary>
        /// Handles the event: reset button is clicked.
        /// </summary>
        /// <param name="obj">Method argument</param>
        private void OnResetCommand(EmptyCommandArgument obj)
        {
            // Reset clears both flags, so the duplicate applicability confirmation is asked again
            // on the next save, print or export.
            _saveConfirmationDialogAcceptedOnce = false;
            _modifyWorklistController.IsConfirmationDialogAcceptedOnce = false;

            // show confirmation for a reset command to ask whether the user really wants to undo all the changes
            var message =
                new RalsatraMessage(
                    Labels.MessageKeys.ModifyWorklistWizard_ResetConfirmation_Text_lbl,
                    _modifyWorklistController.WorklistName);

            var dialogResult = Container.Resolve<IConfirmationDialogViewModel>()
                .ShowConfirmation(
                    message, Labels.ModifyWorklistWizard_ResetConfirmation_Headline_lbl);

            if (dialogResult == MessageBoxResult.OK)
            {
                // After a reset the assay list may be empty, which disables the samples page. The
                // wizard then moves back to the assays page instead of staying on a disabled page.
                _modifyWorklistController.ResetChanges();
                ReevaluateCommandsCanExecute();

                // if sample step is not enabled, return to assays page
                if (!_step3SamplesViewModel.IsPageEnabled)
                {
                    MoveToPageCommand.Execute(_step2AssaysViewModel);
                }
            }

            // The reset is logged whether or not the user confirmed it.
            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_Reset));
        }

        /// <summary>
        /// Determines if the reset button is enabled
        /// </summary>
        /// <param name="obj">method argument</param>
        /// <returns>Determines if reset button is enabled</returns>
        private bool OnResetCommandCanExecute(EmptyCommandArgument obj)
        {
            // Reset depends on the controller's own flag and on still holding the lock.
            return _modifyWorklistController.IsResetButtonEnabled && _lostWorklistLockInformationWorkList == null;
        }

        #endregion

        #region Save-Command

        /// <summary>
        /// Gets or sets the save command
        /// </summary>
        public RalsatraCommand SaveCommand { get; private set; }

        /// <summary>
        /// Is called when the save button is clicked
        /// </summary>
        /// <param name="obj">Method argument</param>
        private void OnSaveCommand(EmptyCommandArgument obj)
        {
            SaveWorklist();
        }
        /// <summary>
        /// Saves the worklist to the file system.
        /// </summary>
        /// <returns>Returns it the worklist was saved.</returns>
        private bool SaveWorklist()
        {
            // This stays false unless SaveChangedWorklist is reached.
            var saveSuccessful = false;

            // This is set true on every save. ConfirmationIsApplicableCheck sets it false when the
            // user declines, which suppresses both the save confirmation and the saving below.
            _saveConfirmationDialogAcceptedOnce = true;

            // If the worklist data is not valid or the user wishes to undo all changes to the worklist,
            // we want to declare the worklist as not readable for execution, so reset the worklists validation.
            if (!_modifyWorklistController.IsWorklistReadyToBeExecuted)
            {
                // The result of the check is not used directly here. Its effect reaches the code
                // below through _saveConfirmationDialogAcceptedOnce.
                if (_modifyWorklistController.CurrentAction == WorklistEditorAction.Duplicate)
                {
                    ConfirmationIsApplicableCheck();
                }
            }


            // When any page is invalid, the user must confirm saving an incomplete worklist.
            if (!Pages.All(p => p.IsPageValid))
            {
                // _saveConfirmationDialogAcceptedOnce is false here only when the duplicate
                // confirmation above was declined. In that case no dialog is shown, and
                // _messageBoxResult keeps whatever answer an earlier save stored in it.
                if (_saveConfirmationDialogAcceptedOnce == true)
                {
                    var message =
                    new RalsatraMessage(
                        Labels.MessageKeys.ModifyWorklistWizard_SaveConfirmation_Text_lbl,
                        _modifyWorklistController.WorklistName);

                    var confirmationDialog = Container.Resolve<IConfirmationDialogViewModel>();
                    _messageBoxResult = confirmationDialog.ShowConfirmation(message, Labels.ModifyWorklistWizard_SaveConfirmation_Header_lbl);
                }
                // Only OK saves. Any other answer skips saving and the method returns false.
                if (_messageBoxResult == MessageBoxResult.OK)
                {
                    using (new WaitCursorBlock())
                    {
                        // Saving requires a unique name. On a clash the user is informed and
                        // nothing is saved, so false is returned.
                        if (_modifyWorklistController.IsNewNameUnique())
                        {
                            _modifyWorklistController.SaveChangedWorklist();

                            saveSuccessful = true;
                        }
                        else
                        {
                            var queryMsg = new RalsatraMessage
                            (
                                Messages.MessageKeys.WorklistView_CreateWorklist_AlreadyExists_msg,
                                _modifyWorklistController.WorklistName
                            );

                            Container.Resolve<IInformationDialogViewModel>().ShowInformation
                            (
                                queryMsg,
                                Labels.ModifyWorklis_CreatedWorklistAlreadyExists_lbl
                            );
                            // The order matters: mark the worklist as not ready, revalidate, then
                            // notify. The notification raises WorklistValidationChanged, and this
                            // view model handles it by reevaluating the commands, which turns
                            // Execute off.
                            _modifyWorklistController.IsWorklistReadyToBeExecuted = false;
                            _modifyWorklistController.ValidateWorklist();
                            _modifyWorklistController.NotifyWorklistValidationChanged();
                        }
                    }

                    ReevaluateCommandsCanExecute();
                }
            }
            else
            {
                // When all pages are valid, the worklist is saved without a question, unless the
                // duplicate confirmation was declined.
                if (_saveConfirmationDialogAcceptedOnce == true)
                {
                    using (new WaitCursorBlock())
                    {
                        if (_modifyWorklistController.IsNewNameUnique())
                        {
                            _modifyWorklistController.SaveChangedWorklist();

                            saveSuccessful = true;
                        }
                        else
                        {
                            var queryMsg = new RalsatraMessage
                            (
                                Messages.MessageKeys.WorklistView_CreateWorklist_AlreadyExists_msg,
                                _modifyWorklistController.WorklistName
                            );

                            Container.Resolve<IInformationDialogViewModel>().ShowInformation
                            (
                                queryMsg,
                                Labels.ModifyWorklis_CreatedWorklistAlreadyExists_lbl
                            );
                            _modifyWorklistController.IsWorklistReadyToBeExecuted = false;
                            _modifyWorklistController.ValidateWorklist();
                            _modifyWorklistController.NotifyWorklistValidationChanged();
                        }
                    }

                    ReevaluateCommandsCanExecute();
                }
            }

            // This runs whether or not anything was saved. Locks are acquired again for the
            // current id and name of the worklist.
            var changedWorklist = new WorklistTO(_modifyWorklistController.WorklistId, _modifyWorklistController.WorklistName);

            _locker.TryToAcquireLocks(changedWorklist);

            // The save is logged even when nothing was saved.
            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_Save));
            return saveSuccessful;
        }

        /// <summary>
        /// Determines if the save command can be executed
        /// </summary>
        /// <param name="obj">method argument</param>
        /// <returns>Determines if the save command can be executed</returns>
        private bool OnSaveCommandCanExecute(EmptyCommandArgument obj)
        {
            // Save needs unsaved changes, a valid properties page and a held lock.
            return _modifyWorklistController.AreUnsavedChangesPresent && _step1PropertiesViewModel.IsPageValid && _lostWorklistLockInformationWorkList == null;
        }

        #endregion

        #region Cancel-Command

        /// <summary>
        ///     Gets or sets the cancel command.
        /// </summary>
        public RalsatraCommand CancelCommand { get; private set; }

        /// <summary>
        ///     Is called when the cancel button is clicked.
        /// </summary>
        /// <param name="obj">Method argument</param>
        private void OnCancelCommand(EmptyCommandArgument obj)
        {
            // Confirmation is asked only when there is something to lose. Without changes, the
            // wizard returns straight to the manager.
            if (_modifyWorklistController.AreUnsavedChangesPresent)
            {
                var dialogResult = Container.Resolve<IConfirmationDialogViewModel>()
                    .ShowConfirmation(
                        new RalsatraMessage(Labels.MessageKeys.ModifyWorklistWizard_CancelConfirmation_Text_lbl, _modifyWorklistController.WorklistName),
                        Labels.ModifyWorklistWizard_CancelConfirmation_Header_lbl);

                // Declining keeps the wizard open with the edits intact.
                if (dialogResult == MessageBoxResult.OK)
                {
                    _modifyWorklistController.CancelEditingWorklist();
                    _eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Publish(EmptyEventArgument.Empty);
                }
            }
            else
            {
                _eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Publish(EmptyEventArgument.Empty);
            }

            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_Cancel));
        }

        /// <summary>
        ///  Determines if the cancel command can be executed.
        /// </summary>
        /// <param name="obj">method argument</param>
        /// <returns>Determines if the cancel command can be executed.</returns>        
        private static bool OnCancelCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        #endregion

        #region Execute-Command

        /// <summary>
        ///     Gets or sets the execute command.
        /// </summary>
        public RalsatraCommand ExecuteCommand { get; private set; }

        /// <summary>
        ///     Is called when the execute button is clicked.
        /// </summary>
        /// <param name="obj">Method argument</param>
        private void OnExecuteCommand(EmptyCommandArgument obj)
        {
            // The database is checked first, so nothing is saved when it is full.
            if (Container.Resolve<IDatabaseUsageService>().IsMainDatabaseFull())
            {
                Container.Resolve<IErrorDialogViewModel>().ShowError(
                    new RalsatraMessage(ErrorMessages.MessageKeys.WorklistView_ExecuteWorklist_DatabaseFull),
                    Messages.WorklistView_ExecuteWorklist_DatabaseFullCaption);
                return;
            }

            // Execution always saves first. A duplicate name blocks execution just as it blocks a
            // save, but invalid pages are not asked about here, because Execute is only enabled
            // for a valid worklist.
            if (_modifyWorklistController.IsNewNameUnique())
            {
                _modifyWorklistController.SaveChangedWorklist();
            }
            else
            {
                var queryMsg = new RalsatraMessage
                (
                    Messages.MessageKeys.WorklistView_CreateWorklist_AlreadyExists_msg,
                    _modifyWorklistController.WorklistName
                );

                Container.Resolve<IInformationDialogViewModel>().ShowInformation
                (
                    queryMsg,
                    Labels.ModifyWorklis_CreatedWorklistAlreadyExists_lbl
                );
                _modifyWorklistController.IsWorklistReadyToBeExecuted = false;
                _modifyWorklistController.ValidateWorklist();
                _modifyWorklistController.NotifyWorklistValidationChanged();
                return;
            }

            // The execute request is published before the editing lock is released.
            int worklistIdToExecute = _modifyWorklistController.WorklistId;
            _eventAggregator.GetEvent<RequestExecuteWorklistEvent>()
                .Publish(new RequestExecuteWorklistEditorEventArguments(worklistIdToExecute));

            // We leave Editor for Execution, thus releasing our lock for Editing.
            _locker.ReleaseLockAndFinalizeLockService(worklistIdToExecute);

            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_Execute));
        }

        /// <summary>
        ///     Determines if the execute command can be executed.
        /// </summary>
        /// <param name="obj">Method argument</param>
        /// <returns>Returns whether the execute command can be executed.</returns>
        private bool OnExecuteCommandCanExecute(EmptyCommandArgument obj)
        {
            // Execute needs a valid worklist and properties page, the ready flag, a held lock, and
            // a false canAnalysisInvalid as passed to Initialize.
            return _modifyWorklistController.IsCurrentWorklistValid
                   && _step1PropertiesViewModel.IsPageValid
                   && _modifyWorklistController.IsWorklistReadyToBeExecuted
                   && _lostWorklistLockInformationWorkList == null
                   && !_canAnalysisInvalid;
        }

        #endregion

        /// <summary>
        ///     Gets or sets the print worklist command.
        /// </summary>
        public RalsatraCommand PrintWorklistCommand { get; private set; }

        /// <summary>
        ///     Is called when printworklist button is clicked.
        /// </summary>
        /// <param name="obj">Empty argument.</param>
        private void OnPrintWorklistCommand(EmptyCommandArgument obj)
        {
            // This is reset for each print. If ConfirmationIsApplicableCheck sets it false, the
            // save prompt, the save and report generation are all skipped, and only the log entry
            // is written.
            _saveConfirmationDialogAcceptedOnce = true;

            if (_modifyWorklistController.AreUnsavedChangesPresent)
            {
                if (!_modifyWorklistController.IsWorklistReadyToBeExecuted
                    && _modifyWorklistController.CurrentAction == WorklistEditorAction.Duplicate)
                {
                    ConfirmationIsApplicableCheck();
                }

                // Declining the save prompt ends printing without saving or generating anything.
                if (_saveConfirmationDialogAcceptedOnce
                    && Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(
                        new RalsatraMessage(Messages.MessageKeys.ModifyWorklistWizard_PrintWorklist_UnsavedChanges_Message),
                        Messages.ModifyWorklistWizard_PrintWorklist_UnsavedChanges_Headline) != MessageBoxResult.OK)
                {
                    return;
                }

                if (_saveConfirmationDialogAcceptedOnce)
                {
                    SaveCommand.Execute(obj);
                }
            }

            // The subscription is made before the asynchronous generation starts. This keeps a
            // fast completion from being missed.
            if (_modifyWorklistController.WorklistName != null && _saveConfirmationDialogAcceptedOnce)
            {
                Container.Resolve<IEventAggregator>()
                    .GetEvent<WorklistReportGenerationCompletedEvent>()
                    .Subscribe(OnWorklistReportGenerationCompletedEvent);

                _busyDialog.Show(Messages.DocumentGenerationInProgress);

                // The full path is fixed here and only its file name goes to the generator. The
                // completion handler later writes the PDF to this path.
                _exportReportPath = Container.Resolve<IGetWorklistReportPathService>().GetReportPath(_modifyWorklistController.WorklistName);

                Container.Resolve<IWorklistReportGenerationService>().GenerateWorklistReportAsync(
                    new ServiceHandle(),
                    _modifyWorklistController.WorklistName,
                    _applicationMode,
                    Path.GetFileName(_exportReportPath));
            }

            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_Print));
        }

        /// <summary>
        ///     Determines whether can print command executed.
        /// </summary>
        /// <param name="obj">Method argument</param>
        /// <returns>Can be executed or not.</returns>
        private bool OnPrintWorklistCommandCanExecute(EmptyCommandArgument obj)
        {
            // Print needs a valid worklist and a held lock. Unsaved changes are handled inside the
            // command.
            return _modifyWorklistController.IsCurrentWorklistValid && _lostWorklistLockInformationWorkList == null;
        }

        /// <summary>
        /// Initializes the specified worklist editor action.
        /// </summary>
        /// <param name="worklistEditorAction">The worklist editor action.</param>
        /// <param name="worklistId">The worklist identifier.</param>
        /// <param name="canAnalysisInvalid">Can Analysis Invalid.</param>  
        public void Initialize(WorklistEditorAction worklistEditorAction, int worklistId, bool canAnalysisInvalid)
        {
            // The controller is loaded before _initializing is set, and OnPrepare depends on that
            // flag.
            _modifyWorklistController.Initialize(worklistEditorAction, worklistId);
            _initializing = true;
            _canAnalysisInvalid = canAnalysisInvalid;
            // The mode is captured once here and later passed to report generation.
            _applicationMode = Container.Resolve<ISessionController>().CurrentSession.Mode;

            // For a duplicate, the lock on the given worklist id is released immediately.
            if (worklistEditorAction == WorklistEditorAction.Duplicate)
            {
                _locker.ReleaseLockAndFinalizeLockService(worklistId);
            }
        }

        /// <summary>
        /// Saves the worklist to a selected location.
        /// </summary>
        private void ExportWorklist()
        {
            ISaveFileDialogViewModel exportFileDialog = Container.Resolve<ISaveFileDialogViewModel>();

            // Cancelling the file dialog ends the export with nothing changed.
            if (exportFileDialog.ShowDialog(
                    Labels.WorklistExportSaveDialog_Headline_lbl,
                    _mostRecentlyUsedService.IdentWorklistImportExportPath,
                    Labels.WorklistImportExport_IWL_Filter,
                    _modifyWorklistController.WorklistName)
                != MessageBoxResult.OK)
            {
                return;
            }

            // The chosen path is stored only after the user confirms, and it becomes the start
            // folder of the next import/export dialog.
            _mostRecentlyUsedService.IdentWorklistImportExportPath = exportFileDialog.SelectedPath;

            // The subscription is made before the asynchronous export starts. The completion
            // handler or OnDeactivate removes it.
            _eventAggregator.GetEvent<IdentWorklistExportCompletedEvent>().Subscribe(OnIdentWorklistExportCompleted);

            Container.Resolve<IIdentWorklistExportService>().ExportIdentWorklistAsync(
                new ServiceHandle(),
                _modifyWorklistController.WorklistId,
                exportFileDialog.SelectedPath);

            _busyDialog.Show(Labels.WorklistImportExport_ExportProgressDialog_Header_lbl);
        }

        /// <summary>
        /// Gets called when worklist contents have changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="eventArguments">Arguments.</param>
        private void OnWorklistContentChanged(object sender, EventArgs eventArguments)
        {
            ReevaluateCommandsCanExecute();
        }

        /// <summary>
        /// Gets called when the WorklistExportService notifies the completion of the export.
        /// </summary>
        /// <param name="arguments">Completed Arguments</param>
        private void OnIdentWorklistExportCompleted(IdentWorklistExportCompletedArgs arguments)
        {
            // This is a one-shot subscription; each new export subscribes again.
            _eventAggregator.GetEvent<IdentWorklistExportCompletedEvent>().Unsubscribe(OnIdentWorklistExportCompleted);

            _busyDialog.Close();

            if (arguments.Error != null)
            {
                Container.Resolve<IErrorDialogViewModel>().ShowError(
                    arguments.Error.MessageWrapper,
                    Messages.WorklistError_Headline);

                // On failure the error is shown and the save dialog reopens, so the user can pick
                // another location. This repeats until an export succeeds or the dialog is
                // cancelled.
                ExportWorklist();
            }
            else
            {
                WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page2_Export));
            }
        }

        /// <summary>
        /// Gets called when the WorklistExportService notifies the completion of the print export.
        /// </summary>
        /// <param name="args">Completed Arguments</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "TB: All other exceptions are handled the same way.")]
        private void OnWorklistReportGenerationCompletedEvent(WorklistReportGenerationCompletedArgs args)
        {
            // This is a one-shot subscription; each print subscribes again.
            Container.Resolve<IEventAggregator>()
                .GetEvent<WorklistReportGenerationCompletedEvent>()
                .Unsubscribe(OnWorklistReportGenerationCompletedEvent);

            if (args.Error != null)
            {
                // The busy dialog is closed on every path before any dialog is shown or any
                // exception is rethrown.
                _busyDialog.Close();
                GetLogger().Log(RalsatraLogCategory.Workflow, args.Error);
                // Persistence errors are rethrown, wrapped, instead of being shown in a dialog.
                if (args.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(
                            new FixedValueRalsatraMessage(TechnicalMessages.Persistence_Error), args.Error);
                }

                RalsatraMessage queryMsg = new RalsatraMessage(ErrorMessages.MessageKeys.FailedToGenerateReport);
                Container.Resolve<IErrorDialogViewModel>().ShowError(queryMsg, Messages.Error);
            }
            else
            {
                byte[] reportSteamData = null;
                try
                {
                    reportSteamData =
                        Container.Resolve<IReportRenderer>()
                            .RefreshReport(args.DataSources, args.ReportStream);
                    _busyDialog.Close();
                }
                catch (RalsatraException ex)
                {
                    _busyDialog.Close();
                    if (ex.IsOrContainsExceptionOfType<PersistenceException>())
                    {
                        // A persistence error is rethrown unchanged. Other rendering errors are
                        // shown, and no PDF is written.
                        throw;
                    }

                    Container.Resolve<IErrorDialogViewModel>().ShowError(ex.MessageWrapper, Messages.Error);
                    return;
                }
                
                try
                {
                    // The file goes to the path fixed in OnPrintWorklistCommand and is then
                    // previewed. A failure of either step is logged and shown, never rethrown.
                    Container.Resolve<IReportHelperService>().SavePdf(reportSteamData, _exportReportPath, SystemConstantsService.PdfUserPassword, SystemConstantsService.PdfOwnerPassword);
                    Container.Resolve<IReportHelperService>().PreviewReport(_exportReportPath);
                }
                catch (RalsatraException ex)
                {
                    GetLogger().Log(RalsatraLogCategory.Workflow, ex);
                    Container.Resolve<IErrorDialogViewModel>().ShowError(ex.MessageWrapper, Messages.Error);
                }
                catch (Exception ex)
                {
                    // Any other exception is shown with the generic report-failure message.
                    var queryMsg = new RalsatraMessage(ErrorMessages.MessageKeys.FailedToGenerateReport);
                    GetLogger().Log(RalsatraLogCategory.Workflow, ex);
                    Container.Resolve<IErrorDialogViewModel>().ShowError(queryMsg, Messages.Error);
                }
            }
        }

        /// <summary>
        /// Is invoked, when the WorklistLockingService notifies the application of a worklist it lost its lock for.
        /// </summary>
        /// <param name="obj">arguments</param>
        private void OnWorklistLostLockEvent(WorklistLostLockArgs obj)
        {
            // A non-null name disables Save, SaveClose, Export, Reset, Execute and Print through
            // their can-execute checks. OnPrepare clears it.
            _lostWorklistLockInformationWorkList = obj.WorklistName;

            // The notification is shown at once when active. Otherwise it is deferred until the
            // view model becomes active again.
            if (IsActive)
            {
                ShowLostLockNotification(_lostWorklistLockInformationWorkList);
            }
            else
            {
                ViewModelStateChanged += OnViewModelStateChanged;
                // False marks a notification as pending for OnViewModelStateChanged.
                _needToReportWorklistToEditor = false;
            }

            ReevaluateCommandsCanExecute();
        }

        /// <summary>
        /// Show lost lock notification.
        /// </summary>
        /// <param name="worklistName">Name of the worklist the lock was lost for.</param>
        private void ShowLostLockNotification(string worklistName)
        {
            // True marks the notification as delivered.
            _needToReportWorklistToEditor = true;
            Container.Resolve<IInformationDialogViewModel>().ShowInformation(
                new RalsatraMessage(Messages.MessageKeys.WorklistView_Worklist_LostLock_msg, worklistName),
                Labels.WorklistlView_LockLostCaption_lbl);
        }

        /// <summary>
        /// Is invoked when the ViewModel's state changes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="args">Arguments.</param>
        private void OnViewModelStateChanged(object sender, EventArgs args)
        {
            // Other state changes are ignored, and the handler stays subscribed until the Active
            // state arrives.
            if (State != ViewModelState.Active)
            {
                return;
            }

            // The handler unsubscribes before showing anything, so the notification appears only
            // once per lost lock.
            ViewModelStateChanged -= OnViewModelStateChanged;

            // The notification is shown only if it is still pending.
            if (_needToReportWorklistToEditor == false)
            {
                ShowLostLockNotification(_lostWorklistLockInformationWorkList);
            }
        }

        /// <summary>
        /// Writes workflow related information to the log file.
        /// </summary>
        /// <param name="msg">The message wrapper to write.</param>
        private void WorkflowLog(RalsatraMessageBase msg)
        {
            GetLogger().Log(RalsatraLogLevel.Information, RalsatraLogCategory.Workflow, msg);
        }

        /// <summary>
        /// Check if duplicate and confirmatin is applicable. 
        /// </summary>
        private bool ConfirmationIsApplicableCheck()
        {
            // The applicability confirmation is asked at most once, because acceptance is stored
            // on the controller. OnResetCommand clears that flag so the question comes again.
            if (_modifyWorklistController.IsConfirmationDialogAcceptedOnce == false)
            {
                if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation
                (new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.DuplicateWorklistView_IsApplicable_Confirmation_msg),
                Ident.Setup.Resources.Labels.DuplicateWorklistView_IsApplicable_Confirm_Lbl) != MessageBoxResult.OK)
                {
                    // Declining stops the save, print and export paths that test this flag.
                    _saveConfirmationDialogAcceptedOnce = false;
                    return false;
                }
                else
                {
                    _modifyWorklistController.IsConfirmationDialogAcceptedOnce = true;
                }
            }
                
            return true;
        }
    }
}
