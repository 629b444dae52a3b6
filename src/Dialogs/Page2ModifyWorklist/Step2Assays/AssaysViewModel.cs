/*
 * Backs the assays step of the worklist wizard and keeps nearly all of its state in the
 * IWorklistEditorController handed over by Initialize, which must come before Prepare and before
 * any property is read. The page follows the controller in two modes. While prepared but not
 * shown, it only refreshes its validation messages on WorklistValidationChanged. While active, it
 * rebuilds the whole view on validation, content and reset/save events, and it recomputes profile
 * compatibility whenever the worklist's assays change. Selections drive the add, remove and move
 * commands, and a new rotor type or reaction volume marks the worklist not ready and has it
 * validated again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ident.Infrastructure.Utility;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.TransferObjects;
using Ident.Setup.Utility;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays
{
    /// <summary>
    /// Step 2 of the worklist wizard: the assays of the worklist, chosen from the available assay profiles (all, or only
    /// those compatible with the worklist's assays), their order and numbers of samples, the rotor type and the reaction
    /// volume, and the messages on the worklist's assays.
    /// </summary>
    public class AssaysViewModel : WizardPageViewModelBase, IAssaysViewModel
    {
        private readonly IAssayProfileCompatibilityService assayProfileCompatibilityService;
        /// <summary>
        /// Readonly and only cleared and refilled, so the view stays bound to one instance for the
        /// page's whole life.
        /// </summary>
        private readonly RalsatraObservableCollection<MessageItem> validationErrorMessages = new RalsatraObservableCollection<MessageItem>();
        /// <summary>
        /// Null until Initialize; the can-execute checks test for null because the commands exist
        /// from the constructor on.
        /// </summary>
        private IWorklistEditorController worklistEditorController;
        private AssayProfileTO selectedAssayProfile;
        private WorklistAssayTO selectedWorklistAssay;
        /// <summary>
        /// Kept here, not in the controller; UpdateAssayProfileVisibility reads it to hide
        /// incompatible profiles.
        /// </summary>
        private bool showOnlyCompatibleAssayProfiles;

        public AssaysViewModel(IUnityContainer container)
            : base(container)
        {
            this.DisplayName = Labels.WorklistAssays_Headline_New;
            // Starts empty, so SelectedTubeVolumeIndex reads -1 until UpdateTubeVolumeList first
            // fills it.
            this.TubeVolumeList = new List<double>();
            this.assayProfileCompatibilityService = container.Resolve<IAssayProfileCompatibilityService>();
            this.CreateLocalCommands();
        }

        /// <summary>
        /// Asks the view to select the rotor type and the reaction volume again (after a reset or a change of the worklist).
        /// </summary>
        public event EventHandler RefreshComboBoxSelectionRequested;

        public override string StepLabel => Labels.StepMarkerDisplayAssays_lbl;

        public override bool CanNavigateDirectlyToPage => true;

        public RalsatraCommand AddAssayCommand { get; private set; }

        public RalsatraCommand RemoveAssayCommand { get; private set; }

        public RalsatraCommand MoveAssayUpCommand { get; private set; }

        public RalsatraCommand MoveAssayDownCommand { get; private set; }

        /// <summary>The action by which the page is being left (the view commits no edits on Cancel).</summary>
        public DialogAction CurrentAction { get; set; }

        public IRalsatraObservableList<AssayProfileTO> AssayProfileList => this.worklistEditorController.AssayProfileList;

        public IRalsatraObservableList<WorklistAssayTO> WorklistAssayList => this.worklistEditorController.WorklistAssayList;

        public IRalsatraObservableList<string> RotorTypeList => this.worklistEditorController.RotorTypeList;

        /// <summary>The reaction volumes to choose from: those all the worklist's assay profiles allow.</summary>
        public List<double> TubeVolumeList { get; private set; }

        public int NumberOfFreePositions => this.worklistEditorController.NumberOfFreePositions;

        public bool IsWorklistEditable => this.worklistEditorController.IsWorklistEditable;

        public string SelectedRotorType
        {
            get { return this.worklistEditorController.SelectedRotorType; }
            set
            {
                // Re-setting the same rotor type raises no notice and leaves the worklist's
                // readiness untouched.
                if (this.worklistEditorController.SelectedRotorType != value)
                {
                    this.worklistEditorController.SelectedRotorType = value;
                    this.OnPropertyChanged("SelectedRotorType");

                    // null comes from the combo box while the editor fills the rotor type list anew, not from the user
                    if (value != null)
                    {
                        this.OnRotorTypeOrReactionVolumeChanged();
                    }
                }
            }
        }

        public int SelectedTubeVolumeIndex
        {
            // IndexOf gives -1 when the controller's volume is not listed, for example a new
            // worklist with no assays and volume 0, so the combo box shows no selection.
            get { return this.TubeVolumeList.IndexOf(this.worklistEditorController.ReactionVolume); }
            set
            {
                // Skips -1 (a cleared combo box), out-of-range indices and a pick of the current
                // volume. Example: list [20, 25] with volume 20 and index 1 writes 25 and
                // revalidates, while index 0 does nothing.
                if (value >= 0 && value < this.TubeVolumeList.Count && this.TubeVolumeList[value] != this.worklistEditorController.ReactionVolume)
                {
                    this.worklistEditorController.ReactionVolume = this.TubeVolumeList[value];
                    this.OnPropertyChanged("SelectedTubeVolumeIndex");
                    this.OnRotorTypeOrReactionVolumeChanged();
                }
            }
        }

        public AssayProfileTO SelectedAssayProfile
        {
            get { return this.selectedAssayProfile; }
            set
            {
                // There is no equality check, so each set re-evaluates the commands, since Add
                // depends on the selected profile and its compatibility mark.
                this.selectedAssayProfile = value;
                this.OnPropertyChanged("SelectedAssayProfile");
                this.ReevaluateCommandsCanExecute();
            }
        }

        public WorklistAssayTO SelectedWorklistAssay
        {
            get { return this.selectedWorklistAssay; }
            set
            {
                this.selectedWorklistAssay = value;
                this.OnPropertyChanged("SelectedWorklistAssay");
                this.ReevaluateCommandsCanExecute();
            }
        }

        /// <summary>Whether the available assay profiles list only those compatible with the worklist's assays.</summary>
        public bool ShowOnlyCompatibleAssayProfiles
        {
            get { return this.showOnlyCompatibleAssayProfiles; }
            set
            {
                // Visibility is applied before the notice, so the view finds the list already
                // filtered when it reacts.
                this.showOnlyCompatibleAssayProfiles = value;
                this.UpdateAssayProfileVisibility();
                this.OnPropertyChanged("ShowOnlyCompatibleAssayProfiles");
            }
        }

        /// <summary>The errors and warnings on the worklist's assays.</summary>
        public RalsatraObservableCollection<MessageItem> ValidationErrorMessages => this.validationErrorMessages;

        public void Initialize(IWorklistEditorController currentWorklistEditorController)
        {
            // Only stores the controller; the subscriptions to its events are made in OnPrepare
            // and OnActivate.
            this.worklistEditorController = currentWorklistEditorController;
        }

        /// <summary>
        /// The number of test samples of an assay was edited in the grid.
        /// </summary>
        public void UpdateSampleCount(WorklistAssayTO worklistAssay)
        {
            this.worklistEditorController.ChangeNumberOfTestSamples(worklistAssay.AssayProfileKey, worklistAssay.NumberOfSamples);
        }

        /// <summary>
        /// The strip tube pattern of an assay was switched in the grid.
        /// </summary>
        public void UpdateAssayStripTube(WorklistAssayTO worklistAssay)
        {
            this.worklistEditorController.UpdateAssayStripTube(worklistAssay);
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
            // While another page is shown, only the messages and IsPageValid follow the
            // controller's validation.
            this.worklistEditorController.WorklistValidationChanged += this.OnBackgroundControllerEvent;
            this.UpdatePageValidationState();
        }

        protected override void OnActivate()
        {
            // The background handler gives way to the foreground ones; kept, it would run
            // UpdatePageValidationState a second time on each validation event, since UpdateView
            // already calls it.
            this.worklistEditorController.WorklistValidationChanged -= this.OnBackgroundControllerEvent;
            base.OnActivate();
            // Cleared on every activation, so the action of an earlier departure does not carry
            // over into this visit.
            this.CurrentAction = DialogAction.None;
            this.worklistEditorController.WorklistValidationChanged += this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistContentChangedEvent += this.OnForegroundControllerEvent;
            this.worklistEditorController.ResetAndSaveEventTriggered += this.OnForegroundControllerEvent;
            // Both the reset/save and sample-list events also recompute compatibility, since each
            // of them can change which assays the worklist holds.
            this.worklistEditorController.SampleListContentChanged += this.OnWorklistAssaysChanged;
            this.worklistEditorController.ResetAndSaveEventTriggered += this.OnWorklistAssaysChanged;
            // Compatibility is computed before UpdateView, so its notices and command states
            // reflect the current marks.
            this.UpdateAssayProfileCompatibility();
            this.UpdateView();
        }

        protected override void OnDeactivate()
        {
            // Each removal undoes one subscription of OnActivate; leaving one out would add
            // another handler on every activation.
            this.worklistEditorController.ResetAndSaveEventTriggered -= this.OnWorklistAssaysChanged;
            this.worklistEditorController.SampleListContentChanged -= this.OnWorklistAssaysChanged;
            this.worklistEditorController.ResetAndSaveEventTriggered -= this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistContentChangedEvent -= this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistValidationChanged -= this.OnForegroundControllerEvent;
            base.OnDeactivate();
            // Reattached so the validation state still follows the controller after the page is
            // left.
            this.worklistEditorController.WorklistValidationChanged += this.OnBackgroundControllerEvent;
        }

        protected override void OnRelease()
        {
            // Drops the last subscription to the controller, so a released page no longer reacts
            // to validations.
            this.worklistEditorController.WorklistValidationChanged -= this.OnBackgroundControllerEvent;
            base.OnRelease();
        }

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            // These four commands depend on the selections and on IsWorklistEditable, so they are
            // refreshed here alongside the base class's commands.
            this.AddAssayCommand.RaiseCanExecuteChanged();
            this.RemoveAssayCommand.RaiseCanExecuteChanged();
            this.MoveAssayUpCommand.RaiseCanExecuteChanged();
            this.MoveAssayDownCommand.RaiseCanExecuteChanged();
        }

        private void CreateLocalCommands()
        {
            this.AddAssayCommand = new RalsatraCommand(this, this.OnAddAssayCommand, this.OnAddAssayCommandCanExecute);
            // Remove and both moves share one can-execute (an editable worklist and a selected
            // worklist assay); Add instead needs a selected profile marked compatible.
            this.RemoveAssayCommand = new RalsatraCommand(this, this.OnRemoveAssayCommand, this.OnWorklistAssayCommandCanExecute);
            this.MoveAssayUpCommand = new RalsatraCommand(this, this.OnMoveAssayUpCommand, this.OnWorklistAssayCommandCanExecute);
            this.MoveAssayDownCommand = new RalsatraCommand(this, this.OnMoveAssayDownCommand, this.OnWorklistAssayCommandCanExecute);
        }

        private void OnAddAssayCommand(EmptyCommandArgument argument)
        {
            this.worklistEditorController.AddAssayToWorklist(this.SelectedAssayProfile.AssayProfileKey);
        }

        private bool OnAddAssayCommandCanExecute(EmptyCommandArgument argument)
        {
            // A profile already on the worklist is never marked compatible, so Add cannot put the
            // same assay in twice.
            return this.worklistEditorController != null && this.worklistEditorController.IsWorklistEditable
                && this.SelectedAssayProfile != null && this.SelectedAssayProfile.IsAssayCompatible;
        }

        private void OnRemoveAssayCommand(EmptyCommandArgument argument)
        {
            this.worklistEditorController.RemoveAssayFromWorklist(this.SelectedWorklistAssay.AssayProfileKey);
        }

        private void OnMoveAssayUpCommand(EmptyCommandArgument argument)
        {
            this.worklistEditorController.MoveAssayUp(this.SelectedWorklistAssay.AssayProfileKey);
        }

        private void OnMoveAssayDownCommand(EmptyCommandArgument argument)
        {
            this.worklistEditorController.MoveAssayDown(this.SelectedWorklistAssay.AssayProfileKey);
        }

        private bool OnWorklistAssayCommandCanExecute(EmptyCommandArgument argument)
        {
            return this.worklistEditorController != null && this.worklistEditorController.IsWorklistEditable && this.SelectedWorklistAssay != null;
        }

        private void OnForegroundControllerEvent(object sender, EventArgs eventArguments)
        {
            this.UpdateView();
        }

        private void OnBackgroundControllerEvent(object sender, EventArgs eventArguments)
        {
            this.UpdatePageValidationState();
        }

        /// <summary>
        /// The worklist's assays were added, removed, moved or reloaded (reset, save).
        /// </summary>
        private void OnWorklistAssaysChanged(object sender, EventArgs eventArguments)
        {
            this.UpdateAssayProfileCompatibility();
        }

        /// <summary>
        /// A new rotor type or reaction volume is an unsaved change that takes the worklist's readiness to be executed
        /// (the editor's IsWorklistReadyToBeExecuted does both); the editor validates the worklist again, and its events
        /// show the free positions here and the unsaved changes in the wizard's commands.
        /// </summary>
        private void OnRotorTypeOrReactionVolumeChanged()
        {
            this.worklistEditorController.IsWorklistReadyToBeExecuted = false;
            this.worklistEditorController.ValidateWorklist();
        }

        /// <summary>
        /// Marks each available assay profile compatible or not with the worklist's assays, through the compatibility
        /// service; a profile already on the worklist cannot join it again. Add takes only a compatible profile.
        /// </summary>
        private void UpdateAssayProfileCompatibility()
        {
            // Keys of the assays already on the worklist; the candidate profiles are checked
            // against this set.
            var worklistKeys = this.WorklistAssayList.Select(worklistAssay => worklistAssay.AssayProfileKey).ToList();
            // Profiles already on the worklist are left out of the check, which makes them
            // incompatible below.
            var profilesToBeChecked = this.AssayProfileList.Where(profile => !worklistKeys.Contains(profile.AssayProfileKey)).ToList();
            // Keys and ids are passed as parallel lists in the order of profilesToBeChecked, and
            // the results are read back by the same position.
            var results = this.assayProfileCompatibilityService.CheckCompatibility(
                worklistKeys,
                profilesToBeChecked.Select(profile => profile.AssayProfileKey).ToList(),
                profilesToBeChecked.Select(profile => profile.Id).ToList()).ToList();

            foreach (var profile in this.AssayProfileList)
            {
                // A worklist with A and profiles A, B and C checks only B and C. Results [[], [x]]
                // make B compatible, while C (one finding) and A (index -1) are not.
                var index = profilesToBeChecked.IndexOf(profile);
                profile.IsAssayCompatible = index >= 0 && results[index].Count == 0;
            }

            // With the filter on, the new marks hide or show profiles at once.
            this.UpdateAssayProfileVisibility();
            // Only Add depends on compatibility, so only its state is refreshed here.
            this.AddAssayCommand.RaiseCanExecuteChanged();
        }

        private void UpdateAssayProfileVisibility()
        {
            foreach (var profile in this.AssayProfileList)
            {
                profile.IsVisible = !this.showOnlyCompatibleAssayProfiles || profile.IsAssayCompatible;
            }
        }

        /// <summary>
        /// The reaction volumes all the worklist's assay profiles allow, and the worklist's own volume once it has one.
        /// </summary>
        private void UpdateTubeVolumeList()
        {
            // The available profiles whose key is on the worklist.
            var worklistProfiles = this.AssayProfileList
                .Where(profile => this.WorklistAssayList.Any(worklistAssay => worklistAssay.AssayProfileKey == profile.AssayProfileKey)).ToList();
            // Intersects every such profile's volumes, so profiles allowing {10, 20, 25} and {20,
            // 25, 50} give {20, 25}. Aggregate has no seed and would fail on an empty sequence,
            // hence the explicit empty list when no profile is on the worklist.
            var tubeVolumes = worklistProfiles.Count == 0
                ? new List<double>()
                : worklistProfiles.Select(profile => (IEnumerable<double>)profile.TubeVolumes).Aggregate((allowed, next) => allowed.Intersect(next)).ToList();
            // The worklist's own volume stays selectable even when the profiles no longer share
            // it: volume 50 with {20, 25} gives {20, 25, 50}. A volume of 0 counts as none and is
            // not added.
            if (this.worklistEditorController.ReactionVolume > 0 && !tubeVolumes.Contains(this.worklistEditorController.ReactionVolume))
            {
                tubeVolumes.Add(this.worklistEditorController.ReactionVolume);
            }

            // The list is replaced only when its contents differ; the view learns of it through
            // UpdateView's notice for all properties.
            if (!tubeVolumes.SequenceEqual(this.TubeVolumeList))
            {
                this.TubeVolumeList = tubeVolumes;
            }
        }

        private void UpdateView()
        {
            this.UpdateHeadline();
            this.UpdateTubeVolumeList();
            // An empty name notifies every property at once, including those read through the
            // controller, after the volume list has been rebuilt.
            this.OnPropertyChanged(string.Empty);
            this.UpdatePageValidationState();
            // Raised after the notices, so the view re-selects rotor type and volume against the
            // refreshed lists.
            this.RefreshComboBoxSelectionRequested?.Invoke(this, EventArgs.Empty);
            this.ReevaluateCommandsCanExecute();
        }

        /// <summary>
        /// The page lists the worklist editor's messages on the assays, and is valid when none of them is an error.
        /// </summary>
        private void UpdatePageValidationState()
        {
            var results = new ValidationResults();
            // The controller adds its findings on the assays to the collection passed in.
            this.worklistEditorController.GetAssaysValidationResults(results);
            this.validationErrorMessages.Clear();
            foreach (var result in results)
            {
                this.validationErrorMessages.Add(ValidationResultConverter.ConvertToMessageItem(result));
            }

            // Warnings are listed but leave the page valid; only results tagged ErrorTag make it
            // invalid.
            this.IsPageValid = results.Count(r => r.Tag == Constants.ErrorTag) == 0;
        }

        private void UpdateHeadline()
        {
            // For any other action the headline stays as it is.
            switch (this.worklistEditorController.CurrentAction)
            {
                case WorklistEditorAction.Create:
                    this.DisplayName = Labels.WorklistAssays_Headline_New;
                    break;
                case WorklistEditorAction.Modify:
                    this.DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Labels.WorklistAssays_Headline_Edit, this.worklistEditorController.WorklistName);
                    break;
                case WorklistEditorAction.Duplicate:
                    this.DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Labels.WorklistAssays_Headline_Duplicate, this.worklistEditorController.WorklistDuplicateName);
                    break;
            }
        }
    }
}
