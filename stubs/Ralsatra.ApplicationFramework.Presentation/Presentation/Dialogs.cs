// Stand-in for the host framework's dialogs (Ralsatra.ApplicationFramework.Presentation.Dialogs, .Progress, .Files,
// .Wizard): message boxes (WPF's MessageBox), the busy dialog (a window with its message that keeps the user from the
// window beneath until it is closed), file dialogs (Microsoft.Win32's) and the wizard view-model bases. The host registers
// the dialogs; they are shown on the UI thread, owned by the application's main window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.ApplicationFramework.Presentation.Commands;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs
{
    public interface IErrorDialogViewModel
    {
        MessageBoxResult ShowError(RalsatraMessageBase message, string caption);

        MessageBoxResult ShowError(RalsatraMessageBase message, string caption, bool showDetails);
    }

    public interface IInformationDialogViewModel
    {
        MessageBoxResult ShowInformation(RalsatraMessageBase message, string caption);
    }

    public interface IConfirmationDialogViewModel
    {
        MessageBoxResult ShowConfirmation(RalsatraMessageBase message, string caption);
    }

    /// <summary>A message box with the message's text and the caption: an error or information is acknowledged (OK), a confirmation answered OK or Cancel.</summary>
    public class MessageDialogViewModel : IErrorDialogViewModel, IInformationDialogViewModel, IConfirmationDialogViewModel
    {
        public MessageBoxResult ShowError(RalsatraMessageBase message, string caption)
        {
            return Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public MessageBoxResult ShowError(RalsatraMessageBase message, string caption, bool showDetails)
        {
            return Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public MessageBoxResult ShowInformation(RalsatraMessageBase message, string caption)
        {
            return Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public MessageBoxResult ShowConfirmation(RalsatraMessageBase message, string caption)
        {
            return Show(message, caption, MessageBoxButton.OKCancel, MessageBoxImage.Question);
        }

        private static MessageBoxResult Show(RalsatraMessageBase message, string caption, MessageBoxButton buttons, MessageBoxImage image)
        {
            var result = MessageBoxResult.None;
            UIThread.Invoke(() =>
            {
                var owner = ViewPresenter.ShownMainWindow();
                var text = message == null ? string.Empty : message.ToStringUI();
                result = owner != null ? MessageBox.Show(owner, text, caption, buttons, image) : MessageBox.Show(text, caption, buttons, image);
            });
            return result;
        }
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs.Progress
{
    /// <summary>The dialog shown while a long operation runs.</summary>
    public interface IBusyDialogViewModel
    {
        bool IsBusy { get; }

        void Show(string message);

        void Close();
    }

    /// <summary>
    /// Shows its message in a window owned by the main window, which keeps the user from the window beneath until Close;
    /// Show returns at once (the operation goes on). Without the host's UI thread (the tests) it only records IsBusy.
    /// </summary>
    public class BusyDialogViewModel : IBusyDialogViewModel
    {
        private object window;

        public bool IsBusy { get; private set; }

        public void Show(string message)
        {
            this.IsBusy = true;
            if (UIThread.Dispatcher != null)
            {
                UIThread.Invoke(() => this.window = BusyWindow.Show(this.window, message));
            }
        }

        public void Close()
        {
            this.IsBusy = false;
            var shown = this.window;
            this.window = null;
            if (shown != null)
            {
                UIThread.Invoke(() => BusyWindow.Close(shown));
            }
        }
    }

    /// <summary>
    /// The busy dialog's window: its message, owned by the window the user works in (a modal dialog's, else the main
    /// window), which stays disabled while it is shown.
    /// </summary>
    internal sealed class BusyWindow : Window
    {
        private readonly Window owner;
        private bool ownerWasEnabled;
        private readonly System.Windows.Controls.TextBlock text = new System.Windows.Controls.TextBlock { Margin = new Thickness(24, 16, 24, 16) };
        private bool closing;

        private BusyWindow()
        {
            this.Content = this.text;
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStyle = WindowStyle.ToolWindow;
            this.ShowInTaskbar = false;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.owner = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? ViewPresenter.ShownMainWindow();
            if (this.owner != null)
            {
                this.Owner = this.owner;
                this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
        }

        /// <summary>Shows the message in the window shown already, else in a new one; returns the window.</summary>
        internal static object Show(object shown, string message)
        {
            var window = shown as BusyWindow ?? new BusyWindow();
            window.text.Text = message;
            if (!window.IsVisible)
            {
                if (window.owner != null)
                {
                    window.ownerWasEnabled = window.owner.IsEnabled;
                    window.owner.IsEnabled = false;
                }

                window.Show();
            }

            return window;
        }

        internal static void Close(object shown)
        {
            var window = (BusyWindow)shown;
            window.closing = true;
            window.EnableOwner();
            window.Close();
        }

        /// <summary>Only Close closes the window: the user waits for the operation.</summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = !this.closing;
            base.OnClosing(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            this.EnableOwner();
            base.OnClosed(e);
        }

        private void EnableOwner()
        {
            if (this.owner != null)
            {
                this.owner.IsEnabled = this.ownerWasEnabled;
            }
        }
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs.Files
{
    public interface IOpenFileDialogViewModel
    {
        string SelectedPath { get; }

        MessageBoxResult ShowDialog(string title, string initialPath, string filter);
    }

    public interface ISaveFileDialogViewModel
    {
        string SelectedPath { get; }

        MessageBoxResult ShowDialog(string title, string initialPath, string filter, string defaultFileName);
    }

    /// <summary>
    /// A file dialog (Microsoft.Win32's) with the title, initial folder and filter (a filter that names only the kind of
    /// file lists all files): OK with the chosen SelectedPath, else Cancel.
    /// </summary>
    public class FileDialogViewModel : IOpenFileDialogViewModel, ISaveFileDialogViewModel
    {
        public string SelectedPath { get; private set; }

        public MessageBoxResult ShowDialog(string title, string initialPath, string filter)
        {
            return this.Show(new Microsoft.Win32.OpenFileDialog(), title, initialPath, filter);
        }

        public MessageBoxResult ShowDialog(string title, string initialPath, string filter, string defaultFileName)
        {
            return this.Show(new Microsoft.Win32.SaveFileDialog { FileName = defaultFileName }, title, initialPath, filter);
        }

        private MessageBoxResult Show(Microsoft.Win32.FileDialog dialog, string title, string initialPath, string filter)
        {
            dialog.Title = title;
            dialog.InitialDirectory = initialPath;
            dialog.Filter = filter == null || filter.Contains("|") ? filter : filter + "|*.*";
            var chosen = false;
            UIThread.Invoke(() =>
            {
                var owner = ViewPresenter.ShownMainWindow();
                chosen = (owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog()) == true;
            });
            this.SelectedPath = chosen ? dialog.FileName : null;
            return chosen ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard
{
    public interface IWizardPageViewModel : IViewModel
    {
        bool IsPageValid { get; }

        bool IsPageEnabled { get; set; }

        bool IsPageActive { get; }

        bool CanNavigateDirectlyToPage { get; }

        string StepLabel { get; }
    }

    /// <summary>A page of a wizard whose pages are fixed when it is prepared.</summary>
    public interface IFixedPageViewModel : IWizardPageViewModel
    {
    }

    /// <summary>A wizard page: knows whether its input is valid.</summary>
    public abstract class WizardPageViewModelBase : ViewModelBase, IFixedPageViewModel
    {
        private bool isPageValid = true;

        protected WizardPageViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        public bool IsPageValid
        {
            get
            {
                return this.isPageValid;
            }

            set
            {
                if (this.isPageValid != value)
                {
                    this.isPageValid = value;
                    this.OnPropertyChanged("IsPageValid");
                }
            }
        }

        private bool isPageEnabled = true;

        public bool IsPageEnabled
        {
            get
            {
                return this.isPageEnabled;
            }

            set
            {
                if (this.isPageEnabled != value)
                {
                    this.isPageEnabled = value;
                    this.OnPropertyChanged("IsPageEnabled");
                }
            }
        }

        /// <summary>Whether the page is the wizard's current page.</summary>
        public bool IsPageActive
        {
            get { return this.IsActive; }
        }

        /// <summary>Whether the user may jump to this page with its step marker.</summary>
        public virtual bool CanNavigateDirectlyToPage
        {
            get { return false; }
        }

        /// <summary>The label of the page's step marker.</summary>
        public virtual string StepLabel
        {
            get { return this.DisplayName; }
        }
    }

    /// <summary>A wizard: a list of pages, one of them current; the current page is active while the wizard is.</summary>
    public abstract class WizardViewModelBase : ViewModelBase
    {
        private readonly List<IWizardPageViewModel> pages = new List<IWizardPageViewModel>();
        private IWizardPageViewModel currentPage;

        protected WizardViewModelBase(IUnityContainer container)
            : base(container)
        {
            this.MoveToPageCommand = new RalsatraParameterCommand<IWizardPageViewModel>(this, this.MoveToPage, page => page != null && this.pages.Contains(page));
        }

        public RalsatraParameterCommand<IWizardPageViewModel> MoveToPageCommand { get; private set; }

        public IList<IWizardPageViewModel> Pages
        {
            get { return this.pages; }
        }

        public IWizardPageViewModel CurrentPage
        {
            get
            {
                return this.currentPage;
            }

            protected set
            {
                if (this.currentPage != value)
                {
                    this.currentPage = value;
                    this.OnPropertyChanged("CurrentPage");
                }
            }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            if (this.currentPage != null && this.currentPage.CanActivate)
            {
                this.currentPage.Activate();
            }
        }

        protected override void OnDeactivate()
        {
            if (this.currentPage != null)
            {
                this.currentPage.Deactivate();
            }

            base.OnDeactivate();
        }

        protected void AddPage(IWizardPageViewModel page)
        {
            this.pages.Add(page);
            if (this.currentPage == null)
            {
                this.CurrentPage = page;
            }
        }

        protected void MoveToPage(IWizardPageViewModel page)
        {
            if (this.currentPage != null && this.currentPage != page)
            {
                this.currentPage.Deactivate();
            }

            this.CurrentPage = page;
            if (page != null && !page.IsActive)
            {
                page.Activate();
            }

            this.ReevaluateCommandsCanExecute();
        }

        /// <summary>Called when all pages have been completed.</summary>
        protected virtual void OnFinishWizard()
        {
        }
    }

    /// <summary>A wizard whose pages are registered once, when it is prepared; their views are shown inside the wizard's view.</summary>
    public abstract class FixedWizardViewModelBase : WizardViewModelBase
    {
        protected FixedWizardViewModelBase(IUnityContainer container)
            : base(container)
        {
        }

        protected override void OnPrepare()
        {
            base.OnPrepare();
            this.OnRegisterFixedPageViewModels();
            foreach (var page in this.Pages)
            {
                page.Prepare(this.ScopedRegionManager, null);
            }
        }

        protected override void OnRelease()
        {
            foreach (var page in this.Pages.ToList())
            {
                page.Release();
            }

            base.OnRelease();
        }

        protected abstract void OnRegisterFixedPageViewModels();

        protected void AddFixedPageViewModel(IFixedPageViewModel page)
        {
            this.AddPage(page);
        }
    }
}
