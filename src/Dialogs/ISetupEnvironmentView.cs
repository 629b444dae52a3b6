namespace Ident.Setup.Dialogs
{
    /// <summary>
    /// The view of the Setup environment.
    /// </summary>
    public interface ISetupEnvironmentView
    {
    }
}
