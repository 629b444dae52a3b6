// Stand-in for the host framework's MVVM layer (Ralsatra.ApplicationFramework.Presentation.MVVM): the view-model life
// cycle (prepare, activate, deactivate, release, dispose), modal dialogs, tab controllers and the WPF view base.
// Preparing a view model runs its OnPrepare, then creates the view associated with its type (InjectAssociatedViewType),
// bound to the prepared view model, and adds it to the region it is prepared in; activating it makes the view the
// region's active view, deactivating it ends the view's edit in progress (OnCommitPendingChanges); releasing it takes
// the view out. A modal dialog shows its view in a modal window; a tab controller shows its child view models as tabs.
// The view-model bases are plain classes (no view is associated in the tests); MitavikViewBase is a WPF control.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.Utility;

namespace Ralsatra.ApplicationFramework.Presentation.MVVM
{
    public enum ViewModelState
    {
        Created,
        Loading,
        Prepared,
        Active,
        Inactive,
        Next,
        Previous,
        Cancel,
        Finish,
        Released,
        Disposed
    }

    public interface IViewModel : INotifyPropertyChanged, IDisposable
    {
        string DisplayName { get; set; }

        ViewModelState State { get; }

        bool IsActive { get; }

        bool CanPrepare { get; }

        bool CanActivate { get; }

        bool CanDeactivate { get; }

        bool CanRelease { get; }

        void Prepare(IRegionManager regionManager, string regionName);

        void Prepare(IRegionManager regionManager, string regionName, bool createScopedRegionManager);

        void Activate();

        void Deactivate();

        void Release();
    }

    /// <summary>Base of the view models: property change notification and the life cycle of the view model and its view.</summary>
    public abstract class ViewModelBase : IViewModel
    {
        private string displayName;
        private ViewModelState state;
        private bool disposed;
        private IRegion region;

