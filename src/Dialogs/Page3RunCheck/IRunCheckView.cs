namespace Ident.Setup.Dialogs.Page3RunCheck
{
    /// <summary>
    /// The view of the run check before a run is started.
    /// </summary>
    public interface IRunCheckView
    {
    }
}
