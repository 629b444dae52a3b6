/*
 * Declares the contract for the run-check view model, initialized with the ID of one worklist.
 */
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page3RunCheck
{
    public interface IRunCheckViewModel : IViewModel
    {
        void Initialize(int worklistId);
    }
}
