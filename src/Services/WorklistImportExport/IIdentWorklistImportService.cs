/*
 * Declares a contract for asynchronous worklist import from a source path, either as a plain
 * import or as an import-and-replace.
 */
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;

namespace Ident.Setup.Services.WorklistImportExport
{
    public interface IIdentWorklistImportService
    {
        void ImportIdentWorklistAsync(ServiceHandle handle, string sourcePath);
        void ImportAndReplaceIdentWorklistAsync(ServiceHandle handle, string sourcePath);
    }
}
