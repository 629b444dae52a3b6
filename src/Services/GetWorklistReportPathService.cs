using Ident.Setup.Resources;
using Ident.Setup.Services;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Services;
using System;
using System.Globalization;
using System.IO;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Ident.Setup.Services
{
    public class GetWorklistReportPathService : ServiceBase, IGetWorklistReportPathService
    {
        public GetWorklistReportPathService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger) : base(eventAggregator, logger) { }

        #region IGetWorklistReportPathService Implementation
        // It returns the report file path in the temporary directory where the generated report is saved
        [TagAttribute("ServiceCall")]
        public string GetReportPath(string worklistName)
        {
            string tempBasePath, fileName; string tempFilePath;
            tempBasePath = Path.GetTempPath();

            // Invariant culture keeps the date and time digits and separators fixed whatever the
            // user's locale. With a one-second stamp, two reports for the same worklist can still
            // collide.
            fileName = worklistName + Labels.WorklistReportUnderScore_lbl + DateTime.Now.ToString("dd-MM-yyyy", CultureInfo.InvariantCulture) + 
                       Labels.WorklistReportUnderScore_lbl + DateTime.Now.ToString("HH-mm-ss", CultureInfo.InvariantCulture);
            int count = default(int);
            tempFilePath = tempBasePath + Path.DirectorySeparatorChar + fileName + Labels.WorklistReportPdfExtn_lbl;

            // Check the same report file is exist or not. If report file is already exist then we need to append the count
            while (File.Exists(tempFilePath))
            {
                // Appends 1, then 2, and so on until no file has that name. The file is not
                // created here, so the path is only known to be free at the moment of the check.
                count++;
                tempFilePath = tempBasePath + Path.DirectorySeparatorChar + fileName + Labels.WorklistReportUnderScore_lbl + count + Labels.WorklistReportPdfExtn_lbl;
            }

            // Finally the report file path is returned as string
            return tempFilePath;
        }
        #endregion
    }
}
