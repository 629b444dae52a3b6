// Stand-in for the host's report viewer events (Ident.Infrastructure.Events.ReportViewer.*): progress and completion
// of a worklist report generation, with the report's data sources and its RDLC definition.
using System.Collections.Generic;
using System.IO;
using Microsoft.Reporting.WinForms;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;

namespace Ident.Infrastructure.Events.ReportViewer.WorklistReportGenerationEvents
{
    /// <summary>
    /// Arguments and events carrying a worklist report job's progress percentage and, when it
    /// finishes, its worklist name, report data sources and definition stream.
    /// </summary>
    public class WorklistReportGenerationCompletedArgs : AsyncServiceCompletedArgs
    {
        public WorklistReportGenerationCompletedArgs(RalsatraException error, bool canceled, ServiceHandle handle, string worklistName,
            IList<ReportDataSource> dataSources, MemoryStream reportStream)
            : base(error, canceled, handle)
        {
            this.WorklistName = worklistName;
            this.DataSources = dataSources;
            this.ReportStream = reportStream;
        }

        public string WorklistName { get; private set; }

        public IList<ReportDataSource> DataSources { get; private set; }

        public MemoryStream ReportStream { get; private set; }
    }

    public class WorklistReportGenerationCompletedEvent : AsyncServiceCompletedEvent<WorklistReportGenerationCompletedArgs>
    {
    }

    public class WorklistReportGenerationProgressArgs : AsyncServiceProgressArgs
    {
        public WorklistReportGenerationProgressArgs(int progressPercentage, ServiceHandle handle)
            : base(progressPercentage, handle)
        {
        }
    }

    public class WorklistReportGenerationProgressEvent : AsyncServiceProgressEvent<WorklistReportGenerationProgressArgs>
    {
    }
}
