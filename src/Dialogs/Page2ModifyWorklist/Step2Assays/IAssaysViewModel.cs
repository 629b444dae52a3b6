/*
 * Declares the contract for the assays page of the wizard, initialized with the same kind of
 * editor controller as the properties page.
 */
using Ident.Setup.Services;
using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays
{
    public interface IAssaysViewModel : IFixedPageViewModel
    {
        void Initialize(IWorklistEditorController currentWorklistEditorController);
    }
}
