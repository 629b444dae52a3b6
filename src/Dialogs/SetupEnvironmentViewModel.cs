/*
 * Runs the Setup environment by hosting one child view model at a time in the main content region:
 * the worklist manager, the worklist editor wizard or the run check. Requests published on the
 * event aggregator switch between these children, and each switch disposes the current child
 * before resolving, preparing and activating the next. OnPrepare subscribes the handlers and
 * OnRelease unsubscribes them and disposes the child. OnActivate shows the worklist manager the
 * first time and later resumes the existing child. The user's Setup permission, combined with each
 * license check result, decides whether the environment may be activated.
 */
namespace Ident.Setup.Dialogs
{
    using System;
    using System.Windows;
    using Ident.Infrastructure.Environments;
    using Ident.Infrastructure.Events.License;
    using Ident.Infrastructure.InfoObjects;
    using Ident.Infrastructure.Interfaces;
    using Ident.Infrastructure.Resources;
    using Ident.ObjectModel.AuditTrail;
    using Ident.Setup.Dialogs.Page1WorklistManager;
    using Ident.Setup.Dialogs.Page2ModifyWorklist;
    using Ident.Setup.Dialogs.Page3RunCheck;
    using Ident.Setup.InternalEvents;
    using Ident.Setup.Resources;
    using Ralsatra.ApplicationFramework.Foundation.Data;
    using Ralsatra.ApplicationFramework.Foundation.Events;
    using Ralsatra.ApplicationFramework.Foundation.Exceptions;
    using Ralsatra.ApplicationFramework.Foundation.Logging;
    using Ralsatra.ApplicationFramework.Foundation.Security;
    using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
    using Ralsatra.ApplicationFramework.Foundation.Utility;
    using Ralsatra.ApplicationFramework.Internationalization;
    using Ralsatra.ApplicationFramework.Presentation.Dialogs;
    using Ralsatra.ApplicationFramework.Presentation.Environments;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Unity;

    /// <summary>
    /// ViewModel that represents the Setup environement.
    /// Setup environment is responsible for controlling worklist certain.
    /// a dialog for worklist management and worklist editing is provided.
    /// </summary>
    public class SetupEnvironmentViewModel : EnvironmentViewModelBase, ISetupEnvironmentViewModel
    {
        #region Fields

        #region Private Fields

        private readonly IRalsatraLoggerFacade myLogger;
        private readonly IIdentAuditTrailLogger myIdentAuditTrailLogger;
        private readonly IUnityContainer myContainer;
        private readonly IEventAggregator eventAggregator;
        private readonly IDispatcher myDispatcher;

        /// <summary>
        /// Result of the Setup permission check made in OnPrepare, kept so the license handler can
        /// combine it with license validity.
        /// </summary>
        private bool myHasRequiredPermission;
        /// <summary>
        /// The single child view model shown in the main content region; null before the first
        /// activation and after disposal, which OnActivate uses to decide whether to create the
        /// worklist manager.
        /// </summary>
        private IViewModel myCurrentViewModel;

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SetupEnvironmentViewModel"/> class.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        public SetupEnvironmentViewModel(IUnityContainer container, IEventAggregator eventAggregator, IDispatcher dispatcher)
            : base(container)
        {
            this.CreateLocalCommands();

            this.myContainer = container;
            this.eventAggregator = eventAggregator;
            this.DisplayName = DisplayNames.EnvironmentView_Setup_ttl;
            this.myDispatcher = dispatcher;

            this.myLogger = this.GetLogger();
            // Resolved once here and used by ShowErrorDialog to record license errors in the audit
            // trail.
            this.myIdentAuditTrailLogger = this.myContainer.Resolve<IIdentAuditTrailLogger>();
        }

        #endregion

        #region Class Methods

        #region Protected Methods

        protected override void OnPrepare()
        {
            base.OnPrepare();

            this.myHasRequiredPermission = this.Container.Resolve<ISessionController>().CurrentUserHasPermission(Permission.Identify_Setup_Generic);
            // At first only the permission decides activation; the license check handler narrows
            // this later.
            this.UserCanActivate = this.myHasRequiredPermission;

            // Every subscription made here has a matching Unsubscribe in OnRelease; these handlers
            // drive all switches between child view models.
            this.eventAggregator.GetEvent<RequestDisposeSetupWizardEvent>().Subscribe(this.OnRequestDisposeWizard);
            this.eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Subscribe(this.OnRequestOpenWorklistManager);
            this.eventAggregator.GetEvent<RequestExecuteWorklistEvent>().Subscribe(this.OnRequestExecuteWorklist);
            this.eventAggregator.GetEvent<RequestOpenWorklistEditorEvent>().Subscribe(this.OnRequestOpenWorklistEditor);
            this.eventAggregator.GetEvent<LicenseCheckCompletedEvent>().Subscribe(this.OnLicenseCheckCompletedEvent);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // A null child means this is the first activation or the wizard was closed through
            // RequestDisposeSetupWizardEvent, so the environment starts again at the worklist
            // manager.
            if (this.myCurrentViewModel == null)
            {
                this.ShowWorklistManagerDialog();
            }
            else
            {
                // Otherwise the existing child is resumed, so its state survives the environment
                // being deactivated and activated again.
                this.myCurrentViewModel.Activate();
            }
        }

