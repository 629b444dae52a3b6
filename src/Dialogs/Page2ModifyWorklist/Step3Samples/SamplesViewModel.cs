/*
 * Backs the samples step of a worklist editing wizard. It exposes the editor controller's sample
 * list, color palette and curve styles to the view, and edits the identifier, color or line style
 * of the cells the view puts into SelectedCells. Initialize must hand over the controller before
 * OnPrepare, which subscribes to validation and list-changing events that stay attached until
 * OnRelease; OnActivate reads session and local settings, rebuilds the palettes and subscribes to
 * list-changed events that are detached again on deactivation. Sample ID import runs as a chain:
 * file dialog, one-shot completion subscription, asynchronous import behind a busy dialog, then
 * track selection, overwrite confirmation and writing the chosen IDs onto the samples that follow
 * the selected row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Ident.Controls.Icons;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.ApplicationSettings;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.TalriTroSPImport;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ident.Setup.Services.TalriTroSPImport;
using Ident.Setup.Services.TalriTroSPImport.Events;
using Ident.Setup.TransferObjects;
using Ident.Setup.Utility;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Files;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    /// <summary>
    /// Wizard page that can be reached directly and whose headline follows the controller's current
    /// action (create, modify or duplicate).
    /// </summary>
    public class SamplesViewModel : WizardPageViewModelBase, ISamplesViewModel
    {
        /// <summary>
        /// Filled by the view through the SelectedCells getter, which returns this same list. The
        /// replicate, unique, color and line style operations walk it in its order, and the first
        /// entry is the source value for replicate and unique.
        /// </summary>
        private readonly List<WorklistSampleTO> selectedCells;
        private readonly IRalsatraObservableList<Color> avaliableColors;
        /// <summary>
        /// Parallel to availableCurveStyleImages: the key at index i belongs to the image at index
        /// i, which ChangeSampleLineStyle relies on to map a picked image back to a style.
        /// </summary>
        private readonly IList<CurveStyle> availableCurveStyleKeys;
        private readonly IRalsatraObservableList<ImageSource> availableCurveStyleImages;
        private readonly IMostRecentlyUsedService mostRecentlyUsedService;
        private readonly IEventAggregator eventAggregator;
        private readonly ISessionController sessionController;
        private readonly ISettingsManager settingsManager;
        /// <summary>
        /// Set only by Initialize; nearly every member dereferences it, so Initialize has to run
        /// before OnPrepare and before any binding reads the page.
        /// </summary>
        private IWorklistEditorController currentWorklistEditorController;
        private bool isSelectionContainsAllTestSamples;
        /// <summary>
        /// True between the controller's SampleListContentChanging event and its next
        /// WorklistValidationChanged event.
        /// </summary>
        private bool isSampleListChanging;
        private ApplicationMode applicationMode;
        /// <summary>
        /// Resolved anew on each activation; shown when an import starts and closed by the
        /// completion handler.
        /// </summary>
        private IBusyDialogViewModel busyDialogViewModel;
        /// <summary>
        /// Read on each activation; supplies the initial import toggle and decides whether unclear
        /// samples may be imported.
        /// </summary>
        private LocalSettings localSettings;
        private bool isSampleIdImport;
        private bool canSampleIdImportEnable;

        /// <summary>
        /// The collections are created once here and kept for the page's lifetime; later rebuilds
        /// only clear and refill them, so bindings to them stay valid.
        /// </summary>
        public SamplesViewModel(
            IUnityContainer container,
            IEventAggregator eventAggregator,
            ISessionController sessionController,
            IMostRecentlyUsedService mostRecentlyUsedService,
            ISettingsManager settingsManager) :
            base(container)
        {
            IsSelectionContainsAllTestSamples = true;

            this.eventAggregator = eventAggregator;
            this.sessionController = sessionController;
            this.mostRecentlyUsedService = mostRecentlyUsedService;
            this.settingsManager = settingsManager;

            CreateLocalCommands();

            DisplayName = Labels.WorklistSamples_Headline_New;
            avaliableColors = new RalsatraObservableList<Color>();
            selectedCells = new List<WorklistSampleTO>();
            availableCurveStyleKeys = new List<CurveStyle>();
            availableCurveStyleImages = new RalsatraObservableList<ImageSource>();
        }

        /// <summary>
        /// Validity is computed and background subscriptions made at preparation, so the page
        /// tracks validation even while another wizard page is active.
        /// </summary>
        protected override void OnPrepare()
        {
            base.OnPrepare();
            UpdatePageValidationState();
            SubscribeToBackgroundEvents();
        }

        /// <summary>
        /// UpdateView is called explicitly because the foreground events that normally trigger it
        /// are only subscribed at the end. The busy dialog is resolved here, before the import
        /// command can use it.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            applicationMode = sessionController.CurrentSession.Mode;
            localSettings = settingsManager.GetLocalSettings();
            this.IsSampleIdImport = localSettings.ImportTalriTroSP;
            busyDialogViewModel = this.Container.Resolve<IBusyDialogViewModel>();

            CreateAvailableColors();
            CreateCurveStyles();
            UpdateView();

            SubscribeToForegroundEvents();
        }

        /// <summary>
        /// Undoes SubscribeToForegroundEvents, so view refreshes only happen while this page is
        /// active.
        /// </summary>
        protected override void OnDeactivate()
        {
            UnsubscribeFromForegroundEvents();
            base.OnDeactivate();
        }

        /// <summary>
        /// Undoes SubscribeToBackgroundEvents made in OnPrepare.
        /// </summary>
        protected override void OnRelease()
        {
            UnsubscribeFromBackgroundEvents();
            base.OnRelease();
        }

        public override bool CanNavigateDirectlyToPage
        {
            get { return true; }
        }

        public override string StepLabel
        {
            get { return Labels.StepMarkerDisplaySamples_lbl; }
        }

        public void Initialize(IWorklistEditorController currentWorklistEditorController)
        {
            this.currentWorklistEditorController = currentWorklistEditorController;
        }

        /// <inheritdoc />
        public bool IsSampleListChanging
        {
            get { return isSampleListChanging; }
        }

        /// <inheritdoc />
        public bool IsWorklistEditable
        {
            get { return currentWorklistEditorController.IsWorklistEditable; }
        }

        /// <inheritdoc />
        public IRalsatraObservableList<WorklistSampleTO> WorklistSampleList
        {
            get { return currentWorklistEditorController.WorklistSampleList; }
        }

        public IRalsatraObservableList<Color> AvailableColors
        {
            get { return avaliableColors; }
        }

        /// <summary>
        /// Starts as true in the constructor; setting the same value again raises no change
        /// notification.
        /// </summary>
        public bool IsSelectionContainsAllTestSamples
        {
            get { return isSelectionContainsAllTestSamples; }
            set
            {
                if (isSelectionContainsAllTestSamples != value)
                {
                    isSelectionContainsAllTestSamples = value;
                    OnPropertyChanged("IsSelectionContainsAllTestSamples");
                }
            }
        }

        public IRalsatraObservableList<ImageSource> AvailableCurveStyleImages
        {
            get { return availableCurveStyleImages; }
        }

        public IList<CurveStyle> AvailableCurveStyleKeys
        {
            get { return availableCurveStyleKeys; }
        }

        public List<WorklistSampleTO> SelectedCells
        {
            get { return selectedCells; }
        }

        public bool IsSampleIdImport
        {
            get { return isSampleIdImport; }
            set
            {
                if (isSampleIdImport != value)
                {
                    isSampleIdImport = value;
                    OnPropertyChanged("IsSampleIdImport");
                }
            }
        }

        /// <summary>
        /// Besides notifying the view, a change re-raises CanExecuteChanged so the import command's
        /// enabled state follows this flag.
        /// </summary>
        public bool CanSampleIdImportEnable
        {
            get { return canSampleIdImportEnable; }
            set
            {
                if (canSampleIdImportEnable != value)
                {
                    canSampleIdImportEnable = value;
                    OnPropertyChanged("CanSampleIdImportEnable");
                    ReevaluateCommandsCanExecute();
                }
            }
        }

        /// <summary>
        /// True only when more than one assay in the worklist has a strip tube; for example, three
        /// assays with two strip-tube assays give true, with one give false. Has no backing field,
        /// so UpdateView raises its change notification by hand.
        /// </summary>
        public bool IsFourStripSample
        {
            get
            {
                if (currentWorklistEditorController.WorklistAssayList.Count > 0 && currentWorklistEditorController.WorklistAssayList.Where(w => w.HasStripTube).Count() > 1)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Collects the controller's sample validation results; only results tagged "Error" make
        /// the page invalid, any other tag leaves it valid.
        /// </summary>
        private void UpdatePageValidationState()
        {
            var validationResults = new ValidationResults();
            currentWorklistEditorController.GetSamplesValidationResults(validationResults);

            IsPageValid = validationResults.Where(vr => vr.Tag == "Error").Count() == 0;
        }

        /// <summary>
        /// A validation change marks the end of a sample list change, so the changing flag is
        /// cleared before validity is recomputed.
        /// </summary>
        private void OnBackgroundControllerEvent(object sender, EventArgs eventArguments)
        {
            isSampleListChanging = false;
            UpdatePageValidationState();
        }

        private void OnForegroundControllerEvent(object sender, EventArgs eventArguments)
        {
            UpdateView();
        }

        private void OnSampleListChangingControllerEvent(object sender, EventArgs eventArguments)
        {
            isSampleListChanging = true;
        }

        private void SubscribeToBackgroundEvents()
        {
            this.currentWorklistEditorController.WorklistValidationChanged += OnBackgroundControllerEvent;
            this.currentWorklistEditorController.SampleListContentChanging += OnSampleListChangingControllerEvent;
        }

        private void UnsubscribeFromBackgroundEvents()
        {
            this.currentWorklistEditorController.WorklistValidationChanged -= OnBackgroundControllerEvent;
            this.currentWorklistEditorController.SampleListContentChanging -= OnSampleListChangingControllerEvent;
        }

        private void SubscribeToForegroundEvents()
        {
            this.currentWorklistEditorController.ResetAndSaveEventTriggered += OnForegroundControllerEvent;
            this.currentWorklistEditorController.SampleListContentChanged += OnForegroundControllerEvent;
        }

        private void UnsubscribeFromForegroundEvents()
        {
            this.currentWorklistEditorController.ResetAndSaveEventTriggered -= OnForegroundControllerEvent;
            this.currentWorklistEditorController.SampleListContentChanged -= OnForegroundControllerEvent;
        }

        /// <summary>
        /// Order: validity first, then headline, then the notification for the computed
        /// IsFourStripSample.
        /// </summary>
        private void UpdateView()
        {
            UpdatePageValidationState();
            UpdateHeadline();
            OnPropertyChanged("IsFourStripSample");
        }

        /// <summary>
        /// Modify shows the worklist name and Duplicate the duplicate name in the formatted
        /// headline; any other action throws.
        /// </summary>
        private void UpdateHeadline()
        {
            switch (currentWorklistEditorController.CurrentAction)
            {
                case WorklistEditorAction.Create:
                    DisplayName = Ident.Setup.Resources.Labels.WorklistSamples_Headline_New;
                    break;
                case WorklistEditorAction.Modify:
                    DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Ident.Setup.Resources.Labels.WorklistSamples_Headline_Edit, currentWorklistEditorController.WorklistName);
                    break;
                case WorklistEditorAction.Duplicate:
                    DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Ident.Setup.Resources.Labels.WorklistSamples_Headline_Duplicate, currentWorklistEditorController.WorklistDuplicateName);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Create all local commands that are bound in XAML
        /// </summary>
        private void CreateLocalCommands()
        {
            ContextMenuReplicateCommand = new RalsatraCommand(this, OnContextMenuReplicateCommand, OnContextMenuReplicateCommandCanExecute);
            ContextMenuUniqueCommand = new RalsatraCommand(this, OnContextMenuUniqueCommand, OnContextMenuUniqueCommandCanExecute);
            ImportSampleIdCommand = new RalsatraCommand(this, OnImportSampleIdCommand, OnImportSampleIdCommandCanExecute);
        }

        /// <summary>
        /// Extends the base re-evaluation with the three commands created by this page.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
            ContextMenuReplicateCommand.RaiseCanExecuteChanged();
            ContextMenuUniqueCommand.RaiseCanExecuteChanged();
            ImportSampleIdCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Command bound to replicate content of individual cell in context menu. The current content will be copied to all other cells in the row.
        /// </summary>
        public RalsatraCommand ContextMenuReplicateCommand { get; private set; }
        /// <summary>
        /// Copies the first selected cell's identifier to every selected cell, the first included.
        /// Each selected sample is looked up across all assays with == and the first match is
        /// changed, so every selected sample must occur in some assay and at least one cell must be
        /// selected.
        /// </summary>
        private void OnContextMenuReplicateCommand(EmptyCommandArgument obj)
        {
            string newValue = selectedCells.First().SampleIdentifier;
            foreach (var sample in selectedCells)
            {
                currentWorklistEditorController.WorklistAssayList
                    .SelectMany(wa => wa.WorklistSamples.Where(ws => ws == sample))
                    .FirstOrDefault().SampleIdentifier = newValue;
            }
        }
        private static bool OnContextMenuReplicateCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        /// <summary>
        /// Commnad bound to add a unique number to the SampleId in the individual cell in context menu.  The number will be added x times to all these cells, where x is the number of selected cells in the row.
        /// </summary>
        public RalsatraCommand ContextMenuUniqueCommand { get; private set; }
        /// <summary>
        /// Numbers the selected cells from 1 in selection order behind the first cell's identifier,
        /// separated by a space. Example: first cell "ABC" with three cells selected gives "ABC 1",
        /// "ABC 2", "ABC 3"; an empty first identifier gives "1", "2", "3".
        /// </summary>
        private void OnContextMenuUniqueCommand(EmptyCommandArgument obj)
        {
            string newValue = selectedCells.First().SampleIdentifier;
            if (!string.IsNullOrEmpty(newValue))
            {
                newValue += " ";
            }
            int uniqueNumber = 1;
            foreach (var sample in selectedCells)
            {
                currentWorklistEditorController.WorklistAssayList
                    .SelectMany(wa => wa.WorklistSamples.Where(ws => ws == sample))
                    .FirstOrDefault().SampleIdentifier = newValue + uniqueNumber;
                uniqueNumber++;
            }
        }
        private static bool OnContextMenuUniqueCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        /// <summary>
        /// Commnad bound to Import SampleID Button
        /// </summary>
        public RalsatraCommand ImportSampleIdCommand { get; private set; }
        private void OnImportSampleIdCommand(EmptyCommandArgument obj)
        {
            ImportTalriTroSP();
        }

        /// <summary>
        /// Cancelling the file dialog ends the import with nothing changed. Otherwise the chosen
        /// path is remembered as the next starting folder before the import starts.
        /// </summary>
        private void ImportTalriTroSP()
        {
            IOpenFileDialogViewModel openFileDialog = this.Container.Resolve<IOpenFileDialogViewModel>();

            if (openFileDialog.ShowDialog(Labels.WorklistSamples_ImportSampleIdOpenDialog_Headline_lbl, mostRecentlyUsedService.TalritroSPImportPath, Labels.WorklistImportExport_XML_Filter) != MessageBoxResult.OK)
            {
                return;
            }

            mostRecentlyUsedService.TalritroSPImportPath = openFileDialog.SelectedPath;
            // Subscribed before the asynchronous import is started so that its completion event
            // cannot be missed; the handler removes the subscription again.
            this.eventAggregator.GetEvent<TalriTroSPImportCompletedEvent>().Subscribe(OnTalriTroSampleIdImportCompleted);
            TalriTroSPImportPayload payload = new TalriTroSPImportPayload(openFileDialog.SelectedPath);
            this.Container.Resolve<ITalriTroSPImportService>().ImportTalriTroSPAsync(new ServiceHandle(), payload);
            busyDialogViewModel.Show(Labels.WorklistSamples_ImportSampleIdProgressDialog_Header_lbl);
        }

        private bool OnImportSampleIdCommandCanExecute(EmptyCommandArgument obj)
        {
            return this.CanSampleIdImportEnable;
        }

        /// <summary>
        /// Handles one import run: drops the subscription, closes the busy dialog, then either
        /// stops on error, reopens the file dialog when no file was read, or lets the user assign
        /// the file's sample IDs.
        /// </summary>
        private void OnTalriTroSampleIdImportCompleted(TalriTroSPImportCompletedArgs arguments)
        {
            // Removing the handler first makes it one-shot; ImportTalriTroSP subscribes again
            // whenever the file dialog is reopened.
            this.eventAggregator.GetEvent<TalriTroSPImportCompletedEvent>().Unsubscribe(OnTalriTroSampleIdImportCompleted);
            busyDialogViewModel.Close();

            if (this.CheckForTopLevelError(arguments))
            {
                return;
            }

            // No file content without an error reopens the file dialog for another pick.
            if (arguments.TalritroFile == null)
            {
                ImportTalriTroSP();
                return;
            }

            if (arguments.TalritroFile != null)
            {
                TalriTroSPResultFileTO talritroSPResultFileTO = this.CreateTalritroSPResultFileTO(arguments);

                var sampleCount = WorklistSampleList.Count;
                // Single requires exactly one sample with its editable ID cell selected, otherwise
                // it throws; that row is where assignment begins.
                var selRowIndex = WorklistSampleList.IndexOf(WorklistSampleList.Single(s => s.IsEditableSampleIdCellSelected));
                var assayTooltip = WorklistSampleList[selRowIndex].AssayTooltip;

                // From the selected row down, counts normal samples of the same assay (matched by
                // AssayTooltip) and records the 1-based positions among them that already hold an
                // ID. Example: normal empty, control, normal "X", normal empty gives
                // sampleIndexInAssay 3 and positions [2].
                var sampleIndexInAssay = 0;
                var targetSamplesPosition = new RalsatraObservableList<int>();

                for (int index = selRowIndex; index < sampleCount; index++)
                {
                    var currentSample = WorklistSampleList[index];
                    if (currentSample.SampleType == SampleType.NormalSample && currentSample.AssayTooltip == assayTooltip)
                    {
                        sampleIndexInAssay++;

                        // add row index if sample is not empty in target
                        if (!string.IsNullOrEmpty(currentSample.SampleIdentifier))
                        {
                            targetSamplesPosition.Add(sampleIndexInAssay);
                        }
                    }
                }

                ISelectSampleIdsViewModel selectSampleIdsViewModel = this.Container.Resolve<ISelectSampleIdsViewModel>();
                selectSampleIdsViewModel.Initialize(talritroSPResultFileTO, sampleIndexInAssay, targetSamplesPosition);

                if (selectSampleIdsViewModel.ShowDialog() == MessageBoxResult.OK)
                {
                    var targetHasSampleIds = false;
                    bool shouldProceed = true;

                    // Only the first N target samples are checked for existing IDs, where N is the
                    // number of tracks the user selected, since only those will be written.
                    var selectedSamplesInAssayCount = talritroSPResultFileTO.TalriTroSPSampleTrackList.Where(s => s.IsSampleSelected).Count();
                    var targetSamples = WorklistSampleList.Skip(selRowIndex).Where(s => s.SampleType == SampleType.NormalSample && s.AssayTooltip == assayTooltip).ToList();
                    foreach (var targetSample in targetSamples.Take(selectedSamplesInAssayCount))
                    {
                        if (!string.IsNullOrEmpty(targetSample.SampleIdentifier))
                        {
                            targetHasSampleIds = true;
                            break;
                        }
                    }

                    // Existing IDs among those targets require the user to confirm the overwrite;
                    // anything but OK cancels the whole assignment.
                    if (targetHasSampleIds)
                    {
                        RalsatraMessage questionMessage = new RalsatraMessage(Messages.MessageKeys.ModifyWorklist_Samples_Overwrite_Confirmation);
                        var dialogResult = this.Container.Resolve<IConfirmationDialogViewModel>().ShowConfirmation(questionMessage, Messages.Confirmation);
                        if (dialogResult != MessageBoxResult.OK)
                        {
                            shouldProceed = false;
                        }
                    }

                    if (shouldProceed)
                    {
                        var selectedSampleTracks = talritroSPResultFileTO.TalriTroSPSampleTrackList.Where(s => s.IsSampleSelected);
                        // Zip pairs the i-th selected track with the i-th target sample and stops
                        // at the shorter sequence, so surplus tracks are dropped and surplus
                        // targets stay unchanged.
                        foreach (var target in selectedSampleTracks.Zip(targetSamples, (track, sample) => new { Track = track, Sample = sample }))
                        {
                            target.Sample.SampleIdentifier = target.Track.SampleID;

                            // EluateRackID_SamplePos_Status
                            target.Sample.Comment = string.Concat(talritroSPResultFileTO.EluateRackID, "_", target.Track.SamplePosition, "_", target.Track.SampleStatus);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the transfer object shown in the selection dialog: the file name is the last path
        /// segment up to its first dot (e.g. "runs/batch7.result.xml" gives "batch7"), plus the
        /// eluate rack ID and one track entry per sample in the file.
        /// </summary>
        private TalriTroSPResultFileTO CreateTalritroSPResultFileTO(TalriTroSPImportCompletedArgs arguments)
        {
            ResultFile talritroSPResultFile = arguments.TalritroFile;

            string[] fileNameComponents = this.GetTalritroSPFileName(arguments).Split('.');

            string filename = fileNameComponents.ElementAt(0);

            TalriTroSPResultFileTO talritroSPResultFileTO = new TalriTroSPResultFileTO()
                {
                    TalriTroSPResultFileName = filename,
                    EluateRackID = talritroSPResultFile.BatchTrack.EluateRackId
                };

            foreach (var talritroSPSampleTrack in talritroSPResultFile.BatchTrack.SampleTrack)
            {
                TalriTroSPSampleTrackTO sampleTrack = new TalriTroSPSampleTrackTO()
                    {
                        SampleStatus = talritroSPSampleTrack.SampleState,
                        SampleID = talritroSPSampleTrack.SampleIdentifier,
                        AssayControlSet = talritroSPSampleTrack.AssayControlSet,
                        SamplePosition = talritroSPSampleTrack.SamplePosition,
                    };

                // Sample state is matched case-insensitively. VALID is selectable with no icon,
                // TESTSAMPLE has no icon and is not marked valid, INVALID gets the exclamation
                // icon, UNCLEAR gets the question icon and is valid only when the local setting
                // allows it; any other state throws.
                switch (talritroSPSampleTrack.SampleState.ToUpperInvariant())
                {
                    case "VALID":
                        sampleTrack.UpstreamStatus = null;
                        sampleTrack.IsSampleValid = true;
                        break;
                    case "TESTSAMPLE":
                        sampleTrack.UpstreamStatus = null;
                        break;
                    case "INVALID":
                        sampleTrack.UpstreamStatus = IdentControlIcons.InvalidIconExclamationUri;
                        break;
                    case "UNCLEAR":
                        sampleTrack.UpstreamStatus = IdentControlIcons.UnclearIconQuestionUri;
                        if (this.localSettings.EnableImportForUnclearSamplesIds)
                        {
                            sampleTrack.IsSampleValid = true;
                        }

                        break;
                    default:
                        throw new InvalidOperationException();
                }

                talritroSPResultFileTO.TalriTroSPSampleTrackList.Add(sampleTrack);
            }

            return talritroSPResultFileTO;
        }

        /// <summary>
        /// Splits only on '/', so a name without that separator is returned whole.
        /// </summary>
        private string GetTalritroSPFileName(TalriTroSPImportCompletedArgs arguments)
        {
            string[] fileName = arguments.TalritroFile.FileName.Split('/');
            return fileName.ElementAt(fileName.Count() - 1);
        }

        /// <summary>
        /// Returns true when the import reported an error. A persistence error anywhere in the
        /// error chain is rethrown wrapped; any other error is shown in an error dialog and the
        /// file dialog is reopened before returning.
        /// </summary>
        private bool CheckForTopLevelError(TalriTroSPImportCompletedArgs arguments)
        {
            var result = false;

            if (arguments.Error != null)
            {
                if (arguments.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(new FixedValueRalsatraMessage(TechnicalMessages.Persistence_Error), arguments.Error);
                }

                this.Container.Resolve<IErrorDialogViewModel>().ShowError(arguments.Error.MessageWrapper, Messages.WorklistError_Headline);
                ImportTalriTroSP();
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Rebuilds the palette from the system standard colors, copying alpha, red, green and blue
        /// component by component.
        /// </summary>
        private void CreateAvailableColors()
        {
            avaliableColors.Clear();

            foreach (var item in this.Container.Resolve<ISystemConstantsService>().StandardColors)
            {
                var color = new Color()
                {
                    A = item.Alpha,
                    B = item.Blue,
                    G = item.Green,
                    R = item.Red,
                };

                avaliableColors.Add(color);
            }
        }

        /// <summary>
        /// Fills keys and images pairwise so the two lists stay index-aligned: thick and thin
        /// solid, dashed, then dotted.
        /// </summary>
        private void CreateCurveStyles()
        {
            availableCurveStyleKeys.Clear();
            availableCurveStyleImages.Clear();

            availableCurveStyleKeys.Add(CurveStyle.DrawThickSolidLine);
            availableCurveStyleImages.Add(IdentControlIcons.LineStyleThickSolid);

            availableCurveStyleKeys.Add(CurveStyle.DrawThinSolidLine);
            availableCurveStyleImages.Add(IdentControlIcons.LineStyleThinSolid);

            availableCurveStyleKeys.Add(CurveStyle.DrawThickDashed);
            availableCurveStyleImages.Add(IdentControlIcons.LineStyleThickDashed);

            availableCurveStyleKeys.Add(CurveStyle.DrawThinDashed);
            availableCurveStyleImages.Add(IdentControlIcons.LineStyleThinDashed);

            availableCurveStyleKeys.Add(CurveStyle.DrawThickDotted);
            availableCurveStyleImages.Add(IdentControlIcons.LineStyleThickDotted);

            availableCurveStyleKeys.Add(CurveStyle.DrawThinDotted);
            availableCurveStyleImages.Add(IdentControlIcons.LineStyleThinDotted);
        }

        /// <summary>
        /// Sets the color on the first sample found with == for each selected cell; First throws if
        /// a selected cell is not in any assay.
        /// </summary>
        public void ChangeSampleColor(Color newColor)
        {
            foreach (var sample in selectedCells)
            {
                currentWorklistEditorController.WorklistAssayList
                    .SelectMany(wa => wa.WorklistSamples.Where(ws => ws == sample))
                    .First().SampleColor = newColor;
            }
        }

        /// <summary>
        /// Maps the picked image to its style key through its index in the image list; an image not
        /// in that list gives index -1 and the key lookup throws.
        /// </summary>
        public void ChangeSampleLineStyle(ImageSource newCurveImage)
        {
            foreach (var sample in selectedCells)
            {
                var newLineStyleIndex = availableCurveStyleImages.IndexOf(newCurveImage);
                currentWorklistEditorController.WorklistAssayList
                    .SelectMany(wa => wa.WorklistSamples.Where(ws => ws == sample))
                    .First().LineStyle = availableCurveStyleKeys[newLineStyleIndex];
            }
        }
    }
}
