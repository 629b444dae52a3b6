/*
 * Declares the contract for the kit information page; besides Initialize with the editor
 * controller, UpdatePageValidationState lets callers have the page recompute its validation state.
 */
using Ident.Setup.Services;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    public interface IKitInformationViewModel : IFixedPageViewModel
    {
        void Initialize(IWorklistEditorController currentWorklistEditorController);
        void UpdatePageValidationState();
    }
}
