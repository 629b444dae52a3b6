namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step4KitInformation
{
    /// <summary>
    /// The view of the kit information of one assay.
    /// </summary>
    public interface IAssayKitInformationTabView
    {
    }
}
