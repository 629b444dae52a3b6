namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    /// <summary>
    /// The view of a table of worklists.
    /// </summary>
    public interface ICommonWorklistView
    {
    }
}