        protected ViewModelBase(IUnityContainer container)
        {
            this.Container = container;
            this.State = ViewModelState.Created;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when <see cref="State"/> changes.</summary>
        public event EventHandler ViewModelStateChanged;

        public string DisplayName
        {
            get
            {
                return this.displayName;
            }

            set
            {
                if (this.displayName != value)
                {
                    this.displayName = value;
                    this.OnPropertyChanged("DisplayName");
                }
            }
        }

        public ViewModelState State
        {
            get
            {
                return this.state;
            }

            protected set
            {
                if (this.state != value)
                {
                    this.state = value;
                    var handler = this.ViewModelStateChanged;
                    if (handler != null)
                    {
                        handler(this, EventArgs.Empty);
                    }
                }
            }
        }

        public bool IsActive
        {
            get { return this.State == ViewModelState.Active; }
        }

        /// <summary>Whether the view model is being or has been prepared (it has left the Created state).</summary>
        public bool IsCreated
        {
            get { return this.State != ViewModelState.Created; }
        }

        public virtual bool CanPrepare
        {
            get { return this.State == ViewModelState.Created || this.State == ViewModelState.Released; }
        }

        public virtual bool CanActivate
        {
            get { return this.State == ViewModelState.Prepared || this.State == ViewModelState.Inactive; }
        }

        public virtual bool CanDeactivate
        {
            get { return true; }
        }

        public virtual bool CanRelease
        {
            get { return this.State != ViewModelState.Created && this.State != ViewModelState.Released && this.State != ViewModelState.Disposed; }
        }

        public IUnityContainer Container { get; private set; }

        public IEventAggregator EventAggregator
        {
            get { return this.Container.Resolve<IEventAggregator>(); }
        }

        /// <summary>The region manager of the region the view model was prepared in (or a scoped one).</summary>
        public IRegionManager ScopedRegionManager { get; private set; }

        public string RegionName { get; private set; }

        /// <summary>The view that shows the view model, created when it is first prepared; null when no view type is associated.</summary>
        public object View { get; private set; }

        public void Prepare(IRegionManager regionManager, string regionName)
        {
            this.Prepare(regionManager, regionName, false);
        }

        public void Prepare(IRegionManager regionManager, string regionName, bool createScopedRegionManager)
        {
            this.State = ViewModelState.Loading;
            this.ScopedRegionManager = createScopedRegionManager && regionManager != null ? regionManager.CreateRegionManager() : regionManager;
            this.RegionName = regionName;

            // the view model is ready (its pages, children and fields set up) before its view binds to it
            this.OnPrepare();
            this.View = ViewAssociations.GetView(this.Container, this, this.View);
            this.region = this.View != null && regionManager != null && regionName != null ? regionManager.Regions[regionName] : null;
            if (this.region != null)
            {
                this.region.Add(this.View);
            }

            this.State = ViewModelState.Prepared;
        }

        public void Activate()
        {
            this.State = ViewModelState.Active;
            if (this.region != null)
            {
                this.region.Activate(this.View);
            }

            this.OnActivate();
            this.ReevaluateCommandsCanExecute();
        }

        public void Deactivate()
        {
            if (this.State == ViewModelState.Active)
            {
                if (this.View != null)
                {
                    var view = this.View;
                    UIThread.Invoke(() => ViewPresenter.CommitPendingChanges(view));
                }

                this.OnDeactivate();
                this.State = ViewModelState.Inactive;
            }
        }

        public void Release()
        {
            this.Deactivate();
            this.OnRelease();
            if (this.region != null)
            {
                this.region.Remove(this.View);
                this.region = null;
            }

            this.State = ViewModelState.Released;
        }

        public void Dispose()
        {
            if (!this.disposed)
            {
                this.disposed = true;
                if (this.State != ViewModelState.Released && this.State != ViewModelState.Created)
                {
                    this.Release();
                }

                this.OnDispose();
                this.State = ViewModelState.Disposed;
            }
        }

        protected virtual void OnPrepare()
        {
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate()
        {
        }

        protected virtual void OnRelease()
        {
        }

        protected virtual void OnDispose()
        {
        }

        protected virtual void OnViewLoaded()
        {
        }

        internal void RaiseViewLoaded()
        {
            this.OnViewLoaded();
        }

        /// <summary>Re-evaluates the commands' CanExecute; derived view models raise their commands' CanExecuteChanged.</summary>
        protected virtual void ReevaluateCommandsCanExecute()
        {
        }

        internal void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>The validation results given for the view model's fields from outside (shown beside the fields).</summary>
        public ValidationResults ExternalValidationResults { get; private set; }

        /// <summary>Whether validation results are shown (derived view models switch it off while they are set up).</summary>
        protected virtual bool IsValidationActive()
        {
            return true;
        }

        protected void SetExternalValidationResult(object source, ValidationResults results)
        {
            this.ExternalValidationResults = this.IsValidationActive() ? results : null;
            this.OnPropertyChanged("ExternalValidationResults");
        }

        /// <summary>Whether the view reported input it could not hand to the view model (none here: there is no view).</summary>
        protected bool HasViewValidationError()
        {
            return false;
        }

        /// <summary>Validates the view model's validator attributes.</summary>
        protected ValidationResults Validate()
        {
            return Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate(this);
        }

        protected IRalsatraLoggerFacade GetLogger()
        {
            return this.Container.IsRegistered(typeof(IRalsatraLoggerFacade), null) ? this.Container.Resolve<IRalsatraLoggerFacade>() : null;
        }
    }

    /// <summary>A view model shown as a modal dialog: ShowModal shows its view in a modal window and returns the result it was closed with.</summary>
    public abstract class ModalDialogViewModelBase : ViewModelBase
    {
        private MessageBoxResult result = MessageBoxResult.None;

        protected ModalDialogViewModelBase(IUnityContainer container, IDispatcher dispatcher, IComponentDispatcher componentDispatcher)
            : base(container)
        {
            this.Dispatcher = dispatcher;
            this.ComponentDispatcher = componentDispatcher;
            this.CloseCommand = new RalsatraParameterCommand<MessageBoxResult>(this, this.ExecuteClose, this.OnCloseCommandCanExecute);
        }

        public RalsatraParameterCommand<MessageBoxResult> CloseCommand { get; private set; }

        protected IDispatcher Dispatcher { get; private set; }

        protected IComponentDispatcher ComponentDispatcher { get; private set; }

        public MessageBoxResult ShowModal()
        {
            this.result = MessageBoxResult.None;
            if (this.State == ViewModelState.Created)
            {
                this.Prepare(null, null);
            }

            this.Activate();
            if (this.View != null)
            {
                UIThread.Invoke(() => ViewPresenter.ShowModal(this));
            }

            return this.result;
        }

        public void Close()
        {
            this.Deactivate();
            var window = this.Window;
            this.Window = null;
            if (window != null)
            {
                UIThread.Invoke(() => ViewPresenter.Close(window));
            }
        }

        /// <summary>The modal window the dialog is shown in (null while it is not shown and once Close closes it).</summary>
        internal object Window { get; set; }

        protected virtual void OnCloseCommandExecute(MessageBoxResult result)
        {
            this.Close();
        }

        protected virtual bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }

        private void ExecuteClose(MessageBoxResult closeResult)
        {
            this.result = closeResult;
            this.OnCloseCommandExecute(closeResult);
        }
    }

