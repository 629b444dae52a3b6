/*
 * Declares a contract that maps a worklist name to a report path string.
 */
namespace Ident.Setup.Services
{
    public interface IGetWorklistReportPathService
    { 
        string GetReportPath(string worklistName);
    }
}
