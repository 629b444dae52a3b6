/*
 * A modal dialog that shows a list of error and warning messages handed to it. Initialize stores
 * the caller's collection and raises the change notice so the bound view picks it up, and
 * ShowDialog runs the base class's modal display and returns its result. The close command is
 * always enabled and closes the dialog whatever result it carries. Initialize has to come before
 * ShowDialog, or the list is null.
 */
using System.Windows;
using Microsoft.Practices.Unity;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;
using Ident.Setup.Resources;

namespace Ident.Setup.Dialogs.ErrorWarningInfoDialog
{
    /// <summary>
    /// Dialog that lists the errors and warnings of a worklist.
    /// </summary>
    public class ErrorWarningInfoViewModel : ModalDialogViewModelBase, IErrorWarningInfoViewModel
    {
        /// <summary>
        /// Holds the caller's collection itself, not a copy; null until Initialize runs.
        /// </summary>
        private RalsatraObservableCollection<MessageItem> errorWarningMessages;

        public ErrorWarningInfoViewModel(IUnityContainer container, IDispatcher dispatcher, IComponentDispatcher componentDispatcher)
            : base(container, dispatcher, componentDispatcher)
        {
            this.DisplayName = Labels.WorklistSelectionButtonErrorWarningTooltip_lbl;
        }

        /// <summary>
        /// The worklist's errors and warnings.
        /// </summary>
        public RalsatraObservableCollection<MessageItem> ErrorWarningMessages
        {
            get { return this.errorWarningMessages; }
        }

        public void Initialize(RalsatraObservableCollection<MessageItem> errorWarningMessages)
        {
            this.errorWarningMessages = errorWarningMessages;
            // Needed because the property has no setter; without it a view already bound would
            // keep showing the earlier list.
            this.OnPropertyChanged("ErrorWarningMessages");
        }

        public MessageBoxResult ShowDialog()
        {
            return this.ShowModal();
        }

        protected override void OnCloseCommandExecute(MessageBoxResult result)
        {
            // The result argument is ignored, so every close request closes the dialog the same
            // way.
            this.Close();
        }

        protected override bool OnCloseCommandCanExecute(MessageBoxResult result)
        {
            return true;
        }
    }
}
