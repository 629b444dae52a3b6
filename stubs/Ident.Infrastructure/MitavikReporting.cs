// Stand-in for the host's report model (Ident.Infrastructure.MitavikReporting): a report with page header, body and
// footer regions, labels, rectangles, tables, images, styles, data sets and variables. TransformToRdlc writes an RDLC
// (Report Definition Language, 2008 schema) definition of it; rendering is the host report renderer's job.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Ident.Infrastructure.MitavikReporting.MitavikReportItems;
using Ident.Infrastructure.MitavikReporting.MitavikReportRegions;
using Ident.Infrastructure.MitavikReporting.MitavikReportStyles;

namespace Ident.Infrastructure.MitavikReporting
{
    public enum MIMEType
    {
        png,
        jpeg,
        bmp
    }

    public enum TableLayoutDirection
    {
        Horizontal,
        Vertical
    }

    /// <summary>Page margins in cm: the first value left and right, the second top and bottom.</summary>
    public class PrintMargins
    {
        public PrintMargins(double leftRight, double topBottom)
        {
            this.Left = this.Right = leftRight;
            this.Top = this.Bottom = topBottom;
        }

        public double Left { get; set; }

        public double Right { get; set; }

        public double Top { get; set; }

        public double Bottom { get; set; }
    }

    /// <summary>A data set of the report: its fields name the columns of the data source rows.</summary>
    public class DataSet
    {
        public DataSet(string name, string dataSourceName)
        {
            this.Name = name;
            this.DataSourceName = dataSourceName;
            this.Fields = new List<KeyValuePair<string, string>>();
        }

        public string Name { get; private set; }

        public string DataSourceName { get; private set; }

        public IList<KeyValuePair<string, string>> Fields { get; private set; }

        public void AddField(string name, string dataField)
        {
            this.Fields.Add(new KeyValuePair<string, string>(name, dataField));
        }
    }

    public class MitavikReport
    {
        public const string RdlNamespace = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
        public const string DesignerNamespace = "http://schemas.microsoft.com/SQLServer/reporting/reportdesigner";

        private readonly List<string> dataSources = new List<string>();
        private readonly List<DataSet> dataSets = new List<DataSet>();
        private readonly List<KeyValuePair<string, string>> variables = new List<KeyValuePair<string, string>>();

        public MitavikReport(SizeF pageSize, PrintMargins margins)
        {
            this.PageSize = pageSize;
            this.Margins = margins;
            this.Header = new PageHeader();
            this.Body = new ReportBody();
            this.Footer = new PageFooter();
        }

        public SizeF PageSize { get; private set; }

        public PrintMargins Margins { get; private set; }

        public PageHeader Header { get; private set; }

        public ReportBody Body { get; private set; }

        public PageFooter Footer { get; private set; }

        public string Code { get; set; }

        public void AddDataSource(string name, string dataSourceName)
        {
            this.dataSources.Add(name);
        }

        public DataSet AddDataSet(string name, string dataSourceName)
        {
            var dataSet = new DataSet(name, dataSourceName);
            this.dataSets.Add(dataSet);
            return dataSet;
        }

        public void AddVariable(string name, string value)
        {
            this.variables.Add(new KeyValuePair<string, string>(name, value));
        }