    /// <summary>
    /// A view model that shows child view models as tabs, grouped by tab region name: when it is activated, its children
    /// are prepared into their tab region; the selected tab's view model is the active one.
    /// </summary>
    public abstract class TabControllerViewModelBase : ViewModelBase
    {
        private readonly Dictionary<string, List<IViewModel>> children = new Dictionary<string, List<IViewModel>>();
        private readonly Dictionary<string, IViewModel> active = new Dictionary<string, IViewModel>();

        protected TabControllerViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
            this.RegisterChildViewModels();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            foreach (var tab in this.children)
            {
                foreach (var viewModel in tab.Value.Where(v => v.CanPrepare))
                {
                    viewModel.Prepare(this.ScopedRegionManager, tab.Key);
                }
            }
        }

        protected override void OnDeactivate()
        {
            foreach (var viewModel in this.active.Values.Where(v => v != null))
            {
                viewModel.Deactivate();
            }

            base.OnDeactivate();
        }

        protected virtual void RegisterChildViewModels()
        {
        }

        protected void AddChildViewModel(string tabName, IViewModel viewModel)
        {
            List<IViewModel> list;
            if (!this.children.TryGetValue(tabName, out list))
            {
                list = new List<IViewModel>();
                this.children.Add(tabName, list);
                if (this.ScopedRegionManager != null)
                {
                    this.ScopedRegionManager.Regions[tabName].ActiveViewChanged += (sender, e) => this.OnTabSelected(tabName, ((IRegion)sender).ActiveView);
                }
            }

            list.Add(viewModel);
        }

        protected IEnumerable<IViewModel> GetAllRegisteredViewModels(string tabName)
        {
            List<IViewModel> list;
            return this.children.TryGetValue(tabName, out list) ? list.ToList() : new List<IViewModel>();
        }

        protected IViewModel GetActiveViewModel(string tabName)
        {
            IViewModel viewModel;
            return this.active.TryGetValue(tabName, out viewModel) ? viewModel : null;
        }

        protected void SetActiveViewModel(string tabName, IViewModel viewModel)
        {
            IViewModel previous = this.GetActiveViewModel(tabName);
            this.active[tabName] = viewModel;
            if (previous != null && previous != viewModel)
            {
                previous.Deactivate();
            }

            if (viewModel != null && viewModel.CanActivate)
            {
                viewModel.Activate();
            }
        }

        private void OnTabSelected(string tabName, object view)
        {
            var selected = this.GetAllRegisteredViewModels(tabName).OfType<ViewModelBase>().FirstOrDefault(v => v.View == view);
            if (selected != null && this.IsActive)
            {
                this.SetActiveViewModel(tabName, selected);
            }
        }
    }

