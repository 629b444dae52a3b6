/*
 * Declares the contract for a worklist view model with a single parameterless Initialize step.
 */
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    public interface IWorklistViewModel : IViewModel
    {
        void Initialize();
    }
}
