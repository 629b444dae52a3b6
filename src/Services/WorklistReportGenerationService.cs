/*
 * Builds a worklist report and hands it back as an in-memory report definition, together with the
 * data that fills it. A caller starts generation with a worklist name, mode and file name, which
 * are bundled into a payload and passed to a worker that runs on its own STA thread. In order, the
 * worker loads and clones the worklist, declares data sets, builds rotor and sample-detail rows,
 * lays out header, body and footer while advancing a shared vertical position, and transforms the
 * report. It checks for a stop request between steps and reports progress at 25, 50 and 75 before
 * the completed event carries the stream and data sources.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Media.Imaging;
using Ident.Controls.Icons;
using Ident.Infrastructure;
using Ident.Infrastructure.Events.ReportViewer.WorklistReportGenerationEvents;
using Ident.Infrastructure.Interfaces;
using Ident.Infrastructure.Interfaces.ReportGenerator;
using Ident.Infrastructure.MitavikReporting;
using Ident.Infrastructure.MitavikReporting.MitavikReportItems;
using Ident.Infrastructure.MitavikReporting.MitavikReportRegions;
using Ident.Infrastructure.MitavikReporting.MitavikReportStyles;
using Ident.ObjectModel;
using Ident.ObjectModel.DataTypes;
using Ident.ObjectModel.Worklists;
using Ident.Setup.Resources;
using Ident.Setup.TransferObjects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Microsoft.Reporting.WinForms;
using Ralsatra.ApplicationFramework.Foundation.AsyncServices;
using Ralsatra.ApplicationFramework.Foundation.Data;
using Ralsatra.ApplicationFramework.Foundation.Exceptions;
using Ralsatra.ApplicationFramework.Foundation.Logging;
using Ralsatra.ApplicationFramework.Foundation.Security;
using Ralsatra.ApplicationFramework.Foundation.Utility.Collections;
using Ralsatra.ApplicationFramework.Foundation.Utility.Wrappers;
using Ralsatra.ApplicationFramework.Internationalization;
using Ralsatra.MitavikAuth.Model;
using Ralsatra.MitavikAuth.Services;

namespace Ident.Setup.Services
{
    /// <summary>
    /// Provides the ability to generate worklist reports.
    /// </summary>
    public class WorklistReportGenerationService : AsyncServiceBase, IWorklistReportGenerationService
    {
        /// <summary>
        /// The unity container.
        /// </summary>
        private readonly IUnityContainer unityContainer;

        /// <summary>
        /// The logger facade.
        /// </summary>
        private readonly IRalsatraLoggerFacade loggerFacade;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WorklistReportGenerationService"/> class.
        /// </summary>
        /// <param name="eventAggregator">The global events aggregator instance.</param>
        /// <param name="logger">The logger facade.</param>
        /// <param name="dispatcher">The dispatcher wrapper instance.</param>
        /// <param name="container">The global unity container instance.</param>
        public WorklistReportGenerationService(IEventAggregator eventAggregator, IRalsatraLoggerFacade logger, IDispatcher dispatcher, IUnityContainer container)
            : base(eventAggregator, logger, dispatcher)
        {
            // Stored so that each worker thread created below can resolve repositories, the
            // session and the unit-of-work factory from the same container.
            this.unityContainer = container;
            this.loggerFacade = logger;
        }

        /// <summary>
        /// Determines whether report generation can start.
        /// </summary>
        protected override bool IsBusy
        {
            get
            {
                // Always returns false, so this service never reports itself as busy and a new
                // generation request is never refused on that basis.
                return false;
            }
        }
        #endregion

        #region IWorklistReportGenerationService implementation

        /// <summary>
        /// Starts an asynchronous report generation.
        /// </summary>
        /// <param name="handle">The service handle.</param>
        /// <param name="worklistName">The name of the worklist that shall be exported as report.</param>
        /// <param name="mode">The application mode of the worklist.</param>
        /// <param name="worklistReportFileName">Name of the worklist report file.</param>
        [STAThread]
        public void GenerateWorklistReportAsync(ServiceHandle handle, string worklistName, ApplicationMode mode, string worklistReportFileName)
        {
            // Everything the worker needs travels in this payload; DoWork receives it as its data
            // object and casts it back to WorklistReportPayload.
            WorklistReportPayload payload = new WorklistReportPayload() { WorklistName = worklistName, Mode = mode, WorklistReportFileName = worklistReportFileName };
            // The handle identifies this run, so CancelReportGeneration with the same handle stops
            // this worker and not another.
            this.StartThread(handle, payload);
        }

        /// <summary>
        /// Cancels an asynchronous report generation.
        /// </summary>
        /// <param name="handle">The service handle.</param>
        public void CancelReportGeneration(ServiceHandle handle)
        {
            // Stopping only sets the stop request; the worker polls ShouldStop between its steps,
            // so a step already running finishes first.
            this.StopThread(handle);
        }
        #endregion

        #region Overrides of AsyncServiceBase

        /// <summary>
        /// Creates the worker thread that generates the report.
        /// </summary>
        /// <param name="handle">The service handle used for the current report generation.</param>
        /// <returns>The just created worker thread instance.</returns>
        protected override IWorkerThread CreateWorkerThread(ServiceHandle handle)
        {
            // The worker runs in an STA apartment; the footer encodes the logo with WPF imaging
            // types (PngBitmapEncoder, BitmapFrame) on this thread.
            return new WorklistReportWorker("{DC548CB3-29DC-4C07-B222-02A3D8EC38DE}", handle, this.EventAggregator, this.Dispatcher, this.Logger, this.unityContainer, ApartmentState.STA);
        }
        #endregion

        /// <summary>
        /// Contains detail information for one sample. For each sample targeted at multiple tube positions, 
        /// multiple instances are needed where only the Position member is different.
        /// </summary>
        private class DetailsCollection
        {
            /// <summary>
            /// Gets or sets the rotor position.
            /// </summary>
            /// <value>The rotor position.</value>
            public int Position { get; set; }

            /// <summary>
            /// Gets or sets the sample ID.
            /// </summary>
            /// <value>The sample ID.</value>
            public string SampleID { get; set; }

            /// <summary>
            /// Gets or sets the target. In case of multiple targets, only the one for the current rotor position.
            /// </summary>
            /// <value>The target.</value>
            public string Target { get; set; }

            /// <summary>
            /// Gets or sets the type of the sample.
            /// </summary>
            /// <value>The type of the sample.</value>
            public SampleType SampleType { get; set; }

            /// <summary>
            /// Gets or sets the type of the control.
            /// </summary>
            /// <value>The type of the control.</value>
            public ControlType ControlType { get; set; }

            /// <summary>
            /// Gets or sets the assay profile's short name, e.g. "CHIC16 v1.0" gets truncated to "CHIC16".
            /// </summary>
            /// <value>The assay profile's short name.</value>
            public string AssayProfileShortName { get; set; }

            /// <summary>
            /// Gets or sets the sample's comment.
            /// </summary>
            /// <value>The sample's comment.</value>
            public string Comment { get; set; }

            /// <summary>
            /// Gets or sets the tube positions of all subsequent tubes for this sample. Although for display only the one belonging to the current rotor position is used. Holding 
            /// all tube positions is important for comment grouping: if a sample is targeted at multiple assays, the group has to end at the last targeted tube position.
            /// </summary>
            /// <value>The tube positions.</value>
            public List<int> TubePositions { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="DetailsCollection"/> class.
            /// </summary>
            public DetailsCollection()
            {
                // Starts with an empty list so a DetailsCollection is never left with a null
                // TubePositions; the object initializers in DetailsWithEmptySamples replace it
                // with a copy of the sample's list.
                this.TubePositions = new List<int>();
            }
        }

        /// <summary>
        /// Private class for the worklist report generation thread.
        /// </summary>
        private class WorklistReportWorker : WorkerThreadBase<WorklistReportGenerationCompletedEvent, WorklistReportGenerationCompletedArgs, WorklistReportGenerationProgressEvent, WorklistReportGenerationProgressArgs>
        {
            #region Fields

            /// <summary>
            /// Defining the with mm for the standard table of the report
            /// </summary>
            private const double StandardTableWidth = 16.4;

            /// <summary>
            /// Defining the start position for the standard table of the report
            /// </summary>
            private const double StandardTableStartPosition = 0.2;

            /// <summary>
            /// Defining the spacing after every table.
            /// </summary>
            private const double StandardSpaceAfterTable = 1.1;

            /// <summary>
            /// String of the data set of rotor details.
            /// </summary>
            private const string DataSetRotorInfo = "DataSetRotorInfo";

            /// <summary>
            /// String of the data set of the sample details.
            /// </summary>
            private const string DataSetSampleDetails = "DataSetSampleDetails";

            /// <summary>
            /// String of the 72-well rotor type.
            /// </summary>
            private const string Well72 = "72-Well Rotor";

            /// <summary>
            /// The y-axes position of the current element. The position depends on what elements are already printed.
            /// </summary>
            private double currentPosition;

            /// <summary>
            /// The unity container.
            /// </summary>
            private readonly IUnityContainer unityContainer;

            /// <summary>
            /// The Report Instance which is used by this ralsatra report generation service.
            /// </summary>
            private MitavikReport mitavikReport;

            /// <summary>
            /// The worklist which contains the info for the report generation.
            /// </summary>
            private Worklist worklist;

            /// <summary>
            /// The name of the worklist report file
            /// </summary>
            private string worklistReportFileName;

            /// <summary>
            /// The worklist assays.
            /// </summary>
            private List<WorklistAssayTO> worklistAssaysTO;

            /// <summary>
            /// The repository which provides assay profiles.
            /// </summary>
            private IAssayProfileRepository assayProfileRepository;

            /// <summary>
            /// The Application Mode in which the report has to be generated 'Development or Production Mode'.
            /// </summary>
            private ApplicationMode mode;

            /// <summary>
            /// The stream holding the generated report definition.
            /// </summary>
            private MemoryStream memoryStream;

            #endregion

            #region Constructor

            /// <summary>
            /// Initializes a new instance of the <see cref="WorklistReportWorker"/> class.
            /// </summary>
            /// <param name="name">The thread name.</param>
            /// <param name="handle">The service handle.</param>
            /// <param name="eventAggregator">The global events aggregator instance.</param>
            /// <param name="dispatcher">The dispatcher wrapper instance.</param>
            /// <param name="logger">The logger facade.</param>
            /// <param name="container">The global unity container instance.</param>
            /// <param name="state">The apartment state to use.</param>
            public WorklistReportWorker(string name, ServiceHandle handle, IEventAggregator eventAggregator, IDispatcher dispatcher, IRalsatraLoggerFacade logger, IUnityContainer container, ApartmentState state)
                : base(name, handle, eventAggregator, dispatcher, logger, state)
            {
                // Body layout starts one unit down the page; every section method reads this field
                // as its top edge and then advances it by its own height.
                this.currentPosition = 1; // Standard spacing.
                this.unityContainer = container;

                this.worklistAssaysTO = new List<WorklistAssayTO>();

                // Resolved once per worker; GetSampleDetailsDataSource uses it to look up the
                // assay profile for each worklist assay.
                this.assayProfileRepository = container.Resolve<IAssayProfileRepository>();
            }
            #endregion

            #region Properties

            /// <summary>
            /// Gets worklist instance.
            /// </summary>
            public Worklist Worklist
            {
                get
                {
                    // Returns the clone made in DoWork, or null before DoWork has loaded a
                    // worklist.
                    return this.worklist;
                }
            }
            #endregion

            #region Overrides of WorkerThreadBase

            /// <summary>
            /// Processes all information needed for sample report generation.
            /// </summary>
            /// <param name="data">Data from thread creation.</param>
            public override void DoWork(object data)
            {
                // The payload is the object built in GenerateWorklistReportAsync; its file name is
                // kept for the footer's third line.
                WorklistReportPayload reportPayload = data as WorklistReportPayload;
                this.worklistReportFileName = reportPayload.WorklistReportFileName;
                List<ReportDataSource> reportDataSourceCollection = new List<ReportDataSource>();
                // The report is created with the shared page size and margins, and every later
                // step adds to this one instance.
                this.mitavikReport = new MitavikReport(ReportHelper.PageSize, ReportHelper.PrintMargins);

                // The worklist is read inside a unit of work; the worker afterwards uses only the
                // clone taken while the unit of work is open.
                using (IUnitOfWork unitOfWork = this.unityContainer.Resolve<IUnitOfWorkFactory>().Create())
                {
                    {
                        if (reportPayload.WorklistName != null)
                        {
                            // The name is matched ignoring case and restricted to the requested
                            // mode.
                            this.worklist = this.unityContainer.Resolve<IWorklistRepository>().GetByNameIgnoreCase(reportPayload.WorklistName, reportPayload.Mode);

                            this.worklist = this.worklist.DeepCloneWithoutPersistenceInformation();
                        }
                    }
                }

                if (!this.ShouldStop())
                {
                    // Each data source name equals its data set name, so the tables that bind to
                    // DataSetRotorInfo and DataSetSampleDetails find the rows supplied under the
                    // same names in the ReportDataSource objects.
                    this.mitavikReport.AddDataSource(DataSetRotorInfo, DataSetRotorInfo);
                    this.mitavikReport.AddDataSource(DataSetSampleDetails, DataSetSampleDetails);

                    DataSet rotorData = this.mitavikReport.AddDataSet(DataSetRotorInfo, DataSetRotorInfo);
                    // The rotor set has two fields, matching the two items of each Tuple<string,
                    // string> row built in GetRotorInfoDataSource: the label goes in TYPE and the
                    // value in VALUE.
                    rotorData.AddField("TYPE", "TYPE");
                    rotorData.AddField("VALUE", "VALUE");

                    DataSet sampleData = this.mitavikReport.AddDataSet(DataSetSampleDetails, DataSetSampleDetails);
                    // The seven sample fields are declared in the same order as the seven items of
                    // each row tuple in GetSampleDetailsDataSource: position, sample ID, target,
                    // type, assay short name, comment and comment group counter.
                    sampleData.AddField("TYPE", "TYPE");
                    sampleData.AddField("VALUE", "VALUE");
                    sampleData.AddField("WORKLIST_REPORT_TARGET", "WORKLIST_REPORT_TARGET");
                    sampleData.AddField("WORKLIST_REPORT_TYPE", "WORKLIST_REPORT_TYPE");
                    sampleData.AddField("WORKLIST_REPORT_ASSAY_SHORT_NAME", "WORKLIST_REPORT_ASSAY_SHORT_NAME");
                    sampleData.AddField("WORKLIST_REPORT_COMMENT", "WORKLIST_REPORT_COMMENT");
                    sampleData.AddField("WORKLIST_REPORT_COMMENT_GROUP", "WORKLIST_REPORT_COMMENT_GROUP");
                }

                // The embedded code is set whether or not a stop was requested, because the report
                // is transformed and sent at the end in every case.
                this.GenerateCodeForReport();

                if (!ShouldStop())
                {
                    // Both row lists are built before the layout, because building the sample rows
                    // fills worklistAssaysTO from the worklist.
                    reportDataSourceCollection.Add(this.GetRotorInfoDataSource());
                    reportDataSourceCollection.Add(this.GetSampleDetailsDataSource());
                }

                if (!this.ShouldStop())
                {
                    this.GenerateReportHeader();
                    // Progress is reported only after a step has actually run; a stop request
                    // skips the step and its progress event.
                    this.SendProgressEvent(new WorklistReportGenerationProgressArgs(25, this.Handle));
                }

                if (!this.ShouldStop())
                {
                    this.GenerateReportBody();
                    this.SendProgressEvent(new WorklistReportGenerationProgressArgs(50, this.Handle));
                }

                if (!this.ShouldStop())
                {
                    this.GenerateReportFooter();
                    this.SendProgressEvent(new WorklistReportGenerationProgressArgs(75, this.Handle));
                }

                // The report is transformed and the completed event is sent even after a stop
                // request; the ShouldStop result is passed in the completed arguments so the
                // receiver can tell the two cases apart.
                this.memoryStream = new MemoryStream();

                this.mitavikReport.TransformToRdlc(this.memoryStream);
                // Rewinds the stream after writing so the receiver reads the report definition
                // from the start; the stream is passed open in the completed arguments.
                this.memoryStream.Position = 0;

                this.SendCompletedEvent(new WorklistReportGenerationCompletedArgs(null, this.ShouldStop(), this.Handle, this.Worklist.Name, reportDataSourceCollection, this.memoryStream));
            }

            /// <summary>
            /// Generates the code for the report. This code is used to set the fields ReportTitle, ReportCreator and Project name in the header of the document.
            /// </summary>
            private void GenerateCodeForReport()
            {
                // Stores two Visual Basic functions as the report's embedded code.
                // ChangeTextBoxContent always sets hasChanged to the group index it is given, and
                // returns the comment when the text box value equals a non-empty sample ID;
                // otherwise it builds text from the type, assay short name and comment.
                // ShowAllAdditionalFields returns the current date and time when the report is
                // rendered.
                this.mitavikReport.Code = @"Function ChangeTextBoxContent(textboxValue As String, iterator As Integer, ByRef hasChanged As Integer, position As Integer, sampleId As String, target As String, type As String, assayShortName As String, comment As String, indexCommentGroup As Integer)
                                If textboxValue = sampleId And sampleId <> """" Then
                                    hasChanged = indexCommentGroup
                                    If iterator = position Then
                                        Return comment
                                    Else
                                        Return """"
                                    End If
                                Else
                                    hasChanged = indexCommentGroup
                                    If iterator = position Then
                                        If type = """" + ""+""""Empty"""" And target = """" Then
                                            Return assayShortName + vbCrLf + comment
                                        Else
                                            Return type +"" + ""+"""" + ""+ assayShortName + vbCrLf + comment
                                        End If
                                    Else
                                        If type = """" + ""+""""Empty"""" And target = """" Then
                                            Return assayShortName + vbCrLf + comment
                                        Else
                                            Return type +"" + ""+"""" + ""+ assayShortName + vbCrLf + comment
                                        End If
                                    End If
                                End If
                            End Function
                            Function ShowAllAdditionalFields()
                                Return global.System.DateTime.Now
                            End Function";
            }

            /// <summary>
            /// Generates the report header.
            /// </summary>
            private void GenerateReportHeader()
            {
                // The header holds one empty label the width of the standard table, and its height
                // is then set to 0, so the header takes no vertical space.
                this.mitavikReport.Header.AddLabel(0d, 0d, WorklistReportWorker.StandardTableWidth, 0d, string.Empty);

                this.mitavikReport.Header.Height = 0;
            }

            /// <summary>
            /// Generates the report body.
            /// </summary>
            private void GenerateReportBody()
            {
                // The headline spans the full available page width at the current position, with a
                // declared height of 1.
                MitavikReportLabel headlineLabel = new MitavikReportLabel(0, this.currentPosition, ReportHelper.AvailablePageWidth, 1d, Labels.lbl_WorklistReport_Headline);
                headlineLabel.Style.SpaceBefore = 1.4;
                headlineLabel.Style.SpaceAfter = 0.1;
                headlineLabel.Style.TextAlign = TextAlign.Center;
                headlineLabel.Style.Font.IsBold = false;
                headlineLabel.Style.Font.FontSize = 26;
                headlineLabel.Style.Font.FontFamily = "Arial";
                headlineLabel.Style.Font.Color = Color.FromArgb(23, 54, 93);

                this.mitavikReport.Body.Items.Add(headlineLabel);
                // The actual extent height, not the declared 1, is added so the blue rule below
                // starts directly under the headline.
                this.currentPosition += headlineLabel.Extent.Height;

                // A 0.01-high filled rectangle acts as a horizontal rule, indented by the table
                // start position (0.2) and exactly as wide as the tables below (16.4).
                MitavikReportRectangle headlineLine = new MitavikReportRectangle(WorklistReportWorker.StandardTableStartPosition, this.currentPosition, WorklistReportWorker.StandardTableWidth, 0.01, ReportHelper.StandardBlue);

                this.mitavikReport.Body.Items.Add(headlineLine);
                this.currentPosition += headlineLine.Extent.Height;

                // The section order sets the vertical layout: each call places its content at
                // currentPosition and then moves it down, so swapping calls swaps the sections on
                // the page.
                this.DisplayReportInformation();

                this.CreateRotorInformationTable();

                this.CreateAssayInformationTable();

                this.CreateSampleDetailsTable();
            }

            /// <summary>
            /// Generates the report footer.
            /// </summary>
            private void GenerateReportFooter()
            {
                PageFooter footer = this.mitavikReport.Footer;

                // The footer is 2 high and holds two text lines at y 0 and 0.4, plus the logo at y
                // 0.2, under a thin top border in the standard blue.
                footer.Height = 2;
                footer.Style.Border.Top.Style = BorderStyle.Solid;
                footer.Style.Border.Top.Color = ReportHelper.StandardBlue;
                footer.Style.Border.Top.Width = 0.25;

                string pageCounter = StringFormatter.Format(CultureInfo.CurrentCulture, Messages.Report_PageCounter, Labels.lbl_Footer_Page, Labels.lbl_Footer_Of);

                // The first line combines the current user's display name with the date, time and
                // time zone, each formatted from DateTime.Now with the label formats and the
                // current culture.
                string firstFooterLine = StringFormatter.Format(CultureInfo.CurrentCulture, Labels.lbl_Report_FirstLineFooter, this.GetUserName(this.unityContainer.Resolve<ISessionController>().CurrentSession.CurrentUser), DateTime.Now.ToString(Labels.Report_DateFormat, CultureInfo.CurrentCulture), DateTime.Now.ToString(Labels.Report_TimeFormat, CultureInfo.CurrentCulture), DateTime.Now.ToString(Labels.Report_TimeZoneFormat, CultureInfo.CurrentCulture));

                string secondFooterLine = StringFormatter.Format(CultureInfo.CurrentCulture, Labels.lbl_SecondLine_Footer, this.unityContainer.Resolve<ISecurityConfiguration>().ApplicationVersion);

                // The three lines are joined with line breaks taken from the verbatim literals;
                // the file name line alone is formatted with the invariant culture.
                string allFooterLines = firstFooterLine + @"
" + secondFooterLine + @"
" + StringFormatter.Format(CultureInfo.InvariantCulture, Labels.lbl_Footer_FileName, this.worklistReportFileName);

                MitavikReportLabel leftLabel = footer.AddLabel(0, 0, ReportHelper.AvailablePageWidth, 0.4, allFooterLines);

                leftLabel.Style.Font.FontSize = 8;
                leftLabel.Style.VerticalAlign = VerticalAlign.Top;
                leftLabel.Style.Font.FontFamily = "Arial";

                // The page counter sits 0.4 below the first label, centered across the full
                // available width.
                MitavikReportLabel rightLabel = footer.AddLabel(0, 0.4, ReportHelper.AvailablePageWidth, 0.4, pageCounter);

                rightLabel.Style.Font.FontSize = 8;
                rightLabel.Style.TextAlign = TextAlign.Center;
                rightLabel.Style.Font.FontFamily = "Arial";

                // Add the ralsatra logo to the report.
                using (MemoryStream ms = new MemoryStream())
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    // The logo is encoded as a single-frame PNG into the memory stream, so the
                    // bytes read out below form a complete PNG file.
                    encoder.Frames.Add(BitmapFrame.Create(IdentControlIcons.RalsatraSmallLogo as BitmapSource));
                    encoder.Save(ms);

                    ms.Flush();
                    byte[] imageData = ms.ToArray();

                    // The PNG bytes are stored as a Base64 report variable named RalsatraLogo;
                    // AddImage below refers to the image by that same variable name.
                    this.mitavikReport.AddVariable("RalsatraLogo", this.GetBase64String(imageData));

                    // Starting the 1.55-wide image at AvailablePageWidth minus 1.55 makes its
                    // right edge line up with the right edge of the usable page.
                    double imageStart = ReportHelper.AvailablePageWidth - 1.55;

                    footer.AddImage(imageStart, WorklistReportWorker.StandardTableStartPosition, 1.55, 1.3, MIMEType.png, "RalsatraLogo");
                }
            }

            /// <summary>
            /// Displays the report information like report creator, creation date, file name and version.
            /// </summary>
            /// <returns>The added height of the report information parts</returns>
            private double DisplayReportInformation()
            {
                // Worklist name
                MitavikReportLabel worklistName = ((BasicReportRegion)this.mitavikReport.Body).AddLabel(0d, this.currentPosition, ReportHelper.AvailablePageWidth, 0.4, this.Worklist.Name);

                // The worklist name is centered across the full width, and the next line starts
                // 0.5 below it regardless of the label's extent.
                worklistName.Style.TextAlign = TextAlign.Center;
                worklistName.Style.Font.FontFamily = "Arial";
                worklistName.Style.Font.FontSize = 10;

                this.currentPosition += 0.5;

                // User and timestamp are resolved here independently of the footer, so the two can
                // differ by the time that passes between the calls.
                ISessionController sessionController = this.unityContainer.Resolve<ISessionController>();
                string user = this.GetUserName(sessionController.CurrentSession.CurrentUser);
                DateTime completeInformation = DateTime.Now;
                string date = completeInformation.ToString(Labels.Report_DateFormat, CultureInfo.CurrentCulture);
                string time = completeInformation.ToString(Labels.Report_TimeFormat, CultureInfo.CurrentCulture);
                string timeZone = completeInformation.ToString(Labels.Report_TimeZoneFormat, CultureInfo.CurrentCulture);

                // The creator line fills date, time, time zone and user, in that order, into the
                // localized label format.
                string reportCreator = StringFormatter.Format(CultureInfo.CurrentCulture, Labels.lbl_Report_ReportCreator, date, time, timeZone, user);

                MitavikReportLabel reportCreatorLabel = ((BasicReportRegion)this.mitavikReport.Body).AddLabel(0d, this.currentPosition, ReportHelper.AvailablePageWidth, 0.5, reportCreator);

                reportCreatorLabel.Style.TextAlign = TextAlign.Center;
                reportCreatorLabel.Style.Padding.Top = 0;
                reportCreatorLabel.Style.Padding.Bottom = 0;
                reportCreatorLabel.Style.VerticalAlign = VerticalAlign.Top;
                reportCreatorLabel.Style.Font.FontFamily = "Arial";
                reportCreatorLabel.Style.Font.FontSize = 10;

                // Advances past the creator label by the fixed table spacing. Example: if the name
                // label starts at 2.0, the creator label sits at 2.5 and the method returns 3.6.
                return this.currentPosition += WorklistReportWorker.StandardSpaceAfterTable;
            }

            /// <summary>
            /// Creates the rotor information table.
            /// </summary>
            /// <returns>The added height of the rotor information table.</returns>
            private double CreateRotorInformationTable()
            {
                // The helper returns a container with the headline and the table; the item at
                // index 1 is cast to a table, and the cast throws if that item is of another type.
                MitavikReportTable sampleInformationTable = (MitavikReportTable)ReportHelper.CreateStandardTableWithHeadline(this.mitavikReport, WorklistReportWorker.StandardTableStartPosition, this.currentPosition, WorklistReportWorker.StandardTableWidth, Labels.lbl_WorklistReport_RotorInfoTable_Headline).ReportItems[1];

                // Binding to DataSetRotorInfo makes this table repeat one row per tuple returned
                // by GetRotorInfoDataSource.
                sampleInformationTable.Style.DataSetName = WorklistReportWorker.DataSetRotorInfo;

                sampleInformationTable.AddColumnFixedWidth(3.4, "TYPE", "TYPE");

                // The first column is fixed at 3.4 and the relative width of 1 gives the value
                // column the rest of the table width.
                sampleInformationTable.AddColumnRelativeWidth(1d, "VALUE", "VALUE");

                sampleInformationTable.Columns[0].DataCellStyle.Font.FontWeight = ReportHelper.FontWeight;

                // Header height 0 with no growth hides the column header row, so only label and
                // value rows appear under the headline.
                sampleInformationTable.HeaderHeight = 0;
                sampleInformationTable.HeaderCanGrow = false;

                // The table's actual row count is not measured; the position moves by the helper's
                // fixed table-with-headline height plus the standard spacing.
                return this.currentPosition = this.currentPosition + ReportHelper.StandardTableWithHeadlineHeight + WorklistReportWorker.StandardSpaceAfterTable;
            }

            /// <summary>
            /// Creates the assay information table.
            /// </summary>
            /// <returns>The added height of the assay information table.</returns>
            private double CreateAssayInformationTable()
            {
                // Unlike the other tables, the assay section is built from static labels, one
                // group per worklist assay, instead of a data-bound table.
                MitavikReportLabel headline = ReportHelper.CreateStandardHeadline(WorklistReportWorker.StandardTableStartPosition, this.currentPosition, WorklistReportWorker.StandardTableWidth, 0.8, Labels.lbl_WorklistReport_AssayInfoTable_Headline);

                this.mitavikReport.Body.Items.Add(headline);

                // The assay rows start 0.5 below the headline's extent height.
                this.currentPosition = this.currentPosition + headline.Extent.Height + 0.5;

                // The outer rectangle is declared 1 high, but its child groups are placed by yPos
                // and may run past that declared height; its border is drawn gray and 0.25 wide.
                MitavikReportRectangle rectangle = new MitavikReportRectangle(WorklistReportWorker.StandardTableStartPosition, this.currentPosition, WorklistReportWorker.StandardTableWidth, 1, Color.Transparent);

                rectangle.Style.KeepTogether = true;

                // Define the border around the assayInfomationTable.
                rectangle.Style.Border.Default.Style = BorderStyle.Solid;
                rectangle.Style.Border.Default.Width = 0.25;
                rectangle.Style.Border.Default.Color = Color.FromName("gray");

                // isStriped alternates per assay, so every second assay group and its separator
                // get the light background.
                bool isStriped = false;
                // yPos is relative to the outer rectangle, not to the page, and grows by each
                // group's height plus its 0.1 separator.
                double yPos = 0;

                foreach (WorklistAssay assay in this.worklist.WorklistAssays)
                {
                    MitavikReportRectangle valueGroup = new MitavikReportRectangle(0, yPos, WorklistReportWorker.StandardTableWidth, 1, Color.Transparent);
                    valueGroup.Style.KeepTogether = true;
                    valueGroup.Style.BackgroundColor = isStriped ? Color.FromName("#F7F9FB") : Color.Transparent;

                    // The 3.4-wide first column matches the label column width of the rotor table,
                    // so the two tables line up.
                    double firstColumnWidth = 3.4;
                    MitavikReportLabel titleLabel = new MitavikReportLabel(0, 0, firstColumnWidth, 1, Labels.lbl_WorklistReport_AssayInfoTable_AssayProfile);
                    titleLabel.Style.Font.FontWeight = ReportHelper.FontWeight;
                    valueGroup.ReportItems.Add(titleLabel);

                    // The right part starts at 3.4 and is 16.4 minus the title label's extent
                    // width wide, which comes to 13.0 if the title keeps its declared width.
                    MitavikReportRectangle rightPart = new MitavikReportRectangle(firstColumnWidth, 0, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width, 1, Color.Transparent);
                    rightPart.Style.BackgroundColor = isStriped ? Color.FromName("#F7F9FB") : Color.Transparent;
                    rightPart.Style.KeepTogether = true;

                    double yPosInRightTable = 0;

                    // The assay name and version go into the localized format, on a row as wide as
                    // the right part.
                    MitavikReportLabel assayName = new MitavikReportLabel(0d, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width, 1, StringFormatter.Format(CultureInfo.CurrentCulture, Labels.lbl_WorklistReport_AssayInfoTable_AssayNameAndVersion, assay.AssayProfileName, assay.AssayProfileVersion));

                    rightPart.ReportItems.Add(assayName);
                    // Each row in the right part starts where the previous one ends: after the
                    // name and kit headline by their extent heights, after each of the three kit
                    // rows by a fixed 1.
                    yPosInRightTable += assayName.Extent.Height;

                    MitavikReportLabel kitInfo = new MitavikReportLabel(0, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width, 1, Labels.lbl_WorklistReport_AssayInfoTable_KitInformation);
                    kitInfo.Style.Font.FontWeight = ReportHelper.FontWeight;
                    rightPart.ReportItems.Add(kitInfo);
                    yPosInRightTable += kitInfo.Extent.Height;

                    // Description labels are 3 wide with a right border; each value label starts
                    // at 3.1, leaving a 0.1 gap, and is 13.0 - 3.1 = 9.9 wide.
                    MitavikReportLabel materialNumberDescription = new MitavikReportLabel(0, yPosInRightTable, 3, 1, Labels.lbl_WorklistReport_AssayInfoTable_MaterialNumber);
                    materialNumberDescription.Style.Border.Right.Width = 0.25;
                    materialNumberDescription.Style.Border.Right.Style = BorderStyle.Solid;
                    materialNumberDescription.Style.Border.Right.Color = Color.FromName("gray");

                    rightPart.ReportItems.Add(materialNumberDescription);

                    // A missing kit or an empty material number still adds an empty value label,
                    // so all three kit rows are always present for each assay.
                    if (assay.AssayKit == null || string.IsNullOrEmpty(assay.AssayKit.MaterialNumber))
                    {
                        rightPart.ReportItems.Add(new MitavikReportLabel(3.1, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width - 3.1, 1, string.Empty));
                    }
                    else
                    {
                        rightPart.ReportItems.Add(new MitavikReportLabel(3.1, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width - 3.1, 1, assay.AssayKit.MaterialNumber));
                    }

                    yPosInRightTable++;

                    MitavikReportLabel expiryDateDescription = new MitavikReportLabel(0, yPosInRightTable, 3, 1, Labels.lbl_WorklistReport_AssayInfoTable_ExpirationDate);
                    expiryDateDescription.Style.Border.Right.Width = 0.25;
                    expiryDateDescription.Style.Border.Right.Style = BorderStyle.Solid;
                    expiryDateDescription.Style.Border.Right.Color = Color.FromName("gray");

                    rightPart.ReportItems.Add(expiryDateDescription);

                    // A missing kit or expiry date gives an empty cell; otherwise the date uses
                    // the report date format and the current culture.
                    if (assay.AssayKit == null || assay.AssayKit.ExpiryDate == null)
                    {
                        rightPart.ReportItems.Add(new MitavikReportLabel(3.1, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width - 3.1, 1, string.Empty));
                    }
                    else
                    {
                        rightPart.ReportItems.Add(new MitavikReportLabel(3.1, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width - 3.1, 1, assay.AssayKit.ExpiryDate.Value.ToString(Labels.Report_DateFormat, CultureInfo.CurrentCulture)));
                    }

                    yPosInRightTable++;

                    MitavikReportLabel lotNumberDescription = new MitavikReportLabel(0, yPosInRightTable, 3, 1, Labels.lbl_WorklistReport_AssayInfoTable_LotNumber);
                    lotNumberDescription.Style.Border.Right.Width = 0.25;
                    lotNumberDescription.Style.Border.Right.Style = BorderStyle.Solid;
                    lotNumberDescription.Style.Border.Right.Color = Color.FromName("gray");

                    rightPart.ReportItems.Add(lotNumberDescription);

                    // Lot number follows the same rule as the material number: null kit or empty
                    // string gives an empty cell.
                    if (assay.AssayKit == null || string.IsNullOrEmpty(assay.AssayKit.LotNumber))
                    {
                        rightPart.ReportItems.Add(new MitavikReportLabel(3.1, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width - 3.1, 1, string.Empty));
                    }
                    else
                    {
                        rightPart.ReportItems.Add(new MitavikReportLabel(3.1, yPosInRightTable, WorklistReportWorker.StandardTableWidth - titleLabel.Extent.Width - 3.1, 1, assay.AssayKit.LotNumber));
                    }

                    yPosInRightTable++;

                    valueGroup.ReportItems.Add(rightPart);

                    rectangle.ReportItems.Add(valueGroup);

                    // Example with two assays whose groups keep their declared height of 1: the
                    // first group sits at 0, its separator at 1.0, the second group at 1.1 and its
                    // separator at 2.1.
                    yPos += valueGroup.Extent.Height;

                    MitavikReportRectangle separatorLine = new MitavikReportRectangle(0, yPos, WorklistReportWorker.StandardTableWidth, 0.1, Color.Transparent);

                    separatorLine.Style.BackgroundColor = isStriped ? Color.FromName("#F7F9FB") : Color.Transparent;

                    rectangle.ReportItems.Add(separatorLine);

                    yPos += separatorLine.Extent.Height;

                    // Flips the stripe flag for the next assay.
                    isStriped = isStriped ? false : true;
                }

                this.mitavikReport.Body.Items.Add(rectangle);

                // The page position moves by the outer rectangle's extent height plus the standard
                // spacing.
                return this.currentPosition = this.currentPosition + rectangle.Extent.Height + WorklistReportWorker.StandardSpaceAfterTable;
            }

            /// <summary>
            /// Creates the sample details table.
            /// </summary>
            /// <returns>The added height of the sample details table.</returns>
            private double CreateSampleDetailsTable()
            {
                // Built like the rotor table, taking item 1 of the helper's container, but bound
                // to the sample details data set.
                MitavikReportTable sampleDetailTable = (MitavikReportTable)ReportHelper.CreateStandardTableWithHeadline(this.mitavikReport, WorklistReportWorker.StandardTableStartPosition, this.currentPosition, WorklistReportWorker.StandardTableWidth, Labels.lbl_WorklistReport_SampleDetailTable_Headline).ReportItems[1];

                sampleDetailTable.Style.DataSetName = WorklistReportWorker.DataSetSampleDetails;

                // The table's own borders are turned off; each column draws its own borders
                // through SetStyle.
                sampleDetailTable.Style.Border.Default.Style = BorderStyle.None;
                sampleDetailTable.Style.Border.Default.Width = 0;
                sampleDetailTable.Style.Border.Default.Color = Color.Transparent;

                // Background color of all columns
                string themeBlue2 = "#DBE0E5";

                // The first column groups rows by the comment group counter and displays the
                // comment, so consecutive rows with the same counter form one comment block.
                MitavikGroupingColumn commentGroup = sampleDetailTable.AddGroupingColumnFixedWidth(4.4, Labels.lbl_WorklistReport_SampleDetailTable_Comment, "WORKLIST_REPORT_COMMENT_GROUP", "WORKLIST_REPORT_COMMENT");

                this.SetStyle(commentGroup, themeBlue2);

                MitavikTableColumn assayShortName = sampleDetailTable.AddColumnFixedWidth(1.8, Labels.lbl_WorklistReport_SampleDetailTable_Assay, "WORKLIST_REPORT_ASSAY_SHORT_NAME");

                this.SetStyle(assayShortName, themeBlue2);

                MitavikTableColumn sampleType = sampleDetailTable.AddColumnFixedWidth(1.3, Labels.lbl_WorklistReport_SampleDetailTable_Type, "WORKLIST_REPORT_TYPE");

                this.SetStyle(sampleType, themeBlue2);

                // The target column binds WORKLIST_REPORT_TARGET, which holds item 3 of each row,
                // so an extra target appended in GetSampleDetailsDataSource appears here.
                MitavikTableColumn target = sampleDetailTable.AddColumnFixedWidth(3.5, Labels.lbl_WorklistReport_SampleDetailTable_Target, "WORKLIST_REPORT_TARGET");

                this.SetStyle(target, themeBlue2);
                target.DataCellStyle.Font.Color = Color.FromName("#124191");

                // The sample ID column binds VALUE and the position column binds TYPE, matching
                // tuple items 2 and 1.
                MitavikTableColumn sampleID = sampleDetailTable.AddColumnFixedWidth(4.4, Labels.lbl_WorklistReport_SampleDetailTable_SampleID, "VALUE");

                this.SetStyle(sampleID, themeBlue2);

                // Column widths 4.4 + 1.8 + 1.3 + 3.5 + 4.4 + 1 add up to 16.4, the standard table
                // width.
                MitavikTableColumn position = sampleDetailTable.AddColumnFixedWidth(1, Labels.lbl_WorklistReport_SampleDetailTable_Position, "TYPE");

                this.SetStyle(position, themeBlue2);

                position.DataCellStyle.TextAlign = TextAlign.Center;
                position.ColumnHeaderStyle.TextAlign = TextAlign.Center;

                // Vertical layout direction puts each data row on its own row of the table.
                sampleDetailTable.TableLayoutDirection = TableLayoutDirection.Vertical;

                // As with the rotor table, the position moves by the fixed table-with-headline
                // height and not by the number of sample rows.
                return this.currentPosition = this.currentPosition + ReportHelper.StandardTableWithHeadlineHeight + WorklistReportWorker.StandardSpaceAfterTable;
            }

            /// <summary>
            /// Sets the style of a column.
            /// </summary>
            /// <param name="column">The table column.</param>
            /// <param name="backgrounColor">The column's background color.</param>
            private void SetStyle(MitavikTableColumn column, string backgrounColor)
            {
                // Header and data cells share a 9-point Arial font and 0.25 borders in the same
                // gray, and only the data cells get the given background.
                column.ColumnHeaderStyle.Font.FontSize = 9;
                column.ColumnHeaderStyle.Font.FontFamily = "Arial";
                column.ColumnHeaderStyle.Font.FontWeight = ReportHelper.FontWeight;
                column.ColumnHeaderStyle.Border.Default.Style = BorderStyle.Solid;
                column.ColumnHeaderStyle.Border.Default.Color = Color.FromName("#B0B5BA");
                column.ColumnHeaderStyle.Border.Default.Width = 0.25;
                // This overload also sets the header's bottom border color; the grouping-column
                // overload below does not.
                column.ColumnHeaderStyle.Border.Bottom.Color = Color.FromName("#B0B5BA");

                column.DataCellStyle.Font.FontSize = 9;
                column.DataCellStyle.Font.FontFamily = "Arial";
                column.DataCellStyle.Border.Default.Style = BorderStyle.Solid;
                column.DataCellStyle.Border.Default.Color = Color.FromName("#B0B5BA");
                column.DataCellStyle.BackgroundColor = Color.FromName(backgrounColor);
                column.DataCellStyle.Border.Default.Width = 0.25;
            }

            /// <summary>
            /// Sets the style of a new iteration grouping column.
            /// </summary>
            /// <param name="column">The grouping column.</param>
            /// <param name="backgrounColor">The column's background color.</param>
            private void SetStyle(MitavikGroupingColumn column, string backgrounColor)
            {
                // Same styling as the table-column overload, but for the grouping column type, and
                // without the separate bottom border color.
                column.ColumnHeaderStyle.Font.FontSize = 9;
                column.ColumnHeaderStyle.Font.FontFamily = "Arial";
                column.ColumnHeaderStyle.Font.FontWeight = ReportHelper.FontWeight;
                column.ColumnHeaderStyle.Border.Default.Style = BorderStyle.Solid;
                column.ColumnHeaderStyle.Border.Default.Color = Color.FromName("#B0B5BA");
                column.ColumnHeaderStyle.Border.Default.Width = 0.25;

                column.DataCellStyle.Font.FontSize = 9;
                column.DataCellStyle.Font.FontFamily = "Arial";
                column.DataCellStyle.Border.Default.Style = BorderStyle.Solid;
                column.DataCellStyle.Border.Default.Color = Color.FromName("#B0B5BA");
                column.DataCellStyle.BackgroundColor = Color.FromName(backgrounColor);
                column.DataCellStyle.Border.Default.Width = 0.25;
            }

            /// <summary>
            /// Gets the name of the user.
            /// </summary>
            /// <param name="user">The user.</param>
            /// <returns>Either UserName for ServiceAccount or <CUR_USER_FIRST_N CUR_USER_LAST_N (CUR_USER_ID)> for People</returns>
            private string GetUserName(UserInfo user)
            {
                // Regular users are shown with first name, last name and user name in the
                // localized format.
                if (!(user.IsServiceUser))
                {
                    return StringFormatter.Format(CultureInfo.CurrentCulture, Messages.Report_UserName, user.FirstName, user.LastName, user.UserName);
                }

                // Service users have only their user name shown.
                return user.UserName;
            }

            /// <summary>
            /// Gets the base64 string of the byte arraye.
            /// </summary>
            /// <param name="arr">The array.</param>
            /// <returns> The base64 string.</returns>
            private string GetBase64String(byte[] arr)
            {
                // The Base64 text is what the RalsatraLogo report variable holds for the footer
                // image.
                return System.Convert.ToBase64String(arr);
            }

            /// <summary>
            /// Gets the rotor information data source.
            /// </summary>
            /// <returns>The rotor information data source.</returns>
            private ReportDataSource GetRotorInfoDataSource()
            {
                // Two rows are produced: rotor type name, and reaction volume formatted with its
                // unit label.
                List<Tuple<string, string>> reportDataSource = new List<Tuple<string, string>>();

                reportDataSource.Add(new Tuple<string, string>(Labels.lbl_WorklistReport_RotorInfoDataSource_RotorType, this.worklist.RotorTypeName));
                reportDataSource.Add(new Tuple<string, string>(Labels.lbl_WorklistReport_RotorInfoDataSource_Volume, StringFormatter.Format(CultureInfo.CurrentCulture, Labels.lbl_WorklistReport_RotorInfoDataSource_VolumeUnits, this.worklist.ReactionVolume)));

                return new ReportDataSource(WorklistReportWorker.DataSetRotorInfo, reportDataSource);
            }

            /// <summary>
            /// Updates the empty tubes between assays.
            /// </summary>
            /// <param name="selectedRotorType">Type of the selected rotor.</param>
            private void UpdateEmptyTubesBetweenAssays(string selectedRotorType)
            {
                // Adjustment happens only when the rotor type name equals the 72-well text
                // exactly; for any other rotor the assays are left unchanged.
                if ((selectedRotorType == Well72))
                {
                    for (int i = 0; i < this.worklistAssaysTO.Count; i++)
                    {
                        // ElementAtOrDefault returns null past the end, so in the last iteration
                        // nextAssay is null and the else branch handles the final assay.
                        WorklistAssayTO currentAssay = this.worklistAssaysTO.ElementAtOrDefault(i);
                        WorklistAssayTO nextAssay = this.worklistAssaysTO.ElementAtOrDefault(i + 1);

                        if ((currentAssay != null && nextAssay != null))
                        {
                            if (nextAssay.HasStripTube)
                            {
                                // When the following assay has a strip tube, the current assay
                                // gets AddEmptyTubes with the tube total of assays 0 to i.
                                // Example: tube counts 5, 3, 4 with a strip tube on assay 1 gives
                                // assay 0 the value 5.
                                currentAssay.AddEmptyTubes(this.CalculateTotalNumberOfTubesAboveToAssay(i + 1));
                            }
                        }
                        else if ((nextAssay == null))
                        {
                            // For the last assay the check scans indices 1 and up, so a strip tube
                            // on the first assay alone does not count.
                            if (this.VerifyAnyAssayHasStripTubeInList())
                            {
                                // RemoveEmptyTube is called before the new value is added, so
                                // repeated runs do not pile up on the last assay.
                                currentAssay.RemoveEmptyTube();

                                int emptyTubes = this.CalculateTotalNumberOfTubesAboveToAssay(i);
                                int sampleTubes = currentAssay.WorklistSamples.Sum(s => s.NumberOfTubes);

                                // Continuing the 5, 3, 4 example, if the counts are unchanged when
                                // read, the last assay gets 5 + 3 from the assays above plus its
                                // own 4, which is 12.
                                currentAssay.AddEmptyTubes(emptyTubes + sampleTubes);
                            }
                            else
                            {
                                // With no strip tube after the first assay, the last assay only
                                // has its empty tube removed.
                                currentAssay.RemoveEmptyTube();
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Counts number of tubes above to assay in worklist.
            /// </summary>
            /// <param name="assayIndex">Index of the assay.</param>
            /// <returns>The numbers of tubes to assay.</returns>
            private int CalculateTotalNumberOfTubesAboveToAssay(int assayIndex)
            {
                int numberOfTubes = 0;

                // Sums NumberOfTubes over all samples of assays with index below assayIndex, as
                // the samples stand at call time; assayIndex 0 returns 0.
                for (int i = 0; i < assayIndex; i++)
                {
                    WorklistAssayTO assay = this.worklistAssaysTO.ElementAtOrDefault(i);

                    if ((assay != null))
                    {
                        numberOfTubes += assay.WorklistSamples.Sum(sample => sample.NumberOfTubes);
                    }
                }

                return numberOfTubes;
            }

            /// <summary>
            /// Verify any assay has striptube into worklist.
            /// </summary>
            /// <returns>If any assay has striptube into worklist.</returns>
            private bool VerifyAnyAssayHasStripTubeInList()
            {
                bool anyStripTube = false;

                // Starts at index 1, skipping the first assay; a list with one or no assays yields
                // false.
                for (int i = 1; i < this.worklistAssaysTO.Count; i++)
                {
                    WorklistAssayTO assay = this.worklistAssaysTO.ElementAt(i);

                    if (assay.HasStripTube)
                    {
                        anyStripTube = true;
                        break;
                    }
                }

                return anyStripTube;
            }

            /// <summary>
            /// Assign the tube positions related to samples previously loaded
            /// </summary>
            /// <param name="worklistObj">The worklist object.</param>
            private void TagSamplesWithTubeInformation(Worklist worklistObj)
            {
                // Tube positions are 1-based and assigned consecutively across all samples of all
                // assays, in list order.
                int initialSearch = 1;
                foreach (WorklistAssayTO assay in this.worklistAssaysTO)
                {
                    foreach (WorklistSampleTO sample in assay.WorklistSamples)
                    {
                        // Each sample claims NumberOfTubes positions starting at initialSearch.
                        // Example: a first sample with 2 tubes gets 1 and 2, and the next sample
                        // starts at 3.
                        IEnumerable<int> estimatedComputedSampleTube = Enumerable.Range(initialSearch, sample.NumberOfTubes).Select(i => i);

                        // Positions are rebuilt from scratch, so calling this again does not
                        // duplicate entries.
                        sample.TubePositions.Clear();
                        foreach (int computedTube in estimatedComputedSampleTube)
                        {
                            // A computed position counts only if the worklist has a tube at that
                            // position; assay short name and tooltip are set only when such a tube
                            // is found.
                            if ((worklistObj.WorklistTubes.FirstOrDefault(worklistTube => worklistTube.Position == computedTube) != null))
                            {
                                sample.TubePositions.Add(computedTube);
                                sample.AssayShortName = assay.ShortName;
                                sample.AssayTooltip = assay.AssayProfileKey.AssayProfileName;
                            }
                            else
                            {
                                // A position with no matching worklist tube is recorded as 0 so
                                // the list keeps one entry per tube. Example: no tube at 2 gives
                                // [1, 0].
                                sample.TubePositions.Add(0);
                            }
                        }

                        // Advances by the full tube count whether or not tubes were found, keeping
                        // later samples' positions aligned.
                        initialSearch += sample.NumberOfTubes;
                    }
                }
            }

            /// <summary>
            /// Gets the sample details data source.
            /// </summary>
            /// <returns>The sample details data source.</returns>
            private ReportDataSource GetSampleDetailsDataSource()
            {
                // Row tuple items: position, sample ID, target text, type text, assay short name,
                // comment, comment group counter.
                List<Tuple<int, string, string, string, string, string, int>> sampleDetails = new List<Tuple<int, string, string, string, string, string, int>>();

                List<int> assignedPositions = new List<int>();
                string previousSampleId = null;
                int previousPosition = 0;
                // The comment group counter starts at 1 and is raised in AddDataToNewPosition each
                // time the sample changes.
                int sampleCommentChangeCounter = 1;
                int numberOfWorkListAssaysTO = 0;

                // The session's current mode is stored in the worker's mode field at this point.
                this.mode = this.unityContainer.Resolve<ISessionController>().CurrentSession.Mode;

                using (IUnitOfWork unitOfWork = this.unityContainer.Resolve<IUnitOfWorkFactory>().Create())
                {
                    // numberOfWorkListAssaysTO++ passes 0, 1, 2, and so on, giving each transfer
                    // object its index in worklist order; each assay's profile is looked up inside
                    // the unit of work.
                    this.worklistAssaysTO = this.worklist.WorklistAssays.Select(wa => WorklistAssayTO.Create(wa, this.assayProfileRepository.GetByNameVersionAndMode(wa.AssayProfileKey), this.worklist.RotorTypeName, numberOfWorkListAssaysTO++)).ToList();
                }

                // Empty tubes must be adjusted before tagging, because tagging derives positions
                // from each sample's NumberOfTubes.
                this.UpdateEmptyTubesBetweenAssays(this.worklist.RotorTypeName);

                this.TagSamplesWithTubeInformation(this.Worklist);

                // Details are processed in position order, so rows come out sorted by position,
                // and the previous sample and position refer to the nearest lower new position.
                foreach (DetailsCollection individualDetails in this.DetailsWithEmptySamples().OrderBy(c => c.Position))
                {
                    string targetType = string.Empty;

                    #region Target Comparison

                    // Any target containing the empty tube profile name is shown with the empty
                    // tube target label.
                    if (individualDetails.Target.Contains(Ident.ObjectModel.Resources.Labels.EmptyTubeProfileName))
                    {
                        targetType = Ident.ObjectModel.Resources.Labels.EmptyTubeTarget;
                    }
                    else
                    {
                        targetType = individualDetails.Target;
                    }

                    #endregion

                    // The first detail at a position creates the row; later details at the same
                    // position only extend that row's target text.
                    if (!assignedPositions.Contains(individualDetails.Position))
                    {
                        sampleCommentChangeCounter = AddDataToNewPosition(sampleDetails, previousSampleId, previousPosition, sampleCommentChangeCounter, individualDetails, targetType);

                        assignedPositions.Add(individualDetails.Position);

                        // The previous sample and position change only when a row is created,
                        // which is what AddDataToNewPosition compares against.
                        previousSampleId = individualDetails.SampleID;
                        previousPosition = individualDetails.Position;
                    }
                    else
                    {
                        // Finds the existing row for this position and remembers its index so the
                        // replacement keeps the row order.
                        var detail = sampleDetails.Where(item => item.Item1 == individualDetails.Position).FirstOrDefault();
                        int index = sampleDetails.IndexOf(detail);

                        // The extra target is appended to item 3, the target text, after two line
                        // breaks: one from the verbatim literal and one from Environment.NewLine.
                        string changedComment = detail.Item3 + @"
" + Environment.NewLine + targetType;

                        Tuple<int, string, string, string, string, string, int> updatedValue = new Tuple<int, string, string, string, string, string, int>(detail.Item1, detail.Item2, changedComment, detail.Item4, detail.Item5, detail.Item6, detail.Item7);

                        // Tuples are immutable, so the row is replaced by a copy with the new
                        // target text at the same index.
                        sampleDetails.Remove(detail);
                        sampleDetails.Insert(index, updatedValue);
                    }
                }

                return new ReportDataSource(WorklistReportWorker.DataSetSampleDetails, sampleDetails);
            }

            /// <summary>
            /// Adds the data to new position and returns sample comment change counter.
            /// </summary>
            /// <param name="sampleDetails">The Sample Details.</param>
            /// <param name="previousSampleID">ID of the Previous sample.</param>
            /// <param name="previousPosition">The previous position.</param>
            /// <param name="sampleCommentChangeCounter">The sample comment change counter.</param>
            /// <param name="individualDetails">The individual details.</param>
            /// <param name="targetType">Type of the target.</param>
            /// <returns>The sample comment change counter.</returns>
            private static int AddDataToNewPosition(List<Tuple<int, string, string, string, string, string, int>> sampleDetails, string previousSampleID, int previousPosition, int sampleCommentChangeCounter, DetailsCollection individualDetails, string targetType)
            {
                // The first row, or a row after a position of 0, keeps the counter as passed in,
                // so the first group is number 1.
                if (previousSampleID != null && previousPosition != 0)
                {
                    // The counter stays the same only when the sample ID matches the previous row
                    // and this sample's tube list contains the previous position. Example: sample
                    // A at 1 and 2 keeps group 1, and sample B at 3 gets group 2.
                    sampleCommentChangeCounter = (previousSampleID == individualDetails.SampleID && individualDetails.TubePositions.Contains(previousPosition)) ? sampleCommentChangeCounter : sampleCommentChangeCounter + 1;
                }

                // For controls, the type column shows the translated SampleType.
                if ((individualDetails.SampleType == SampleType.Control))
                {
                    sampleDetails.Add(new Tuple<int, string, string, string, string, string, int>(individualDetails.Position, individualDetails.SampleID, targetType, new EnumTranslator<SampleType>().Translate(individualDetails.SampleType).Translation.ToStringUI(), individualDetails.AssayProfileShortName, individualDetails.Comment, sampleCommentChangeCounter));
                }
                else
                {
                    // An empty-tube row without a sample ID gets an empty type text.
                    if (string.IsNullOrEmpty(individualDetails.SampleID) && (targetType.Contains(Ident.ObjectModel.Resources.Labels.EmptyTubeTarget)))
                    {
                        string sampleType = string.Empty;
                        sampleDetails.Add(new Tuple<int, string, string, string, string, string, int>(individualDetails.Position, individualDetails.SampleID, targetType, sampleType, individualDetails.AssayProfileShortName, individualDetails.Comment, sampleCommentChangeCounter));
                    }
                    else
                    {
                        string sampleType = string.Empty;
                        EnumTranslator<ControlType> controlTranslator = new EnumTranslator<ControlType>();
                        // Every other sample shows the acronym translation of its ControlType.
                        sampleType = controlTranslator.Translate(individualDetails.ControlType).AcronymTranslation.ToStringUI();

                        sampleDetails.Add(new Tuple<int, string, string, string, string, string, int>(individualDetails.Position, individualDetails.SampleID, targetType, sampleType, individualDetails.AssayProfileShortName, individualDetails.Comment, sampleCommentChangeCounter));
                    }
                }

                return sampleCommentChangeCounter;
            }

            /// <summary>
            /// Converts the worklist assays into a collection of DetailsCollection objects.
            /// </summary>
            /// <returns>All details collected.</returns>
            private List<DetailsCollection> DetailsWithEmptySamples()
            {
                // Samples with an identifier produce one detail per tube position; the target is
                // the one at that position's index in TubePositions. IndexOf returns the first
                // match, so a position that appears twice resolves to the target at its first
                // occurrence.
                List<DetailsCollection> details = (from assay in this.worklistAssaysTO
                                                   from sample in assay.WorklistSamples
                                                   from position in sample.TubePositions
                                                   where !string.IsNullOrEmpty(sample.SampleIdentifier)
                                                   select new DetailsCollection { Position = position, SampleID = sample.SampleIdentifier, Target = sample.Targets.ElementAt(sample.TubePositions.IndexOf(position)), SampleType = sample.SampleType, ControlType = sample.ControlType, AssayProfileShortName = assay.ShortName, Comment = sample.Comment, TubePositions = sample.TubePositions.ToList() }).ToList();

                // Samples without an identifier whose first target is the empty tube profile
                // produce one detail at their first tube position, with empty ID, comment and
                // assay name.
                foreach (WorklistSampleTO emptyTube in (from wa in this.worklistAssaysTO from ws in wa.WorklistSamples where string.IsNullOrEmpty(ws.SampleIdentifier) && ws.Targets.First() == Ident.ObjectModel.Resources.Labels.EmptyTubeProfileName select ws).ToList())
                {
                    details.Add(new DetailsCollection { Position = emptyTube.TubePositions[0], SampleID = string.Empty, Target = Ident.ObjectModel.Resources.Labels.EmptyTubeProfileName, SampleType = SampleType.NormalSample, ControlType = ControlType.None, AssayProfileShortName = string.Empty, Comment = string.Empty, TubePositions = emptyTube.TubePositions.ToList() });
                }

                return details;
            }

            /// <summary>
            /// Creates the exception arguments.
            /// </summary>
            /// <param name="ex">The exception.</param>
            /// <returns>The created WorklistReportGenerationCompletedArgs.</returns>
            protected override WorklistReportGenerationCompletedArgs CreateExceptionArguments(Exception ex)
            {
                // On failure the completed arguments carry the wrapped exception with the cancel
                // flag false and no worklist name, data sources or stream.
                return new WorklistReportGenerationCompletedArgs(new RalsatraException(RalsatraMessage.CreateMessageWrapperForFixedValue(ex.Message), ex), false, this.Handle, null, null, null);
            }
            #endregion
        }
    }
}
