/*
 * Declares the contract for a dialog view model that shows sample details for the worklist ID
 * passed to Initialize.
 */
using Ralsatra.ApplicationFramework.Presentation.MVVM;
using Ralsatra.Theme.Utility;
using System.Windows;

namespace Ident.Setup.Dialogs.Page3RunCheck
{
    public interface ISampleDetailsViewModel : IViewModel
    {
        MessageBoxResult ShowDialog();
        void Initialize(int worklistId);
    }
}
