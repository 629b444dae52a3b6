namespace Ident.Setup.Dialogs.Page3RunCheck
{
    /// <summary>
    /// The view of the sample details of the run check.
    /// </summary>
    public interface ISampleDetailsView
    {
    }
}
