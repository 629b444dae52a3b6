// Stand-in for the host framework's dialogs (Ralsatra.ApplicationFramework.Presentation.Dialogs, .Progress, .Files,
// .Wizard): message boxes, the busy dialog, file dialogs and the wizard view-model bases. Plain stand-ins: nothing is
// shown; a message box answers OK, a file dialog Cancel.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Unity;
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

    /// <summary>A message box: shows nothing and answers OK.</summary>
    public class MessageDialogViewModel : IErrorDialogViewModel, IInformationDialogViewModel, IConfirmationDialogViewModel
    {
        public MessageBoxResult ShowError(RalsatraMessageBase message, string caption)
        {
            return MessageBoxResult.OK;
        }

        public MessageBoxResult ShowError(RalsatraMessageBase message, string caption, bool showDetails)
        {
            return MessageBoxResult.OK;
        }

        public MessageBoxResult ShowInformation(RalsatraMessageBase message, string caption)
        {
            return MessageBoxResult.OK;
        }

        public MessageBoxResult ShowConfirmation(RalsatraMessageBase message, string caption)
        {
            return MessageBoxResult.OK;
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

    public class BusyDialogViewModel : IBusyDialogViewModel
    {
        public bool IsBusy { get; private set; }

        public void Show(string message)
        {
            this.IsBusy = true;
        }

        public void Close()
        {
            this.IsBusy = false;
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

    /// <summary>A file dialog: shows nothing, selects no file and answers Cancel.</summary>
    public class FileDialogViewModel : IOpenFileDialogViewModel, ISaveFileDialogViewModel
    {
        public string SelectedPath
        {
            get { return null; }
        }

        public MessageBoxResult ShowDialog(string title, string initialPath, string filter)
        {
            return MessageBoxResult.Cancel;
        }

        public MessageBoxResult ShowDialog(string title, string initialPath, string filter, string defaultFileName)
        {
            return MessageBoxResult.Cancel;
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

    /// <summary>A wizard: a list of pages, one of them current.</summary>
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
        }

        /// <summary>Called when all pages have been completed.</summary>
        protected virtual void OnFinishWizard()
        {
        }
    }

    /// <summary>A wizard whose pages are registered once, when it is prepared.</summary>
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
                page.Prepare(this.ScopedRegionManager, this.RegionName);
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
