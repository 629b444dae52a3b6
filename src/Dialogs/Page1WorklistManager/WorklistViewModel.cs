/*
 * Runs the worklist manager page of the setup. It offers import sources (LIMS, TalriTro, Ident)
 * according to the local settings, starts the chosen asynchronous import service and reacts to the
 * completion event that the service publishes on the event aggregator. Each import subscribes its
 * completion handler just before starting the service and shows the busy dialog. The handler
 * unsubscribes, closes the dialog and then reports errors, resolves duplicates or refreshes the
 * tables. Two child view models, one for manual and one for automatically generated worklists, are
 * created and placed into named regions in OnPrepare, and they follow this page's activate,
 * deactivate and release calls. Stored TalriTro auto-import errors drive an error indicator and an
 * info dialog.
 */
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.Infrastructure.Services.WorklistImportExport.Events;
using Ident.ObjectModel;
using Ident.ObjectModel.ApplicationErrorMessages;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Dialogs.AutoImportErrorInfoDialog;
using Ident.Setup.Dialogs.ScanAssayRackIdDialog;
using Ident.Setup.InternalEvents;
using Ident.Setup.Resources;
using Ident.Setup.Services.WorklistImportExport;
using Ident.Setup.Services.WorklistImportExport.Events;
using Ident.Setup.Utility;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Files;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using QAF_LogCategory = Ralsatra.ApplicationFramework.Foundation.Logging.RalsatraLogCategory;
using QAF_LogDomain = Ralsatra.ApplicationFramework.Foundation.Logging.RalsatraLogLevel;
using System.Diagnostics.CodeAnalysis;

namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "It is a central dialog in the GUI")]
    public partial class WorklistViewModel : ViewModelBase, IWorklistViewModel
    {
        #region Fields

        // the regions of the view the manual and the automatic worklists are shown in
        private const string managedWorklistsRegion = "ManagedWorklistsRegion";

        /// <summary>
        /// Used only in PrepareSubsequentViewModels, as the target region for the common
        /// (automatically generated) worklist child view model.
        /// </summary>
        private const string TalriTroWorklistsRegion = "TalriTroWorklistsRegion";

        #region Services

        /// <summary>
        /// Carries the import completion events and the auto-import notifications; subscriptions
        /// are made in OnPrepare and again on each import start.
        /// </summary>
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// Source of the current session mode and user name, which are read again each time an
        /// import starts or a lock is checked.
        /// </summary>
        private readonly ISessionController sessionController;

        /// <summary>
        /// Holds the selected import source index and, for each source, the current and last
        /// successful file paths; the selection is stored there rather than in this class.
        /// </summary>
        private readonly IMostRecentlyUsedService mostRecentlyUsedService;

        private readonly ISettingsManager settingsManager;

        /// <summary>
        /// Used only by CheckWorklistLock; other repository reads resolve a factory from the
        /// container instead.
        /// </summary>
        private readonly IUnitOfWorkFactory unitOfWorkFactory;

        /// <summary>
        /// Filled lazily through the AuditTrailLogger property; read through that property, never
        /// through this field.
        /// </summary>
        private IIdentAuditTrailLogger auditTrailLogger;

        #endregion Services

        #region ViewModels

        /// <summary>
        /// Created once in PrepareSubsequentViewModels; it stays null until OnPrepare has run,
        /// hence the null checks in activation, deactivation and refresh.
        /// </summary>
        private IManualWorklistViewModel manualWorklistViewModel;

        private ICommonWorklistViewModel commonWorklistViewModel;

        #endregion ViewModels

        /// <summary>
        /// Labels shown in the import source combo box, kept index-aligned with importInformation
        /// so one selected index addresses both.
        /// </summary>
        private readonly RalsatraObservableCollection<string> importSources;

        // Temporary import information
        private readonly List<Tuple<string, ImportType>> importInformation;

        /// <summary>
        /// Reloaded on every Initialize; AutoImportErrorVisibility reads it, so it must run after
        /// Initialize.
        /// </summary>
        private LocalSettings localSettings;

        /// <summary>
        /// Refreshed by Initialize, ImportLims and CheckWorklistLock; ImportTalriTro uses whatever
        /// value was stored last.
        /// </summary>
        private ApplicationMode applicationMode;

        private bool isManualWorklistExpanderExpanded;

        private bool isAutomaticWorklistExpanderExpanded;

        private bool isAutomaticWorklistExpanderVisible;

        /// <summary>
        /// Filled right before the error info dialog is shown and passed to it.
        /// </summary>
        private IEnumerable<TalriTroAutoImportError> talriTroAutoImportErrors;

        private bool showAutoImportError;

        /// <summary>
        /// Resolved again on each activation; shown when an import starts and closed by the
        /// matching completion handler.
        /// </summary>
        private IBusyDialogViewModel busyDialog;

        #endregion Fields

        #region Constructors
        
        /// <summary>
        /// Only stores the services and builds the commands; settings and session mode are not read
        /// until Initialize runs.
        /// </summary>
        public WorklistViewModel(IUnityContainer container, IEventAggregator eventAggregator, ISessionController sessionController, IMostRecentlyUsedService mostRecentlyUsedService, ISettingsManager settingsManager, IUnitOfWorkFactory unitOfWorkFactory)
            : base(container)
        {
            importSources = new RalsatraObservableCollection<string>();
            importInformation = new List<Tuple<string, ImportType>>();

            this.eventAggregator = eventAggregator;
            this.sessionController = sessionController;
            this.mostRecentlyUsedService = mostRecentlyUsedService;
            this.settingsManager = settingsManager;
            this.unitOfWorkFactory = unitOfWorkFactory;

            // The manual worklist expander starts open; the automatic one is opened or closed by
            // UpdateImportSources.
            isManualWorklistExpanderExpanded = true;
            // Commands must exist before ReevaluateCommandsCanExecute runs in Initialize, because
            // it raises change events on them.
            CreateLocalCommands();
            DisplayName = Labels.WorklistSetup_Page1_WorklistManager_lbl;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// This is called when the Setup is being configured as selected
        /// </summary>
        public void Initialize()
        {
            // Shows a wait cursor while the settings are read and the source list is rebuilt.
            using (new WaitCursorBlock())
            {
                localSettings = settingsManager.GetLocalSettings();
                applicationMode = sessionController.CurrentSession.Mode;

                // Needs localSettings from the line above, since the enabled sources come from it.
                UpdateImportSources();
                // ImportCommand's can-execute depends on the number of sources, so it is re-raised
                // after the rebuild.
                ReevaluateCommandsCanExecute();
            }
        }

        /// <summary>
        /// This is called when the Page is being shown on the setup
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            // Resolved before any import command can run, because every import start and
            // completion handler uses it.
            busyDialog = Container.Resolve<IBusyDialogViewModel>();
            Initialize();
            // Called after Initialize because it reads the freshly loaded localSettings.
            AutoImportErrorVisibility();

            // Children are null until OnPrepare has run, and each one is activated only when it
            // reports that it can be.
            if (manualWorklistViewModel != null && manualWorklistViewModel.CanActivate)
            {
                manualWorklistViewModel.Activate();
            }
            if (commonWorklistViewModel != null && commonWorklistViewModel.CanActivate)
            {
                commonWorklistViewModel.Activate();
            }
        }
        
        /// <summary>
        /// Prepares the WorklistViewModel and if needed the ManualWorklistViewModel and CommonWorklistViewModel.
        /// </summary>
        protected override void OnPrepare()
        {
            base.OnPrepare();
            // Children are created and placed before the event subscriptions are made.
            PrepareSubsequentViewModels();
            // Paired with the Unsubscribe calls in OnRelease; any ErrorOccurredEvent switches the
            // error indicator on.
            eventAggregator.GetEvent<ErrorOccurredEvent>().Subscribe(OnErrorOccured);
            // Each auto-import notification refreshes the automatic worklist table.
            eventAggregator.GetEvent<AutoImportTalriTroFileNotificationEvent>().Subscribe(UpdateAutoImportWorklistTable);
        }

        /// <summary>
        /// Prepares the subsequent ViewModels ManualWorklistViewModel and CommonWorklistViewModel.
        /// </summary>
        private void PrepareSubsequentViewModels()
        {
            // The null checks let preparation repeat without creating the children again.
            if (manualWorklistViewModel == null)
            {
                manualWorklistViewModel = Container.Resolve<IManualWorklistViewModel>();
            }

            if (commonWorklistViewModel == null)
            {
                commonWorklistViewModel = Container.Resolve<ICommonWorklistViewModel>();
                commonWorklistViewModel.Initialize(WorklistSection.AutoGenerated);
            }

            if (manualWorklistViewModel.CanPrepare)
            {
                // Places the manual child view into its named region through the scoped region
                // manager, only if the child reports it can be prepared.
                manualWorklistViewModel.Prepare(ScopedRegionManager, managedWorklistsRegion, true);
            }

            if (commonWorklistViewModel.CanPrepare)
            {
                commonWorklistViewModel.Prepare(ScopedRegionManager, TalriTroWorklistsRegion, true);
            }
        }

        /// <summary>
        /// This is called when the Page is being hidden on the setup
        /// </summary>
        protected override void OnDeactivate()
        {
            // Children are deactivated before the base class, the reverse of activation order.
            if (manualWorklistViewModel != null && manualWorklistViewModel.CanDeactivate)
            {
                manualWorklistViewModel.Deactivate();
            }
            if (commonWorklistViewModel != null && commonWorklistViewModel.CanDeactivate)
            {
                commonWorklistViewModel.Deactivate();
            }

            base.OnDeactivate();
        }

        /// <summary>
        /// The Release is called when the setup is being released from memory
        /// </summary>
        protected override void OnRelease()
        {
            // Children are disposed when they report they can be released, then the two OnPrepare
            // subscriptions are removed before the base release.
            if (manualWorklistViewModel.CanRelease)
            {
                manualWorklistViewModel.Dispose();
            }
            if (commonWorklistViewModel.CanRelease)
            {
                commonWorklistViewModel.Dispose();
            }

            eventAggregator.GetEvent<ErrorOccurredEvent>().Unsubscribe(OnErrorOccured);
            eventAggregator.GetEvent<AutoImportTalriTroFileNotificationEvent>().Unsubscribe(UpdateAutoImportWorklistTable);
            base.OnRelease();
        }

        #endregion Methods

        #region Properties

        public int SelectedImportSourceIndex
        {
            get
            {
                // Reads straight through to the most recently used service; this class keeps no
                // copy.
                return mostRecentlyUsedService.SelectedImportSourceIndex;
            }
            set
            {
                if (mostRecentlyUsedService.SelectedImportSourceIndex != value)
                {
                    // Writes only on change, then raises change notifications for both this index
                    // and the tooltip that depends on it.
                    mostRecentlyUsedService.SelectedImportSourceIndex = value;

                    OnPropertyChanged("SelectedImportSourceIndex");
                    OnPropertyChanged("ImportSourceTooltip");
                }
            }
        }

        public RalsatraObservableCollection<string> ImportSources
        {
            get
            {
                return importSources;
            }
        }


        public string ImportSourceTooltip
        {
            get
            {
                // The range check covers -1 and any index past the tooltip list. For example, with
                // two sources, index 1 returns the second tuple's tooltip, while -1 returns the
                // no-source label.
                if (SelectedImportSourceIndex > -1 && SelectedImportSourceIndex < importInformation.Count)
                {
                    return importInformation[SelectedImportSourceIndex].Item1;
                }
                return Ident.Setup.Resources.Labels.WorklistSelectionImport_NoSourceTooltip_lbl;
            }
        }

        public bool IsImportSourceComboBoxEnabled
        {
            get
            {
                // A choice exists only with at least two sources; with exactly one, it is selected
                // automatically by UpdateImportSources.
                return this.importSources.Count > 1;
            }
        }

        public bool ManualWorklistExpansionState
        {
            get
            {
                return isManualWorklistExpanderExpanded;
            }
            set
            {
                if (isManualWorklistExpanderExpanded != value)
                {
                    isManualWorklistExpanderExpanded = value;
                    OnPropertyChanged("ManualWorklistExpansionState");
                }
            }
        }

        public bool ShowAutoImportError
        {
            get
            {
                return showAutoImportError;
            }
            set
            {
                if (showAutoImportError != value)
                {
                    showAutoImportError = value;
                    OnPropertyChanged("ShowAutoImportError");
                }
            }
        }

        public bool AutomaticWorklistExpansionState
        {
            get
            {
                return isAutomaticWorklistExpanderExpanded;
            }
            set
            {
                if (isAutomaticWorklistExpanderExpanded != value)
                {
                    isAutomaticWorklistExpanderExpanded = value;
                    OnPropertyChanged("AutomaticWorklistExpansionState");
                }
            }
        }

        public bool IsAutomaticWorklistExpanderVisible
        {
            get
            {
                return isAutomaticWorklistExpanderVisible;
            }
            set
            {
                if (isAutomaticWorklistExpanderVisible != value)
                {
                    isAutomaticWorklistExpanderVisible = value;
                    // Showing the automatic expander also expands it, and hiding it collapses it,
                    // before the visibility change is announced.
                    AutomaticWorklistExpansionState = value;
                    OnPropertyChanged("IsAutomaticWorklistExpanderVisible");
                }
            }
        }

        /// <summary>
        /// Resolves the audit trail logger on first use and reuses it afterwards.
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

        #endregion Properties

        #region Methods-Event-Handler

        private void OnErrorOccured(EmptyEventArgument obj)
        {
            // Only switches the indicator on; it is turned off again only when
            // AutoImportErrorVisibility recalculates it.
            if (ShowAutoImportError == false)
                ShowAutoImportError = true;
        }

        private void UpdateAutoImportWorklistTable(AutoImportTalriTroFileNotificationEventArguments args)
        {
            // The event arguments are not used; any notification triggers a full refresh of the
            // automatic table.
            RefreshAutomaticallyGeneratedImportWorklist();

        }

        #endregion Methods-Event-Handler

        #region Info panel on the right side

        /// <summary>
        /// This method checks the errors from the Repository and makes the visibility of the Auto Import Error on the UI
        /// </summary>
        private void AutoImportErrorVisibility()
        {
            // The repository is read inside a unit of work that is disposed when the block ends.
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var autoImportErrors = Container.Resolve<ITalriTroAutoImportErrorRepository>().GetAllByApplicationId;
                var errorCount = autoImportErrors.Count();

                // The indicator needs TalriTro import and TalriTro auto-import both enabled and at
                // least one stored error. For example, both enabled with 3 errors gives true,
                // while auto-import off gives false whatever the count.
                if (localSettings.ImportTalriTroWorklists && localSettings.AutoImportTalriTroWorklists)
                {
                    if (errorCount > 0)
                    {
                        ShowAutoImportError = true;
                    }
                    else
                    {
                        ShowAutoImportError = false;
                    }
                }
                else
                {
                    ShowAutoImportError = false;
                }
            }
        }

        #endregion Info panel on the right side

        #region Import Button (Both Lims and Import button on View are the same)
        private void CreateLocalCommands()
        {
            // Only AddWorklistCommand shows a wait cursor while executing.
            AssayRackIdCommand = new RalsatraCommand(this, OnAssayRackIdCommand, OnAssayRackIdCommandCanExecute);
            ImportCommand = new RalsatraCommand(this, OnImportCommand, OnImportCommandCanExecute);
            AddWorklistCommand = new RalsatraCommand(this, OnAddWorklistCommand, OnAddWorklistCommandCanExecute) { SetWaitCursorDuringExecution = true };
            AutoImportViewCommand = new RalsatraCommand(this, OnAutoImportViewCommand, OnAutoImportViewCommandCanExecute);
        }

        /// <summary>
        /// AssayRackIdCommand is not re-raised; its can-execute is always true.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();

            ImportCommand.RaiseCanExecuteChanged();
            AddWorklistCommand.RaiseCanExecuteChanged();
            AutoImportViewCommand.RaiseCanExecuteChanged();
        }

        public RalsatraCommand ImportCommand
        {
            get { return importCommand; }
            private set { importCommand = value; }
        }
        private RalsatraCommand importCommand;

        private void OnImportCommand(EmptyCommandArgument obj)
        {
            // The selected index picks the import type from importInformation, which is built in
            // step with the combo box labels.
            switch (importInformation[SelectedImportSourceIndex].Item2)
            {
                case ImportType.Ident:
                    ImportIdent();
                    break;
                case ImportType.TalriTro:
                    ImportTalriTro();
                    break;
                case ImportType.Lims:
                    ImportLims();
                    break;
            }

            // Logged after the chosen import method returns; for LIMS and TalriTro that is when
            // the service has been started, and a cancelled file dialog is logged too.
            RalsatraMessage logMessage = new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page1_Import, importInformation[SelectedImportSourceIndex].Item2);
            WorkflowLog(logMessage);
        }

        private bool OnImportCommandCanExecute(EmptyCommandArgument obj)
        {
            // Enabled as soon as at least one import source is configured.
            return this.importSources.Count > 0;
        }

        #region Import Functions

        #region Lims Import
        private void ImportLims()
        {
            var openDialog = Container.Resolve<IOpenFileDialogViewModel>();
            // On cancel, the LIMS path goes back to the last path that imported successfully, so
            // an abandoned choice is not kept.
            if (openDialog.ShowDialog(Ident.Setup.Resources.Labels.WorklistLimsImportOpenDialog_Headline_lbl, mostRecentlyUsedService.LIMSWorklistImportPath, Ident.Setup.Resources.Labels.WorklistImportExport_lwl_Filter) != MessageBoxResult.OK)
            {
                mostRecentlyUsedService.LIMSWorklistImportPath = mostRecentlyUsedService.LastSuccessfulLIMSWorklistImportPath;
                return;
            }

            // The chosen path is stored now; the last successful path is updated only by
            // OnLimsImportCompleted after a successful import.
            mostRecentlyUsedService.LIMSWorklistImportPath = openDialog.SelectedPath;

            // Subscribing before the service starts means the completion event can reach the
            // handler, which unsubscribes itself.
            eventAggregator.GetEvent<LimsImportCompletedEvent>().Subscribe(OnLimsImportCompleted);

            var limsImportService = Container.Resolve<ILimsImportService>();
            // The mode is read again so the service receives the current session mode.
            applicationMode = sessionController.CurrentSession.Mode;
            var currentUserName = sessionController.CurrentSession.CurrentUser.UserName;
            // The parameter tuple carries file path, user name and application mode, in that
            // order.
            var parameters = new Tuple<string, string, ApplicationMode>(openDialog.SelectedPath, currentUserName, applicationMode);
            limsImportService.ImportLimsAsync(new ServiceHandle(), parameters);

            // The busy dialog opens after the asynchronous call returns and is closed by
            // OnLimsImportCompleted.
            this.busyDialog.Show(Ident.Setup.Resources.Labels.WorklistImportExport_LimsImportProgressDialog_Header_lbl);
        }
        #endregion

        #region TalriTro Import

        private void ImportTalriTro()
        {
            var openDialog = Container.Resolve<IOpenFileDialogViewModel>();
            if (openDialog.ShowDialog(Ident.Setup.Resources.Labels.WorklistImportOpenDialog_Headline_lbl, mostRecentlyUsedService.TalritroImportPath, Ident.Setup.Resources.Labels.WorklistImportExport_XML_Filter) != MessageBoxResult.OK)
            {
                // Cancelling puts the TalriTro path back to the last successful one, just as the
                // LIMS import does.
                mostRecentlyUsedService.TalritroImportPath = mostRecentlyUsedService.LastSuccessfulTalritroImportPath;
                return;
            }

            // Stored as the current path; OnTalriTroWorklistImportCompleted copies it to the last
            // successful path once at least one plate succeeds.
            mostRecentlyUsedService.TalritroImportPath = openDialog.SelectedPath;

            // Subscribed per import and removed again at the start of
            // OnTalriTroWorklistImportCompleted.
            this.eventAggregator.GetEvent<TalriTroImportCompletedEvent>().Subscribe(OnTalriTroWorklistImportCompleted);

            var talriTroImportService = Container.Resolve<ITalriTroImportService>();
            var currentUserName = sessionController.CurrentSession.CurrentUser.UserName;
            // Unlike ImportLims, this uses the applicationMode field as stored last, without
            // reading the session again.
            var parameters = new Tuple<string, string, ApplicationMode>(openDialog.SelectedPath, currentUserName, applicationMode);
            talriTroImportService.ImportTalriTroAsync(new ServiceHandle(), parameters);

            busyDialog.Show(Ident.Setup.Resources.Labels.WorklistImportExport_TalriTroImportProgressDialog_Header_lbl);
        }
        #endregion

        #region Ident Import

        private void ImportIdent()
        {
            var openDialog = Container.Resolve<IOpenFileDialogViewModel>();
            // Ident imports share one path setting for import and export.
            if (openDialog.ShowDialog(Ident.Setup.Resources.Labels.WorklistImportOpenDialog_Headline_lbl, mostRecentlyUsedService.IdentWorklistImportExportPath, Ident.Setup.Resources.Labels.WorklistImportExport_IWL_Filter) != MessageBoxResult.OK)
            {
                mostRecentlyUsedService.IdentWorklistImportExportPath = mostRecentlyUsedService.LastSuccessfulIdentWorklistImportExportPath;
                return;
            }


            mostRecentlyUsedService.IdentWorklistImportExportPath = openDialog.SelectedPath;

            // Starts without overwriting; replacing an existing worklist needs confirmation in
            // OnIdentWorklistImportCompleted.
            StartImport(openDialog.SelectedPath, false);
        }
        #endregion

        #endregion

        #endregion Import Button (Both Lims and Import button on View are the same)

        #region Add New Worklist Button

        public RalsatraCommand AddWorklistCommand
        {
            get { return addWorklistCommand; }
            private set { addWorklistCommand = value; }
        }
        private RalsatraCommand addWorklistCommand;

        private void OnAddWorklistCommand(EmptyCommandArgument obj)
        {
            // Asks, through the event aggregator, for the worklist editor to open in Create mode,
            // then logs the action.
            eventAggregator.GetEvent<RequestOpenWorklistEditorEvent>().Publish(new RequestOpenWorklistEditorEventArguments(WorklistEditorAction.Create, 0, false));
            WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page1_NewWorklist));
        }

        private static bool OnAddWorklistCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        #endregion

        #region AutoImport/Info Button

        public RalsatraCommand AutoImportViewCommand
        {
            get { return autoImportViewErrorCommand; }
            private set { autoImportViewErrorCommand = value; }
        }
        private RalsatraCommand autoImportViewErrorCommand;

        private void OnAutoImportViewCommand(EmptyCommandArgument obj)
        {
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                // The errors are read inside a unit of work, and the dialog is shown after that
                // unit of work is disposed.
                talriTroAutoImportErrors = Container.Resolve<ITalriTroAutoImportErrorRepository>().GetAllByApplicationId;
            }

            // Only a Cancel result recalculates the error indicator; any other result leaves it
            // unchanged.
            if (Container.Resolve<IAutoImportErrorInfoViewModel>().ShowDialog(talriTroAutoImportErrors) == MessageBoxResult.Cancel)
            {
                AutoImportErrorVisibility();
            }
            // The automatic table is refreshed whatever the dialog returned.
            RefreshAutomaticallyGeneratedImportWorklist();

        }

        private bool OnAutoImportViewCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        #endregion

        #region Scan Assaytype Id Button
        public RalsatraCommand AssayRackIdCommand
        {
            get { return assayRackIdCommand; }
            private set { assayRackIdCommand = value; }
        }
        private RalsatraCommand assayRackIdCommand;

        private void OnAssayRackIdCommand(EmptyCommandArgument obj)
        {
            //Assay Type/Rack Id scan button
            IScanAssayRackIdViewModel scanAssayRackIdView = Container.Resolve<IScanAssayRackIdViewModel>();

            // The scanned rack id goes to the common worklist view model only when the scan dialog
            // ends with OK.
            if (scanAssayRackIdView.ShowDialog() == MessageBoxResult.OK)
            {
                string rackId = scanAssayRackIdView.RackId;
                this.commonWorklistViewModel.WorklistWithEnteredRackIdTORun(rackId);
            }
        }

        private bool OnAssayRackIdCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        #endregion

        #region Helper-Functions

        #region Worklist Import functions

        /// <summary>
        /// Fills the import sources according to the local settings.
        /// </summary>
        private void UpdateImportSources()
        {
            // Captured before clearing, because the index lives in the most recently used service
            // and is reassigned below.
            int oldSelection = SelectedImportSourceIndex;

            importSources.Clear();
            importInformation.Clear();

            // Sources are added in a fixed order (LIMS, TalriTro, Ident), so an index depends on
            // which ones are enabled. For example, with LIMS off, TalriTro is 0 and Ident is 1.
            if (localSettings.ImportLimsWorklists)
            {
                importSources.Add(Ident.Setup.Resources.Labels.WorklistSelectionImport_SourceLims_lbl);
                importInformation.Add(new Tuple<string, ImportType>(Ident.Setup.Resources.Labels.WorklistSelectionImport_SourceLimsTooltip_lbl, ImportType.Lims));
            }

            if (localSettings.ImportTalriTroWorklists)
            {
                importSources.Add(Ident.Setup.Resources.Labels.WorklistSelectionImport_SourceTalriTro_lbl);
                importInformation.Add(new Tuple<string, ImportType>(Ident.Setup.Resources.Labels.WorklistSelectionImport_SourceTalriTroTooltip_lbl, ImportType.TalriTro));
            }

            if (localSettings.ImportIdentWorklists)
            {
                importSources.Add(Ident.Setup.Resources.Labels.WorklistSelectionImport_SourceIdent_lbl);
                importInformation.Add(new Tuple<string, ImportType>(Ident.Setup.Resources.Labels.WorklistSelectionImport_SourceIdentTooltip_lbl, ImportType.Ident));
            }

            OnPropertyChanged("ImportSources");

            // No sources gives -1, one source gives 0, and an old index that is -1 or out of range
            // gives 0; otherwise the old index is kept. For example, old index 2 with two sources
            // becomes 0.
            if (importSources.Count == 0)
            {
                SelectedImportSourceIndex = -1;
            }
            else if (importSources.Count == 1)
            {
                SelectedImportSourceIndex = 0;
            }
            else if (oldSelection > importSources.Count - 1 || oldSelection == -1)
            {
                SelectedImportSourceIndex = 0;
            }
            else
            {
                SelectedImportSourceIndex = oldSelection;
            }

            // The automatic expander appears when LIMS or TalriTro import is enabled; otherwise it
            // is hidden and the manual expander is forced open.
            if (localSettings.ImportLimsWorklists || localSettings.ImportTalriTroWorklists)
            {
                IsAutomaticWorklistExpanderVisible = true;
            }
            else
            {
                IsAutomaticWorklistExpanderVisible = false;
                ManualWorklistExpansionState = true;
            }
        }

        /// <summary>
        /// This method is called on import Ident worklist completed
        /// </summary>
        /// <param name="arguments"></param>
        private void OnIdentWorklistImportCompleted(IdentWorklistImportCompletedArgs arguments)
        {
            // Unsubscribing first makes each StartImport subscription handle exactly one
            // completion.
            this.eventAggregator.GetEvent<IdentWorklistImportCompletedEvent>().Unsubscribe(OnIdentWorklistImportCompleted);

            this.busyDialog.Close();

            if (arguments.Error != null)
            {
                // Persistence failures are rethrown wrapped in a new exception rather than shown
                // in the dialog, so the rest of the handler does not run.
                if (arguments.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(new FixedValueRalsatraMessage(Ident.Setup.Resources.TechnicalMessages.Persistence_Error), arguments.Error);
                }

                // Other errors are shown, and then the file dialog is reopened so the user can
                // pick another file.
                Container.Resolve<IErrorDialogViewModel>().ShowError(arguments.Error.MessageWrapper, Ident.Setup.Resources.Messages.WorklistError_Headline);

                ImportIdent();
                return;
            }

            // If the worklist already exists and is locked, the lock holder is shown and handling
            // stops; otherwise overwriting needs confirmation, and OK restarts the import in
            // replace mode, which subscribes this handler again.
            if (arguments.Success && arguments.AlreadyExistsInDatabase)
            {
                string userName = string.Empty;

                if (CheckWorklistLock(arguments.WorklistName, ref userName))
                {
                    ShowWorklistLockInformation(arguments.WorklistName, userName);
                    return;
                }

                var question = new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistImport_ConfirmOverwrite_Text_msg, arguments.WorklistName);
                var confirmation = Container.Resolve<IConfirmationDialogViewModel>();

                if (confirmation.ShowConfirmation(question, Ident.Setup.Resources.Messages.WorklistImport_ConfirmOverwrite_Headline_msg) == MessageBoxResult.OK)
                {
                    StartImport(arguments.SourcePath, true);
                }
                return;
            }

            // On success, Initialize rebuilds the sources, the current path becomes the last
            // successful one, and both tables are refreshed.
            if (arguments.Success)
            {
                Container.Resolve<IInformationDialogViewModel>().ShowInformation(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistImportSuccess_Text_msg, arguments.WorklistName),
                                                                       Ident.Setup.Resources.Messages.WorklistImportSuccess_Headline_msg);

                Initialize();

                mostRecentlyUsedService.LastSuccessfulIdentWorklistImportExportPath = mostRecentlyUsedService.IdentWorklistImportExportPath;

                RefreshManuallyCreatedImportWorklist();
                RefreshAutomaticallyGeneratedImportWorklist();
            }
        }

        /// <summary>
        /// This method is called on import LIMS worklist completed
        /// </summary>
        /// <param name="arguments"></param>
        private void OnLimsImportCompleted(LimsImportCompletedArgs arguments)
        {
            // Unsubscribes and closes the busy dialog before checking the result, so every branch
            // below starts with the dialog gone.
            this.eventAggregator.GetEvent<LimsImportCompletedEvent>().Unsubscribe(OnLimsImportCompleted);
            this.busyDialog.Close();

            #region Error Check after Import
            // A service error is shown and the LIMS file dialog is reopened.
            if (arguments.Error != null)
            {
                Container.Resolve<IErrorDialogViewModel>().ShowError(arguments.Error.MessageWrapper, Ident.Setup.Resources.Messages.WorklistError_Headline);
                ImportLims();
                return;
            }
            else if (!arguments.Result && arguments.Error == null)
            {
                // A failed result without an exception is reported by combining the service's
                // messages into one error.
                CompositeRalsatraMessage message = new CompositeRalsatraMessage(arguments.Messages);
                Container.Resolve<IErrorDialogViewModel>().ShowError(message, Ident.Setup.Resources.Messages.WorklistError_Headline);
                ImportLims();
                return;
            }
            #endregion
            #region Duplecate Worklist Check after Import
            else if (arguments.Result && arguments.IsDuplicateWorklistPresent && arguments.Worklist != null)
            {
                string userName = string.Empty;

                if (CheckWorklistLock(arguments.Worklist.Name, ref userName))
                {
                    ShowWorklistLockInformation(arguments.Worklist.Name, userName);
                    return;
                }

                RalsatraMessage importFailureDuplicateWorklist = new RalsatraMessage(Ident.Setup.Resources.ErrorMessages.MessageKeys.WorklistImport_AlreadyExists_Text_msg, arguments.Worklist.Name);
                Container.Resolve<IErrorDialogViewModel>().ShowError(importFailureDuplicateWorklist, Ident.Setup.Resources.Messages.WorklistError_Headline); 
            }
            #endregion
            #region Import Successfull
            else if (arguments.Result && arguments.Worklist != null)
            {

                CompositeRalsatraMessage importInfo = new CompositeRalsatraMessage();
                importInfo.AppendMessage(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistImportSuccess_Text_msg, arguments.Worklist.Name));

                // Messages take priority over InfoMessages, and only one of the two groups is
                // appended. For example, 2 messages and 3 info messages show only the 2 messages.
                if (arguments.Messages.Count > 0)
                {
                    CompositeRalsatraMessage levelErrors = new CompositeRalsatraMessage(arguments.Messages);
                    importInfo.AppendMessage(levelErrors);
                }
                else if (arguments.InfoMessages.Count > 0)
                {
                    CompositeRalsatraMessage worklistInformation = new CompositeRalsatraMessage(arguments.InfoMessages);
                    importInfo.AppendMessage(worklistInformation);
                }

                Container.Resolve<IInformationDialogViewModel>().ShowInformation(importInfo, Ident.Setup.Resources.Messages.WorklistImportSuccess_Headline_msg);

                this.Initialize();

                RefreshAutomaticallyGeneratedImportWorklist();

                // The last successful LIMS path is updated only on this success branch.
                this.mostRecentlyUsedService.LastSuccessfulLIMSWorklistImportPath = mostRecentlyUsedService.LIMSWorklistImportPath;
            }
            #endregion
        }

        /// <summary>
        /// This method is called on import TalriTro worklist completed
        /// </summary>
        /// <param name="arguments"></param>
        private void OnTalriTroWorklistImportCompleted(TalriTroImportCompletedArgs arguments)
        {
            this.eventAggregator.GetEvent<TalriTroImportCompletedEvent>().Unsubscribe(OnTalriTroWorklistImportCompleted);
            this.busyDialog.Close();

            #region Match/Nomatch/Missing Reagent/Normalization Error

            // A top-level error has already been shown and the file dialog reopened, so handling
            // ends.
            if (CheckForTopLevelError(arguments)) { return; }

            // Each plate with errors gets its own dialog. If no plate succeeded, the file dialog
            // is reopened; for example, {false, false} reopens it, while {true, false} continues
            // to the success path.
            CheckOutputPlateLevelError(arguments);
            if (arguments.PlateImportSuccessful.Count(s => s) == 0)
            {
                ImportTalriTro();
                return;
            }

            #endregion

            #region Successfull Import

            // Removes the stored auto-import error for this result file, if there is one, before
            // reporting success.
            DeleteSuccessfullyImportedWorklist(arguments);

            CompositeRalsatraMessage importInfo = GetImportInfoMessage(arguments);

            Container.Resolve<IInformationDialogViewModel>().ShowInformation(importInfo, Ident.Setup.Resources.Messages.WorklistImportSuccess_Headline_msg);

            // Runs only when at least one plate imported successfully.
            mostRecentlyUsedService.LastSuccessfulTalritroImportPath = mostRecentlyUsedService.TalritroImportPath;
            Initialize();
            RefreshAutomaticallyGeneratedImportWorklist();

            #endregion

        }

        /// <summary>
        /// Deletes the stored auto import error of the successfully imported file
        /// </summary>
        /// <param name="arguments"></param>
        private void DeleteSuccessfullyImportedWorklist(TalriTroImportCompletedArgs arguments)
        {
            // A transaction is opened only when a matching error exists; it is committed after the
            // delete and the audit entry.
            using (var unitOfWork = Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var repositoryQiasypmphonyAutoImportError = Container.Resolve<ITalriTroAutoImportErrorRepository>();
                // Matches the stored failed path exactly against the result file path and takes
                // the first match.
                TalriTroAutoImportError talritroAutoImportError = repositoryQiasypmphonyAutoImportError.GetAllByApplicationId.Where(x => x.FailedFilePath == arguments.ResultFilePath).FirstOrDefault();
                if (talritroAutoImportError != null)
                {
                    using (var t = unitOfWork.StartTransaction())
                    {
                        repositoryQiasypmphonyAutoImportError.Delete(talritroAutoImportError);

                        RalsatraMessage auditMsg = new RalsatraMessage(LogMessages.MessageKeys.AutoImportErrorInfoViewModel_SelectedError_adt, System.IO.Path.GetFileName(talritroAutoImportError.FailedFilePath));

                        AuditTrailLogger.Log(AuditTrailContext.ADSettingsEditor, auditMsg);
                        t.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Starts an worklist file import
        /// </summary>
        /// <param name="path">The path to the import source</param>
        /// <param name="replaceExisting">Indicates if the existing data should be replaced</param>
        private void StartImport(string path, bool replaceExisting)
        {
            // Subscribed before the service starts; OnIdentWorklistImportCompleted removes the
            // subscription, and a replace import adds it again.
            this.eventAggregator.GetEvent<IdentWorklistImportCompletedEvent>().Subscribe(OnIdentWorklistImportCompleted);
            var service = Container.Resolve<IIdentWorklistImportService>();

            if (replaceExisting)
            {
                // Replace mode, used only after the user confirms overwriting an existing
                // worklist.
                service.ImportAndReplaceIdentWorklistAsync(new ServiceHandle(), path);
            }
            else
            {
                service.ImportIdentWorklistAsync(new ServiceHandle(), path);
            }

            this.busyDialog.Show(Ident.Setup.Resources.Labels.WorklistImportExport_ImportProgressDialog_Header_lbl);
        }

        /// <summary>
        /// Logs the specified <see cref="RalsatraMessageBase" />.
        /// </summary>
        /// <param name="msg">The <see cref="RalsatraMessageBase" />.</param>
        private void WorkflowLog(RalsatraMessageBase msg)
        {
            // Workflow entries are written at Info level in the Workflow category.
            GetLogger().Log(QAF_LogDomain.Info, QAF_LogCategory.Workflow, msg);
        }

        #endregion Worklist Import functions


        /// <summary>
        /// This method is used for checking the Worklist is exists and locked or not
        /// </summary>
        /// <param name="worklistName"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        private bool CheckWorklistLock(string worklistName, ref string userName)
        {
            // Returns true and sets userName only when a lock exists; otherwise userName keeps the
            // value the caller passed in.
            bool result = false;

            using (var unitOfWork = unitOfWorkFactory.Create())
            {
                IWorklistRepository worklistRepo = Container.Resolve<IWorklistRepository>();
                // The mode is read again, so both the lock list and the name lookup use the
                // current session mode.
                applicationMode = sessionController.CurrentSession.Mode;
                IList<ObjectLock> lockedWorklists = worklistRepo.GetLockedWorklists(applicationMode);
                // The worklist is found by name without regard to case, and its lock is then
                // matched by Id.
                Worklist existingWorklist = worklistRepo.GetByNameIgnoreCase(worklistName, applicationMode);
                ObjectLock usernameWhoLocksWorklist = lockedWorklists.Where(o => o.ObjectId == existingWorklist.Id).FirstOrDefault();

                if (usernameWhoLocksWorklist != null)
                {
                    result = true;
                    userName = usernameWhoLocksWorklist.Username;
                }
            }

            return result;
        }

        /// <summary>
        /// Shows a pop up when the worklist is locked
        /// </summary>
        /// <param name="worklistName"></param>
        /// <param name="userName"></param>
        private void ShowWorklistLockInformation(string worklistName, string userName)
        {
            RalsatraMessage lockedMessage = new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.WorklistImport_ConfirmLocked_Text_msg, worklistName, userName);
            Container.Resolve<IInformationDialogViewModel>().ShowInformation(lockedMessage, Ident.Setup.Resources.Messages.WorklistImport_ConfirmLocked_Headline_msg);
        }

        /// <summary>
        /// This method shows the possible output plate level errors
        /// </summary>
        /// <param name="arguments"></param>
        private void CheckOutputPlateLevelError(TalriTroImportCompletedArgs arguments)
        {
            // Flattens all plate messages to check that at least one exists; each plate with
            // messages gets a dialog naming its key and the result file name.
            if (arguments.PlateErrorMessages.SelectMany(pe => pe.Value).Count() > 0)
            {
                foreach (var plateError in arguments.PlateErrorMessages)
                {
                    if (plateError.Value.Count > 0)
                    {
                        CompositeRalsatraMessage invalidPlateComplete = new CompositeRalsatraMessage();
                        invalidPlateComplete.AppendMessage(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.TalriTroWorklistImport_BasePlateErrorMessage_msg, plateError.Key, System.IO.Path.GetFileName(arguments.ResultFilePath)));
                        invalidPlateComplete.AppendMessage(new CompositeRalsatraMessage(plateError.Value));
                        Container.Resolve<IErrorDialogViewModel>().ShowError(invalidPlateComplete, Ident.Setup.Resources.Messages.WorklistError_Headline);
                    }
                }
            }
        }

        /// <summary>
        /// This method checks for any imported related error message
        /// </summary>
        /// <param name="arguments"></param>
        /// <returns></returns>
        private bool CheckForTopLevelError(TalriTroImportCompletedArgs arguments)
        {
            // Returns true after showing the error and reopening the file dialog, so the caller
            // stops handling.
            bool result = false;

            if (arguments.Error != null)
            {
                if (arguments.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(new FixedValueRalsatraMessage(Ident.Setup.Resources.TechnicalMessages.Persistence_Error), arguments.Error);
                }

                Container.Resolve<IErrorDialogViewModel>().ShowError(arguments.Error.MessageWrapper, Ident.Setup.Resources.Messages.WorklistError_Headline);

                ImportTalriTro();
                result = true;
                return result;
            }
            return result;
        }

        /// <summary>
        /// Forms the info message by the import import results on the imported file
        /// </summary>
        /// <param name="arguments"></param>
        /// <returns></returns>
        private static CompositeRalsatraMessage GetImportInfoMessage(TalriTroImportCompletedArgs arguments)
        {

            CompositeRalsatraMessage importSuccess = new CompositeRalsatraMessage();

            // Relies on positional alignment: index i reads PlateImportSuccessful, WorklistNames,
            // the key from PlateErrorMessages (the plate label) and PlateInfoMessages. For
            // example, if i is 1 and successful, the text uses the second worklist name and the
            // second plate key.
            for (int i = 0; i < arguments.PlateImportSuccessful.Count(); i++)
            {
                if (arguments.PlateImportSuccessful.ElementAt(i))
                {
                    importSuccess.AppendMessage(new RalsatraMessage(Ident.Setup.Resources.Messages.MessageKeys.TalriTroWorklistImport_Success_msg, arguments.WorklistNames.ElementAt(i), System.IO.Path.GetFileName(arguments.ResultFilePath), arguments.PlateErrorMessages.ElementAt(i).Key));

                    // The plate's info messages follow its success line, so each plate's details
                    // appear right after its own entry.
                    if (arguments.PlateInfoMessages.ElementAt(i).Value.Count > 0)
                    {
                        foreach (var item in arguments.PlateInfoMessages.ElementAt(i).Value)
                        {
                            importSuccess.AppendMessage(item);
                        }
                    }
                }
            }
            return importSuccess;
        }

        /// <summary>
        /// refreshes the automatic worklist table.
        /// </summary>
        public void RefreshAutomaticallyGeneratedImportWorklist()
        {
            // Null before OnPrepare has created the child, and this method can also be called from
            // outside or from the notification event.
            if (commonWorklistViewModel != null)
            {
                commonWorklistViewModel.RefreshCommonWorklist();
            }
        }

        /// <summary>
        /// refreshes the manual worklist table.
        /// </summary>
        public void RefreshManuallyCreatedImportWorklist()
        {
            // The manual child is refreshed only if it exists, which is the case only after
            // OnPrepare.
            if (manualWorklistViewModel != null)
            {
                manualWorklistViewModel.RefreshUnprocessedWorklist();
            }
        }

        #endregion Helper-Functions
    }
}
