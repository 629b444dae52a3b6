/*
 * Declares the contract for the worklist wizard view model, initialized with an editor action, a
 * worklist ID and the canAnalysisInvalid flag.
 */
using Ident.Setup.Utility;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist
{
    public interface IModifyWorklistWizardViewModel : IViewModel
    {
        void Initialize(WorklistEditorAction worklistEditorAction, int worklistId, bool canAnalysisInvalid);
    }
}
