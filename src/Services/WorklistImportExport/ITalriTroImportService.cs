/*
 * Declares a contract for TalriTro imports, manual and automatic, each run asynchronously under a
 * ServiceHandle.
 */
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Security;
using System;

namespace Ident.Setup.Services.WorklistImportExport
{
    public interface ITalriTroImportService
    {
        /// <summary>
        /// The parameter name gives the tuple parts as path, user and application mode; the
        /// automatic import takes the same shape.
        /// </summary>
        void ImportTalriTroAsync(ServiceHandle handle, Tuple<string, string, ApplicationMode> pathUserApplicationMode);
        void AutoImportTalriTroAsync(ServiceHandle handle, Tuple<string, string, ApplicationMode> pathUserApplicationMode);
    }
}
