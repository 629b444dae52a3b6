/*
 * Declares the contract for a view model whose unprocessed worklist can be refreshed on request.
 */
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    public interface IManualWorklistViewModel : IViewModel
    {
        void RefreshUnprocessedWorklist();
    }
}
