namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step1Properties
{
    /// <summary>
    /// The view of the worklist properties step of the wizard.
    /// </summary>
    public interface IWorklistPropertiesView
    {
    }
}
