/*
 * Declares a contract for an asynchronous TalriTro SP import, tracked through a ServiceHandle and
 * given its input as one payload object.
 */
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;

namespace Ident.Setup.Services.TalriTroSPImport
{
    public interface ITalriTroSPImportService
    {
        void ImportTalriTroSPAsync(ServiceHandle handle, TalriTroSPImportPayload payload);
    }
}
