/*
 * View model contract of the kit barcode scan dialog: Initialize takes an assay profile id, and
 * ShowDialog returns the MessageBoxResult.
 */
using System.Windows;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ident.Setup.Dialogs.ScanKitBarcodeDialog
{
    public interface IScanKitBarcodeViewModel : IViewModel
    {
        void Initialize(int theAssayProfileId);
        MessageBoxResult ShowDialog();
        MessageBoxResult ShowDialog(bool verifyOnlyMaterialNumberVisible);
    }
}
