/*
 * Names the worklist editor's action; Invalid is value zero and so the default.
 */
namespace Ident.Setup.Utility
{
    public enum WorklistEditorAction
    {
        Invalid,
        Create,
        Modify,
        Duplicate
    }
}
