/*
 * View model for a modal dialog in which the user ticks sample tracks from a result file to add to
 * a worklist. Initialize must run before ShowDialog, because ShowDialog reads the track list to
 * attach a PropertyChanged handler to each track and to build the first messages. After that,
 * every change to a track's IsSampleSelected refreshes the tri-state select-all box, the Okay
 * command's enabled state and the list of info, warning and error messages. Both Okay and Close
 * detach the handlers before the dialog closes.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using static Ident.Setup.Resources.Messages;
using Ident.Setup.TransferObjects;
using Ralsatra.ApplicationFramework.Foundation.Utility;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;
using Microsoft.Practices.Unity;
using ErrorMessageKeys = Ident.Setup.Resources.ErrorMessages.MessageKeys;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    public class SelectSampleIdsViewModel : ModalDialogViewModelBase, ISelectSampleIdsViewModel
    {
        #region Private Members
        private TalriTroSPResultFileTO _talriTroSPResultFileTO;
        /// <summary>
        /// The number of free places; selecting more tracks than this disables Okay and adds an
        /// error message.
        /// </summary>
        private int _samples;
        /// <summary>
        /// Selection counts that match an entry here produce an overwrite warning that names the
        /// entry's 1-based position.
        /// </summary>
        private RalsatraObservableList<int> sampleIdIndexList;
        /// <summary>
        /// When set, the next write to SelectAllSamplesCheckBox is ignored and the flag is cleared.
        /// </summary>
        private bool _isSelectAllSamplesCheckBoxDirty = false;
        #endregion

        #region Constructor

        public SelectSampleIdsViewModel(
            IUnityContainer container,
            IDispatcher dispatcher,
            IComponentDispatcher componentDispatcher) : base(container, dispatcher, componentDispatcher)
        {
            // Built here so OkayCommand exists before bindings or ReevaluateCommandsCanExecute use
            // it.
            CreateLocalCommands();
            DisplayName = "Select Sample IDs to add to worklist";
        }

        /// <summary>
        /// Stops listening to the samples and closes the dialog.
        /// </summary>
        /// <param name="result"></param>
        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            // Detaches the handlers that ShowDialog attached, so later track changes no longer
            // call back into this dialog.
            UnsubscribePropertyChanged();
            Close();
        }
        /// <summary>
        /// The dialog can always be closed.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }

        /// <summary>
        /// Evaluate the Okay command: at least one sample must be selected and no more than the available places.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool OnOkayCommandCanExecute(MessageBoxResult result)
        {
            // Example with _samples = 3: no tracks selected or four selected gives false, while
            // one to three selected gives true.
            var any = TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Any(s => s.IsSampleSelected);
            var count = TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Where(s => s.IsSampleSelected).Count();
            return any && !(count > _samples);
        }

        private void OnOkayCommand(MessageBoxResult result)
        {
            UnsubscribePropertyChanged();
            // Goes through CloseCommand, so OnCloseCommandExecute unsubscribes a second time;
            // removing a handler that is not attached does nothing on a standard event.
            CloseCommand.Execute(MessageBoxResult.OK);
        }

        #endregion Constructor

        #region Commands

        public RalsatraParameterCommand<MessageBoxResult> OkayCommand { get; private set; }

        #endregion

        #region Properties

        public TalriTroSPResultFileTO TalriTroSPResultFileTO
        {
            get { return _talriTroSPResultFileTO; }
            set
            {
                if (_talriTroSPResultFileTO != value)
                {
                    _talriTroSPResultFileTO = value;
                    // Initialize writes the field directly, so no notification is raised there.
                    OnPropertyChanged("TalriTroSPResultFileTO");
                }
            }
        }

        public bool IsSelectAllSamplesEnabled
        {
            get
            {
                // A null or empty list gives false.
                if (TalriTroSPResultFileTO.TalriTroSPSampleTrackList != null &&
                    TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Count > 0)
                {
                    return TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Any(s => s.IsSampleValid);
                }
                return false;
            }
        }

        public bool? SelectAllSamplesCheckBox
        {
            get
            {
                // Counts the valid tracks that are not selected; invalid tracks are never counted.
                int invalidSelectedSampleIds = TalriTroSPResultFileTO.TalriTroSPSampleTrackList
                    .Where(s => s.IsSampleSelected == false && s.IsSampleValid).Count();
                int totalSampleIdsCount = TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Count;
                int totalValidSampleIdsCount = TalriTroSPResultFileTO.TalriTroSPSampleTrackList
                    .Where(s => s.IsSampleValid).Count();
                bool anyValidSampleIds = TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Any(s => s.IsSampleValid);
                // Example with 5 tracks, 4 of them valid: 2 valid unselected gives 2 > 0 and 2 <
                // 4, so null (indeterminate); 0 unselected gives true; 4 unselected gives false.
                // An empty list gives null.
                if (totalSampleIdsCount == 0 || (invalidSelectedSampleIds > 0 && invalidSelectedSampleIds < totalValidSampleIdsCount))
                {
                    return null;
                }
                if (anyValidSampleIds && invalidSelectedSampleIds == 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (!IsSelectAllSamplesCheckBoxDirty)
                {
                    // Both null and false clear the valid tracks.
                    bool isChecked = value == true; // treat is checked only for value = true
                    // Invalid tracks keep their selection state untouched.
                    foreach (var sampleid in TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Where(s => s.IsSampleValid))
                    {
                        // If the track raises PropertyChanged for this change,
                        // SampleTrackToOnPropertyChanged also rebuilds the messages for each track
                        // changed.
                        sampleid.IsSampleSelected = isChecked;
                    }
                    OnPropertyChanged("SelectAllSamplesCheckBox");
                    ReevaluateCommandsCanExecute();
                }
                else
                {
                    // Swallows exactly one write and then re-arms the setter.
                    IsSelectAllSamplesCheckBoxDirty = false;
                }
            }
        }

        public bool IsSelectAllSamplesCheckBoxDirty
        {
            get { return _isSelectAllSamplesCheckBoxDirty; }
            set { _isSelectAllSamplesCheckBoxDirty = value; }
        }
        #endregion

        #region Local Methods

        public MessageBoxResult ShowDialog()
        {
            // Subscribes before showing, so selection changes made in the dialog are tracked.
            SubscribePropertyChanged();
            // Builds the messages before the dialog appears, so the starting state is shown at
            // once.
            AddInformationMessages();
            return ShowModal();
        }

        /// <summary>
        /// Only stores the arguments; nothing is subscribed or checked until ShowDialog.
        /// </summary>
        public void Initialize(TalriTroSPResultFileTO symphonySPResultFileTO, int samples, RalsatraObservableList<int> relativeSampleIdsPositions)
        {
            _talriTroSPResultFileTO = symphonySPResultFileTO;
            _samples = samples;
            sampleIdIndexList = relativeSampleIdsPositions;
        }

        private void SubscribePropertyChanged()
        {
            foreach (var sample in TalriTroSPResultFileTO.TalriTroSPSampleTrackList)
            {
                sample.PropertyChanged += SampleTrackToOnPropertyChanged;
            }
        }

        private void UnsubscribePropertyChanged()
        {
            foreach (var sample in TalriTroSPResultFileTO.TalriTroSPSampleTrackList)
            {
                sample.PropertyChanged -= SampleTrackToOnPropertyChanged;
            }
        }

        private void SampleTrackToOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The name comes from an expression, so only IsSampleSelected changes are handled and
            // other track properties are ignored.
            if (propertyChangedEventArgs.PropertyName == PropertyHelper.GetPropertyName<TalriTroSPSampleTrackTO>(s => s.IsSampleSelected))
            {
                OnUpdateSelection();
                AddInformationMessages();
            }
        }

        private void OnUpdateSelection()
        {
            OnPropertyChanged("SelectAllSamplesCheckBox");
            ReevaluateCommandsCanExecute();
        }

        private void AddInformationMessages()
        {
            // Cleared first so that the list shows only the current state, not messages from
            // earlier selections.
            TalriTroSPResultFileTO.ErrorWarningMessages.Clear();
            RalsatraObservableList<TalriTroSPSampleTrackTO> talriTroSPSampleTrackLists = TalriTroSPResultFileTO.TalriTroSPSampleTrackList;
            if (talriTroSPSampleTrackLists.Any(s => !s.IsSampleValid))
            {
                TalriTroSPResultFileTO.ErrorWarningMessages.Add(new InfoMessageItem(new RalsatraMessage(MessageKeys.SelectSampleIDs_Unclear_Invalid_Samples_msg)));
            }

            int count = TalriTroSPResultFileTO.TalriTroSPSampleTrackList.Where(s => s.IsSampleSelected).Count();
            if (count > _samples)
            {
                // Example: 7 selected with _samples = 5 passes 2, the number of extra selections.
                var message = count - _samples;
                TalriTroSPResultFileTO.ErrorWarningMessages.Add(new ValidationErrorMessageItem(new RalsatraMessage(ErrorMessageKeys.SelectSampleIDs_MoreSampleIdSelected_msg, message)));
            }
            // Example: with entries [3, 8] and 8 tracks selected, IndexOf gives 1, so the warning
            // names position 2. If a count appears twice, the first match is used.
            if (sampleIdIndexList.Contains(count))
            {
                int sampleNum = sampleIdIndexList.IndexOf(count) + 1;
                TalriTroSPResultFileTO.ErrorWarningMessages.Add(new WarningMessageItem(new RalsatraMessage(ErrorMessageKeys.SelectSampleIDs_Samples_Overwrite_msg, sampleNum)));
            }

            // Raised by hand because the object reference is unchanged and the setter would not
            // notify, so bindings reread the messages.
            OnPropertyChanged("TalriTroSPResultFileTO");
        }

        #endregion Local Methods

        #region Command handling

        /// <summary>
        ///     Create local commands
        /// </summary>
        private void CreateLocalCommands()
        {
            // create commands
            OkayCommand = new RalsatraParameterCommand<MessageBoxResult>(this, OnOkayCommand, OnOkayCommandCanExecute);
        }
        /// <summary>
        /// Reevaluate the base commands and the Okay command.
        /// </summary>
        protected override void ReevaluateCommandsCanExecute()
        {
            // Base commands are re-evaluated first, then Okay is re-evaluated against the current
            // selection.
            base.ReevaluateCommandsCanExecute();
            OkayCommand.RaiseCanExecuteChanged();
        }
        #endregion Command handling
    }
}
