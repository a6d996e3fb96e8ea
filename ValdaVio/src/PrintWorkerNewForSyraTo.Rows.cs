using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using IxneTor;
using PrivoLia.TransactionsModel;

namespace ValdaVio
{
    /// <summary>
    /// The page properties and the body rows of a print design: the row template of a body, the
    /// grouping of similar products, sub-total and group-title rows, and the row heights that
    /// word-wrapped cells need.
    /// </summary>
    public partial class PrintWorkerNewForSyraTo
    {
        public PrintWorkerNewForSyraTo()
        {
        }

        /// <summary>
        /// A worker for one copy (copyNo, from 0) of a design, over the header object and the
        /// body objects; FillingProcess fills and prints the design.
        /// </summary>
        public PrintWorkerNewForSyraTo(object headerObject, IEnumerable<object> bodyObject, int printVariation, int copyNo)
        {
            _headerObject = headerObject;
            _bodyObject = bodyObject;
            _printVariation = printVariation;
            _currentPagePrintingNo = copyNo;
        }

        /// <summary>
        /// Fills the chosen design with this worker's header and body objects and prints it on the
        /// design's printer, NoOfCopies being the design's copies (a caller sets companyInfoXEle
        /// first where the design prints company information).
        /// </summary>
        public void FillingProcess(PrintOptionsData printOptionData)
        {
            int noOfCopies;
            if (!int.TryParse(printOptionData.NoOfCopies, out noOfCopies) || noOfCopies < 1)
            {
                noOfCopies = 1;
            }
            UpdatePrintXML(_headerObject, _bodyObject, _footerObject, printOptionData.PrintFormatDataXEle, noOfCopies, printOptionData.DefaultPrinter, companyInfoXEle, _currentPagePrintingNo, _printVariation);
        }

        /// <summary>
        /// Reads the page attributes of a design (as the designer saves them on PrintFormatData)
        /// into _pagePropertiesData and the page size, top margin and print mode fields.
        /// </summary>
        private void SetTotalPageProperties(XElement page)
        {
            PrintModeData data = new PrintModeData();
            data.FixedBody = GetIntAttribute(page, "FixedBody");
            data.IsMultipleBodies = GetIntAttribute(page, "IsMultipleBodies");
            data.NoOfRows = GetIntAttribute(page, "NoOfRows");
            data.NoOfColumns = GetIntAttribute(page, "NoOfColumns");
            data.VerticalPrinting = GetIntAttribute(page, "VerticalPrinting");
            data.HorizontalPrinting = GetIntAttribute(page, "HorizontalPrinting");
            data.MultipleBodyAndFooter = GetIntAttribute(page, "MultipleBodyFooter");
            data.MultipleHeader = GetIntAttribute(page, "MultipleHeader");
            data.PrintMethod = GetIntAttribute(page, "PrintMethod");
            data.PwdForSC = GetIntAttribute(page, "EnablePwdForSoftCopy");
            data.DoNotShowPromptWhilePrinting = GetIntAttribute(page, "DoNotShowPromptWhilePrinting");
            data.NoOfCopies = GetIntAttribute(page, "NoOfCopies");
            data.PrintTwoCopiesInTheSamePage = GetIntAttribute(page, "PrintTwoCopiesInTheSamePage");
            data.ShouldNotPrintHeaderOnEveryPage = GetIntAttribute(page, "ShouldNotPrintHeaderOnEveryPage");
            data.FooterShouldPrintOnEveryPage = GetIntAttribute(page, "FooterShouldPrintOnEveryPage");
            data.PrintFooterOnLastPageWhereFooterDesigned = GetIntAttribute(page, "PrintFooterOnLastPageWhereFooterDesigned");
            data.Landscape = GetIntAttribute(page, "Landscape");
            data.ShowPrintPreview = GetIntAttribute(page, "ShowPrintPreview");
            if (page.Attribute("DefaultPrinter") != null)
                data.DefaultPrinter = page.Attribute("DefaultPrinter").Value;
            data.PageHeight = GetDoubleAttribute(page, "PageHeight", data.PageHeight);
            data.PageWidth = GetDoubleAttribute(page, "PageWidth", data.PageWidth);
            data.Left = GetDoubleAttribute(page, "Left", 0);
            data.Top = GetDoubleAttribute(page, "Top", 0);
            data.Right = GetDoubleAttribute(page, "Right", 0);
            data.Bottom = GetDoubleAttribute(page, "Bottom", 0);
            data.BLLeft = GetDoubleAttribute(page, "BLLeft", 0);
            data.BLTop = GetDoubleAttribute(page, "BLTop", 0);
            data.BLRight = GetDoubleAttribute(page, "BLRight", 0);
            data.BLBottom = GetDoubleAttribute(page, "BLBottom", 0);
            data.PrintMode = printMode;
            if (page.Attribute("PrintMode") != null && !string.IsNullOrEmpty(page.Attribute("PrintMode").Value))
            {
                data.PrintMode = page.Attribute("PrintMode").Value;
                printMode = data.PrintMode;
            }

            _pagePropertiesData = data;
            printPageHeight = data.PageHeight;
            printPageWidth = data.PageWidth;
            pagetopMargin = Convert.ToInt32(data.Top);
            printFooterOnLastPageWhereFooterDesigned = data.PrintFooterOnLastPageWhereFooterDesigned;
        }

