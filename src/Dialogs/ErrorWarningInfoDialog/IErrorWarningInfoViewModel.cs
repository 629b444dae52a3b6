/*
 * Declares the contract for a view model that receives error and warning message items through
 * Initialize and shows them in a dialog, with ShowDialog returning the dialog result.
 */
using System.Windows;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;

namespace Ident.Setup.Dialogs.ErrorWarningInfoDialog
{
    public interface IErrorWarningInfoViewModel : IViewModel
    {
        void Initialize(RalsatraObservableCollection<MessageItem> errorWarningMessages);
        MessageBoxResult ShowDialog();
    }
}