        /// <summary>Writes the report's RDLC definition to the stream (left open).</summary>
        public void TransformToRdlc(Stream stream)
        {
            var settings = new XmlWriterSettings { Indent = true, CloseOutput = false };
            using (var writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Report", RdlNamespace);
                writer.WriteAttributeString("xmlns", "rd", null, DesignerNamespace);

                writer.WriteStartElement("DataSources");
                foreach (var dataSource in this.dataSources)
                {
                    writer.WriteStartElement("DataSource");
                    writer.WriteAttributeString("Name", dataSource);
                    writer.WriteStartElement("ConnectionProperties");
                    writer.WriteElementString("DataProvider", "System.Data.DataSet");
                    writer.WriteElementString("ConnectString", "/* Local Connection */");
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                writer.WriteStartElement("DataSets");
                foreach (var dataSet in this.dataSets)
                {
                    writer.WriteStartElement("DataSet");
                    writer.WriteAttributeString("Name", dataSet.Name);
                    writer.WriteStartElement("Query");
                    writer.WriteElementString("DataSourceName", dataSet.DataSourceName);
                    writer.WriteElementString("CommandText", "/* Local Query */");
                    writer.WriteEndElement();
                    writer.WriteStartElement("Fields");
                    foreach (var field in dataSet.Fields)
                    {
                        writer.WriteStartElement("Field");
                        writer.WriteAttributeString("Name", field.Key);
                        writer.WriteElementString("DataField", field.Value);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();

                this.Body.WriteRdl(writer, "Body");
                writer.WriteElementString("Width", Rdl.Cm(this.PageSize.Width - this.Margins.Left - this.Margins.Right));

                writer.WriteStartElement("Page");
                this.Header.WriteRdl(writer, "PageHeader");
                this.Footer.WriteRdl(writer, "PageFooter");
                writer.WriteElementString("PageHeight", Rdl.Cm(this.PageSize.Height));
                writer.WriteElementString("PageWidth", Rdl.Cm(this.PageSize.Width));
                writer.WriteElementString("LeftMargin", Rdl.Cm(this.Margins.Left));
                writer.WriteElementString("RightMargin", Rdl.Cm(this.Margins.Right));
                writer.WriteElementString("TopMargin", Rdl.Cm(this.Margins.Top));
                writer.WriteElementString("BottomMargin", Rdl.Cm(this.Margins.Bottom));
                writer.WriteEndElement();

                if (this.variables.Count > 0)
                {
                    writer.WriteStartElement("Variables");
                    foreach (var variable in this.variables)
                    {
                        writer.WriteStartElement("Variable");
                        writer.WriteAttributeString("Name", variable.Key);
                        writer.WriteElementString("Value", variable.Value);
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }

                if (!string.IsNullOrEmpty(this.Code))
                {
                    writer.WriteElementString("Code", this.Code);
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }

    internal static class Rdl
    {
        private static int nameCounter;

        public static string Cm(double value)
        {
            return value.ToString("0.###", CultureInfo.InvariantCulture) + "cm";
        }

        public static string Pt(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture) + "pt";
        }

        public static string Color(Color color)
        {
            if (color.IsNamedColor && color.A != 0)
            {
                return color.Name;
            }

            return color.A == 0 ? "Transparent" : string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        public static string NextName(string prefix)
        {
            return prefix + System.Threading.Interlocked.Increment(ref nameCounter).ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace Ident.Infrastructure.MitavikReporting.MitavikReportStyles
{
    public enum BorderStyle
    {
        None,
        Solid,
        Dotted,
        Dashed
    }

    public enum TextAlign
    {
        General,
        Left,
        Center,
        Right
    }

    public enum VerticalAlign
    {
        Top,
        Middle,
        Bottom
    }

    public class BorderSide
    {
        public BorderStyle? Style { get; set; }

        public double? Width { get; set; }

        public Color? Color { get; set; }

        internal void WriteRdl(XmlWriter writer, string element)
        {
            if (this.Style == null && this.Width == null && this.Color == null)
            {
                return;
            }

            writer.WriteStartElement(element);
            if (this.Color.HasValue)
            {
                writer.WriteElementString("Color", Rdl.Color(this.Color.Value));
            }

            if (this.Style.HasValue)
            {
                writer.WriteElementString("Style", this.Style.Value.ToString());
            }

            if (this.Width.HasValue)
            {
                writer.WriteElementString("Width", Rdl.Pt(this.Width.Value));
            }

            writer.WriteEndElement();
        }
    }

    public class Border
    {
        public Border()
        {
            this.Default = new BorderSide();
            this.Top = new BorderSide();
            this.Bottom = new BorderSide();
            this.Left = new BorderSide();
            this.Right = new BorderSide();
        }

        public BorderSide Default { get; private set; }

        public BorderSide Top { get; private set; }

        public BorderSide Bottom { get; private set; }

        public BorderSide Left { get; private set; }

        public BorderSide Right { get; private set; }

        internal void WriteRdl(XmlWriter writer)
        {
            this.Default.WriteRdl(writer, "Border");
            this.Top.WriteRdl(writer, "TopBorder");
            this.Bottom.WriteRdl(writer, "BottomBorder");
            this.Left.WriteRdl(writer, "LeftBorder");
            this.Right.WriteRdl(writer, "RightBorder");
        }
    }

    public class Font
    {
        public string FontFamily { get; set; }

        public double? FontSize { get; set; }

        public string FontWeight { get; set; }

        public bool IsBold { get; set; }

        public Color? Color { get; set; }
    }

    public class Padding
    {
        public double Top { get; set; } = 0.05;

        public double Bottom { get; set; } = 0.05;

        public double Left { get; set; } = 0.05;

        public double Right { get; set; } = 0.05;
    }

    public class Style
    {
        public Style()
        {
            this.Border = new Border();
            this.Font = new Font();
            this.Padding = new Padding();
        }

        public Border Border { get; private set; }

        public Font Font { get; private set; }

        public Padding Padding { get; private set; }

        public TextAlign TextAlign { get; set; }

        public VerticalAlign VerticalAlign { get; set; }

        public Color? BackgroundColor { get; set; }

        public bool KeepTogether { get; set; }

        public double SpaceBefore { get; set; }

        public double SpaceAfter { get; set; }

        public string DataSetName { get; set; }

        internal void WriteRdl(XmlWriter writer, bool withText)
        {
            writer.WriteStartElement("Style");
            this.Border.WriteRdl(writer);
            if (this.BackgroundColor.HasValue)
            {
                writer.WriteElementString("BackgroundColor", Rdl.Color(this.BackgroundColor.Value));
            }

            if (withText)
            {
                writer.WriteElementString("VerticalAlign", this.VerticalAlign.ToString());
                writer.WriteElementString("PaddingLeft", Rdl.Cm(this.Padding.Left));
                writer.WriteElementString("PaddingRight", Rdl.Cm(this.Padding.Right));
                writer.WriteElementString("PaddingTop", Rdl.Cm(this.Padding.Top));
                writer.WriteElementString("PaddingBottom", Rdl.Cm(this.Padding.Bottom));
            }

            writer.WriteEndElement();
        }

        internal void WriteTextRunStyle(XmlWriter writer)
        {
            writer.WriteStartElement("Style");
            if (!string.IsNullOrEmpty(this.Font.FontFamily))
            {
                writer.WriteElementString("FontFamily", this.Font.FontFamily);
            }

            if (this.Font.FontSize.HasValue)
            {
                writer.WriteElementString("FontSize", Rdl.Pt(this.Font.FontSize.Value));
            }

            if (this.Font.IsBold || !string.IsNullOrEmpty(this.Font.FontWeight))
            {
                writer.WriteElementString("FontWeight", this.Font.IsBold ? "Bold" : this.Font.FontWeight);
            }

            if (this.Font.Color.HasValue)
            {
                writer.WriteElementString("Color", Rdl.Color(this.Font.Color.Value));
            }

            writer.WriteEndElement();
        }
    }
}

namespace Ident.Infrastructure.MitavikReporting.MitavikReportItems
{
    /// <summary>Position and size of a report item in cm.</summary>
    public class Extent
    {
        public Extent(double left, double top, double width, double height)
        {
            this.Left = left;
            this.Top = top;
            this.Width = width;
            this.Height = height;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    public abstract class MitavikReportItem
    {
        protected MitavikReportItem(double left, double top, double width, double height)
        {
            this.Extent = new Extent(left, top, width, height);
            this.Style = new Style();
        }

        public Extent Extent { get; private set; }

        public Style Style { get; private set; }

        public string DocumentMapLabel { get; set; }

        internal abstract void WriteRdl(XmlWriter writer);

        protected void WriteExtent(XmlWriter writer)
        {
            writer.WriteElementString("Top", Rdl.Cm(this.Extent.Top + this.Style.SpaceBefore));
            writer.WriteElementString("Left", Rdl.Cm(this.Extent.Left));
            writer.WriteElementString("Height", Rdl.Cm(this.Extent.Height));
            writer.WriteElementString("Width", Rdl.Cm(this.Extent.Width));
            if (!string.IsNullOrEmpty(this.DocumentMapLabel))
            {
                writer.WriteElementString("DocumentMapLabel", this.DocumentMapLabel);
            }
        }

        internal static void WriteTextbox(XmlWriter writer, string name, string value, Style style, Action<XmlWriter> writeExtent)
        {
            writer.WriteStartElement("Textbox");
            writer.WriteAttributeString("Name", name);
            writer.WriteElementString("CanGrow", "true");
            writer.WriteElementString("KeepTogether", "true");
            writer.WriteStartElement("Paragraphs");
            writer.WriteStartElement("Paragraph");
            writer.WriteStartElement("TextRuns");
            writer.WriteStartElement("TextRun");
            writer.WriteElementString("Value", value ?? string.Empty);
            style.WriteTextRunStyle(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteStartElement("Style");
            writer.WriteElementString("TextAlign", style.TextAlign.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            if (writeExtent != null)
            {
                writeExtent(writer);
            }

            style.WriteRdl(writer, true);
            writer.WriteEndElement();
        }
    }

    public class MitavikReportLabel : MitavikReportItem
    {
        public MitavikReportLabel(double left, double top, double width, double height, string text)
            : base(left, top, width, height)
        {
            this.Text = text;
        }

        public string Text { get; set; }

        internal override void WriteRdl(XmlWriter writer)
        {
            WriteTextbox(writer, Rdl.NextName("Label"), this.Text, this.Style, this.WriteExtent);
        }
    }

    public class MitavikReportImage : MitavikReportItem
    {
        public MitavikReportImage(double left, double top, double width, double height, MIMEType mimeType, string variableName)
            : base(left, top, width, height)
        {
            this.MimeType = mimeType;
            this.VariableName = variableName;
        }

        public MIMEType MimeType { get; private set; }

        public string VariableName { get; private set; }

        internal override void WriteRdl(XmlWriter writer)
        {
            writer.WriteStartElement("Image");
            writer.WriteAttributeString("Name", Rdl.NextName("Image"));
            writer.WriteElementString("Source", "Database");
            writer.WriteElementString("Value", "=System.Convert.FromBase64String(Variables!" + this.VariableName + ".Value)");
            writer.WriteElementString("MIMEType", "image/" + this.MimeType);
            writer.WriteElementString("Sizing", "FitProportional");
            this.WriteExtent(writer);
            this.Style.WriteRdl(writer, false);
            writer.WriteEndElement();
        }
    }

    public class MitavikReportRectangle : MitavikReportItem
    {
        public MitavikReportRectangle(double left, double top, double width, double height, Color backgroundColor)
            : base(left, top, width, height)
        {
            this.Style.BackgroundColor = backgroundColor;
            this.ReportItems = new List<MitavikReportItem>();
        }

        public IList<MitavikReportItem> ReportItems { get; private set; }

        internal override void WriteRdl(XmlWriter writer)
        {
            writer.WriteStartElement("Rectangle");
            writer.WriteAttributeString("Name", Rdl.NextName("Rectangle"));
            if (this.ReportItems.Count > 0)
            {
                writer.WriteStartElement("ReportItems");
                foreach (var item in this.ReportItems)
                {
                    item.WriteRdl(writer);
                }

                writer.WriteEndElement();
            }

            writer.WriteElementString("KeepTogether", this.Style.KeepTogether ? "true" : "false");
            this.WriteExtent(writer);
            this.Style.WriteRdl(writer, false);
            writer.WriteEndElement();
        }
    }

    public class MitavikTableColumn
    {
        public MitavikTableColumn(double width, bool isRelativeWidth, string header, string fieldName)
        {
            this.Width = width;
            this.IsRelativeWidth = isRelativeWidth;
            this.Header = header;
            this.FieldName = fieldName;
            this.ColumnHeaderStyle = new Style();
            this.DataCellStyle = new Style();
        }

        public double Width { get; set; }

        public bool IsRelativeWidth { get; private set; }

        public string Header { get; set; }

        public string FieldName { get; private set; }

        public Style ColumnHeaderStyle { get; private set; }

        public Style DataCellStyle { get; private set; }

        internal virtual string ValueExpression
        {
            get { return "=Fields!" + this.FieldName + ".Value"; }
        }
    }

    /// <summary>A column whose cells are grouped by a field (one cell per group) and show another field.</summary>
    public class MitavikGroupingColumn : MitavikTableColumn
    {
        public MitavikGroupingColumn(double width, string header, string groupFieldName, string fieldName)
            : base(width, false, header, fieldName)
        {
            this.GroupFieldName = groupFieldName;
        }

        public string GroupFieldName { get; private set; }

        internal override string ValueExpression
        {
            get { return "=First(Fields!" + this.FieldName + ".Value)"; }
        }
    }

    public class MitavikReportTable : MitavikReportItem
    {
        public MitavikReportTable(double left, double top, double width, double height)
            : base(left, top, width, height)
        {
            this.Columns = new List<MitavikTableColumn>();
            this.HeaderHeight = 0.6;
            this.HeaderCanGrow = true;
        }

        public IList<MitavikTableColumn> Columns { get; private set; }

        public double HeaderHeight { get; set; }

        public bool HeaderCanGrow { get; set; }

        public TableLayoutDirection TableLayoutDirection { get; set; }

        public MitavikTableColumn AddColumnFixedWidth(double width, string header, string fieldName)
        {
            var column = new MitavikTableColumn(width, false, header, fieldName);
            this.Columns.Add(column);
            return column;
        }

        public MitavikTableColumn AddColumnRelativeWidth(double weight, string header, string fieldName)
        {
            var column = new MitavikTableColumn(weight, true, header, fieldName);
            this.Columns.Add(column);
            return column;
        }

        public MitavikGroupingColumn AddGroupingColumnFixedWidth(double width, string header, string groupFieldName, string fieldName)
        {
            var column = new MitavikGroupingColumn(width, header, groupFieldName, fieldName);
            this.Columns.Add(column);
            return column;
        }

        internal override void WriteRdl(XmlWriter writer)
        {
            var fixedWidth = this.Columns.Where(c => !c.IsRelativeWidth).Sum(c => c.Width);
            var weights = this.Columns.Where(c => c.IsRelativeWidth).Sum(c => c.Width);
            var tableName = Rdl.NextName("Table");

            writer.WriteStartElement("Tablix");
            writer.WriteAttributeString("Name", tableName);
            writer.WriteStartElement("TablixBody");
            writer.WriteStartElement("TablixColumns");
            foreach (var column in this.Columns)
            {
                var width = column.IsRelativeWidth ? Math.Max(0, this.Extent.Width - fixedWidth) * column.Width / weights : column.Width;
                writer.WriteStartElement("TablixColumn");
                writer.WriteElementString("Width", Rdl.Cm(width));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteStartElement("TablixRows");
            if (this.HeaderHeight > 0)
            {
                this.WriteRow(writer, this.HeaderHeight, c => c.Header, c => c.ColumnHeaderStyle);
            }

            this.WriteRow(writer, 0.6, c => c.ValueExpression, c => c.DataCellStyle);
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("TablixColumnHierarchy");
            writer.WriteStartElement("TablixMembers");
            foreach (var column in this.Columns)
            {
                writer.WriteElementString("TablixMember", string.Empty);
            }

            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("TablixRowHierarchy");
            writer.WriteStartElement("TablixMembers");
            if (this.HeaderHeight > 0)
            {
                writer.WriteStartElement("TablixMember");
                writer.WriteElementString("KeepWithGroup", "After");
                writer.WriteElementString("RepeatOnNewPage", "true");
                writer.WriteEndElement();
            }

            writer.WriteStartElement("TablixMember");
            writer.WriteStartElement("Group");
            writer.WriteAttributeString("Name", tableName + "_Details");
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteElementString("DataSetName", this.Style.DataSetName ?? string.Empty);
            writer.WriteElementString("KeepTogether", this.Style.KeepTogether ? "true" : "false");
            this.WriteExtent(writer);
            this.Style.WriteRdl(writer, false);
            writer.WriteEndElement();
        }

        private void WriteRow(XmlWriter writer, double height, Func<MitavikTableColumn, string> value, Func<MitavikTableColumn, Style> style)
        {
            writer.WriteStartElement("TablixRow");
            writer.WriteElementString("Height", Rdl.Cm(height));
            writer.WriteStartElement("TablixCells");
            foreach (var column in this.Columns)
            {
                writer.WriteStartElement("TablixCell");
                writer.WriteStartElement("CellContents");
                WriteTextbox(writer, Rdl.NextName("Cell"), value(column), style(column), null);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}

namespace Ident.Infrastructure.MitavikReporting.MitavikReportRegions
{
    /// <summary>A region of a report page (header, body, footer) holding report items.</summary>
    public class BasicReportRegion
    {
        public BasicReportRegion()
        {
            this.Items = new List<MitavikReportItem>();
            this.Style = new Style();
        }

        public IList<MitavikReportItem> Items { get; private set; }

        public Style Style { get; private set; }

        public double Height { get; set; }

        public MitavikReportLabel AddLabel(double left, double top, double width, double height, string text)
        {
            var label = new MitavikReportLabel(left, top, width, height, text);
            this.Items.Add(label);
            return label;
        }

        public MitavikReportImage AddImage(double left, double top, double width, double height, MIMEType mimeType, string variableName)
        {
            var image = new MitavikReportImage(left, top, width, height, mimeType, variableName);
            this.Items.Add(image);
            return image;
        }

        internal void WriteRdl(XmlWriter writer, string element)
        {
            var height = Math.Max(this.Height, this.Items.Count == 0 ? 0 : this.Items.Max(i => i.Extent.Top + i.Style.SpaceBefore + i.Extent.Height + i.Style.SpaceAfter));
            writer.WriteStartElement(element);
            if (this.Items.Count > 0)
            {
                writer.WriteStartElement("ReportItems");
                foreach (var item in this.Items)
                {
                    item.WriteRdl(writer);
                }

                writer.WriteEndElement();
            }

            writer.WriteElementString("Height", Rdl.Cm(element == "PageHeader" ? this.Height : height));
            if (element != "Body")
            {
                writer.WriteElementString("PrintOnFirstPage", "true");
                writer.WriteElementString("PrintOnLastPage", "true");
            }

            this.Style.WriteRdl(writer, false);
            writer.WriteEndElement();
        }
    }

    public class PageHeader : BasicReportRegion
    {
    }

    public class ReportBody : BasicReportRegion
    {
    }

    public class PageFooter : BasicReportRegion
    {
    }
}
