/*
 * Drives the run-check page of the worklist setup wizard. It lists connected cyclers, works out
 * which ones suit the worklist's assays, and shows the resulting messages. The user then selects a
 * cycler, confirms that its ring is loaded, and starts the run. Initialize stores the worklist id;
 * each activation then reloads the cycler list, plugin-preferred cyclers, assay summaries and
 * per-cycler optical verification before an initial cycler is picked. The RunCheckMessages getter
 * rebuilds the shared messageItems list that IsPageValid counts, and instrument state events keep
 * cycler states and the loading confirmation in step. Starting a run hands off to the controller
 * on a background task and waits for a success or failure event, with runCheckActive disabling the
 * commands meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.Plugins;
using Ident.Infrastructure.Interfaces.ReportGenerator;
using Ident.Infrastructure.Services;
using Ident.Infrastructure.TransferObjects;
using Ident.Infrastructure.Utility;
using Ident.ObjectModel;
using Ident.ObjectModel.AuditTrail;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Profiles;
using Ident.ObjectModel.Profiles.Assay;
using Ident.ObjectModel.Profiles.Assay.Run;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.Services;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Events;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Dialogs;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress;
using Ralsatra.ApplicationFramework.Presentation.Events;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Utility;
using Ralsatra.Theme.Utility;
using Ident.Setup.InternalEvents;
using Ident.Setup.TransferObjects;
using Ident.Infrastructure.Events;
using Ident.Infrastructure.Events.ReportViewer.WorklistReportGenerationEvents;
using Ident.Infrastructure.Events.Process;

namespace Ident.Setup.Dialogs.Page3RunCheck
{
	/// <summary>
	/// Marked for self-validation so that methods tagged SelfValidation, such as
	/// ValidateExperimentName, can add results. IsValidationActive returns true unconditionally for
	/// this view model.
	/// </summary>
	[HasSelfValidationAttribute]
	public class RunCheckViewModel : ViewModelBase, IRunCheckViewModel
	{
		#region Fields

		private readonly IEventAggregator eventAggregator;
		private readonly IRalsatraLoggerFacade logger;
		private readonly ISetupRunController setupRunController;
		private readonly IConnectedCyclerManagement connectedCyclerManagement;
		private readonly ISystemConstantsService systemConstantsService;
		/// <summary>
		/// Backing list of SelectableCyclerList. This class writes the mutable flags on each
		/// CyclerTO: Selected, LoadingConfirmed, IsPreferred and the three compatibility flags.
		/// </summary>
		private readonly ObservableCollection<CyclerTO> availableCyclers;
		/// <summary>
		/// Shared list that is cleared and refilled on every read of RunCheckMessages. IsPageValid
		/// counts errors in whatever the last read left here.
		/// </summary>
		private readonly ObservableCollection<MessageItem> messageItems;
		private readonly IDateTime dateTime;
		private readonly IWorklistLockingService lockingService;
		private IPluginManager pluginManager;
		private IDispatcher dispatcher;
		private IBusyDialogViewModel busyDialog;
		private string experimentName;
		private CyclerTO selectedCycler;
		private bool cyclerSelectionConfirmed;
		/// <summary>
		/// Read from the calibration system settings on each activation. It turns an overdue cycler
		/// verification from an info message into an error.
		/// </summary>
		private bool disableUncalibratedCyclers;
		/// <summary>
		/// Maps a cycler serial number to whether its optical hardware covers every channel setup
		/// of the merged run profile. It is recreated on each activation before any compatibility
		/// check reads it.
		/// </summary>
		private Dictionary<string, bool> verifiedOpticalConfigurations;
		private int worklistId;
		private ApplicationMode applicationMode;
		private String reportPath;
		/// <summary>
		/// True from the moment a run start is requested until the success or failure event
		/// arrives. While true, the command CanExecute methods return false.
		/// </summary>
		private bool runCheckActive;
		/// <summary>
		/// Distinct plugin keys of assays whose plugin allows standard curve reuse. They are
		/// collected by PopulateCyclerList and later asked for preferred-cycler messages.
		/// </summary>
		private List<Ident.ObjectModel.Plugin.PluginKey> PluginKeys;
		/// <summary>
		/// Cyclers whose serial number survived the preference intersection in PopulateCyclerList.
		/// The list is handed to plugins when building their messages.
		/// </summary>
		private List<CyclerTO> PreferredCyclerList;
		/// <summary>
		/// One profile per worklist assay. It is rebuilt by both populate methods, and the type and
		/// distribution-channel checks loop over it.
		/// </summary>
		private List<AssayProfile> assayProfiles;
		private IPluginAssayKitInformationDialog assayKitInformationDialog;
		private WorklistAssaySummaryTO selectedWorklistAssay;
		private readonly List<WorklistAssaySummaryTO> worklistAssayList;

		#endregion

		#region Constructor

		/// <summary>
		/// Only commands and empty collections are set up here. Worklist data is loaded later, once
		/// Initialize has set the worklist id and the page is activated.
		/// </summary>
		public RunCheckViewModel(IUnityContainer container, 
								 IEventAggregator eventAggregator,
								 IDispatcher dispatcher,
								 ISetupRunController setupRunController,
								 IConnectedCyclerManagement connectedCyclerManagement,
								 ISystemConstantsService systemConstantsService,
								 IDateTime dateTime,
			                     IPluginManager pluginManager,
								 IWorklistLockingService worklistLockingService)
			: base(container)
		{
			CreateLocalCommands();
			DisplayName = Resources.Labels.RunCheckName_lbl;

			this.eventAggregator = eventAggregator;

			this.dispatcher = dispatcher;
			this.setupRunController = setupRunController;
			this.connectedCyclerManagement = connectedCyclerManagement;
            this.systemConstantsService = systemConstantsService;
			this.dateTime = dateTime;
			availableCyclers = new ObservableCollection<CyclerTO>();
			messageItems = new ObservableCollection<MessageItem>();
			worklistAssayList = new List<WorklistAssaySummaryTO>();

			this.lockingService = worklistLockingService;

		    this.pluginManager = pluginManager;
            logger = GetLogger();
		}
		
		/// <summary>
		/// Order matters here. The system setting and cycler list come first, and the optical
		/// verification is filled for those cyclers. Only then does SetInitialCyclerSelection run,
		/// because its availability count reads verifiedOpticalConfigurations and the compatibility
		/// flags.
		/// </summary>
		protected override void OnActivate()
		{
			base.OnActivate();

			// Loaded per activation so that a changed calibration setting takes effect the next
			// time the page is shown.
			ReadDisableUncalibratedCyclerSystemSetting();
			// Fills availableCyclers, which MergeRunProfiles iterates next, so this call must
			// precede it.
			PopulateCyclerList();
			PopulateAssaySummaryList();

			using (new WaitCursorBlock())
			{
				// A fresh dictionary per activation. Stale verification results from an earlier
				// visit, possibly with another cycler set, are discarded.
				verifiedOpticalConfigurations = new Dictionary<string, bool>();
				MergeRunProfiles();
			}

			// Paired with the Unsubscribe in OnDeactivate, so state changes are only tracked while
			// the page is active.
			eventAggregator.GetEvent<InstrumentStateChangedEvent>().Subscribe(OnInstrumentStateChangedEvent);

			SetInitialCyclerSelection();

			// The busy dialog is resolved here, so the print and start-run commands depend on the
			// page having been activated.
			busyDialog = Container.Resolve<IBusyDialogViewModel>();
		}

        /// <summary>
        /// Loads all cycler positions and marks preferred ones. Every assay whose plugin allows
        /// standard curve reuse narrows the candidate serial numbers to those its plugin prefers.
        /// For example, with cyclers A, B and C, one assay preferring B and C leaves B and C. A
        /// second assay preferring C and D then leaves only C, which becomes IsPreferred. Once the
        /// intersection is empty it stays empty, and no cycler is marked.
        /// </summary>
        private void PopulateCyclerList()
        {
            var cyclerTOs = new List<CyclerTO>();
            cyclerTOs.AddRange(connectedCyclerManagement.GetAllCyclerPositions());

		    var preferencedCyclerList = new List<string>();
            PluginKeys = new List<Ident.ObjectModel.Plugin.PluginKey>();
            var availableCyclerList = new List<string>();
            var assayProfileRepository = Container.Resolve<IAssayProfileRepository>();
            assayProfiles = new List<AssayProfile>();
            // Starts from every known position's serial number; later intersections can only
            // shrink it.
            availableCyclerList.AddRange(cyclerTOs.Select(cyclerTO => cyclerTO.SerialNumber).ToList());

            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                // Uses worklistId, so Initialize must have run before activation.
                var worklist = Container.Resolve<IWorklistRepository>().GetByIdPrefetched(worklistId);
        
                foreach (var assay in worklist.WorklistAssays)
                {
                    var assayProfile = assayProfileRepository.GetByNameVersionAndModePrefetched(assay.AssayProfileKey);
                    assayProfiles.Add(assayProfile);

                    // Assays whose plugin disallows standard curve reuse take no part in the
                    // preference narrowing.
                    if (pluginManager.Resolve<IPluginBehaviorService>(assayProfile.PluginKey).IsStandardCurvesReuseAllowed)
                    {
                        var cyclerSelectionHintService = pluginManager.Resolve<ICyclerSelectionHintService>(assayProfile.PluginKey);
                        if (!PluginKeys.Contains(assayProfile.PluginKey))
                        {
                            PluginKeys.Add(assayProfile.PluginKey);
                        }

                        preferencedCyclerList.Clear();
                        // Intersects with the current candidates, not with the full list, so each
                        // further assay can only remove cyclers.
                        preferencedCyclerList.AddRange(availableCyclerList.Intersect(cyclerSelectionHintService.GetPreferredCyclers(worklist, assay.AssayProfileKey)));
                        availableCyclerList.Clear();
                        availableCyclerList.AddRange(preferencedCyclerList);
                    }

                }

                PreferredCyclerList = new List<CyclerTO>();
                // If no assay narrowed the list, or the intersection ended empty, nothing is
                // preferred and PreferredCyclerList stays empty.
                if (preferencedCyclerList.Count() != 0)
                {
                    foreach (var ctos in cyclerTOs)
                    {
                        if (preferencedCyclerList.Contains(ctos.SerialNumber))
                        {
                            ctos.IsPreferred = true;
                            PreferredCyclerList.Add(ctos);
                        }
                    }
                }
            }

            // The list is replaced in place because SelectableCyclerList returns the same
            // collection instance that the view is bound to.
            SelectableCyclerList.Clear();
            SelectableCyclerList.AddRange(cyclerTOs);
            OnPropertyChanged("RunCheckMessages");
        }

        /// <summary>
        /// Rebuilds assayProfiles from the worklist and copies the summaries from the controller.
        /// Each summary is then given the PluginKey of the profile with the same Name and
        /// ShortName; if several profiles match, the last one wins. A summary with no matching
        /// profile keeps its existing PluginKey, and the kit information command resolves its
        /// dialog from this key.
        /// </summary>
        private void PopulateAssaySummaryList()
        {
            var assayProfileRepository = Container.Resolve<IAssayProfileRepository>();
            assayProfiles = new List<AssayProfile>();
            worklistAssayList.Clear();
            
            using (Container.Resolve<IUnitOfWorkFactory>().Create())
            {
                var worklist = Container.Resolve<IWorklistRepository>().GetByIdPrefetched(worklistId);

                foreach (var assay in worklist.WorklistAssays)
                {
                    var assayProfile = assayProfileRepository.GetByNameVersionAndModePrefetched(assay.AssayProfileKey);
                    assayProfiles.Add(assayProfile);
                }


                worklistAssayList.AddRange(setupRunController.WorklistAssaysSummary);

                foreach (var was in worklistAssayList)
                {
                    foreach (var assayProfile in assayProfiles)
                    {
                        if (assayProfile.Name == was.Name
                            && assayProfile.ShortName == was.ShortName)
                        {
                            was.PluginKey = assayProfile.PluginKey;
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Merges the run profiles of all worklist assays into one. For each listed cycler, it
		/// records whether that cycler's optical configuration supports every merged channel setup.
		/// </summary>
		private void MergeRunProfiles()
		{
			using (Container.Resolve<IUnitOfWorkFactory>().Create())
			{
			    var assayProfileKeys =
			        Container.Resolve<IWorklistRepository>().GetByIdPrefetched(worklistId).WorklistAssays.Select(
			            wa => wa.AssayProfileKey).ToList();

			    var runProfile = Container.Resolve<IRunProfileCompatibilityCheckService>().MergeRunProfiles(assayProfileKeys);
			    // Each serial number is added to the dictionary at most once here. Dictionary.Add
			    // would throw if the same non-empty serial number appeared twice in
			    // availableCyclers.
			    foreach (var cycler in availableCyclers)
			    {
			        CheckWorklistOpticalConfiguration(cycler.SerialNumber, cycler.OpticalConfigurationId, runProfile.ChannelSetups); 
                }
			}

		}
		

		private void ReadDisableUncalibratedCyclerSystemSetting()
		{
			using (var uoW = Container.Resolve<IUnitOfWorkFactory>().Create())
			{
				disableUncalibratedCyclers = Container.Resolve<ISystemSettingsRepository>().GetSystemSettingsByCalibrationSettingsPrefetched().
					CalibrationSystemSettings.DisableUncalibratedCyclers;
			}
		}

		/// <summary>
		/// Unless a persistence exception was flagged, the selection state is cleared for the next
		/// visit.
		/// </summary>
		protected override void OnDeactivate()
		{
			eventAggregator.GetEvent<InstrumentStateChangedEvent>().Unsubscribe(OnInstrumentStateChangedEvent);

			if (!PersistenceExceptionHelper.IsPersistenceExceptionThrown)
			{
				// Must run while SelectedCycler is still set: if a loading was confirmed, the
				// revoke it triggers needs that cycler's serial number.
				IsCyclerSelectionConfirmed = false;
				SelectedCycler = null;
				availableCyclers.Clear();
			}

			base.OnDeactivate();
		}

		#endregion

		#region Properties

		public int MaximumNumberOfActivatedInstruments
		{
			get
			{
			    return systemConstantsService.MaximumNumberOfActivatedInstruments;
			}
		}

		/// <summary>
		/// The getter has side effects. It clears messageItems, then adds availability,
		/// selected-cycler and plugin preference messages, and finally the converted results of
		/// Validate. IsPageValid sees exactly what this last read produced.
		/// </summary>
		public ObservableCollection<MessageItem> RunCheckMessages
		{
			get
			{
				// Validation runs before the list is cleared, but its results are appended only
				// after the computed messages.
				var validationResults = Validate();

				messageItems.Clear();
				UpdateMessages();
				UpdateMessagesCyclerSelection(); 
				UpdateMessagesForPreferredCyclers();
				
				foreach (var validationResult in validationResults)
				{
					messageItems.Add(ValidationResultConverter.ConvertToMessageItem(validationResult));
				}

				return messageItems;
			}
		}

	    public WorklistAssaySummaryTO SelectedWorklistAssay
	    {
            get { return selectedWorklistAssay; }

            set
            {
                if (selectedWorklistAssay != value)
                {
                    selectedWorklistAssay = value;
                    OnPropertyChanged("SelectedWorklistAssay");
                }
            }
	    }

		/// <summary>
		/// Valid only when a cycler is selected, its LoadingConfirmed flag is set, and the last
		/// rebuild of messageItems held no message of Error priority. Info messages do not block.
		/// </summary>
		public bool IsPageValid
		{
			get
			{
				if (selectedCycler != null)
				{
					return messageItems.Count(mi => mi.Priority == MessagePriority.Error) == 0
							   && selectedCycler.LoadingConfirmed;
				}
				return false;
			}
		}

		public string SelectedCyclerSerialNumber
		{
			get
			{
				if (SelectedCycler != null)
				{
					return SelectedCycler.SerialNumber;
				}
				return string.Empty;
			}
		}

		public string SelectedCyclerOpticalConfiguration
		{
			get
			{
				if (SelectedCycler != null)
				{
					return SelectedCycler.OpticalConfiguration;
				}
				return string.Empty;
			}
		}

		public string SelectedCyclerType
		{
			get
			{
				if (SelectedCycler != null)
				{
					return SelectedCycler.EnumCyclerType;
				}
				// With no selection, a localized label for the empty cycler type is shown instead
				// of an empty string.
				return Ident.ObjectModel.Resources.Messages.Enum_CyclerType_None;
			}
		}
		
		public string ExperimentName
		{
			get
			{
				return experimentName;
			}
			// The name is pushed to the controller on every change. The page state is then
			// re-raised because experiment name validation feeds the error messages that
			// IsPageValid counts.
			set
			{
				if (experimentName != value)
				{
					experimentName = value;
					setupRunController.SetExperimentName(experimentName);
					OnPropertyChanged("ExperimentName");
					// IsPageValid can be changed by changing ExperimentName. Therefore, force evaluation.
					RaisePropertyChangedForCyclerStateProperties();
				}
			}
		}

		public ObservableCollection<CyclerTO> SelectableCyclerList
		{
			get { return availableCyclers; }
		}

        public IList<WorklistAssaySummaryTO> WorklistAssays
        {
            get { return worklistAssayList; }
        }

		public CyclerTO SelectedCycler
		{
			get { return selectedCycler; }
			// Only a different instance triggers the work. Reassigning the same cycler keeps its
			// loading confirmation.
			set
			{
				if (selectedCycler != value)
				{
					InternSetSelectedCycler(value);
				}
			}
		}

		public bool IsCyclerEntrySelected
		{
			get { return SelectedCycler != null && !string.IsNullOrEmpty(SelectedCycler.SerialNumber); }
		}

		public bool IsCyclerSelectionConfirmed
		{
			get { return cyclerSelectionConfirmed; }
			// Changing the flag also updates the outside state. Confirming stores the selected
			// cycler in the controller and the cycler management, and clearing it revokes that
			// loading.
			set
			{
				if (cyclerSelectionConfirmed != value)
				{
					cyclerSelectionConfirmed = value;

					// Both branches act on SelectedCycler, so the selection has to be set before
					// confirming and still set when revoking.
					if (cyclerSelectionConfirmed)
					{
						ConfirmCyclerLoading();
					}
					else
					{
						RevokeCyclerLoading();
					}

					OnPropertyChanged("IsCyclerSelectionConfirmed");
				}
			}
		}

		public string WorklistName
		{
			get { return setupRunController.CurrentWorklist.Name; }
		}

		public string WorklistRotorType
		{
			get { return setupRunController.CurrentWorklist.RotorType; }
		}

		public string WorklistTalriTroAsResultFile
		{
			get
			{
				// An empty or null result file name shows a placeholder label instead of a blank
				// field.
				if (string.IsNullOrEmpty(setupRunController.CurrentWorklist.TalriTroAsResultFile))
					return Labels.RunCheckQsasResultFileEmpty_lbl;
				return setupRunController.CurrentWorklist.TalriTroAsResultFile;
			}
		}

		public int WorklistFreePositions
		{
			get { return setupRunController.CurrentWorklist.NumberOfFreeTubePositions; }
		}

		public string WorklistReactionVolume
		{
			get { return setupRunController.CurrentWorklist.ReactionVolume; }
		}

		/// <summary>
		/// Shows the creation moment in local time as short date and short time, followed by the
		/// author.
		/// </summary>
		public string WorklistCreationDate
		{
			get { return setupRunController.CurrentWorklist.CreationDate.ToLocalTime().ToShortDateString() + " " + setupRunController.CurrentWorklist.CreationDate.ToLocalTime().ToShortTimeString() + " " + setupRunController.CurrentWorklist.Author; }
		}

		public string WorklistModificationDate
		{
			get { return setupRunController.CurrentWorklist.ModificationDate.ToLocalTime().ToShortDateString() + " " + setupRunController.CurrentWorklist.ModificationDate.ToLocalTime().ToShortTimeString() + " " + setupRunController.CurrentWorklist.UserThatModified; }
		}

		public string WorklistLastUsageDate
		{
			get
			{
			    string result = string.Empty;
                // A worklist that was never used has no last-used date, so an empty string is
                // shown.
                if (setupRunController.CurrentWorklist.LastUsedDate.HasValue)
                {
                    return setupRunController.CurrentWorklist.LastUsedDate.Value.ToLocalTime().ToShortDateString() + " " + setupRunController.CurrentWorklist.LastUsedDate.Value.ToLocalTime().ToShortTimeString() + " " + setupRunController.CurrentWorklist.UserThatUsedLast;
                }
                else return result;
			}
			
		}

		public string RunCheckViewHeader
		{
			// Formats the header with the current UI culture and the worklist name.
			get { return StringFormatter.Format(CultureInfo.CurrentUICulture, Labels.RunCheckViewHeader, setupRunController.CurrentWorklist.Name); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called first in the constructor so the command properties are never null when the view
		/// binds.
		/// </summary>
		private void CreateLocalCommands()
		{
			SetDefaultExperimentNameCommand = new RalsatraCommand(this, OnSetDefaultExperimentNameCommand, OnSetDefaultExperimentNameCommandCanExecute);
			ViewSampleDetailsCommand = new RalsatraCommand(this, OnViewSampleDetailsCommand, OnViewSampleDetailsCommandCanExecute);
            KitInformationCommand = new RalsatraCommand(this, OnKitInformationCommand, OnKitInformationCommandCanExecute);
			// Starting a run shows a wait cursor while OnStartRun runs synchronously; the run
			// itself continues on a background task.
			StartRun = new RalsatraCommand(this, OnStartRun, OnStartRunCanExecute) { SetWaitCursorDuringExecution = true };
			CancelCommand = new RalsatraCommand(this, OnCancelCommand, OnCancelCommandCanExecute);
            PrintWorklistCommand = new RalsatraCommand(this, OnPrintWorklistCommand, OnPrintWorklistCommandCanExecute);

			AttachRingCommand = new RalsatraParameterCommand<CyclerTO>(this, OnAttachRingCommand, OnAttachRingCommandCanExecute);
			SelectCyclerCommand = new RalsatraParameterCommand<CyclerTO>(this, OnSelectCyclerCommand, OnSelectCyclerCommandCanExecute);
		}

		/// <summary>
		/// Re-raises CanExecute for the five parameterless commands whose availability depends on
		/// runCheckActive or IsPageValid.
		/// </summary>
		protected override void ReevaluateCommandsCanExecute()
		{
			base.ReevaluateCommandsCanExecute();

			SetDefaultExperimentNameCommand.RaiseCanExecuteChanged();
			ViewSampleDetailsCommand.RaiseCanExecuteChanged();
			StartRun.RaiseCanExecuteChanged();
			CancelCommand.RaiseCanExecuteChanged();
            PrintWorklistCommand.RaiseCanExecuteChanged();
		}

		#region Commands

		//SetDefaultExperimentName

		public RalsatraCommand SetDefaultExperimentNameCommand { get; private set; }

		public RalsatraCommand KitInformationCommand { get; private set; }
		
		private void OnSetDefaultExperimentNameCommand(EmptyCommandArgument obj)
		{
			ExperimentName = setupRunController.CreateDefaultExperimentName();
		}

        /// <summary>
        /// Regenerating the name is blocked while a run start is pending.
        /// </summary>
        private bool OnSetDefaultExperimentNameCommandCanExecute(EmptyCommandArgument obj)
        {
            return !runCheckActive;
        }			
		
		//ViewSampleDetails

		public RalsatraCommand ViewSampleDetailsCommand { get; private set; }

		/// <summary>
		/// Opens the sample details dialog for the current worklist as a separate dialog.
		/// </summary>
		private void OnViewSampleDetailsCommand(EmptyCommandArgument obj)
		{
			var viewModel = Container.Resolve<ISampleDetailsViewModel>();			
			viewModel.Initialize(setupRunController.CurrentWorklist.WorklistId);
			viewModel.ShowDialog();
		}

		private bool OnViewSampleDetailsCommandCanExecute(EmptyCommandArgument obj)
		{
            return !runCheckActive;
		}

		//KitInformation
       
		private void OnKitInformationCommand(EmptyCommandArgument obj)
		{
            // The dialog comes from the plugin owning the selected assay summary's PluginKey,
            // which PopulateAssaySummaryList assigned.
            assayKitInformationDialog = pluginManager.Resolve<IPluginAssayKitInformationDialog>(SelectedWorklistAssay.PluginKey);
            assayKitInformationDialog.ShowDialog(SelectedWorklistAssay);
		}

        private bool OnKitInformationCommandCanExecute(EmptyCommandArgument obj)
        {
			return true;
		}

        //PrintWorklistReport

        public RalsatraCommand PrintWorklistCommand { get; private set; }

        /// <summary>
        /// Report generation is asynchronous. The handler subscribes to the completion event before
        /// starting generation, so the result is not missed, and the handler removes itself when it
        /// runs.
        /// </summary>
        private void OnPrintWorklistCommand(EmptyCommandArgument obj)
        {
            if (WorklistName != null)
            {
                Container.Resolve<IEventAggregator>().GetEvent<WorklistReportGenerationCompletedEvent>().Subscribe(OnWorklistReportGenerationCompletedEvent);
				busyDialog.Show(Resources.Messages.DocumentGenerationInProgress);

				// The full target path is kept in a field because the completion handler saves the
				// PDF there. The generator receives only the file name.
				reportPath = Container.Resolve<IGetWorklistReportPathService>().GetReportPath(WorklistName);
				Container.Resolve<IWorklistReportGenerationService>().GenerateWorklistReportAsync(new ServiceHandle(), WorklistName, applicationMode, Path.GetFileName(reportPath));
			}
        }

        private bool OnPrintWorklistCommandCanExecute(EmptyCommandArgument obj)
        {
			return !runCheckActive;
		}
	  

		//StartRun

		public RalsatraCommand StartRun { get; private set; }

		/// <summary>
		/// CanStartRun checks whether the stored worklist can still be executed, and the experiment
		/// name is validated again. The controller then starts the run on a background task. The
		/// outcome arrives through ProcessStartedEvent or StartRunFailedEvent, and the handler for
		/// either one removes both subscriptions.
		/// </summary>
		private void OnStartRun(EmptyCommandArgument obj)
		{
			if (!CanStartRun())
			{
                Container.Resolve<IErrorDialogViewModel>().ShowError(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheck_RunCannotBeStarted_msg),
															   Messages.Error);
			}

            else
            {
                var results = new ValidationResults();
                // Re-validated at start time because the name may have stopped being valid since
                // it was entered.
                ValidateExperimentName(results);

                if (results.Count == 0)
                {
                    // Subscribed before the task starts so that a fast success or failure event
                    // cannot arrive unheard.
                    eventAggregator.GetEvent<ProcessStartedEvent>().Subscribe(OnStartRunSuccessful);
                    eventAggregator.GetEvent<StartRunFailedEvent>().Subscribe(OnStartRunFailed);

                    // Disables every command until one of the two outcome handlers resets the
                    // flag.
                    runCheckActive = true;
                    ReevaluateCommandsCanExecute();

                    Task.Factory.StartNew(setupRunController.StartRun);
                    busyDialog.Show(Ident.Setup.Resources.Messages.RunCheck_StartRunInProgress_msg);
                }
                else
                {
                    var message = new RalsatraMessage(ErrorMessages.MessageKeys.SetupRunController_Exception_ExperimentNotValidAnymore_lbl);
                    Container.Resolve<IErrorDialogViewModel>().ShowError(message, Ident.Setup.Resources.Messages.Error);
                    // Invalidate the ExperimentName with firing property changed to update
                    // the UI.
                    OnPropertyChanged("ExperimentName");
                    // Forces the message list and, through it, the page validity to be rebuilt
                    // with the experiment name error included.
                    OnPropertyChanged("RunCheckMessages");
                    ReevaluateCommandsCanExecute();
                }
            }

			// Logged on every path, whether the run was refused, started, or blocked by the name
			// check.
			WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page3_Execute, WorklistName));
		}

		/// <summary>
		/// Requires a valid page and no pending start, so a second click cannot start another run.
		/// </summary>
		private bool OnStartRunCanExecute(EmptyCommandArgument obj)
		{
		    return IsPageValid && !runCheckActive;
		}			
		
		//Cancel

		public RalsatraCommand CancelCommand { get; private set; }

		/// <summary>
		/// Returns to the worklist manager, then releases this worklist's lock.
		/// </summary>
		private void OnCancelCommand(EmptyCommandArgument obj)
		{
			eventAggregator.GetEvent<RequestOpenWorklistManagerEvent>().Publish(EmptyEventArgument.Empty);
			lockingService.ReleaseLockAndFinalizeLockService(setupRunController.CurrentWorklist.WorklistId);
			WorkflowLog(new RalsatraMessage(LogMessages.MessageKeys.WorklistSetup_Page3_Cancel, WorklistName));
		}

		private bool OnCancelCommandCanExecute(EmptyCommandArgument obj)
		{
            return !runCheckActive;
		}

		//AttachRing

		public RalsatraParameterCommand<CyclerTO> AttachRingCommand { get; private set; }

		/// <summary>
		/// Toggles the ring-loaded flag of the given cycler and mirrors it into
		/// IsCyclerSelectionConfirmed. The confirm or revoke triggered there acts on
		/// SelectedCycler, not on the parameter.
		/// </summary>
		private void OnAttachRingCommand(CyclerTO cycler)
		{
			if (cycler != null)
			{
				cycler.LoadingConfirmed = !cycler.LoadingConfirmed;
				IsCyclerSelectionConfirmed = cycler.LoadingConfirmed;
				OnPropertyChanged("IsPageValid");
			}
		}

		private bool OnAttachRingCommandCanExecute(CyclerTO cycler)
		{
            return !runCheckActive;
		}

		//SelectCycler

		public RalsatraParameterCommand<CyclerTO> SelectCyclerCommand { get; private set; }

		/// <summary>
		/// Clears the Selected flag on every cycler first, so at most one cycler in the list ends
		/// up marked as selected.
		/// </summary>
		private void OnSelectCyclerCommand(CyclerTO cycler)
		{
			ResetCyclerSelection();

			if (cycler != null)
			{
			    cycler.Selected = true;
			}
		}

		private bool OnSelectCyclerCommandCanExecute(CyclerTO cycler)
		{
            if (runCheckActive)
            {
                return false;
            }
            // A null cycler is allowed when no run is pending, and selecting it just clears all
            // Selected flags.
            if (cycler == null || cycler.IsSelectable)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Clearing the confirmation revokes the loading of the currently selected cycler, and the
		/// flags are then cleared on every cycler.
		/// </summary>
		private void ResetLoadingConfirmation()
		{
			IsCyclerSelectionConfirmed = false;

            foreach (var cyclerTO in availableCyclers)
            {
                cyclerTO.LoadingConfirmed = false;
            }
		}

		private void ResetCyclerSelection()
		{
            foreach (var cyclerTO in availableCyclers)
            {
                cyclerTO.Selected = false;
            }
		}

		#endregion

		/// <summary>
		/// RunCheckMessages is raised before IsPageValid so that the message list is rebuilt before
		/// validity counts its errors. The commands are then re-evaluated against the new state.
		/// </summary>
		private void RaisePropertyChangedForCyclerStateProperties()
		{
			OnPropertyChanged("RunCheckMessages");
			OnPropertyChanged("IsPageValid");
			ReevaluateCommandsCanExecute();
		}

		#region Events

		/// <summary>
		/// Updates the matching cycler from an instrument state change. A serial number not in the
		/// list is only logged. For the selected cycler, three transitions matter.
		/// InitializationPassed to ActionPossible reapplies the selection. RingAttached to
		/// ActionPossible revokes a confirmed loading. Disconnected or InitializationRequired drops
		/// the Selected flag and any confirmation. The page state is then re-raised for every known
		/// cycler.
		/// </summary>
		private void OnInstrumentStateChangedEvent(InstrumentStateChangedEventArgs args)
		{
		    var cycler = SelectableCyclerList.FirstOrDefault(selectableCycler => selectableCycler.SerialNumber == args.SerialNumber);

            if (cycler == null)
		    {
                logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Communication, new RalsatraMessage(LogMessages.MessageKeys.RunCheckView_StateChangeNotActivatedCycler, args.SerialNumber, args.State.ToString()));
                return;
            }

		    InstrumentState? cyclerStateOld = cycler.CyclerState;

		    // The old state was captured above because the transitions below compare old against
		    // new.
		    cycler.CyclerState = args.State;
		    // Loading counts as confirmed exactly when the instrument reports its ring attached;
		    // any other state clears it.
		    cycler.LoadingConfirmed = args.State == InstrumentState.RingAttached;

		    if (cycler == SelectedCycler)
		    {
                // Cycler has been selected for run again
                if (cycler.CyclerState == InstrumentState.ActionPossible
                    && cyclerStateOld == InstrumentState.InitializationPassed)
		        {
                    // Going through InternSetSelectedCycler resets all loading confirmations and
                    // marks the cycler as Selected again, even though it is the same instance.
                    InternSetSelectedCycler(cycler);
                }
                // Cycler has been released
                else if (cycler.CyclerState == InstrumentState.ActionPossible
                    && cyclerStateOld == InstrumentState.RingAttached)
                {
                    if (cyclerSelectionConfirmed)
                    {
                        IsCyclerSelectionConfirmed = false;
                        logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Communication, new RalsatraMessage(LogMessages.MessageKeys.RunCheckView_StateChangeOfConfirmedCycler, args.SerialNumber, args.State.ToString()));
                    }
                }
                // Selected cycler has been disconnected or activated for a different worklist
                else if (cycler.CyclerState == InstrumentState.Disconnected || cycler.CyclerState == InstrumentState.InitializationRequired)
                {
                    cycler.Selected = false;

                    if (cyclerSelectionConfirmed)
                    {
                        IsCyclerSelectionConfirmed = false;
                        logger.Log(RalsatraLogLevel.Info, RalsatraLogCategory.Communication, new RalsatraMessage(LogMessages.MessageKeys.RunCheckView_StateChangeOfConfirmedCycler, args.SerialNumber, args.State.ToString()));
                    }
                }
            }

			RaisePropertyChangedForCyclerStateProperties();
		}

		#endregion

		#region Selfvalidations

		/// <summary>
		/// Auto-selects a cycler when the choice is unambiguous. CheckNumberOfAvailableCyclers runs
		/// first because it computes the compatibility flags read below.
		/// </summary>
		private void SetInitialCyclerSelection()
		{
			// Exactly one usable cycler exists. It is chosen only if it is in the ActionPossible
			// state. A lone usable cycler in the RingAttached state is counted but not chosen, so
			// the selection ends up null.
			if (CheckNumberOfAvailableCyclers() == 1)
			{
				foreach (var cycler in availableCyclers)
				{
                    if (cycler.CyclerState == InstrumentState.ActionPossible 
                        && cycler.CyclerOpticalConfigurationCompatibility 
                        && cycler.CyclerDistributionChannelCompatibility
                        && cycler.CyclerTypeCompatibility)
					{
						SelectedCycler = cycler;
						return;
					}
				}
			}
			else
			{
				// With zero or several usable cyclers, a single preferred cycler that is ready and
				// compatible is chosen. Two preferred cyclers, for example, leave the choice to
				// the user.
				var preferredCycler =
					availableCyclers.Where(cycler => cycler.IsPreferred);
				if (preferredCycler.Count() == 1 &&
					preferredCycler.First().CyclerState == InstrumentState.ActionPossible &&
					preferredCycler.First().CyclerOpticalConfigurationCompatibility &&
                    preferredCycler.First().CyclerDistributionChannelCompatibility 	&&
                    preferredCycler.First().CyclerTypeCompatibility)
				{
					SelectedCycler = preferredCycler.First();
					return;
				}
			}
			SelectedCycler = null;
		}

		/// <summary>
		/// When no cycler is connected: Show an information to warn the user.
		/// </summary>
		private void UpdateMessages()
		{
			// The availability count also refreshes the compatibility flags, so later checks in
			// the same rebuild see current values.
			if (CheckNumberOfAvailableCyclers() == 0)
			{
				messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_NoAvailableCyclers_msg)));
			}
			else
			{
				if (selectedCycler == null)
				{	
					messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_NoCyclerSelected_msg)));
				}
			}
		}

		/// <summary>
		/// Check of the selected cycler
		/// </summary>
		private void UpdateMessagesCyclerSelection()
		{
			// Builds the messages for the selected cycler. An empty position stops at one error. A
			// cycler outside the ActionPossible and RingAttached states gets a not-released or
			// not-available error. A ready cycler gets an optical incompatibility error, or a
			// prompt to confirm the ring when type and distribution channel fit. Verification and
			// type checks then run for every selected cycler with a serial number.
			if (SelectedCycler == null)
			{
				return;
			}
			
			if (string.IsNullOrEmpty(SelectedCycler.SerialNumber))
			{
				messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_EmptyCyclerPosition_msg)));
				return;
			}

			// InstrumentBusy gets its own message; every other non-ready state is reported as not
			// available.
			if (SelectedCycler.CyclerState != InstrumentState.RingAttached
				&& SelectedCycler.CyclerState != InstrumentState.ActionPossible)
			{
				if (SelectedCycler.CyclerState == InstrumentState.InstrumentBusy)
				{
					messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_CyclerNotReleased_msg)));
				}
				else
				{
					messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_CyclerNotAvailable_msg)));
				}
			}
			else
			{	
				// Information "Attach Ring" if Cycler is ready for run start					
					if (!SelectedCycler.CyclerOpticalConfigurationCompatibility)
					{
						messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_OpticalConfigurationIncompatibility_msg)));
					}
					else
					{
						// The confirmation prompt is omitted when the distribution channel or type
						// is incompatible, since CheckCyclerTypeCompatibility reports those cases.
						if ((!SelectedCycler.LoadingConfirmed
							|| SelectedCycler.CyclerState != InstrumentState.RingAttached)
								&& SelectedCycler.CyclerDistributionChannelCompatibility
								&& SelectedCycler.CyclerTypeCompatibility)
						{
							messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_ConfirmCyclerSelection_msg)));
						}
					}
				}

			CheckNextVerificationDate();
			CheckCyclerTypeCompatibility();
            }

        /// <summary>
        /// Adds at most one error per kind for the selected cycler: a restricted distribution
        /// channel that excludes it, and a cycler type that fits no assay. Both checks loop over
        /// every assay profile.
        /// </summary>
        private void CheckCyclerTypeCompatibility()
	    {
            foreach (AssayProfile ap in assayProfiles)
            {
                if (ap.RestrictDistributionChannel &&
                    ap.AllowedDistributionChannels != null &&
                    !ap.AllowedDistributionChannels.Contains(SelectedCycler.DistributionChannel))
                {
                    var message = new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_IncompatibleDistChannelCyclerSelection_msg));
                    if (!messageItems.Contains(message)) messageItems.Add(message);
                }

                // The type check passes if the cycler type contains all allowed bits or lies
                // within them. For example, allowed 011 with type 001 passes because the AND gives
                // 001, equal to the type. Allowed 001 with type 011 passes because the AND gives
                // 001, equal to the allowed value. Allowed 010 with type 001 gives 000 and fails
                // both tests.
                bool isAssayAllDeviceTypes = ((ap.AllowedCyclerType & SelectedCycler.CyclerType) == ap.AllowedCyclerType);
                bool isCyclerXT = ((ap.AllowedCyclerType & SelectedCycler.CyclerType) == SelectedCycler.CyclerType);

                if (!(isAssayAllDeviceTypes || isCyclerXT))
                {
                    var message = new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_IncompatibleCyclerTypeCyclerSelection_msg, SelectedCycler.EnumCyclerType));
                    if (!messageItems.Contains(message)) messageItems.Add(message);
                }
            }
        }

		/// <summary>
		/// Nothing is reported when no verification date is set.
		/// </summary>
		private void CheckNextVerificationDate()
		{
			if (SelectedCycler.NextVerification != null)
			{
				if (SelectedCycler.NextVerification > dateTime.Today)
				{
					// Days counts whole days from today. A verification 10 days ahead yields 10,
					// and a fractional 2.5 days yields 2.
					var daysToNextVerification = (SelectedCycler.NextVerification.Value).Subtract(dateTime.Today).Days;
					messageItems.Add(new InfoMessageItem(new RalsatraMessage(Messages.MessageKeys.RunCheckInfoMessage_CyclerNextVerification_msg, daysToNextVerification)));
				}
				else
				{
					// A date of today or earlier counts as overdue. The setting decides whether
					// that blocks the page with an error or only informs.
					if (disableUncalibratedCyclers)
					{
						messageItems.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessages.MessageKeys.RunCheckInfoMessage_CyclerNextVerificationOverdue_Error_msg)));
					}
					else
					{
						messageItems.Add(new InfoMessageItem(new RalsatraMessage(Messages.MessageKeys.RunCheckInfoMessage_CyclerNextVerificationOverdue_Info_msg)));
					}
				}
			}
		}

        /// <summary>
        /// Asks each collected plugin for messages about the preferred cyclers, then appends them
        /// after removing duplicates with Distinct.
        /// </summary>
        private void UpdateMessagesForPreferredCyclers()
        {
            // Combine all available messages from all active plugins
            var messageKeyList = new List<MessageItem>();
            foreach (var key in PluginKeys)
            {
                var cyclerSelection =
                    pluginManager.Resolve<ICyclerSelectionHintService>(key);
                messageKeyList.AddRange(cyclerSelection.GetPreferredCyclersMessages(PreferredCyclerList));
            }

            if (messageKeyList.Count() != 0)
            {
                // Create a copy of the list but exclude duplicate MessageKeys
                messageItems.AddRange(messageKeyList.Distinct().ToList());
            }
        }


		/// <summary>
		/// In case of "Attach Ring" confirmation effectively persist the cycler configuration to the worklist.
		/// </summary>
		private void ConfirmCyclerLoading()
		{
			// Only a selected cycler with a serial number is confirmed. The serial number and
			// cycler type go to the controller, and the loading is confirmed in the cycler
			// management.
			if (SelectedCycler != null && !string.IsNullOrEmpty(SelectedCycler.SerialNumber))
			{
			    logger.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Device, new RalsatraMessage(LogMessages.MessageKeys.RunCheckView_CyclerLoadingConfirmed, SelectedCycler.CyclerName, SelectedCycler.SerialNumber));

				setupRunController.SetInstrumentSerialNumber(SelectedCycler.SerialNumber);
				setupRunController.SetInstrumentCyclerType(SelectedCycler.CyclerType);
				connectedCyclerManagement.ConfirmInstrumentLoading(SelectedCycler.SerialNumber);
			}
		}

		/// <summary>
		/// Revokes the instrument loading confirmation
		/// </summary>
		private void RevokeCyclerLoading()
		{
			if (SelectedCycler == null)
			{
				return;
			}
            
            logger.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Device, new RalsatraMessage(LogMessages.MessageKeys.RunCheckView_CyclerLoadingRevoked, SelectedCycler.CyclerName, SelectedCycler.SerialNumber));

			// The controller's instrument serial number is cleared to an empty string, and the
			// cycler management revokes the loading for the cycler.
			setupRunController.SetInstrumentSerialNumber(string.Empty);
			connectedCyclerManagement.RevokeInstrumentLoading(SelectedCycler.SerialNumber);
		}

		/// <summary>
		/// Counts cyclers that are ready (ActionPossible or RingAttached), have a serial number,
		/// and pass all three compatibility checks. As a side effect, it recomputes those flags for
		/// every ready cycler; other cyclers keep their earlier flag values.
		/// </summary>
		public int CheckNumberOfAvailableCyclers()
		{
			var availableCyclerCount = 0;
            
			foreach (var cyclerTo in SelectableCyclerList)
			{
				if (cyclerTo.CyclerState == InstrumentState.ActionPossible 
                    || cyclerTo.CyclerState == InstrumentState.RingAttached)
				{
					if (!string.IsNullOrEmpty(cyclerTo.SerialNumber))
					{
						CheckCyclerOpticalChannelCompatibility(cyclerTo);
                        CheckCyclerDistributionChannelCompatibility(cyclerTo);
                        CheckCyclerTypeCompatibility(cyclerTo);
                        if (cyclerTo.CyclerOpticalConfigurationCompatibility && 
                            cyclerTo.CyclerDistributionChannelCompatibility && 
                            cyclerTo.CyclerTypeCompatibility)
						{
							availableCyclerCount++;
						}
					}
				}
			}
			return availableCyclerCount;
		}

        /// <summary>
        /// A cycler is compatible only if its type bits lie within every assay profile's allowed
        /// types. The first failing profile sets the flag to false and stops. With no profiles, the
        /// flag ends up true.
        /// </summary>
        private void CheckCyclerTypeCompatibility(CyclerTO cycler)
        {
            foreach (AssayProfile ap in assayProfiles)
            {
                // This per-cycler test uses only the subset condition. The message check above
                // also accepts a type that covers all allowed bits.
                if ((ap.AllowedCyclerType & cycler.CyclerType) != cycler.CyclerType)
                {
                    cycler.CyclerTypeCompatibility = false;
                    return;
                }
            }
            cycler.CyclerTypeCompatibility = true;
        }

        /// <summary>
        /// Each assay profile restricting the distribution channel must list the cycler's channel.
        /// Unrestricted profiles are skipped, so no profiles at all means compatible.
        /// </summary>
        private void CheckCyclerDistributionChannelCompatibility(CyclerTO cycler)
        {
            foreach (AssayProfile ap in assayProfiles)
            {
                if (ap.RestrictDistributionChannel &&
                    !ap.AllowedDistributionChannels.Contains(cycler.DistributionChannel))
                {
                    cycler.CyclerDistributionChannelCompatibility = false;
                    return;
                }
            }
            cycler.CyclerDistributionChannelCompatibility = true;
        }

        /// <summary>
        /// Decides optical compatibility in order. A cycler without a verification entry or with a
        /// failed verification is incompatible. Without a worklist restriction, every verified
        /// cycler passes. With a restriction, the cycler's optical configuration id must be among
        /// the allowed ids.
        /// </summary>
        private void CheckCyclerOpticalChannelCompatibility(CyclerTO cycler)
	    {
            bool isValid;

            if (!verifiedOpticalConfigurations.TryGetValue(cycler.SerialNumber, out isValid))
            {
                cycler.CyclerOpticalConfigurationCompatibility = false;
                return;
            }
            if (!isValid)
            {
                cycler.CyclerOpticalConfigurationCompatibility = false;
                return;
            }

            // No optical restriction configured, all cycler are available
            if (!setupRunController.CurrentWorklist.IsOpticalConfigurationRestricted)
            {
                cycler.CyclerOpticalConfigurationCompatibility = true;
                return;
            }

            if (setupRunController.AllowedOpticalConfigurationIds.Contains(cycler.OpticalConfigurationId))
            {
                cycler.CyclerOpticalConfigurationCompatibility = true;
                return;
            }

            cycler.CyclerOpticalConfigurationCompatibility = false;
		}

        /// <summary>
        /// Check if the current worklist required optical configuration matches the cycler optical configuration.
        /// </summary>
        private void CheckWorklistOpticalConfiguration(string serialNumber, int opticalConfiguration, IEnumerable<ChannelSetup> channelSetups)
        {
            // Empty positions get no dictionary entry, so CheckCyclerOpticalChannelCompatibility
            // later treats them as incompatible.
            if (string.IsNullOrWhiteSpace(serialNumber))
            {
                return;
            }

            var emittorNames = new List<string>();
            var detectorNames = new List<string>();


            // An unknown optical configuration id is recorded as not verified.
            var cyclerConfiguration = Container.Resolve<IOpticalConfigurationRepository>().GetOpticalConfigurationByOpticalId(opticalConfiguration);
            if (cyclerConfiguration == null)
            {
                verifiedOpticalConfigurations.Add(serialNumber, false);
                return;
            }
            
            detectorNames.AddRange(cyclerConfiguration.Detectors.Select(de => de.Name));
            emittorNames.AddRange(cyclerConfiguration.Emittors.Select(em => em.Name));
            // Each channel setup must find both its emitter and its detector by name. The first
            // miss records false and stops. With no channel setups at all, the cycler is recorded
            // as verified.
            foreach (var cs in channelSetups)
            {
                // The name is the concatenation of source and unit. For example, source E with
                // unit 2 must match an emitter named E2.
                var sourceAndValue = cs.Source + cs.SourceUnit;
                if (!emittorNames.Contains(sourceAndValue))
                {
                    verifiedOpticalConfigurations.Add(serialNumber, false);
                    return;
                }
                var detectorAndValue = cs.Detector + cs.DetectorUnit;
                if (!detectorNames.Contains(detectorAndValue))
                {
                    verifiedOpticalConfigurations.Add(serialNumber, false);
                    return;
                }
            }

            verifiedOpticalConfigurations.Add(serialNumber, true);

        }

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All other exceptions are handled the same way.")]
		private void OnWorklistReportGenerationCompletedEvent(WorklistReportGenerationCompletedArgs args)
		{
			// Unsubscribing first means each print request is handled once, and repeated prints do
			// not pile up handlers.
			Container.Resolve<IEventAggregator>().GetEvent<WorklistReportGenerationCompletedEvent>().Unsubscribe(OnWorklistReportGenerationCompletedEvent);

			// On a generation error, the busy dialog is closed and the error logged. Persistence
			// failures are rethrown wrapped in a new PersistenceException; other errors show a
			// generic report failure.
			if (args.Error != null)
			{
				busyDialog.Close();

				logger.Log(RalsatraLogCategory.Application, args.Error);

				if (args.Error.IsOrContainsExceptionOfType<PersistenceException>())
				{
					throw new PersistenceException(new FixedValueRalsatraMessage(TechnicalMessages.Persistence_Error), args.Error);
				}

				var message = new RalsatraMessage(ErrorMessages.MessageKeys.FailedToGenerateReport);
				Container.Resolve<IErrorDialogViewModel>().ShowError(message, Messages.Error);
			}
			else
			{
                // The report is rendered to PDF bytes, then saved to reportPath and previewed.
                // Rendering failures of the framework's exception type close the dialog and are
                // shown, or rethrown if persistence related. Save or preview failures are logged
                // and shown, never rethrown.
                byte[] basePdf = null;
                try
                {
                    basePdf = Container.Resolve<IReportRenderer>().RefreshReport(args.DataSources, args.ReportStream);
                    busyDialog.Close();
                }
                catch (RalsatraException e)
                {
                    busyDialog.Close();
                    if (e.IsOrContainsExceptionOfType<PersistenceException>())
                    {
                        throw;
                    }
                    Container.Resolve<IErrorDialogViewModel>().ShowError(e.MessageWrapper, Messages.Error);
                    return;
                }
                try
				{
					// The PDF is written with the user and owner passwords taken from
					// SystemConstantsService, and then opened for preview from the same path.
					Container.Resolve<IReportHelperService>().SavePdf(basePdf, reportPath, SystemConstantsService.PdfUserPassword, SystemConstantsService.PdfOwnerPassword);
                    Container.Resolve<IReportHelperService>().PreviewReport(reportPath);
                }
				catch (RalsatraException exception)
				{
					logger.Log(RalsatraLogCategory.Application, exception);
                    Container.Resolve<IErrorDialogViewModel>().ShowError(exception.MessageWrapper, Messages.Error);
				}
				catch (Exception e)
				{
                    var message = new RalsatraMessage(ErrorMessages.MessageKeys.FailedToGenerateReport);
                    logger.Log(RalsatraLogCategory.Application, e);
                    Container.Resolve<IErrorDialogViewModel>().ShowError(message, Messages.Error);
                }
			}
		}

        private void WorkflowLog(RalsatraMessageBase msg)
        {
            logger.Log(RalsatraLogLevel.Debug, RalsatraLogCategory.Application, msg);
        }

		/// <summary>
		/// Loads the current worklist inside a unit of work and asks the validation service whether
		/// it can be executed. First assumes the service returns at least one entry for the single
		/// worklist passed in.
		/// </summary>
		private bool CanStartRun()
		{
		    bool canExecuteWorklist;
			var worklistValidationService = Container.Resolve<IWorklistValidationService>();
			var worklistRepository = Container.Resolve<IWorklistRepository>();

			using (Container.Resolve<IUnitOfWorkFactory>().Create())
			{
				var currentWorklist = worklistRepository.GetById(worklistId);

				var worklistTOs = worklistValidationService.GetValidatedWorklists(new[] { currentWorklist });
				canExecuteWorklist = worklistValidationService.CanExecuteWorklist(worklistTOs.First());
			}
            return canExecuteWorklist;
		}

		protected override bool IsValidationActive()
		{
			return true;
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "All other exceptions are handled the same way.")]
		[SelfValidation]
		public void ValidateExperimentName(ValidationResults results)
		{
			// Any exception from the controller's validation is swallowed, leaving results
			// unchanged. A persistence exception is rethrown later through the dispatcher, so it
			// surfaces on the UI thread instead of inside the validation run.
			try
			{
				results.AddAllResults(setupRunController.ValidateExperimentName(ExperimentName));
			}
			catch (Exception ex)
			{
				if (ex.IsOrContainsExceptionOfType<PersistenceException>())
				{
					dispatcher.BeginInvoke(new Action(() => { throw ex; }));
				}
			}
		}

	    /// <summary>
	    /// Internal implementation of the SelectedCycler property
	    /// </summary>
        /// <param name="cycler">The cycler to set or reset</param>
        private void InternSetSelectedCycler(CyclerTO cycler)
	    {
	        // Must run before the field changes: the revoke it triggers targets the old selection,
	        // and it then clears LoadingConfirmed on every cycler.
	        ResetLoadingConfirmation();

            selectedCycler = cycler;

			OnPropertyChanged("SelectedCyclerSerialNumber");
			OnPropertyChanged("SelectedCyclerOpticalConfiguration");
			OnPropertyChanged("SelectedCyclerType");
			RaisePropertyChangedForCyclerStateProperties();
			OnPropertyChanged("SelectedCycler");
		    OnPropertyChanged("IsCyclerEntrySelected");

		    // Marks the new cycler as Selected through the command logic. A null cycler clears all
		    // Selected flags, and while a run start is pending the flags stay as they are.
		    if (OnSelectCyclerCommandCanExecute(selectedCycler))
		    {
		        OnSelectCyclerCommand(selectedCycler);
		    }
        }
		#endregion Validations

		#region private void methods

		#region Worklist operation mode relatied - do operationes

		/// <summary>
		/// Must be called before activation. The worklist id drives every repository load, and the
		/// session mode is passed to report generation.
		/// </summary>
		public void Initialize(int worklistId)
		{
			setupRunController.Initialize(worklistId);
			this.worklistId = worklistId;
			applicationMode = Container.Resolve<ISessionController>().CurrentSession.Mode;
		}

		#endregion

		#endregion

		/// <summary>
		/// Handles the success event for the selected cycler. It stops listening, re-enables the
		/// commands, and announces the run. It then navigates to the cycler, closes the wizard,
		/// releases the worklist lock and updates the stored worklist.
		/// </summary>
		private void OnStartRunSuccessful(ProcessStartedArguments args)
		{
			// ProcessStartedEvent may report other instruments. Those events are ignored and the
			// subscriptions stay in place until this cycler's event arrives.
			if (args.InstrumentSerialNumber != SelectedCycler.SerialNumber)
			{
				return;
			}

			eventAggregator.GetEvent<ProcessStartedEvent>().Unsubscribe(OnStartRunSuccessful);
			eventAggregator.GetEvent<StartRunFailedEvent>().Unsubscribe(OnStartRunFailed);
			busyDialog.Close();

			runCheckActive = false;
			ReevaluateCommandsCanExecute();

			eventAggregator.GetEvent<RunCheckStartRunNotifyEvent>().Publish(args.InstrumentSerialNumber);
			eventAggregator.GetEvent<EnvironmentNavigationRequestEvent>().Publish(new EnvironmentNavigationRequestEventArgs(SelectedCycler.SerialNumber));
			eventAggregator.GetEvent<RequestDisposeSetupWizardEvent>().Publish(EmptyEventArgument.Empty);
			lockingService.ReleaseLockAndFinalizeLockService(setupRunController.CurrentWorklist.WorklistId);


            // Runs after the wizard has been asked to close and the lock released, as the last
            // step of a successful start.
            UpdateWorklistStatus();
        }

        /// <summary>
        /// Updates the stored worklist in one transaction. A user worklist gets the last-used time
        /// in UTC and the current user, and moves from ReadyForRun to Active. Default and autosave
        /// worklists are deleted. Other sources, or a worklist that no longer exists, change
        /// nothing, but the transaction is still committed.
        /// </summary>
        private void UpdateWorklistStatus()
        {
            var worklistRepository = Container.Resolve<IWorklistRepository>();

            using (IUnitOfWork uow = Container.Resolve<IUnitOfWorkFactory>().Create())
			{
				using (IGenericTransaction transaction = uow.StartTransaction())
				{
					Worklist modifiedWorklist = worklistRepository.GetByIdPrefetched(worklistId);

					if (modifiedWorklist != null)
					{
						if (modifiedWorklist.Source == WorklistSource.User) 
						{
							modifiedWorklist.LastUsedDate = dateTime.Now.ToUniversalTime();
							modifiedWorklist.LastUserName = Container.Resolve<ISessionController>().CurrentSession.CurrentUser.UserName;
							if (modifiedWorklist.WorklistRunStatus == WorklistRunStatus.ReadyForRun)
							{
								modifiedWorklist.WorklistRunStatus = WorklistRunStatus.Active;
							}
							worklistRepository.SaveOrUpdate(modifiedWorklist);
						}
						else if (modifiedWorklist.Source == WorklistSource.DefaultWorklist || modifiedWorklist.Source == WorklistSource.Autosave)
						{
							worklistRepository.Delete(modifiedWorklist);
						}
					}
					transaction.Commit();
				}
			}
		}
		
		/// <summary>
		/// Handles a failed start. It stops listening and re-enables the commands, then logs the
		/// exception. Persistence failures are rethrown before the audit entry is written. Any
		/// other failure is recorded in the audit trail with the experiment, worklist and cycler
		/// names, then shown to the user.
		/// </summary>
		private void OnStartRunFailed(Tuple<string, Exception> tuple)
		{
			eventAggregator.GetEvent<ProcessStartedEvent>().Unsubscribe(OnStartRunSuccessful);
			eventAggregator.GetEvent<StartRunFailedEvent>().Unsubscribe(OnStartRunFailed);
			busyDialog.Close();

			runCheckActive = false;
			ReevaluateCommandsCanExecute();

			logger.Log(RalsatraLogCategory.Device, tuple.Item2);

			if (tuple.Item2.IsOrContainsExceptionOfType<PersistenceException>())
			{
				throw tuple.Item2;
			}

			using (IUnitOfWork uow = Container.Resolve<IUnitOfWorkFactory>().Create())
			{
				using (IGenericTransaction transaction = uow.StartTransaction())
				{
					var message = new RalsatraMessage(LogMessages.MessageKeys.RunCheckViewModel_RunCouldNotBeStarted_adt, ExperimentName, WorklistName, SelectedCycler.CyclerName);
					Container.Resolve<IIdentAuditTrailLogger>().Log(AuditTrailContext.SetupPage3RunCheckRunCouldNotBeStarted, message);

					transaction.Commit();
				}
			}

			// Framework exceptions carry a localized message wrapper. Any other exception shows
			// its raw Message text.
			var ralsatraException = tuple.Item2 as RalsatraException;
			if (ralsatraException != null)
			{
				Container.Resolve<IErrorDialogViewModel>().ShowError(ralsatraException.MessageWrapper, Messages.WorklistError_Headline);
			}
			else
			{
                var message = new FixedValueRalsatraMessage(tuple.Item2.Message);
                Container.Resolve<IErrorDialogViewModel>().ShowError(message, Messages.WorklistError_Headline);
            }
		}

		#endregion
	}
}
