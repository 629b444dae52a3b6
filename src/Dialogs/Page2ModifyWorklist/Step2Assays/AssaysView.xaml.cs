/*
 * Code-behind for the assay step of a worklist editing dialog, which binds an Xceed data grid and
 * two combo boxes to an AssaysViewModel. When a view model is attached, the view subscribes to its
 * combo-refresh event and re-selects the rotor type and reaction volume from view-model state.
 * Grid edit endings and strip-tube checkbox clicks are forwarded to the view model through
 * deferred dispatcher calls, which are skipped once the dialog action is Cancel. Two copy commands
 * put the columns of one row on the clipboard.
 */
#pragma warning disable 1591

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays {
    using Ident.Setup.Properties;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Ident.Setup.TransferObjects;
    using Ident.Infrastructure.Utility;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for AssaysView.xaml
    /// </summary>
    public partial class AssaysView : IAssaysView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssaysView" /> class.
        /// </summary>
        public AssaysView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The cast expects the attached view model to be an AssaysViewModel; a view model of any
        /// other type throws InvalidCastException here.
        /// </summary>
        private AssaysViewModel LocalViewModel { get { return (AssaysViewModel)this.ViewModel; } }

        protected override void OnAddAllViewModelHandlers(Ralsatra.ApplicationFramework.Presentation.MVVM.IViewModel newViewModel)
        {
            base.OnAddAllViewModelHandlers(newViewModel);
            this.LocalViewModel.RefreshComboBoxSelectionRequested += this.LocalViewModelRefreshComboBoxSelectionRequested;
        }

        protected override void OnReleaseAllViewModelHandlers(Ralsatra.ApplicationFramework.Presentation.MVVM.IViewModel oldViewModel)
        {
            // The handler is removed before the base release runs, which is the reverse of the
            // order used when it was added.
            this.LocalViewModel.RefreshComboBoxSelectionRequested -= this.LocalViewModelRefreshComboBoxSelectionRequested;
            base.OnReleaseAllViewModelHandlers(oldViewModel);
        }
        private void LocalViewModelRefreshComboBoxSelectionRequested(object sender, EventArgs e)
        {
            // Each guard skips setting SelectedIndex while the combo box has no items. If the
            // selected rotor type is not in the list, IndexOf returns -1, which clears the
            // selection.
            if (this.cmbRotorType.ItemsSource != null && this.cmbRotorType.Items.Count > 0)
            {
                this.cmbRotorType.SelectedIndex = this.LocalViewModel.RotorTypeList.IndexOf(this.LocalViewModel.SelectedRotorType);
            }
            if (this.cmbReactionVolume.ItemsSource != null && this.cmbReactionVolume.Items.Count > 0)
            {
                this.cmbReactionVolume.SelectedIndex = this.LocalViewModel.SelectedTubeVolumeIndex;
            }
        }

        private void DataGridWorklistAssaysEditEnded(object sender, RoutedEventArgs e)
        {
            var controlSender = sender as Xceed.Wpf.DataGrid.DataGridControl;

            if (controlSender != null)
            {
                // This is a direct cast, so a selected item that is not a WorklistAssayTO throws
                // rather than being skipped.
                var dataContext = (WorklistAssayTO)controlSender.SelectedItem;

                if (dataContext != null)
                {
                    // Only the NumberOfSamples column triggers a sample count update. For every
                    // other column, the edit is committed only when the view model state is Cancel
                    // or Previous.
                    if (controlSender.CurrentColumn.FieldName == "NumberOfSamples")
                    {
                        // BeginInvoke runs the update after the current grid event has finished.
                        // The Cancel check happens at that later time, so choosing Cancel in
                        // between suppresses the update.
                        this.Dispatcher.BeginInvoke(new Action(() => { if (this.LocalViewModel != null && this.LocalViewModel.CurrentAction != DialogAction.Cancel) { this.LocalViewModel.UpdateSampleCount(dataContext); e.Handled = true; } })
                            , DispatcherPriority.Normal);
                    }
                    else
                    {
                        this.CommitPendingChangesAccordingtoState();
                    }
                }
            }
        }

        private void StripTubePatternChkbx_Clicked(object sender, RoutedEventArgs e)
        {
            var dataContext = dgWorklistAssays.SelectedItem as WorklistAssayTO;

            if (dataContext != null)
            {
                // The update is deferred like the sample count update, and it is also dropped if
                // the dialog action has become Cancel by the time it runs.
                this.Dispatcher.BeginInvoke(new Action(() => { if (this.LocalViewModel != null && this.LocalViewModel.CurrentAction != DialogAction.Cancel) { this.LocalViewModel.UpdateAssayStripTube(dataContext); e.Handled = true; } })
                    , DispatcherPriority.Normal);
            }
        }

        protected override void OnCommitPendingChanges()
        {
            // EndEdit is called only while a cell edit is open.
            if (this.dgWorklistAssays.IsBeingEdited)
            {
                this.dgWorklistAssays.EndEdit();
            }
        }

        /// <summary>
        /// In Change Worklist dialog seleceted assays in current edting are commiting even though the End user selects the Cancel option
        /// So this method is used to commit edit as per the current ViewModelState. Also in this case events are fired in respective order i.e first
        /// commit will fires respective events in this view model then fires OnCancel Event.
        /// </summary>
        private void CommitPendingChangesAccordingtoState()
        {
            // The state is read before the edit check, and only Cancel or Previous lead to a
            // commit. In any other state, a pending edit stays open.
            Ralsatra.ApplicationFramework.Presentation.MVVM.ViewModelState currentState = this.LocalViewModel.State;
            if (this.dgWorklistAssays.IsBeingEdited)
            { 

                if ((currentState == Ralsatra.ApplicationFramework.Presentation.MVVM.ViewModelState.Cancel) || (currentState == Ralsatra.ApplicationFramework.Presentation.MVVM.ViewModelState.Previous))
                {
                    try
                    {
                        this.dgWorklistAssays.EndEdit();
                    }
                    catch (Exception ex)
                    {
                        // Failures from EndEdit are logged and swallowed, so leaving the dialog is
                        // not interrupted.
                        this.Logger.Log(Ralsatra.ApplicationFramework.Foundation.Logging.RalsatraLogCategory.Error, ex);
                    }
                }

            }
        }

        private void AvailableAssayCopyCommand_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // The command is always enabled, and setting ContinueRouting to false stops it from
            // reaching handlers further up the tree.
            e.CanExecute = true;
            e.ContinueRouting = false;

        }

        private void AvailableAssayCopyCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var controlSender = sender as Xceed.Wpf.DataGrid.DataGridControl;
            if (controlSender != null)
            {
                if (controlSender.SelectedItem != null)
                {
                    var copydata = string.Empty;

                    // For the available-assays grid, only columns 0, 1 and 2 are copied.
                    copydata = DataGridCopyUtility.CopySingleSelectedRow(controlSender,  new List<int> { 0, 1, 2 });

                    if (copydata.Length > 0)
                    {
                        // The last character of the copied text is dropped; for example, a
                        // 10-character result is set as its first 9. The Length check keeps Remove
                        // from being called on an empty string.
                        Clipboard.SetText(copydata.Remove(copydata.Length - 1, 1));
                    }
                }
            }
        }

        private void SelectedAssayCopyCommand_CanExecute(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.ContinueRouting = false;
        }

        private void SelectedAssayCopyCommandExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            var controlSender = sender as Xceed.Wpf.DataGrid.DataGridControl;

            if (controlSender != null)
            {
                // This handler tests CurrentItem rather than SelectedItem, and it copies columns 0
                // through 7.
                if (controlSender.CurrentItem != null)
                {
                    var copydata = string.Empty;

                    copydata = DataGridCopyUtility.CopySingleSelectedRow(controlSender, new List<int> { 0, 1, 2, 3, 4, 5, 6,7 });

                    if (copydata.Length > 0)
                    {
                        Clipboard.SetText(copydata.Remove(copydata.Length - 1, 1));
                    } 
                }
            }
        }
    }
}
#pragma warning restore 1591
