/*
 * Declares a contract for asynchronous export of the worklist identified by hibernateId to a
 * target path; CancelExport also takes a ServiceHandle.
 */
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;

namespace Ident.Setup.Services.WorklistImportExport
{
    public interface IIdentWorklistExportService
    {
        void ExportIdentWorklistAsync(ServiceHandle handle, int hibernateId, string targetPath);
        void CancelExport(ServiceHandle handle);
    }
}
