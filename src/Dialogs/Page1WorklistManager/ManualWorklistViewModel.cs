/*
 * Tab controller that hosts two child worklist view models under one header region, one for
 * unprocessed and one for processed entries. RegisterChildViewModels creates and registers both
 * children, and OnPrepare then initializes each with its section. OnActivate reselects the tab
 * whose display name matches ActiveDisplayName, and OnDeactivate stores the selected tab's name
 * there. OnRelease disposes both children and clears their fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;

using Ident.ObjectModel;
using Ident.Setup.Resources;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.ApplicationFramework.Presentation.Services;
namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    public class ManualWorklistViewModel : TabControllerViewModelBase, IManualWorklistViewModel
    {
        /// <summary>
        /// Unprocessed-section child; it is null before RegisterChildViewModels runs and again
        /// after OnRelease.
        /// </summary>
        private ICommonWorklistViewModel _manualWorklistViewModel;
        private ICommonWorklistViewModel _processedWorklistViewModel;
        private string _activeDisplayName;
        public ManualWorklistViewModel(Microsoft.Practices.Unity.IUnityContainer container)
            : base(container)
        {
            this.CreateLocalCommands();
            this.DisplayName = "Manual Worklist";
            // Makes the first activation select the unprocessed tab, because that child gets this
            // same display name.
            _activeDisplayName = Ident.Setup.Resources.Labels.ManualWorklist_UnprocessedTabDisplayName_lbl;
        }
        public void RefreshUnprocessedWorklist()
        {
            // Lets a refresh requested before registration or after release do nothing.
            if (_manualWorklistViewModel != null)
            {
                _manualWorklistViewModel.RefreshCommonWorklist();
            }
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
            // These calls are not null-checked, so both children must already be registered or
            // they throw.
            _manualWorklistViewModel.Initialize(WorklistSection.Unprocessed);
            _processedWorklistViewModel.Initialize(WorklistSection.Processed);
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            // Matches children by DisplayName; if none matches, FirstOrDefault yields null and
            // that null is passed as the active view model.
            var viewModel = base.GetAllRegisteredViewModels(Ident.Setup.Resources.Labels.ManualWorklist_Header_lbl).FirstOrDefault(v => v.DisplayName == this.ActiveDisplayName);
            base.SetActiveViewModel(Ident.Setup.Resources.Labels.ManualWorklist_Header_lbl, viewModel);
        }

        protected override void OnDeactivate()
        {
            // Read before base deactivation so the next OnActivate restores this tab; when no
            // child is active, the previous name is kept.
            var active = base.GetActiveViewModel(Ident.Setup.Resources.Labels.ManualWorklist_Header_lbl);
            if (active != null)
            {
                this.ActiveDisplayName = active.DisplayName;
            }

            base.OnDeactivate();
        }

        protected override void OnRelease()
        {
            // The cast needs the resolved implementation to be IDisposable; clearing the field
            // afterwards makes a second release skip disposal.
            if (_manualWorklistViewModel != null)
            {
                ((IDisposable)_manualWorklistViewModel).Dispose();
                _manualWorklistViewModel = null;
            }
            if (_processedWorklistViewModel != null)
            {
                ((IDisposable)_processedWorklistViewModel).Dispose();
                _processedWorklistViewModel = null;
            }
            this.OnDispose();
        }

        public string ActiveDisplayName
        {
            get { return _activeDisplayName; }
            set
            {
                // Raises the change notification only when the value actually differs.
                if (_activeDisplayName != value)
                {
                    _activeDisplayName = value;
                    base.OnPropertyChanged("ActiveDisplayName");
                }
            }
        }

        protected override void RegisterChildViewModels()
        {
            /*Manual Worklist Unprocessed View*/
            this._manualWorklistViewModel = Container.Resolve<ICommonWorklistViewModel>();
            // Both children come from the same interface and share the same header, so only their
            // DisplayName tells them apart for OnActivate.
            this._manualWorklistViewModel.DisplayName = Ident.Setup.Resources.Labels.ManualWorklist_UnprocessedTabDisplayName_lbl;
            this.AddChildViewModel(Ident.Setup.Resources.Labels.ManualWorklist_Header_lbl, this._manualWorklistViewModel);

            /*Manual Worklist Processed View*/
            this._processedWorklistViewModel = Container.Resolve<ICommonWorklistViewModel>();
            this._processedWorklistViewModel.DisplayName = Ident.Setup.Resources.Labels.ManualWorklist_ProcessedTabDisplayName_lbl;
            this.AddChildViewModel(Ident.Setup.Resources.Labels.ManualWorklist_Header_lbl, this._processedWorklistViewModel);
        }

        /// <summary>
        /// Empty body; the constructor calls it, but no local commands are created.
        /// </summary>
        private void CreateLocalCommands() { }

        protected override void ReevaluateCommandsCanExecute()
        {
            base.ReevaluateCommandsCanExecute();
        }
    }
}
