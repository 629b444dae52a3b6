using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.Infrastructure.Interfaces.ReportGenerator
{
    /// <summary>
    /// Generates a worklist report asynchronously; the result arrives as WorklistReportGenerationCompletedEvent.
    /// </summary>
    public interface IWorklistReportGenerationService
    {
        void GenerateWorklistReportAsync(ServiceHandle handle, string worklistName, ApplicationMode mode, string worklistReportFileName);

        /// <summary>
        /// Pass the handle that was given to GenerateWorklistReportAsync to cancel that generation.
        /// </summary>
        void CancelReportGeneration(ServiceHandle handle);
    }
}
