namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    /// <summary>
    /// The view of the samples step of the wizard.
    /// </summary>
    public interface ISamplesView
    {
    }
}
