/*
 * Declares a contract for an asynchronous LIMS import whose payload packs two strings and an
 * ApplicationMode into one tuple; CancelLimsImport takes a ServiceHandle.
 */
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Security;
using System;

namespace Ident.Setup.Services.WorklistImportExport
{
    public interface ILimsImportService
    {
        void ImportLimsAsync(ServiceHandle handle, Tuple<string, string, ApplicationMode> payload);
        void CancelLimsImport(ServiceHandle handle);
    }
}
