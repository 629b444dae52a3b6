/*
 * Contract to start and stop the automatic TalriTro worklist import heartbeat.
 */
namespace Ident.Setup.Services.WorklistImportExport
{
    public interface IAutoImportTalriTroWorklistService
    {
        void StartHeartbeat();
        void StopHeartbeat();
    }
}
