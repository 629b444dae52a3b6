/*
 * Wizard page view model for a worklist's properties: name, editable flag, ready-to-execute flag,
 * external order id and read-only timestamps. Every property reads and writes through an
 * IWorklistEditorController handed in by Initialize, which must run before OnPrepare because
 * preparing already subscribes to the controller's events. While the page is not active it only
 * follows validation changes to keep IsPageValid current. While active it also follows content and
 * reset-and-save events, refreshing every bound property, the validation message list and the
 * headline. Setter failures are swallowed unless they match PersistenceException, which is
 * rethrown later on the dispatcher thread.
 */
using Ident.Setup.Resources;
using static Ident.Setup.Resources.Messages;
using Ident.Setup.Services;
using Ident.Setup.Utility;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties
{
    /// <summary>
    /// Holds no worklist data of its own; the controller is the single source of truth, and this
    /// class only adds change notification, validation display and confirmation handling on top of
    /// it.
    /// </summary>
    public class WorklistPropertiesViewModel : WizardPageViewModelBase, IWorklistPropertiesViewModel
    {
        /// <summary>
        /// Rebuilt in place by UpdateValidationErrorMessages and exposed as the same instance
        /// through ValidationErrorMessages, so a bound list keeps its reference and only sees Clear
        /// and Add notifications.
        /// </summary>
        private readonly RalsatraObservableCollection<MessageItem> validationErrorMessages;

        /// <summary>
        /// Null until Initialize runs; every property getter and each subscribe method dereferences
        /// it.
        /// </summary>
        private IWorklistEditorController _currentWorklistEditorController;

        /// <summary>
        /// Used only to post persistence exceptions back so they surface outside the property
        /// setter that caught them.
        /// </summary>
        private readonly IDispatcher _dispatcher;

        public WorklistPropertiesViewModel(IUnityContainer container, IDispatcher dispatcher)
            : base(container)
        {
            // Runs in the constructor so SetDefaultNameCommand exists before any binding or
            // ReevaluateCommandsCanExecute call can reach it.
            CreateLocalCommands();

            validationErrorMessages = new RalsatraObservableCollection<MessageItem>();
            _dispatcher = dispatcher;
        }

        #region Overrides

        protected override void OnPrepare()
        {
            base.OnPrepare();

            // Update the validation state so it's already up to date if OnActivate is called.
            UpdatePageValidationState();
            
            // Subscribe to events that don't require the UI.
            SubscribeToBackgroundEvents();
        }

        /// <summary>
        /// Removing the background handler while active means a validation change reaches only
        /// OnForegroundControllerEvent, which already recomputes validation through UpdateView,
        /// instead of recomputing it twice.
        /// </summary>
        protected override void OnActivate()
        {
            // In case OnDeactivate was called prior to this OnActivate for the same ViewModel,
            // we have to unsubscribe to avoid double subscription.
            UnsubscribeFromBackgroundEvents();

            base.OnActivate();
            // Controller state may have changed while the page was inactive, so all bindings,
            // messages and the headline are refreshed before the UI handlers are attached.
            UpdateView();

            // Subscribe to all events that influence the UI.
            SubscribeToForegroundEvents();
        }

        /// <summary>
        /// Mirrors OnActivate in reverse: UI handlers go first, then the background handler is
        /// attached again so IsPageValid keeps tracking validation while the page is hidden.
        /// </summary>
        protected override void OnDeactivate()
        {
            // Unsubscribe all events that influence the UI.
            UnsubscribeFromForegroundEvents();

            base.OnDeactivate();

            // Subscribe to events that don't require the UI.
            SubscribeToBackgroundEvents();
        }

        /// <summary>
        /// Only the background handler is removed here; the foreground handlers are removed in
        /// OnDeactivate.
        /// </summary>
        protected override void OnRelease()
        {
            // Unsubscribe all events.
            UnsubscribeFromBackgroundEvents();

            base.OnRelease();
        }

        protected override bool IsValidationActive()
        {
            return true;
        }

        public override bool CanNavigateDirectlyToPage
        {
            get
            {
                return true;
            }
        }

        public override string StepLabel
        {
            get
            {
                return Labels.StepMarkerDisplayProperties_lbl;
            }
        }

        #endregion

        #region IExtendedWorklistEditorStepViewModel Interface

        /// <summary>
        /// Must be called before the page is prepared or any property is read, since all members
        /// forward to this controller.
        /// </summary>
        public void Initialize(IWorklistEditorController currentWorklistEditorController)
        {
            _currentWorklistEditorController = currentWorklistEditorController;
        }

        #endregion

        #region IWorklistPropertiesViewModel Interface

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "XY: All exceptions are handled the same way.")]
        public string WorklistName
        {
            get { return _currentWorklistEditorController.WorklistName; }
            set
            {
                // The comparison skips both the controller write and the notification when the
                // value is unchanged. On a failed write, PropertyChanged is still raised so the
                // view rereads the controller's value, which may differ from what was typed.
                if (_currentWorklistEditorController.WorklistName != value)
                {
                    try
                    {
                        _currentWorklistEditorController.WorklistName = value;
                    }
                    catch (Exception ex)
                    {
                        HasPersistenceExceptionOccurred(ex);
                    }

                    OnPropertyChanged(nameof(WorklistName));
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "XY: All exceptions are handled the same way.")]
        public bool IsWorklistEditable
        {
            get { return _currentWorklistEditorController.IsWorklistEditable; }
            set
            {
                // Besides itself, the derived IsWorklistNotEditable is notified because its getter
                // reads the same controller flag.
                if (_currentWorklistEditorController.IsWorklistEditable != value)
                {
                    try
                    {
                        _currentWorklistEditorController.IsWorklistEditable = value;
                    }
                    catch (Exception ex)
                    {
                        HasPersistenceExceptionOccurred(ex);
                    }

                    OnPropertyChanged(nameof(IsWorklistEditable));
                    OnPropertyChanged(nameof(IsWorklistNotEditable));
                }
            }
        }

        /// <summary>
        /// Inverse of IsWorklistEditable for bindings that need the negated flag; it has no setter
        /// and is notified alongside IsWorklistEditable.
        /// </summary>
        public bool IsWorklistNotEditable
        {
            get { return !_currentWorklistEditorController.IsWorklistEditable; }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "XY: All other exceptions are handled the same way.")]
        public bool IsWorklistReadyToBeExecuted
        {
            get { return _currentWorklistEditorController.IsWorklistReadyToBeExecuted; }
            set
            {
                // Since value differs from the current flag, the first branch is only taken when
                // switching from false to true on a duplicated worklist. If the user cancels, the
                // controller keeps false, but PropertyChanged is still raised, so a checked box
                // reverts to unchecked.
                if (_currentWorklistEditorController.IsWorklistReadyToBeExecuted != value)
                {
                    try
                    {
                        // ask for confirmation only when a duplicated worklist is made ready to be executed
                        if (!_currentWorklistEditorController.IsWorklistReadyToBeExecuted &&
                            _currentWorklistEditorController.CurrentAction == WorklistEditorAction.Duplicate)
                        {
                            if (ConfirmationIsApplicableCheck())
                            {
                                _currentWorklistEditorController.IsWorklistReadyToBeExecuted = value;
                            }
                        }
                        else
                        {
                            _currentWorklistEditorController.IsWorklistReadyToBeExecuted = value;
                        }
                    }
                    catch (Exception ex)
                    {
                        HasPersistenceExceptionOccurred(ex);
                    }

                    OnPropertyChanged(nameof(IsWorklistReadyToBeExecuted));
                }
            }
        }

        /// <summary>
        /// True only when the worklist is both editable and currently valid; change notification
        /// for it is sent from UpdateView.
        /// </summary>
        public bool IsReadyToBeExecutedEnabled
        {
            get { return _currentWorklistEditorController.IsWorklistEditable && _currentWorklistEditorController.IsCurrentWorklistValid; }
        }

        /// <summary>
        /// The three timestamp properties are read-only strings taken from the controller and are
        /// refreshed only through UpdateView.
        /// </summary>
        public string WorklistCreated
        {
            get { return _currentWorklistEditorController.WorklistCreated; }
        }

        public string WorklistModified
        {
            get { return _currentWorklistEditorController.WorklistModified; }
        }

        public string WorklistLastUsed
        {
            get { return _currentWorklistEditorController.WorklistLastUsed; }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "XY: All other exceptions are handled the same way.")]
        public string ExternalOrderId
        {
            get { return _currentWorklistEditorController.ExternalOrderId; }
            set
            {
                if (_currentWorklistEditorController.ExternalOrderId != value)
                {
                    try
                    {
                        _currentWorklistEditorController.ExternalOrderId = value;
                    }
                    catch (Exception ex)
                    {
                        HasPersistenceExceptionOccurred(ex);
                    }

                    OnPropertyChanged(nameof(ExternalOrderId));
                }
            }
        }

        public RalsatraObservableCollection<MessageItem> ValidationErrorMessages
        {
            get { return validationErrorMessages; }
        }

        #endregion IWorklistPropertiesViewModel Interface


        #region private functions 

        /// <summary>
        /// Updates the page validation state. 
        /// </summary>
        private void UpdatePageValidationState()
        {
            // Returns before touching the controller when the base view model reports it is not
            // yet created, leaving IsPageValid as it was.
            if (!IsCreated)
            {
                return;
            }

            // Starts empty on each call; the controller fills it with the property validation
            // results.
            var results = new ValidationResults();

            // Update controller/domain validation state
            _currentWorklistEditorController.GetPropertiesValidationResults(results);

            // Update WPF validation state
            if (State == ViewModelState.Active || State == ViewModelState.Prepared)
            {
                // Let Validation know about current synchronous validation results.
                SetExternalValidationResult(this, results);


                // Construct UI error messages
                UpdateValidationErrorMessages(results);
            }

            // Update page valid state.
            // WPF has to confirm that the ViewModel is valid (pull)
            IsPageValid
                =  results.Where(vr => vr.Tag == ValidationResultTags.FormattingInformation).Count() == 0 // exclude information messages
                    && results.Where(vr => vr.Tag == ValidationResultTags.DomainObject).Count() == 0 // exclude validation of the underlying domain object
                    && !HasViewValidationError();
        }

        /// <summary>
        /// Attached only while active, for validation, content and reset-and-save events alike.
        /// </summary>
        private void OnForegroundControllerEvent(object sender, EventArgs eventArguments)
        {
            // Update view on change
            UpdateView();
        }

        /// <summary>
        /// Recomputes IsPageValid without raising property notifications for the view.
        /// </summary>
        private void OnBackgroundControllerEvent(object sender, EventArgs eventArguments)
        {
            // Just update the validation state in the background and don't touch the view.
            UpdatePageValidationState();
        }

        /// <summary>
        /// Called from both OnPrepare and OnDeactivate; OnActivate and OnRelease remove the handler
        /// again.
        /// </summary>
        private void SubscribeToBackgroundEvents()
        {
            // Subscribe to required events.
            _currentWorklistEditorController.WorklistValidationChanged += OnBackgroundControllerEvent;
        }

        private void UnsubscribeFromBackgroundEvents()
        {
            // Unsubscribe from required events.
            _currentWorklistEditorController.WorklistValidationChanged -= OnBackgroundControllerEvent;
        }

        /// <summary>
        /// Adds the validation handler next to the background one only if OnActivate has removed
        /// the latter first.
        /// </summary>
        private void SubscribeToForegroundEvents()
        {
            _currentWorklistEditorController.WorklistValidationChanged += OnForegroundControllerEvent;
            _currentWorklistEditorController.WorklistContentChangedEvent += OnForegroundControllerEvent;
            _currentWorklistEditorController.ResetAndSaveEventTriggered += OnForegroundControllerEvent;
        }

        private void UnsubscribeFromForegroundEvents()
        {
            _currentWorklistEditorController.ResetAndSaveEventTriggered -= OnForegroundControllerEvent;
            _currentWorklistEditorController.WorklistContentChangedEvent -= OnForegroundControllerEvent;
            _currentWorklistEditorController.WorklistValidationChanged -= OnForegroundControllerEvent;
        }
        /// <summary>
        /// Updates the view. Handles different work list actions. Update headline is called inside. 
        /// </summary>
        private void UpdateView()
        {
            // All properties displayed by the view are notified together with a BatchPropertyChangeHelper,
            // as most of them change at the same time.
            BatchPropertyChangeHelper<WorklistPropertiesViewModel>.Create(this)
                .NotifyPropertyChange(x => x.WorklistName)
                .NotifyPropertyChange(x => x.IsWorklistEditable)
                .NotifyPropertyChange(x => x.IsWorklistNotEditable)
                .NotifyPropertyChange(x => x.IsWorklistReadyToBeExecuted)
                .NotifyPropertyChange(x => x.IsReadyToBeExecutedEnabled)
                .NotifyPropertyChange(x => x.WorklistCreated)
                .NotifyPropertyChange(x => x.WorklistLastUsed)
                .NotifyPropertyChange(x => x.WorklistModified)
                .NotifyPropertyChange(x => x.ExternalOrderId);

            // Runs after the notifications so the message list and IsPageValid reflect the same
            // controller state the view has just reread.
            UpdatePageValidationState();
            UpdateHeadline();
        }        

        /// <summary>
        /// Updates the headline of the WorklistPropertiesViewModel depends on the WorklistEditorAction. 
        /// </summary>
        private void UpdateHeadline()
        {
            // Create uses a fixed label, Modify formats its label with WorklistName, and Duplicate
            // formats its label with WorklistDuplicateName. Invalid or any unlisted action throws
            // NotImplementedException, which propagates out of UpdateView and therefore out of
            // OnActivate or the foreground event handler.
            switch (_currentWorklistEditorController.CurrentAction)
            {
                case WorklistEditorAction.Create:

                    DisplayName = Labels.WorklistProperties_Headline_New;

                    break;
                case WorklistEditorAction.Modify:

                    DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Labels.WorklistProperties_Headline_Edit,
                       _currentWorklistEditorController.WorklistName);

                    break;
                case WorklistEditorAction.Duplicate:

                    DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Labels.WorklistProperties_Headline_Duplicate,
                        _currentWorklistEditorController.WorklistDuplicateName);

                    break;
                case WorklistEditorAction.Invalid:
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Updates and aggregates the non-domain validation messages to be added into the ValidationErrorMessages. 
        /// </summary>
        /// <param name="results">The results.</param>
        private void UpdateValidationErrorMessages(ValidationResults results)
        {
            // Repeats the creation guard because this method can also be called outside
            // UpdatePageValidationState.
            if (!IsCreated)
            {
                return;
            }

            // Whenever it runs past the guard, the list ends with the converted results followed
            // by exactly one status message. For a valid worklist not yet marked ready, that
            // status message is the NotExecutable warning; for an invalid one it is the NotValid
            // warning regardless of readiness.
            validationErrorMessages.Clear();

            foreach (var result in results)
            {
                validationErrorMessages.Add(ValidationResultConverter.ConvertToMessageItem(result));
            }

            if (_currentWorklistEditorController.IsCurrentWorklistValid)
            {
                // Reads the property getter, so the message reflects the controller's current
                // flag, not the value a user may just have tried to set.
                if (IsWorklistReadyToBeExecuted)
                {
                    validationErrorMessages.Add(
                        new InfoMessageItem(
                            new RalsatraMessage(
                                MessageKeys.WorklistPropertiesInfoMessage_Applicable)));
                }
                else
                {
                    validationErrorMessages.Add(
                        new WarningMessageItem(
                            new RalsatraMessage(
                                MessageKeys.WorklistPropertiesInfoMessage_NotExecutable)));
                }
            }
            else
            {
                validationErrorMessages.Add(
                    new WarningMessageItem(
                        new RalsatraMessage(
                             MessageKeys.WorklistPropertiesInfoMessage_NotValid)));
            }
        }

        /// <summary>
        /// Signals the user that it's not possible to save the worklist at the moment.
        /// </summary>
        private void HasPersistenceExceptionOccurred(Exception ex)
        {
            // Check if it is a known persistence exception
            if (ex.IsOrContainsExceptionOfType<PersistenceException>())
            {
                // Make sure the raised exception is thrown on the UI thread so the ApplicationExceptionHandler can take care of it.
                _dispatcher.BeginInvoke(new Action(() =>
                    {
                        throw ex;
                    }));
            }
        }
        #endregion private functions

        #region SetDefaultNameCommand

        /// <summary>
        /// Checks if user confirmed to edit a applicable worklist.
        /// </summary>
        /// <returns>true, if user confirms</returns>
        private bool ConfirmationIsApplicableCheck()
        {
            // if confirmation is not accepted
            if (Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(new RalsatraMessage(MessageKeys.DuplicateWorklistView_IsApplicable_Confirmation_msg),
                Labels.DuplicateWorklistView_IsApplicable_Confirm_Lbl) != MessageBoxResult.OK)
            {
                return false;
            }
            // Recorded on the controller only after the user accepts, before the caller stores the
            // new flag.
            _currentWorklistEditorController.IsConfirmationDialogAcceptedOnce = true;
            return true;
        }

        private void CreateLocalCommands()
        {
            // Binds the execute and can-execute handlers below; the command passes
            // EmptyCommandArgument to both.
            SetDefaultNameCommand = new RalsatraCommand(this, OnSetDefaultNameCommand, OnSetDefaultNameCommandCanExecute);
        }

        /// <summary>
        /// Extends the base reevaluation so the page's own command is refreshed together with the
        /// inherited ones.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();

            SetDefaultNameCommand.RaiseCanExecuteChanged();
        }

        public RalsatraCommand SetDefaultNameCommand { get; private set; }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "XY: All other exceptions are handled the same way.")]
        private void OnSetDefaultNameCommand(EmptyCommandArgument obj)
        {
            try
            {
                // Goes through the WorklistName setter, so the generated name is compared, stored
                // and notified exactly like user input. Since that setter catches its own write
                // errors, this catch covers exceptions from CreateDefaultWorklistName.
                WorklistName = _currentWorklistEditorController.CreateDefaultWorklistName();
            }
            catch (Exception ex)
            {
                HasPersistenceExceptionOccurred(ex);
            }
        }

        /// <summary>
        /// The default-name command is always executable, whatever state the worklist is in.
        /// </summary>
        private static bool OnSetDefaultNameCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }
        #endregion SetDefaultNameCommand
    }
}
