namespace Ident.Setup.Dialogs.Page2ModifyWorklist.Step3Samples
{
    /// <summary>
    /// The view of the dialog that selects the sample ids to import.
    /// </summary>
    public interface ISelectSampleIdsView
    {
    }
}