        protected override void OnDeactivate()
        {
            // The child is only deactivated, not disposed, so OnActivate can resume it.
            this.DeactivateCurrentViewModel();
            base.OnDeactivate();
        }

        protected override void OnRelease()
        {
            this.eventAggregator.GetEvent<RequestDisposeSetupWizardEvent>().Unsubscribe(this.OnRequestDisposeWizard);
            this.eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Unsubscribe(this.OnRequestOpenWorklistManager);
            this.eventAggregator.GetEvent<RequestExecuteWorklistEvent>().Unsubscribe(this.OnRequestExecuteWorklist);
            this.eventAggregator.GetEvent<RequestOpenWorklistEditorEvent>().Unsubscribe(this.OnRequestOpenWorklistEditor);
            this.eventAggregator.GetEvent<LicenseCheckCompletedEvent>().Unsubscribe(this.OnLicenseCheckCompletedEvent);

            // Disposal also clears myCurrentViewModel, leaving no reference to the released child.
            this.DisposeCurrentViewModel();
            base.OnRelease();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when the event requesting the closing (finishing) of the wizard is raised.
        /// </summary>
        /// <param name="obj">.</param>
        private void OnRequestDisposeWizard(EmptyEventArgument obj)
        {
            // No new child is shown here, so myCurrentViewModel stays null and the next OnActivate
            // opens the worklist manager.
            this.DisposeCurrentViewModel();
        }

        private void OnRequestOpenWorklistEditor(RequestOpenWorklistEditorEventArguments obj)
        {
            // IsRunProhibited from the event is passed on as the editor's canAnalysisInValid
            // argument.
            this.ShowWorklistEditorDialog(obj.Action, obj.WorklistId, obj.IsRunProhibited);
        }

        private void OnRequestExecuteWorklist(RequestExecuteWorklistEditorEventArguments obj)
        {
            this.ShowRunCheckDialog(obj.WorklistId);
        }

        private void OnRequestOpenWorklistManager(EmptyEventArgument obj)
        {
            this.ShowWorklistManagerDialog();
        }

        private void OnLicenseCheckCompletedEvent(LicenseCheckCompletedEventArguments obj)
        {
            // The handler is unsubscribed while it works and subscribed again at its end, so a
            // license check completing while an error dialog is open does not enter this handler a
            // second time.
            this.eventAggregator.GetEvent<LicenseCheckCompletedEvent>().Unsubscribe(this.OnLicenseCheckCompletedEvent);
            // Error dialogs appear only for checks not raised by the periodic check service, and
            // only while UserCanActivate is still true from the previous state; for example, a
            // periodic check reporting an expired file shows nothing but still updates
            // UserCanActivate below. File statuses other than Expired, NotExist and Invalid show
            // no dialog.
            if (!obj.IsCallFromPeriodicCheckService && this.UserCanActivate)
            {
                if (obj.FileStatus == LicenseFileStatus.Expired)
                {
                    this.ShowErrorDialog(new RalsatraMessage(ErrorMessages.MessageKeys.LicenseFile_Expired));
                }
                else if (obj.FileStatus == LicenseFileStatus.NotExist)
                {
                    this.ShowErrorDialog(new RalsatraMessage(ErrorMessages.MessageKeys.LicenseFile_NotExist));
                }
                else if (obj.FileStatus == LicenseFileStatus.Invalid)
                {
                    this.ShowErrorDialog(new RalsatraMessage(ErrorMessages.MessageKeys.LicenseFile_Invalid));
                }
            }

            // For example, with the permission granted and IsLicenseValid false, activation is
            // disabled; a later check with a valid license enables it again.
            this.UserCanActivate = this.myHasRequiredPermission && obj.IsLicenseValid;

            this.eventAggregator.GetEvent<LicenseCheckCompletedEvent>().Subscribe(this.OnLicenseCheckCompletedEvent);
        }

        private void ShowErrorDialog(RalsatraMessage errorMessage)
        {
            MessageBoxResult result = MessageBoxResult.None;
            // Shows the given license error under the license error caption; result receives the
            // button the user chose.
            result = this.Container.Resolve<IErrorDialogViewModel>().ShowError(errorMessage, ErrorMessages.LicenseFile_ErrorCaption, false);

            // One audit message key is used for all three license errors, whichever error message
            // was shown.
            var auditTrailMessage = new RalsatraMessage(LogMessages.MessageKeys.Licensefile_Expired_Invalid_NotExist);
            // The audit entry is written in its own unit of work and transaction and committed
            // before the using blocks dispose both.
            using (IUnitOfWork unitOfWork = this.myContainer.Resolve<IUnitOfWorkFactory>().Create())
            {
                using (IGenericTransaction transaction = unitOfWork.StartTransaction())
                {
                    this.myIdentAuditTrailLogger.Log(AuditTrailContext.ExternalEvent, auditTrailMessage);
                    transaction.Commit();
                }
            }

            /* aborting the ident application takes to long, so we need to loop here until the user clicks ok.
             * otherwise the application might be shut down (destructors) before it is aborted (Login method), which might
             * lead to exceptions later on. */
            while (result != MessageBoxResult.OK)
            {
            }
        }

        /// <summary>
        /// Leaves myCurrentViewModel in place so the same child can be activated again.
        /// </summary>
        private void DeactivateCurrentViewModel()
        {
            if (this.myCurrentViewModel != null)
            {
                this.myCurrentViewModel.Deactivate();
            }
        }

        /// <summary>
        /// Setting the reference to null after Dispose keeps a disposed child from being
        /// reactivated or disposed twice.
        /// </summary>
        private void DisposeCurrentViewModel()
        {
            if (this.myCurrentViewModel != null)
            {
                this.myCurrentViewModel.Dispose();
                this.myCurrentViewModel = null;
            }
        }

        /// <summary>
        /// Replaces the current child with the worklist editor wizard, initialised for the given
        /// action and worklist before it is placed in the region.
        /// </summary>
        private void ShowWorklistEditorDialog(Utility.WorklistEditorAction worklistEditorAction, int worklistId, bool canAnalysisInValid)
        {
            this.DisposeCurrentViewModel();

            this.myCurrentViewModel = this.Container.Resolve<IModifyWorklistWizardViewModel>();

            try
            {
                ((IModifyWorklistWizardViewModel)this.myCurrentViewModel).Initialize(worklistEditorAction, worklistId, canAnalysisInValid);
            }
            catch (RalsatraException exception)
            {
                // Persistence failures are rethrown unchanged; any other RalsatraException from
                // Initialize is treated as a worklist that cannot be opened.
                if (exception.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    // this is a real exception we haven't handled yet, so we have to pass it on
                    throw;
                }

                // The user is told the worklist was not found, then the manager is shown;
                // ShowWorklistManagerDialog disposes the editor, which was resolved but never
                // prepared or activated.
                this.Container.Resolve<IInformationDialogViewModel>().ShowInformation(exception.MessageWrapper, Labels.SetupEnvironmentView_WorklistNotFound_lbl);
                this.ShowWorklistManagerDialog();
                return;
            }

            // Prepare places the child in the main content region of this environment's scoped
            // region manager before Activate starts it.
            this.myCurrentViewModel.Prepare(this.ScopedRegionManager, Regions.MainContent);
            this.myCurrentViewModel.Activate();
        }

        /// <summary>
        /// The worklist manager needs no initialisation, which makes it the fallback when the
        /// editor or run check cannot be initialised.
        /// </summary>
        private void ShowWorklistManagerDialog()
        {
            this.DisposeCurrentViewModel();

            this.myCurrentViewModel = this.Container.Resolve<IWorklistViewModel>();
            this.myCurrentViewModel.Prepare(this.ScopedRegionManager, Regions.MainContent);
            this.myCurrentViewModel.Activate();
        }

        /// <summary>
        /// Follows the same sequence as ShowWorklistEditorDialog: dispose the old child, resolve
        /// and initialise the run check for the worklist, and fall back to the manager on a
        /// non-persistence error.
        /// </summary>
        private void ShowRunCheckDialog(int worklistId)
        {
            this.DisposeCurrentViewModel();

            this.myCurrentViewModel = this.Container.Resolve<IRunCheckViewModel>();

            try
            {
                ((IRunCheckViewModel)this.myCurrentViewModel).Initialize(worklistId);
            }
            catch (RalsatraException exception)
            {
                // As in the editor path, persistence failures are rethrown instead of being
                // reported as a missing worklist.
                if (exception.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    // this is a real exception we haven't handled yet, so we have to pass it on
                    throw;
                }

                // The unprepared run check child is disposed by ShowWorklistManagerDialog, which
                // replaces it with the manager.
                this.Container.Resolve<IInformationDialogViewModel>().ShowInformation(exception.MessageWrapper, Labels.SetupEnvironmentView_WorklistNotFound_lbl);
                this.ShowWorklistManagerDialog();
                return;
            }

            this.myCurrentViewModel.Prepare(this.ScopedRegionManager, Regions.MainContent);
            this.myCurrentViewModel.Activate();
        }

        private void CreateLocalCommands()
        {
        }

        /// <summary>
        /// Re-evaluates all commands which can execute this view model and raises the CanExecuteChanged event,
        /// so that the UI can enable/disable any control connected to those commands.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
        }

        #endregion

        #endregion
    }
}
