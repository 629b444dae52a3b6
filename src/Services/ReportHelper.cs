using Ident.Infrastructure.MitavikReporting;
using Ident.Infrastructure.MitavikReporting.MitavikReportItems;
using Ident.Infrastructure.MitavikReporting.MitavikReportStyles;
using Ident.Setup.Resources;
using System.Drawing;

namespace Ident.Setup.Services
{
    /// <summary>
    /// Shared layout values and builders for reports. Lengths use the unit of PageSize, whose A4
    /// values 21 × 29.7 are centimetres.
    /// </summary>
    public static class ReportHelper
    {
        #region Constants
        public const string StandardFont = "Arial";
        public static readonly SizeF PageSize = new SizeF(21, 29.7f); //Standard A4 size

        public static readonly PrintMargins PrintMargins = new PrintMargins(2, 0.5);

        public const int HeadlineFontSize = 14;

        public static Color HeadlineColor
        {
            get { return Color.FromArgb(18, 77, 127); }
        }

        public static Color StandardBlue
        {
            // 54, 95, 145 is #365F91, the same color as BlueLine, so change both together.
            get { return Color.FromArgb(54, 95, 145); }
        }

        /// <summary>
        /// Read from the label resources on each access rather than fixed here.
        /// </summary>
        public static string FontWeight
        {
            get { return Ident.Setup.Resources.Labels.lbl_Report_FontWeight; }
        }

        public const double Top = 1;
        public const string CommaSeparator = ", ";
        public const string NewLine = "\n";
        public const string Spacer = " ";
        public const string GrayShade = "#F2F2F2";
        public const string GreyLine = "#808080";
        public const string BlueLine = "#365F91";
        public const string DarkGrey = "#D9D9D9";
        public const double StandardTableWithHeadlineHeight = 1.5;
        public const double StandardTableWithHeadlineFooterHeight = 2.5;

        /// <summary>
        /// Page width minus the left and right print margins, in the same unit as PageSize.
        /// </summary>
        public static double AvailablePageWidth
        {
            get { return PageSize.Width - PrintMargins.Left - PrintMargins.Right; }
        }
        #endregion


        /// <summary>
        /// Creates a table with a headline left above and adds it to the specified MitavikReport at the specified location
        /// </summary>
        /// <param name="report">The report to add the table to</param>
        /// <param name="left">The left margin</param>
        /// <param name="top">The top margin</param>
        /// <param name="width">The width of the table</param>
        /// <param name="headline">The headline as string</param>
        /// <returns>The rectangle holding the headline and the new table</returns>
        public static MitavikReportRectangle CreateStandardTableWithHeadline(MitavikReport report, double left, double top, double width, string headline)
        {
            // Layout inside the rectangle: the headline is 0.8 high at the top, then a 0.5 gap.
            // The table starts at 0.8 + 0.5 = 1.3 with height 1.5 - 0.8 - 0.5 = 0.2.
            const double labelHeight = .8;

            MitavikReportRectangle rectangle = new MitavikReportRectangle(left, top, width, StandardTableWithHeadlineHeight, Color.Transparent);
            // Keeps the headline and the table together on one page.
            rectangle.Style.KeepTogether = true;
            MitavikReportLabel lblHeadline = CreateStandardHeadline(0, 0, width, labelHeight, headline);
            lblHeadline.DocumentMapLabel = headline;
            rectangle.ReportItems.Add(lblHeadline);
            MitavikReportTable table = GetStandardTable(0, labelHeight + 0.5, width, StandardTableWithHeadlineHeight - labelHeight - 0.5);
            rectangle.ReportItems.Add(table);

            report.Body.Items.Add(rectangle);
            return rectangle;
        }

        /// <summary>
        /// Creates a table with a headline left above and a footer under it. Adds the table at the specified location to the specified report.
        /// </summary>
        /// <param name="report">The report to add the table to</param>
        /// <param name="left">The left margin of the table</param>
        /// <param name="top">The top margin</param>
        /// <param name="width">The width of the table</param>
        /// <param name="headline">The headline as string</param>
        /// <param name="footer">The footer as string</param>
        /// <returns>The rectangle holding the headline, the new table and the footer</returns>
        public static MitavikReportRectangle CreateStandardTableWithHeadlineFooter(MitavikReport report, double left, double top, double width, string headline, string footer)
        {
            const double labelHeight = .8;

            MitavikReportRectangle rectangle = new MitavikReportRectangle(left, top, width, StandardTableWithHeadlineFooterHeight, Color.Transparent);
            rectangle.Style.KeepTogether = true;
            MitavikReportLabel lblHeadline = CreateStandardHeadline(0, 0, width, labelHeight, headline);
            lblHeadline.DocumentMapLabel = headline;
            rectangle.ReportItems.Add(lblHeadline);
            // The table starts at 1.3 and gets 2.5 - 0.8 - 0.5 - 0.8 = 0.4, keeping one label
            // height for the footer.
            MitavikReportTable table = GetStandardTable(0, labelHeight + .5, width, StandardTableWithHeadlineFooterHeight - labelHeight - .5 - labelHeight);
            rectangle.ReportItems.Add(table);
            // The footer's top is 0.8 + 0.5 + 1 = 2.3 below the rectangle's top.
            MitavikReportLabel lblFooter = new MitavikReportLabel(0, labelHeight + 0.5 + 1, width, labelHeight, footer);
            rectangle.ReportItems.Add(lblFooter);

            report.Body.Items.Add(rectangle);
            return rectangle;
        }


        /// <summary>
        /// Gets a table with standards styles
        /// </summary>
        public static MitavikReportTable GetStandardTable(double left, double top, double width, double height)
        {
            MitavikReportTable table = new MitavikReportTable(left, top, width, height);

            // Every table built here gets a 0.25 solid border in StandardBlue, so all report
            // tables look alike.
            table.Style.Border.Default.Style = BorderStyle.Solid;
            table.Style.Border.Default.Width = 0.25;
            table.Style.Border.Default.Color = StandardBlue;
            return table;
        }

        /// <summary>
        /// Creates a headline to be added to a MitavikReportTable or similar
        /// </summary>
        public static MitavikReportLabel CreateStandardHeadline(double left, double top, double width, double height, string headline)
        {
            // Zero top and bottom padding lets the text fill the given height. The font weight
            // comes from the label resources.
            return new MitavikReportLabel(left, top, width, height, headline)
            {
                Style = { Font = {  FontFamily = "Arial", FontSize = HeadlineFontSize, Color = StandardBlue, FontWeight = Labels.lbl_Report_FontWeight },
                          Padding = {Bottom = 0, Top = 0}
                }
            };
        }
    }
}
