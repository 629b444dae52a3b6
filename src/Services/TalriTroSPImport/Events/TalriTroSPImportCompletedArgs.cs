/*
 * Extends the async-service completion arguments with the imported file's path and its
 * deserialized result, alongside the base error, cancel flag and service handle.
 */
using Ident.ObjectModel.TalriTroSPImport;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;

namespace Ident.Setup.Services.TalriTroSPImport.Events
{
    public class TalriTroSPImportCompletedArgs : AsyncServiceCompletedArgs
    {
        private readonly string _resultFilePath;
        private ResultFile _talritroSPFile;

        public TalriTroSPImportCompletedArgs(RalsatraException error, bool canceled, ServiceHandle handle, string resultFilePath, ResultFile symphonySPFile)
            : base(error, canceled, handle)
        {
            // The import worker passes null for the result file on each failure path but still
            // supplies the path, so ResultFilePath can be set while TalritroFile is null.
            _resultFilePath = resultFilePath;
            _talritroSPFile = symphonySPFile;
        }

        public string ResultFilePath => _resultFilePath;

        public ResultFile TalritroFile => _talritroSPFile;
    }
}
