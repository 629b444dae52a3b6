namespace Ident.Setup.Dialogs.ScanAssayRackIdDialog
{
    /// <summary>
    /// The view of the dialog that scans an assay rack id.
    /// </summary>
    public interface IScanAssayRackIdView
    {
    }
}
