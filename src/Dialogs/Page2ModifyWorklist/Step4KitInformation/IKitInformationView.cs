namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    /// <summary>
    /// The view of the kit information step of the wizard.
    /// </summary>
    public interface IKitInformationView
    {
    }
}
