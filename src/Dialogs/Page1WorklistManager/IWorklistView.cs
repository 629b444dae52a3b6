namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    /// <summary>
    /// The view of the worklist manager (manual and automatic worklists).
    /// </summary>
    public interface IWorklistView
    {
    }
}
