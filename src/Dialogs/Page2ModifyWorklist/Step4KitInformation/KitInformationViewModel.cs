namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections.Specialized;

    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Unity;

    using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
    using Ralsatra.ApplicationFramework.Internationalization;
    using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;
    using Ralsatra.ApplicationFramework.Presentation.MVVM;
    using Ralsatra.Theme.Utility;

    using Ident.Infrastructure.Events;
    using Ident.Infrastructure.Interfaces;
    using Ident.Setup.Resources;
    using Ident.Setup.Services;
    using Ident.Setup.Utility;
    using Ident.Infrastructure.Interfaces.Plugins;

    /// <summary>
    /// The view model for the page 2 kit information.
    /// </summary>
    public class KitInformationViewModel : WizardPageViewModelBase, IKitInformationViewModel
    {
        /// <summary>
        /// Internal property for event aggregation
        /// </summary>
        private readonly IEventAggregator eventAggregator;

        /// <summary>
        /// The current worklist editor controller
        /// </summary>
        private IWorklistEditorController worklistEditorController;

        /// <summary>
        /// View model for assay kit information tabs
        /// </summary>
        private IAssayKitInformationTabViewModel currentWorklistAssayKitInformationTabViewModel;

        /// <summary>
        /// Dictionary that contains view models for all external users. The key represents the ExternalUserId.
        /// </summary>
        private Dictionary<string, IViewModel> externalUserViewModelCache;

        /// <summary>
        /// List of all warnings and errors that have been found during validation of all assay kit information tabs.
        /// </summary>
        private RalsatraObservableCollection<MessageItem> validationErrorMessages;

        /// <summary>
        /// Initializes a new instance of the <see cref="KitInformationViewModel"/> class.
        /// </summary>
        /// <param name="container">
        /// The container.
        /// </param>
        /// <param name="eventAggregator">
        /// The event aggregator.
        /// </param>
        public KitInformationViewModel(IUnityContainer container, IEventAggregator eventAggregator)
        : base(container)
        {
            this.eventAggregator = eventAggregator;
            this.DisplayName = StringLiterals.KitInformationPageTitle;
            // This cache is handed to the tab view model on every Initialize, so the external user
            // view models outlive each prepare and release cycle of that tab view model.
            this.externalUserViewModelCache = new Dictionary<string, IViewModel>();
            this.validationErrorMessages = new RalsatraObservableCollection<MessageItem>();
        }

        /// <summary>
        /// Called when [prepare].
        /// </summary>
        protected override void OnPrepare()
        {
            // Initialize must have been called before this point, since every step below
            // dereferences the worklist editor controller.
            base.OnPrepare();
            this.UpdatePageValidationState();
            this.SubscribeToBackgroundEvents();
            // The validation event stays subscribed from prepare until release, across every
            // activate and deactivate cycle.
            this.eventAggregator.GetEvent<AssayKitInformationValidationEvent>().Subscribe(this.OnAssayKitInformationValidation);

            // Subscribe to add and remove actions of this collection so the page
            // can be reloaded when the list changes.
            this.worklistEditorController.WorklistAssayKitInformationList.CollectionChanged += this.WorklistAssayKitInformationList_CollectionChanged;
        }

        /// <see cref="Ralsatra.ApplicationFramework.Presentation.MVVM.ViewModelBase.OnActivate"/>
        protected override void OnActivate()
        {
            // Deactivate background events since we don't need them while we are active and working on them.
            // The foreground events will handle that.
            this.UnsubscribeFromBackgroundEvents();
            
            // Background events are removed before activation. The foreground handler also listens
            // to WorklistValidationChanged, and keeping both would react to the same event twice.
            base.OnActivate();

            // If the region does not exist yet, OnViewLoaded calls LoadView later instead.
            if (this.ScopedRegionManager.Regions.ContainsRegionWithName(StringLiterals.KitInformationContentRegion))
            {
                this.LoadView();
            }

            // UpdateView throws for an editor action other than Create, Modify or Duplicate.
            this.UpdateView();

            // subscribe to foreground events
            this.SubscribeToForegroundEvents();
        }

        /// <see cref="Ralsatra.ApplicationFramework.Presentation.MVVM.ViewModelBase.OnDeactivate"/>
        protected override void OnDeactivate()
        {
            // Unsubscribe from foreground events because we are not active anymore.
            // Subscribe again to Background events to be prepared for deactivate.
            this.UnsubscribeFromForegroundEvents();
            
            // Call the base deactivate.
            base.OnDeactivate();


            // Deactivate and release the assay kit information tab view model if possible.
            if (this.currentWorklistAssayKitInformationTabViewModel.CanDeactivate)
            {
                // The tab view model is deactivated before it is released. The instance itself is
                // kept, so the next LoadView reuses it and runs Initialize and Prepare again.
                this.currentWorklistAssayKitInformationTabViewModel.Deactivate();
            }

            if (this.currentWorklistAssayKitInformationTabViewModel.CanRelease)
            {
                this.currentWorklistAssayKitInformationTabViewModel.Release();
            }

            // This resubscribes to background events while other wizard pages are shown. It pairs
            // with the unsubscribe in OnActivate and in OnRelease.
            this.SubscribeToBackgroundEvents();
        }

        /// <see cref="Ralsatra.ApplicationFramework.Presentation.MVVM.ViewModelBase.OnRelease"/>
        protected override void OnRelease()
        {
            // This removes the handlers added in OnPrepare. The foreground handlers were already
            // removed in OnDeactivate.
            this.UnsubscribeFromBackgroundEvents();
            this.eventAggregator.GetEvent<AssayKitInformationValidationEvent>().Unsubscribe(this.OnAssayKitInformationValidation);
            
            // The handler is detached from the controller's list so that the reload in the
            // collection handler cannot fire after release.
            this.worklistEditorController.WorklistAssayKitInformationList.CollectionChanged -= this.WorklistAssayKitInformationList_CollectionChanged;
            base.OnRelease();
        }

        /// <summary>
        /// This method is called on dispose.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
        }

        /// <summary>
        /// Called when [view loaded].
        /// </summary>
        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();

            this.LoadView();
        }

        /// <summary>
        /// Returns a value indicating whether the wizard can navigate to this page directly.
        /// </summary>
        /// <value>
        /// <c>true</c> if the wizard can navigate to this page directly; otherwise, <c>false</c>.
        /// </value>
        public override bool CanNavigateDirectlyToPage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This is the label shown for this page in the wizard's step marker.
        /// </summary>
        public override string StepLabel => Labels.StepMarkerDisplayKitInformation_lbl;

        // +++++++++++++++++++++++++++++++++++++++++++++++++++++++
        // Implementation of IKitInformationViewModel
        // +++++++++++++++++++++++++++++++++++++++++++++++++++++++

        /// <summary>
        /// Initializes this view model.
        /// </summary>
        /// <param name="currentWorklistEditorController">
        /// The controller of the worklist that is being processed right now.
        /// </param>
        public void Initialize(IWorklistEditorController currentWorklistEditorController)
        {
            // Every other member reads this controller, so this call has to come before Prepare.
            this.worklistEditorController = currentWorklistEditorController;
        }

        /// <summary>
        /// Event handler for WorklistAssayKitInformationList CollectionChanged event
        /// </summary>
        /// <param name="sender">The object that triggered the event</param>
        /// <param name="e">Additional arguments. Unused</param>
        private void WorklistAssayKitInformationList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // If the list still holds kit information, reload the page
            if (this.IsActive && this.CanDeactivate && this.worklistEditorController.WorklistAssayKitInformationList.Count > 0)
            {
                // The page is reloaded by running the deactivate and activate overrides directly.
                // This releases the tab view model and prepares it again against the changed list.
                // When the list becomes empty, or the page is inactive, nothing is reloaded.
                this.OnDeactivate();
                this.OnActivate();
            }
        }

        /// <summary>
        /// List of all warnings and errors that have been found during validation of all assay kit information tabs.
        /// </summary>
        public RalsatraObservableCollection<MessageItem> ValidationErrorMessages
        {
            get
            {
                return this.validationErrorMessages;
            }
        }

        /// <summary>
        /// Set, if Worklist can be edited by user
        /// </summary>
        public bool IsWorklistEditable
        {
            get
            {
                return this.worklistEditorController.IsWorklistEditable;
            }
        }

        // +++++++++++++++++++++++++++++++++++++++++++++++++++++++
        //  Private methods
        // +++++++++++++++++++++++++++++++++++++++++++++++++++++++

        /// <summary>
        /// Loads the view and all sub views.
        /// </summary>
        private void LoadView()
        {
            // Create page view model
            if (this.currentWorklistAssayKitInformationTabViewModel == null)
            {
                // The tab view model is resolved only once and then survives deactivate and
                // release cycles.
                this.currentWorklistAssayKitInformationTabViewModel = this.Container.Resolve<IAssayKitInformationTabViewModel>();
            }

            // Prepare assay kit information tab view model
            if (this.currentWorklistAssayKitInformationTabViewModel.CanPrepare)
            {
                // Initialize runs before Prepare so that the tab view model has its controller and
                // the shared external user cache before it attaches to the region.
                this.currentWorklistAssayKitInformationTabViewModel.Initialize(this.worklistEditorController, this.externalUserViewModelCache);
                this.currentWorklistAssayKitInformationTabViewModel.Prepare(this.ScopedRegionManager, StringLiterals.KitInformationContentRegion);
            }

            // Activate assay kit information tab view model
            if (this.currentWorklistAssayKitInformationTabViewModel.CanActivate)
            {
                // The CanPrepare and CanActivate checks let LoadView run from both OnActivate and
                // OnViewLoaded without repeating a step the tab view model reports as done.
                this.currentWorklistAssayKitInformationTabViewModel.Activate();
            }
        }

        /// <summary>
        /// Updates the headline.
        /// </summary>
        private void UpdateHeadline()
        {
            switch (this.worklistEditorController.CurrentAction)
            {
            case WorklistEditorAction.Create:
                // Create needs no worklist name. Modify shows the current name and Duplicate shows
                // the name of the copy.
                base.DisplayName = Labels.WorklistKitInformation_Headline_New;
                break;

            case WorklistEditorAction.Modify:
                base.DisplayName = StringFormatter.Format(
                    System.Globalization.CultureInfo.CurrentUICulture,
                    Labels.WorklistKitInformation_Headline_Edit,
                    this.worklistEditorController.WorklistName);
                break;

            case WorklistEditorAction.Duplicate:
                base.DisplayName = StringFormatter.Format(
                    System.Globalization.CultureInfo.CurrentUICulture,
                    Labels.WorklistKitInformation_Headline_Duplicate,
                    this.worklistEditorController.WorklistDuplicateName);
                break;

            default:
                // Any further editor action must get a headline case here, or activation fails.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Updates the page validation state.
        /// </summary>
        public void UpdatePageValidationState()
        {
            // When this global switch is set, the page state is left as it was, so IsPageValid
            // keeps whatever value it last had.
            if (StringLiterals.CompletePageValidationDisabled)
            {
                return;
            }

            // An empty kit information list is always valid. Otherwise warnings count against the
            // page just like errors. For three entries where the second reports a warning,
            // IsPageValid becomes false and the third is never validated.
            if (this.worklistEditorController.WorklistAssayKitInformationList.Count > 0)
            {
                bool isInvalid = false;
                foreach (var sampleInfo in this.worklistEditorController.WorklistAssayKitInformationList)
                {
                    // Each entry is validated by the import service of its own plugin, looked up
                    // by that entry's PluginKey.
                    isInvalid = base.Container.Resolve<IPluginManager>().Resolve<IPluginWorklistImportService>(sampleInfo.PluginKey)
                        .ValidateAssayKitInformation(sampleInfo)
                        .Where(r => (r.Tag == StringLiterals.ErrorValidationTag) || (r.Tag == StringLiterals.WarningValidationTag))
                        .Count() > 0;
                    if (isInvalid)
                    {
                        // The first invalid entry decides the result, so the remaining entries are
                        // skipped.
                        break;
                    }
                }

                this.IsPageValid = !isInvalid;
            }
            else
            {
                this.IsPageValid = true;
            }
        }

        /// <summary>
        /// Reaction on foreground update events.
        /// </summary>
        /// <param name="sender">Triggering entity.</param>
        /// <param name="eventArguments">Event arguments.</param>
        private void OnForegroundControllerEvent(object sender, EventArgs eventArguments)
        {
            this.UpdateView();
        }

        /// <summary>
        /// Reaction on background update events.
        /// </summary>
        /// <param name="sender">Triggering entity.</param>
        /// <param name="eventArguments">Event arguments.</param>
        private void OnBackgroundControllerEvent(object sender, EventArgs eventArguments)
        {
            // Background events can arrive before LoadView has created the tab view model.
            if (this.currentWorklistAssayKitInformationTabViewModel != null)
            {
                // Unused tabs are pruned even while the page is inactive, so the tabs match the
                // worklist on the next activation.
                this.currentWorklistAssayKitInformationTabViewModel.RemoveUnusedTabs();
            }

            this.UpdatePageValidationState();
        }

        /// <summary>
        /// Subscribes to all background events.
        /// </summary>
        private void SubscribeToBackgroundEvents()
        {
            // Subscribe only to validation event to check if user can leave the page.
            this.worklistEditorController.WorklistValidationChanged += this.OnBackgroundControllerEvent;
        }

        /// <summary>
        /// Unsubscribes from all background events.
        /// </summary>
        private void UnsubscribeFromBackgroundEvents()
        {
            // Unsubscribe only to validation event to check if user can leave the page.
            this.worklistEditorController.WorklistValidationChanged -= this.OnBackgroundControllerEvent;
        }

        /// <summary>
        /// Subscribes to all foreground events.
        /// </summary>
        private void SubscribeToForegroundEvents()
        {
            // controller
            this.worklistEditorController.WorklistValidationChanged += this.OnForegroundControllerEvent;
            // These three subscriptions mirror UnsubscribeFromForegroundEvents and must stay in
            // sync with it, or handlers accumulate on each activation.
            this.worklistEditorController.WorklistContentChangedEvent += this.OnForegroundControllerEvent;
            this.worklistEditorController.ResetAndSaveEventTriggered += this.OnForegroundControllerEvent;
        }

        /// <summary>
        /// Unsubscribes from all foreground events.
        /// </summary>
        private void UnsubscribeFromForegroundEvents()
        {
            // controller
            this.worklistEditorController.ResetAndSaveEventTriggered -= this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistContentChangedEvent -= this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistValidationChanged -= this.OnForegroundControllerEvent;
        }

        /// <summary>
        /// Updates the view.
        /// </summary>
        /// <remarks>
        /// View is updated completely.
        /// </remarks>
        private void UpdateView()
        {
            // update properties (and headlines)
            this.UpdateHeadline();

            // update properties (a headline has already been updated)
            this.OnPropertyChanged("");

            // Update validationstate and messages
            UpdateValidationStateAndMessages();
        }

        /// <summary>
        /// Internal method to perform all actions necessary when validations were completed at any point during this page
        /// </summary>
        private void UpdateValidationStateAndMessages()
        {
            this.UpdatePageValidationState();
            // The messages collection is replaced as a whole in OnAssayKitInformationValidation,
            // so bindings must be told that the property itself changed.
            this.OnPropertyChanged("ValidationErrorMessages");
        }

        /// <summary>
        /// Event handler for Assay kit information validation event
        /// </summary>
        /// <param name="arg">Event arguments</param>
        private void OnAssayKitInformationValidation(AssayKitInformationValidationEventArguments arg)
        {
            // The field now refers to the collection carried by the event instead of a copy of it.
            this.validationErrorMessages = arg.ValidationMessages;
            this.UpdateValidationStateAndMessages();
        }
    }
}
