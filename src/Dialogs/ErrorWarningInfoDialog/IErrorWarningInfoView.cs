namespace Ident.Setup.Dialogs.ErrorWarningInfoDialog
{
    /// <summary>
    /// The view of the dialog listing a worklist's errors and warnings.
    /// </summary>
    public interface IErrorWarningInfoView
    {
    }
}
