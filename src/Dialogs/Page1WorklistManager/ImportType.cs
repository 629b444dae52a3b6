/*
 * Enumerates three import types: Lims, TalriTro and Ident; Lims is value zero and so the default.
 */
namespace Ident.Setup.Dialogs.Page1WorklistManager
{
    public enum ImportType
    {
        Lims,
        TalriTro,
        Ident
    }
}
