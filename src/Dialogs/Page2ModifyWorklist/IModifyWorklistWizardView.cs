namespace Ident.Setup.Dialogs.Page2ModifyWorklist
{
    /// <summary>
    /// The view of the wizard that creates or modifies a worklist.
    /// </summary>
    public interface IModifyWorklistWizardView
    {
    }
}
