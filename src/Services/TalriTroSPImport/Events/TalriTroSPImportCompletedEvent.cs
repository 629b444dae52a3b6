/*
 * Names the aggregator event through which the import worker publishes its completion arguments.
 */
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;

namespace Ident.Setup.Services.TalriTroSPImport.Events
{
    public class TalriTroSPImportCompletedEvent : AsyncServiceCompletedEvent<TalriTroSPImportCompletedArgs>
    {
    }
}
