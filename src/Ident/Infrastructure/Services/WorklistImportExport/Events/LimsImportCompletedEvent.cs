using Ralsatra.ApplicationFramework.Foundation.AsyncServices;

namespace Ident.Infrastructure.Services.WorklistImportExport.Events
{
    /// <summary>
    /// Used to signal the completion of a lims worklist import
    /// </summary>
    public class LimsImportCompletedEvent : AsyncServiceCompletedEvent<LimsImportCompletedArgs>
    {
    }
}
