/*
 * Declares the contract for the properties page of the worklist wizard; Initialize hands it the
 * editor controller it works against.
 */
using Ident.Setup.Services;

using Ralsatra.ApplicationFramework.Presentation.Dialogs.Wizard;

namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties
{
    public interface IWorklistPropertiesViewModel : IFixedPageViewModel
    {
        void Initialize(IWorklistEditorController currentWorklistEditorController);
    }
}