        private static int GetIntAttribute(XElement xele, string name)
        {
            int value;
            if (xele.Attribute(name) != null && int.TryParse(xele.Attribute(name).Value, out value))
                return value;
            return 0;
        }

        private static double GetDoubleAttribute(XElement xele, string name, double defaultValue)
        {
            double value;
            if (xele.Attribute(name) != null && double.TryParse(xele.Attribute(name).Value, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                return value;
            return defaultValue;
        }

        /// <summary>
        /// The row template of a body: a Data element with one empty attribute per column, named
        /// by the column's Title (the member of the row object that fills it).
        /// </summary>
        private XElement GetBodyRowXElement(XElement body)
        {
            XElement rowXEle = new XElement("Data");
            if (body.Element("Columns") != null)
            {
                foreach (XElement column in body.Element("Columns").Elements())
                {
                    if (column.Attribute("Title") != null && !string.IsNullOrEmpty(column.Attribute("Title").Value) && rowXEle.Attribute(column.Attribute("Title").Value) == null)
                    {
                        rowXEle.Add(new XAttribute(column.Attribute("Title").Value, string.Empty));
                    }
                }
            }
            return rowXEle;
        }

        /// <summary>
        /// Column names of a body setting: "(A)#(B)" as the body properties window writes the
        /// values, or "A,B" as it writes the keys.
        /// </summary>
        private static List<string> GetColumnNames(string names)
        {
            if (string.IsNullOrEmpty(names))
                return new List<string>();
            return names.Split(new[] { '#', ',' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(x => x.Trim().TrimStart('(').TrimEnd(')').Trim())
                        .Where(x => x.Length > 0).ToList();
        }

        private static string GetAttributeValue(XElement row, string name)
        {
            return row.Attribute(name) != null ? row.Attribute(name).Value : string.Empty;
        }

        private static decimal GetDecimalValue(XElement row, string name)
        {
            decimal value;
            if (decimal.TryParse(GetAttributeValue(row, name), out value))
                return value;
            return 0;
        }

        /// <summary>
        /// Merges the rows that are the same product: rows that agree on every column but the
        /// value columns become one row, whose value columns hold their sums. The merged rows keep
        /// the order in which each product first comes and are numbered again (RNo).
        /// </summary>
        private XElement GetSimilarProductsXEle(XElement rowsXEle, XElement body, string valueColumns, string keyColumns)
        {
            List<string> values = GetColumnNames(valueColumns);
            List<string> sameColumns = GetColumnNames(keyColumns).Where(x => !values.Contains(x)).ToList();
            XElement result = new XElement("Rows");
            Dictionary<string, XElement> products = new Dictionary<string, XElement>();
            int rowNo = 0;
            foreach (XElement row in rowsXEle.Elements("Data"))
            {
                IEnumerable<XAttribute> keyAttributes = sameColumns.Count > 0
                    ? row.Attributes().Where(x => sameColumns.Contains(x.Name.LocalName))
                    : row.Attributes().Where(x => !values.Contains(x.Name.LocalName) && x.Name.LocalName != "RNo" && x.Name.LocalName != "IsPrinted" && x.Name.LocalName != "RowHeight");
                string key = string.Join("\u001f", keyAttributes.Select(x => x.Name.LocalName + "=" + x.Value));
                XElement product;
                if (products.TryGetValue(key, out product))
                {
                    foreach (string value in values)
                    {
                        if (product.Attribute(value) != null)
                            product.Attribute(value).Value = (GetDecimalValue(product, value) + GetDecimalValue(row, value)).ToString();
                    }
                }
                else
                {
                    product = new XElement(row);
                    rowNo++;
                    if (product.Attribute("RNo") != null)
                        product.Attribute("RNo").Value = rowNo.ToString();
                    products.Add(key, product);
                    result.Add(product);
                }
            }
            return result;
        }

        /// <summary>
        /// The rows grouped on the sub-total keys (in the order each group first comes), each
        /// group followed by its sub-total row: the group's value in the Product column (or else
        /// the first key column) followed by " Sub Total", and the sums of the value columns. The
        /// sub-total rows carry GroupId 1, which prints them in the sub-total font.
        /// </summary>
        private XElement GetSubTotalsRowsXEle(XElement rowsXEle, string subTotals, string subTotalColumns, XElement body)
        {
            List<string> keys = GetColumnNames(subTotals);
            List<string> values = GetColumnNames(subTotalColumns);
            XElement result = new XElement("Rows");
            List<XElement> rows = rowsXEle.Elements("Data").ToList();
            if (keys.Count == 0)
            {
                result.Add(rows);
                return result;
            }
            foreach (var group in rows.GroupBy(x => string.Join("\u001f", keys.Select(k => GetAttributeValue(x, k)))))
            {
                List<XElement> groupRows = group.ToList();
                result.Add(groupRows);
                XElement subTotalRow = new XElement(groupRows[0]);
                foreach (XAttribute att in subTotalRow.Attributes())
                {
                    att.Value = string.Empty;
                }
                string labelColumn = subTotalRow.Attribute("Product") != null ? "Product" : keys[0];
                string groupTitle = string.Join(" ", keys.Select(k => GetAttributeValue(groupRows[0], k)).Where(x => !string.IsNullOrEmpty(x)));
                subTotalRow.SetAttributeValue(labelColumn, groupTitle + " Sub Total");
                foreach (string value in values)
                {
                    if (subTotalRow.Attribute(value) != null)
                        subTotalRow.Attribute(value).Value = groupRows.Sum(x => GetDecimalValue(x, value)).ToString();
                }
                subTotalRow.SetAttributeValue("IsPrinted", "0");
                subTotalRow.SetAttributeValue("RowHeight", null);
                subTotalRow.SetAttributeValue("GroupId", "1");
                result.Add(subTotalRow);
            }
            return result;
        }

        /// <summary>
        /// For a body whose sub-total key column is hidden: each group of rows (rows that agree on
        /// the keys) gets a title row before it, holding the group's key values in the first
        /// visible column (GroupId 2). The rows already given to the body (with their sub-total
        /// rows, which stay where they are) are used where there are any.
        /// </summary>
        private List<XElement> GetXElementAfterAssigningGroupTitlesForHideColumn(XElement body, string subTotals, XElement rowsXEle)
        {
            return GetRowsWithGroupTitles(body, subTotals, null, body.Element("Rows") ?? rowsXEle, "2");
        }

        /// <summary>
        /// Product variant wise printing: each group of rows (rows that agree on the keys) is
        /// printed under a title row (GroupId 3, printed between lines) and closed by its
        /// sub-total row over the value columns.
        /// </summary>
        private List<XElement> GetXElementAfterAssigningGroupTitlesForHideColumn(XElement body, string subTotals, string subTotalColumns, XElement rowsXEle)
        {
            return GetRowsWithGroupTitles(body, subTotals, GetColumnNames(subTotalColumns), rowsXEle, "3");
        }

        private List<XElement> GetRowsWithGroupTitles(XElement body, string subTotals, List<string> values, XElement rowsXEle, string groupId)
        {
            List<string> keys = GetColumnNames(subTotals);
            List<XElement> result = new List<XElement>();
            if (keys.Count == 0 || rowsXEle == null)
                return result;

            string titleColumn = null;
            if (body.Element("Columns") != null)
            {
                XElement visible = body.Element("Columns").Elements().FirstOrDefault(x => x.Attribute("Title") != null && !keys.Contains(x.Attribute("Title").Value)
                    && (x.Attribute("Hide") == null || x.Attribute("Hide").Value != "1"));
                if (visible != null)
                    titleColumn = visible.Attribute("Title").Value;
            }
            if (titleColumn == null)
                titleColumn = keys[0];

            string lastKey = null;
            List<XElement> groupRows = new List<XElement>();
            foreach (XElement row in rowsXEle.Elements("Data"))
            {
                bool isSubTotalRow = row.Attribute("GroupId") != null;
                string key = string.Join(" ", keys.Select(k => GetAttributeValue(row, k)).Where(x => !string.IsNullOrEmpty(x)));
                if (!isSubTotalRow && key != lastKey)
                {
                    AddGroupSubTotalRow(result, groupRows, values, titleColumn, lastKey);
                    XElement titleRow = new XElement(row);
                    foreach (XAttribute att in titleRow.Attributes())
                    {
                        att.Value = string.Empty;
                    }
                    titleRow.SetAttributeValue(titleColumn, key);
                    titleRow.SetAttributeValue("IsPrinted", "0");
                    titleRow.SetAttributeValue("RowHeight", null);
                    titleRow.SetAttributeValue("GroupId", groupId);
                    result.Add(titleRow);
                    lastKey = key;
                }
                if (!isSubTotalRow)
                    groupRows.Add(row);
                result.Add(new XElement(row));
            }
            AddGroupSubTotalRow(result, groupRows, values, titleColumn, lastKey);
            return result;
        }

        private static void AddGroupSubTotalRow(List<XElement> result, List<XElement> groupRows, List<string> values, string titleColumn, string groupTitle)
        {
            if (values == null || values.Count == 0 || groupRows.Count == 0)
            {
                groupRows.Clear();
                return;
            }
            XElement subTotalRow = new XElement(groupRows[0]);
            foreach (XAttribute att in subTotalRow.Attributes())
            {
                att.Value = string.Empty;
            }
            subTotalRow.SetAttributeValue(titleColumn, groupTitle + " Sub Total");
            foreach (string value in values)
            {
                if (subTotalRow.Attribute(value) != null)
                    subTotalRow.Attribute(value).Value = groupRows.Sum(x => GetDecimalValue(x, value)).ToString();
            }
            subTotalRow.SetAttributeValue("IsPrinted", "0");
            subTotalRow.SetAttributeValue("RowHeight", null);
            subTotalRow.SetAttributeValue("GroupId", "1");
            result.Add(subTotalRow);
            groupRows.Clear();
        }

        /// <summary>
        /// The height a row needs (its RowHeight attribute): the body's RowHeight plus the row
        /// margins, or more where a word-wrapped visible cell needs more lines in its column's
        /// width and font. A height already given to the row (a band column's line) is kept.
        /// </summary>
        private void GetRowHeightByUsingTheContentsOfValue(XElement rowXEle, XElement body)
        {
            double baseHeight = GetDoubleAttribute(body, "RowHeight", 25) + 2 * rowMargin;
            double height = baseHeight;
            if (body.Element("Columns") != null)
            {
                foreach (XElement column in body.Element("Columns").Elements())
                {
                    if (column.Attribute("Title") == null || GetAttributeValue(column, "WordWrap") != "1" || GetAttributeValue(column, "Hide") == "1")
                        continue;
                    string value = GetAttributeValue(rowXEle, column.Attribute("Title").Value);
                    if (string.IsNullOrEmpty(value))
                        continue;
                    double textHeight = MeasureTextHeight(value, column, body, GetDoubleAttribute(column, "Width", 0));
                    height = Math.Max(height, Math.Ceiling(textHeight) + 2 * rowMargin);
                }
            }
            double given = GetDoubleAttribute(rowXEle, "RowHeight", 0);
            if (rowXEle.Attribute("RowHeightAddedForBandColumn") != null && given > height)
                height = given;
            rowXEle.SetAttributeValue("RowHeight", height.ToString());
        }

        /// <summary>
        /// A band column is printed under its main column, so the row gets one more line of the
        /// body's row height; RowHeightAddedForBandColumn marks that the line was added.
        /// </summary>
        private void GetRowHeightByUsingTheContentsOfValueForHiddenColumns(XElement rowXEle, XElement body)
        {
            double baseHeight = GetDoubleAttribute(body, "RowHeight", 25);
            double height = GetDoubleAttribute(rowXEle, "RowHeight", baseHeight + 2 * rowMargin);
            rowXEle.SetAttributeValue("RowHeight", (height + baseHeight).ToString());
            rowXEle.SetAttributeValue("RowHeightAddedForBandColumn", "1");
        }

        /// <summary>
        /// The height the text takes when it wraps within width, in the column's row font (or else
        /// the body's font), as the printed cell lays it out.
        /// </summary>
        private static double MeasureTextHeight(string value, XElement column, XElement body, double width)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = value;
            textBlock.TextWrapping = TextWrapping.Wrap;
            double fontSize = GetDoubleAttribute(column, "ColumnRowsFontSize", 0);
            if (fontSize <= 0)
                fontSize = GetDoubleAttribute(body, "FontSize", 0);
            if (fontSize > 0)
                textBlock.FontSize = fontSize;
            string fontType = GetAttributeValue(column, "ColumnRowsFontType");
            if (string.IsNullOrWhiteSpace(fontType))
                fontType = GetAttributeValue(body, "FontType");
            if (!string.IsNullOrWhiteSpace(fontType))
                textBlock.FontFamily = new FontFamily(fontType);
            textBlock.Measure(new Size(width > 0 ? width : double.PositiveInfinity, double.PositiveInfinity));
            return textBlock.DesiredSize.Height;
        }

        /// <summary>
        /// A band value in its column's decimal places; text that is no number stays as it is.
        /// </summary>
        private string SetDecimalPlacesForBandColumns(XElement column, string value)
        {
            decimal decimalValue;
            if (!string.IsNullOrEmpty(value) && decimal.TryParse(value, out decimalValue))
            {
                return new PrintWorkerNew().SetDecimalPlacesForBandColumns(column, decimalValue);
            }
            return value;
        }

        /// <summary>
        /// The rows of a body not yet printed on an earlier page (a row without IsPrinted counts
        /// as not printed).
        /// </summary>
        private List<XElement> GetUnPrintedRowsList(XElement rowsXEle)
        {
            if (rowsXEle == null)
                return new List<XElement>();
            return rowsXEle.Elements().Where(x => x.Attribute("IsPrinted") == null || x.Attribute("IsPrinted").Value != "1").ToList();
        }
    }
}
