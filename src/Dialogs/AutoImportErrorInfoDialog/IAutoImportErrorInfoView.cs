namespace Ident.Setup.Dialogs.AutoImportErrorInfoDialog
{
    /// <summary>
    /// The view of the dialog listing the files the automatic import rejected.
    /// </summary>
    public interface IAutoImportErrorInfoView
    {
    }
}