    /// <summary>A view: a WPF UserControl bound to its view model.</summary>
    public class MitavikViewBase : UserControl
    {
        private IViewModel viewModel;

        public IViewModel ViewModel
        {
            get
            {
                return this.viewModel;
            }

            set
            {
                if (this.viewModel != null)
                {
                    this.OnReleaseAllViewModelHandlers(this.viewModel);
                }

                this.viewModel = value;
                this.DataContext = value;
                if (value != null)
                {
                    this.OnAddAllViewModelHandlers(value);
                }
            }
        }

        protected IRalsatraLoggerFacade Logger { get; set; }

        protected virtual void OnAddAllViewModelHandlers(IViewModel newViewModel)
        {
        }

        protected virtual void OnReleaseAllViewModelHandlers(IViewModel oldViewModel)
        {
        }

        /// <summary>Ends an edit in progress in the view (its view model is being deactivated).</summary>
        internal void CommitPendingChanges()
        {
            this.OnCommitPendingChanges();
        }

        protected virtual void OnCommitPendingChanges()
        {
        }
    }

    /// <summary>Puts views on screen: a view shows its view model; a modal dialog's view is shown in a modal window.</summary>
    internal static class ViewPresenter
    {
        /// <summary>Sets the view's view model (and its handler of the view's Loaded event) and the region manager of the regions it holds.</summary>
        internal static object Show(object view, ViewModelBase viewModel)
        {
            var element = (MitavikViewBase)view;
            if (element.ViewModel != viewModel)
            {
                element.ViewModel = viewModel;
                element.Loaded += (sender, e) => viewModel.RaiseViewLoaded();
            }

            Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionManager(element, viewModel.ScopedRegionManager);
            return element;
        }

        /// <summary>
        /// Shows the dialog's view in a modal window owned by the application's main window, until it is closed; the window's
        /// close box does what the dialog's Cancel button does (its CloseCommand with MessageBoxResult.Cancel).
        /// </summary>
        internal static void ShowModal(ModalDialogViewModelBase dialog)
        {
            var window = new Window
            {
                Title = dialog.DisplayName,
                Content = dialog.View,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            var owner = ShownMainWindow();
            if (owner != null)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            dialog.Window = window;
            window.Closing += (sender, e) =>
            {
                if (dialog.Window == window)
                {
                    e.Cancel = true;
                    window.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (dialog.Window == window)
                        {
                            dialog.CloseCommand.Execute(MessageBoxResult.Cancel);
                        }
                    }));
                }
            };
            window.ShowDialog();
            dialog.Window = null;
            window.Content = null;
            if (dialog.IsActive)
            {
                dialog.Deactivate();
            }
        }

        /// <summary>The application's main window while it is shown (the owner of dialogs), else null.</summary>
        internal static Window ShownMainWindow()
        {
            var mainWindow = Application.Current == null ? null : Application.Current.MainWindow;
            return mainWindow != null && mainWindow.IsVisible ? mainWindow : null;
        }

        internal static void CommitPendingChanges(object view)
        {
            ((MitavikViewBase)view).CommitPendingChanges();
        }

        internal static void Close(object window)
        {
            ((Window)window).Close();
        }
    }

    /// <summary>Raises PropertyChanged for several properties of a view model in one statement.</summary>
    public sealed class BatchPropertyChangeHelper<T> where T : ViewModelBase
    {
        private readonly T viewModel;

        private BatchPropertyChangeHelper(T viewModel)
        {
            this.viewModel = viewModel;
        }

        public static BatchPropertyChangeHelper<T> Create(T viewModel)
        {
            return new BatchPropertyChangeHelper<T>(viewModel);
        }

        public BatchPropertyChangeHelper<T> NotifyPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<T, TProperty>> property)
        {
            this.viewModel.RaisePropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
            return this;
        }
    }
}
