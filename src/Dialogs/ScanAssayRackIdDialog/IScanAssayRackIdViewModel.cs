/*
 * Declares the contract for a dialog that produces a rack ID; callers get the dialog result from
 * ShowDialog and read RackId, which they cannot set.
 */
using System.Windows;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.ScanAssayRackIdDialog
{
    public interface IScanAssayRackIdViewModel: IViewModel
    {
        MessageBoxResult ShowDialog();

        string RackId { get; }
    }
}
