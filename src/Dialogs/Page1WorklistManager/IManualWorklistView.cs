namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    /// <summary>
    /// The view of the tabs of manual worklists.
    /// </summary>
    public interface IManualWorklistView
    {
    }
}
