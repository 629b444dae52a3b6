namespace Ident.Setup.Dialogs.ScanKitBarcodeDialog
{
    /// <summary>
    /// The view of the dialog that scans a kit barcode.
    /// </summary>
    public interface IScanKitBarcodeView
    {
    }
}
