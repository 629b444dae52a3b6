/*
 * Holds the worklist name, application mode and report file name together as one object for
 * reporting.
 */
using Ralsatra.ApplicationFramework.Foundation.Security;

namespace Ident.Setup.Services
{
    public class WorklistReportPayload
    {
        public string WorklistName { get; set; }
        public ApplicationMode Mode { get; set; }
        public string WorklistReportFileName { get; set; }
    }
}
