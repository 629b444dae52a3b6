/*
 * Declares the contract for the samples page of the wizard, which also receives an editor
 * controller through Initialize.
 */
using Ident.Setup.Services;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    public interface ISamplesViewModel : IFixedPageViewModel
    {
        void Initialize(IWorklistEditorController currentWorklistEditorController);
    }
}
