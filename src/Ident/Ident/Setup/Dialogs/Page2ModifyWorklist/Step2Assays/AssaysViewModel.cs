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

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays
{
    /// <summary>
    /// Step 2 of the worklist wizard: the assays of the worklist, chosen from the available assay profiles,
    /// their order and numbers of samples, the rotor type and the reaction volume.
    /// </summary>
    public class AssaysViewModel : WizardPageViewModelBase, IAssaysViewModel
    {
        private IWorklistEditorController worklistEditorController;
        private AssayProfileTO selectedAssayProfile;
        private WorklistAssayTO selectedWorklistAssay;

        public AssaysViewModel(IUnityContainer container)
            : base(container)
        {
            this.DisplayName = Labels.WorklistAssays_Headline_New;
            this.TubeVolumeList = new List<double>();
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

        /// <summary>The reaction volumes to choose from.</summary>
        public List<double> TubeVolumeList { get; private set; }

        public int NumberOfFreePositions => this.worklistEditorController.NumberOfFreePositions;

        public bool IsWorklistEditable => this.worklistEditorController.IsWorklistEditable;

        public string SelectedRotorType
        {
            get { return this.worklistEditorController.SelectedRotorType; }
            set
            {
                if (this.worklistEditorController.SelectedRotorType != value)
                {
                    this.worklistEditorController.SelectedRotorType = value;
                    this.OnPropertyChanged("SelectedRotorType");
                }
            }
        }

        public int SelectedTubeVolumeIndex
        {
            get { return this.TubeVolumeList.IndexOf(this.worklistEditorController.ReactionVolume); }
            set
            {
                if (value >= 0 && value < this.TubeVolumeList.Count)
                {
                    this.worklistEditorController.ReactionVolume = this.TubeVolumeList[value];
                    this.OnPropertyChanged("SelectedTubeVolumeIndex");
                }
            }
        }

        public AssayProfileTO SelectedAssayProfile
        {
            get { return this.selectedAssayProfile; }
            set
            {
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

        public void Initialize(IWorklistEditorController currentWorklistEditorController)
        {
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
            this.worklistEditorController.WorklistValidationChanged += this.OnBackgroundControllerEvent;
            this.UpdatePageValidationState();
        }

        protected override void OnActivate()
        {
            this.worklistEditorController.WorklistValidationChanged -= this.OnBackgroundControllerEvent;
            base.OnActivate();
            this.CurrentAction = DialogAction.None;
            this.worklistEditorController.WorklistValidationChanged += this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistContentChangedEvent += this.OnForegroundControllerEvent;
            this.worklistEditorController.ResetAndSaveEventTriggered += this.OnForegroundControllerEvent;
            this.UpdateView();
        }

        protected override void OnDeactivate()
        {
            this.worklistEditorController.ResetAndSaveEventTriggered -= this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistContentChangedEvent -= this.OnForegroundControllerEvent;
            this.worklistEditorController.WorklistValidationChanged -= this.OnForegroundControllerEvent;
            base.OnDeactivate();
            this.worklistEditorController.WorklistValidationChanged += this.OnBackgroundControllerEvent;
        }

        protected override void OnRelease()
        {
            this.worklistEditorController.WorklistValidationChanged -= this.OnBackgroundControllerEvent;
            base.OnRelease();
        }

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            this.AddAssayCommand.RaiseCanExecuteChanged();
            this.RemoveAssayCommand.RaiseCanExecuteChanged();
            this.MoveAssayUpCommand.RaiseCanExecuteChanged();
            this.MoveAssayDownCommand.RaiseCanExecuteChanged();
        }

        private void CreateLocalCommands()
        {
            this.AddAssayCommand = new RalsatraCommand(this, this.OnAddAssayCommand, this.OnAddAssayCommandCanExecute);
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
            return this.worklistEditorController != null && this.worklistEditorController.IsWorklistEditable && this.SelectedAssayProfile != null;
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

        private void UpdateView()
        {
            this.UpdateHeadline();
            if (!this.TubeVolumeList.Contains(this.worklistEditorController.ReactionVolume))
            {
                this.TubeVolumeList.Add(this.worklistEditorController.ReactionVolume);
            }

            this.OnPropertyChanged(string.Empty);
            this.UpdatePageValidationState();
            this.RefreshComboBoxSelectionRequested?.Invoke(this, EventArgs.Empty);
            this.ReevaluateCommandsCanExecute();
        }

        /// <summary>
        /// The page is valid when the worklist editor reports no error on the assays.
        /// </summary>
        private void UpdatePageValidationState()
        {
            var results = new ValidationResults();
            this.worklistEditorController.GetAssaysValidationResults(results);
            this.IsPageValid = results.Count(r => r.Tag == Constants.ErrorTag) == 0;
        }

        private void UpdateHeadline()
        {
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
