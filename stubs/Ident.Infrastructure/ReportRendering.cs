// Stand-in for the host's report rendering (Ident.Infrastructure.Interfaces.ReportGenerator): the renderer turns a
// report definition and its data into the document's bytes, the helper saves them as a PDF file and shows it; and the
// PDF passwords of the host's system constants (Ident.Infrastructure.Services). A plain stand-in: the renderer hands on
// the report definition's bytes (no report engine here), the helper writes them to the file and shows nothing.
using System.Collections.Generic;
using System.IO;
using Microsoft.Reporting.WinForms;

namespace Ident.Infrastructure.Interfaces.ReportGenerator
{
    public interface IReportRenderer
    {
        byte[] RefreshReport(IList<ReportDataSource> dataSources, MemoryStream reportStream);
    }

    public interface IReportHelperService
    {
        void SavePdf(byte[] data, string path, string userPassword, string ownerPassword);

        void PreviewReport(string path);
    }

    public class ReportRenderer : IReportRenderer
    {
        public byte[] RefreshReport(IList<ReportDataSource> dataSources, MemoryStream reportStream)
        {
            return reportStream == null ? new byte[0] : reportStream.ToArray();
        }
    }

    public class ReportHelperService : IReportHelperService
    {
        public void SavePdf(byte[] data, string path, string userPassword, string ownerPassword)
        {
            File.WriteAllBytes(path, data ?? new byte[0]);
        }

        public void PreviewReport(string path)
        {
        }
    }
}

namespace Ident.Infrastructure.Services
{
    /// <summary>The host's fixed values for the documents it writes.</summary>
    public static class SystemConstantsService
    {
        public const string PdfUserPassword = "";

        public const string PdfOwnerPassword = "";
    }
}
