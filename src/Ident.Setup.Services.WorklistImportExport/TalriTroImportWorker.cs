using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ident.Setup.Services.WorklistImportExport.Events;

namespace Ident.Setup.Services.WorklistImportExport
{
	public partial class TalriTroImportWorker : WorkerThreadBase<TalriTroImportCompletedEvent, TalriTroImportCompletedArgs, AsyncServiceProgressEvent<AsyncServiceProgressArgs>, AsyncServiceProgressArgs>
	{
	}
}
