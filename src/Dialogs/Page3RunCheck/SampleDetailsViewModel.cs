/*
 * Backs a modal dialog that shows the samples of one worklist grouped by assay, with their tube
 * positions, and lets the user print the worklist as a PDF report. Initialize must run first. It
 * loads the worklist inside a unit of work and builds one transfer object per assay. On 72-well
 * rotors it then adjusts empty tubes between assays, and last it numbers the tube positions.
 * Printing spans two calls: the command subscribes to the completion event, shows the busy dialog
 * and starts generation, and the event handler renders, saves and previews the PDF. The worklist
 * name, report path and busy dialog are fields shared between these steps.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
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
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ident.Infrastructure.Events.ReportViewer.WorklistReportGenerationEvents;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ReportGenerator;
using Ident.Infrastructure.Services;
using Ident.ObjectModel.Resources;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Services;
using Ident.Setup.TransferObjects;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Runtime.CompilerServices;
using System.IO;

namespace Ident.Setup.Dialogs.Page3RunCheck
{
    /// <summary>
    ///   Interaction logic for sample dialog view
    /// </summary>
    public class SampleDetailsViewModel : ModalDialogViewModelBase, ISampleDetailsViewModel
    {
        #region Fields

        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly IAssayProfileRepository _assayProfileRepository;
        private readonly IWorklistRepository _worklistRepository;
        private readonly ISystemConstantsService _systemConstantsService;
        /// <summary>
        /// Per-assay transfer objects in the order the worklist lists its assays; the flattened
        /// sample list, the strip checks and the tube layout all read from this list.
        /// </summary>
        private readonly RalsatraObservableList<WorklistAssayTO> _worklistAssays;
        /// <summary>
        /// Resolved at the end of Initialize and used by both halves of printing.
        /// </summary>
        private IBusyDialogViewModel _busyService;
        private string _worklistName;
        private ApplicationMode _applicationMode;
        /// <summary>
        /// Written when printing starts and read by the completion handler, so the handler saves to
        /// the path of the most recent print.
        /// </summary>
        private string _reportFilePath;
        /// <summary>
        /// Running index passed to each WorklistAssayTO.Create call; it is reset in Initialize so
        /// the assays get 0, 1, 2 and so on.
        /// </summary>
        private int _numberOfCharacteristics;

        #endregion Fields

        #region Constructors
       
        public SampleDetailsViewModel(IUnityContainer container, IUnitOfWorkFactory unitOfWorkFactory, IAssayProfileRepository assayProfileRepository,
            IWorklistRepository worklistRepository, IDispatcher dispatcher, IComponentDispatcher componentDispatcher, ISystemConstantsService systemConstantsService)
            : base(container, dispatcher, componentDispatcher)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            _worklistRepository = worklistRepository;
            _assayProfileRepository = assayProfileRepository;
            _systemConstantsService = systemConstantsService;
            CreateLocalCommands();

            // Plain header until Initialize replaces it with a version formatted with the worklist
            // name.
            DisplayName = Resources.Labels.RunCheckSampleDetailsHeader_lbl;

            _worklistAssays = new RalsatraObservableList<WorklistAssayTO>();
        }

        #endregion Constructors
        #region ISampleDetailsViewModel Members

        /// <summary>
        /// Loads the worklist, builds the assay transfer objects and lays out tube positions; the
        /// print command does nothing until this has set the worklist name.
        /// </summary>
        public void Initialize(int worklistId)
        {
            _numberOfCharacteristics = 0;
            _applicationMode = Container.Resolve<ISessionController>().CurrentSession.Mode;
            using (_unitOfWorkFactory.Create())
            {
                var worklist = _worklistRepository.GetByIdPrefetched(worklistId);

                DisplayName = StringFormatter.Format(CultureInfo.CurrentUICulture, Resources.Labels.RunCheckSampleDetailsHeader_lbl, worklist.Name);

                // Post-increment hands 0 to the first assay, 1 to the second, and so on. ToList
                // forces the lazy Select to run while the unit of work is still open, so the
                // profile lookups happen inside it.
                _worklistAssays.AddRange(worklist.WorklistAssays.Select(wa => WorklistAssayTO.Create(wa, _assayProfileRepository.GetByNameVersionAndMode(wa.AssayProfileKey), worklist.RotorTypeName, _numberOfCharacteristics++)).ToList());
                // Runs before tagging so that tube numbering sees each sample's NumberOfTubes
                // after the empty-tube adjustment.
                UpdateEmptyTubesBetweenAssays(worklist.RotorTypeName);
                TagSamplesWithTubeInformation(worklist);

                _worklistName = worklist.Name;
                _busyService = Container.Resolve<IBusyDialogViewModel>();
            }
        }

        #endregion

        #region ModalDialogViewModelBase Members

        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            Close();
        }

        protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }

        /// <summary>
        /// Flattens the samples of all assays, assay by assay, into a new list on every read.
        /// </summary>
        public IList<WorklistSampleTO> WorklistSamples
        {
            get { return _worklistAssays.SelectMany(wa => wa.WorklistSamples.Select(ws => ws)).ToList(); }
        }

        /// <summary>
        /// True only when more than one assay has a strip tube; with three assays of which two have
        /// strip tubes it is true, with just one it is false.
        /// </summary>
        public bool IsFourStripSample
        {
            get
            {
                if (_worklistAssays.Count > 0)
                {
                    if ((_worklistAssays.Where(w => w.HasStripTube).Count()) > 1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #endregion ModalDialogViewModelBase Members

        #region ISampleDetailsViewModel Members

        public MessageBoxResult ShowDialog()
        {
            return ShowModal();
        }

        #endregion ISampleDetailsViewModel Members

        #region Private Methods

        /// <summary>
        /// Gives every sample consecutive tube positions starting at 1, across all assays in list
        /// order, and copies the owning assay's short name and tooltip onto samples whose positions
        /// exist in the worklist.
        /// </summary>
        private void TagSamplesWithTubeInformation(Worklist worklist)
        {
            var currentTubePosition = 1;
            SetUpstremStatus(worklist);

            foreach (var worklistAssayTO in _worklistAssays)
            {
                foreach (var worklistSampleTO in worklistAssayTO.WorklistSamples)
                {
                    // With a first sample of 2 tubes and a second of 3, the first gets positions 1
                    // and 2 and the second gets 3, 4 and 5.
                    IEnumerable<int> tubePositions = Enumerable.Range(currentTubePosition, worklistSampleTO.NumberOfTubes).Select(i => i);
                    worklistSampleTO.TubePositions.Clear();

                    foreach (int i in tubePositions)
                    {
                        var worklistTube = worklist.WorklistTubes.FirstOrDefault(worklistTube => worklistTube.Position == i);

                        if (worklistTube != null)
                        {
                            worklistSampleTO.TubePositions.Add(i);
                            worklistSampleTO.AssayShortName = worklistAssayTO.ShortName;
                            worklistSampleTO.AssayTooltip = worklistAssayTO.AssayProfileKey.AssayProfileName;
                            // Samples carrying the empty-tube profile keep their positions but
                            // show no assay short name.
                            if (worklistSampleTO.Targets.Contains(Labels.EmptyTubeProfileName))
                            {
                                worklistSampleTO.AssayShortName = string.Empty;
                            }
                        }
                        else
                        {
                            // 0 marks a position with no worklist tube, so TubePositions still
                            // holds one entry per tube.
                            worklistSampleTO.TubePositions.Add(0);
                        }
                    }
                    // Advances by the full tube count even when some positions had no tube,
                    // keeping later samples aligned.
                    currentTubePosition += worklistSampleTO.NumberOfTubes;
                }
            }
        }

        /// <summary>
        /// Only acts for the 72-well rotor type. Any assay followed by one with a strip tube gets
        /// AddEmptyTubes with the tube total of itself and all assays before it. For the last
        /// assay, RemoveEmptyTube is called in either case, and AddEmptyTubes follows only when
        /// some assay after the first has a strip tube. The argument then covers every assay, for
        /// example 5 + 7 = 12 for two assays with 5 and 7 tubes.
        /// </summary>
        private void UpdateEmptyTubesBetweenAssays(string selectedRotorType)
        {
            if (selectedRotorType == _systemConstantsService.Rotor72WellTypeName)
            {
                for (int i = 0; i < _worklistAssays.Count; i++)
                {
                    var currentAssay = _worklistAssays.ElementAtOrDefault(i);
                    var nextAssay = _worklistAssays.ElementAtOrDefault(i + 1);

                    if (currentAssay != null && nextAssay != null)
                    {
                        if (nextAssay.HasStripTube)
                        {
                            // Index i + 1 makes the sum include assay i itself, since the count
                            // stops before the given index.
                            currentAssay.AddEmptyTubes(CalculateTotalNumberOfTubesAboveToAssay(i + 1));
                        }
                    }
                    else if (nextAssay == null)
                    {
                        if (VerifyAnyAssayHasStripTubeInList())
                        {
                            currentAssay.RemoveEmptyTube();
                            var totalNumberOfTubes = CalculateTotalNumberOfTubesAboveToAssay(i);
                            var numberOfTubes = currentAssay.WorklistSamples.Sum(s => s.NumberOfTubes);
                            currentAssay.AddEmptyTubes(totalNumberOfTubes + numberOfTubes);
                        }
                        else
                        {
                            currentAssay.RemoveEmptyTube();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts at index 1, so a strip tube on the first assay alone gives false.
        /// </summary>
        private bool VerifyAnyAssayHasStripTubeInList()
        {
            bool result = false;

            for (int i = 1; i < _worklistAssays.Count; i++)
            {
                if (_worklistAssays.ElementAt(i).HasStripTube)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Sums NumberOfTubes over all samples of the assays before assayIndex; for index 2 that is
        /// assays 0 and 1, and index 0 gives 0.
        /// </summary>
        private int CalculateTotalNumberOfTubesAboveToAssay(int assayIndex)
        {
            int result = 0;

            for (int i = 0; i < assayIndex; i++)
            {
                var assay = _worklistAssays.ElementAtOrDefault(i);

                if (assay != null)
                {
                    result = result + assay.WorklistSamples.Sum(sample => sample.NumberOfTubes);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies each domain sample's upstream status onto the transfer sample at the same index,
        /// matching assays by profile key.
        /// </summary>
        private void SetUpstremStatus(Worklist worklist)
        {
            foreach (var worklistAssayTo in _worklistAssays)
            {
                // First throws when no domain assay has this key.
                WorklistAssay worklistAssay = worklist.WorklistAssays.First(item => item.AssayProfileKey.Equals(worklistAssayTo.AssayProfileKey));

                for (int j = 0; j < worklistAssay.WorklistSamples.Count; j++)
                {
                    worklistAssayTo.WorklistSamples[j].UpstreamStatus = worklistAssay.WorklistSamples[j].UpstreamStatus;
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "NN: All other exceptions are handled the same way.")]
        private void OnWorklistReportGenerationCompletedEvent(WorklistReportGenerationCompletedArgs args)
        {
            // Unsubscribes before anything else so this handler runs once per print; the print
            // command subscribes again each time.
            Container.Resolve<IEventAggregator>().GetEvent<WorklistReportGenerationCompletedEvent>().Unsubscribe(OnWorklistReportGenerationCompletedEvent);
            if (args.Error != null)
            {
                // Persistence errors are wrapped and thrown instead of shown in the error dialog.
                if (args.Error.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw new PersistenceException(new FixedValueRalsatraMessage(Resources.TechnicalMessages.Persistence_Error), args.Error);
                }
                _busyService.Close();
                GetLogger().Log(RalsatraLogCategory.Error, args.Error);
                var ralsatraMessage = new RalsatraMessage(Resources.ErrorMessages.MessageKeys.FailedToGenerateReport);
                Container.Resolve<IErrorDialogViewModel>().ShowError(ralsatraMessage, Resources.Messages.Error);
                return;
            }

            byte[] pdfData = null;

            try
            {
                // Renders the generated data sources and report stream to PDF bytes; the busy
                // dialog closes only after rendering succeeds.
                pdfData = Container.Resolve<IReportRenderer>().RefreshReport(args.DataSources, args.ReportStream);
                _busyService.Close();
            }
            catch (RalsatraException ex)
            {                
                // Rethrows persistence errors unchanged; other framework errors close the busy
                // dialog and show their own message.
                if (ex.IsOrContainsExceptionOfType<PersistenceException>())
                {
                    throw;
                }

                _busyService.Close();
                Container.Resolve<IErrorDialogViewModel>().ShowError(ex.MessageWrapper, Resources.Messages.Error);
                return;
            }

            try
            {
                // Saves the PDF with the user and owner passwords before previewing, since the
                // preview opens the file just written.
                Container.Resolve<IReportHelperService>().SavePdf(pdfData, _reportFilePath, SystemConstantsService.PdfUserPassword, SystemConstantsService.PdfOwnerPassword);
                Container.Resolve<IReportHelperService>().PreviewReport(_reportFilePath);
            }
            catch (RalsatraException ex)
            {
                GetLogger().Log(RalsatraLogCategory.Error, ex);
                Container.Resolve<IErrorDialogViewModel>().ShowError(ex.MessageWrapper, Resources.Messages.Error);
            }
            catch (Exception ex)
            {
                // Errors from outside the framework get the generic report-failure message instead
                // of their own.
                var ralsatraMessage = new RalsatraMessage(Resources.ErrorMessages.MessageKeys.FailedToGenerateReport);
                GetLogger().Log(RalsatraLogCategory.Error, ex);
                Container.Resolve<IErrorDialogViewModel>().ShowError(ralsatraMessage, Resources.Messages.Error);
            }
        }

        #endregion

        #region Commands

        public RalsatraCommand PrintWorklistCommand { get; private set; }

        private void OnPrintWorklistCommand(EmptyCommandArgument obj)
        {
            // A null name means Initialize has not run, so there is no worklist to print.
            if (_worklistName != null)
            {
                // Subscribes before generation starts so the completion event cannot be missed.
                Container.Resolve<IEventAggregator>().GetEvent<WorklistReportGenerationCompletedEvent>().Subscribe(OnWorklistReportGenerationCompletedEvent);
                _busyService.Show(Resources.Messages.DocumentGenerationInProgress);

                // The full path is kept for saving, while only its file name is passed to the
                // generation service.
                _reportFilePath = Container.Resolve<IGetWorklistReportPathService>().GetReportPath(_worklistName);
                Container.Resolve<IWorklistReportGenerationService>()
                    .GenerateWorklistReportAsync(new ServiceHandle(), _worklistName, _applicationMode, Path.GetFileName(_reportFilePath));
            }
        }

        private static bool OnPrintWorklistCommandCanExecute(EmptyCommandArgument obj)
        {
            return true;
        }

        private void CreateLocalCommands()
        {
            PrintWorklistCommand = new RalsatraCommand(this, OnPrintWorklistCommand, OnPrintWorklistCommandCanExecute);
        }
        #endregion

        /// <summary>
        /// Adds the print command to the base class's command refresh so its enabled state is
        /// raised again.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();

            PrintWorklistCommand.RaiseCanExecuteChanged();
        }
    }
}
