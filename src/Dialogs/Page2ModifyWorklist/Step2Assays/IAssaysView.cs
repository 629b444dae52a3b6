namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step2Assays
{
    /// <summary>
    /// The view of the assays step of the wizard.
    /// </summary>
    public interface IAssaysView
    {
    }
}
