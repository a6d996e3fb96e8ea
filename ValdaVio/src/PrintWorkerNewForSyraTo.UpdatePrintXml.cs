/*
 * Fills a print design XML with one document's data and then passes it to PrintHelper for
 * printing. UpdatePrintXML stores its inputs in shared fields and walks every PrintFormat and page
 * in the design. For each page component, header and footer items are evaluated through
 * PrintWorkerNew. Each body whose name matches a PrintingDataObjects entry gets a fresh Rows
 * element with one Data row per object. Those rows may then be regrouped, given subtotal,
 * group-title or band-column layouts, cut down to subtotal lines and closed with an auto footer
 * row. The design element is changed in place and returned, and layout figures for numbered bodies
 * are appended to bodiesList.
 */
using TalleTor.DataModel;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerNewForSyraTo
    {
        /// <summary>
        /// Mutates designXEle in place and returns that same instance. The design is expected to
        /// look like Root &gt; PrintFormat &gt; Page &gt; Header/Body/BodyN/Footer, and only those
        /// component names are handled. The header, body and footer objects go to the
        /// PrintWorkerNew evaluators unchanged. bodyobj is also searched for PrintingDataObjects
        /// whose Name selects which body they fill. currentPagePrintingNo and printVariation are
        /// only stored in fields here, for other members of this partial class.
        /// </summary>
        public XElement UpdatePrintXML(object headerobj, IEnumerable<object> bodyobj, object footerobj, XElement designXEle, int noOfCopies, string defaultPrinter, XElement companyInfoDataXEle, int currentPagePrintingNo, int printVariation)
        {
            // Any exception in the fill, such as a required attribute like Top or Height missing
            // or a non-numeric value reaching Convert, is reported in a message box. The design is
            // still returned, possibly only partly updated.
            try
            {
                // The single-body word-wrap total is accumulated by the "+=" style updates further
                // down, so it must start from zero on every call. Otherwise heights from a
                // previous document would be added to this one.
                increasedRowHeightDueToWordWrap = 0;
                // These fields make the call's inputs visible to the other members of this partial
                // class, such as PrintHelper and the row helpers, which do not receive them as
                // parameters.
                _noOfCopies = noOfCopies;
                _headerObject = headerobj;
                _bodyObject = bodyobj;
                _footerObject = footerobj;
                _currentPagePrintingNo = currentPagePrintingNo;
                _printVariation = printVariation;

                // PrintMode is optional, and when the design omits it the field keeps whatever
                // value it already had.
                if (designXEle.Attribute("PrintMode") != null)
                {
                    printMode = designXEle.Attribute("PrintMode").Value;
                }
                companyInfoXEle = companyInfoDataXEle;
                // bodyRowsCount is passed to PrintHelper at the end. Plain rows add to it one by
                // one across all bodies. Grouping, subtotal and group-title steps overwrite it
                // with that body's resulting row count rather than adding to it.
                int bodyRowsCount = 0;

                // currentPageHeight ends up as the Top position of the body chosen by the rules in
                // the two body branches. It is passed to PrintHelper as the starting height.
                double currentPageHeight = 0;
                // actualBodyNo tracks which numbered body name (Body1, Body2, ...) is expected
                // next. It is declared outside all loops, so numbering continues across pages and
                // PrintFormats. Body1 must appear before Body2 for Body2 to be handled.
                int actualBodyNo = 1;

                // Only children named PrintFormat are processed, and all other top-level design
                // children are left untouched.
                foreach (var pritnFormat in designXEle.Elements())
                {
                    if (pritnFormat.Name.LocalName == "PrintFormat")
                    {
                        foreach (XElement page in pritnFormat.Elements())
                        {
                            // Runs once per page, before any of that page's Header, Body or Footer
                            // elements are handled.
                            SetTotalPageProperties(page);
                            foreach (XElement pageCompItems in page.Elements())
                            {
                                if (pageCompItems.Name.LocalName == "Header")
                                {
                                    foreach (var pHeaderItems in pageCompItems.Elements())
                                    {
                                        // A new PrintWorkerNew is created for each header item,
                                        // and all three data objects are offered so a header field
                                        // can read from any of them.
                                        new PrintWorkerNew().GetHeaderPrintDesignValues(pHeaderItems, headerobj, bodyobj, footerobj);
                                    }
                                }
                                else if (pageCompItems.Name.LocalName == "Body")
                                {
                                    // Previous Rows are removed before new ones are built. Without
                                    // this, rows from an earlier call on the same design would
                                    // remain beside the new ones and be counted and printed again.
                                    pageCompItems.Elements("Rows").Remove();
                                    // Every data object is checked against the body name. Entries
                                    // that are not PrintingDataObjects are skipped by the "as"
                                    // cast.
                                    foreach (var body in bodyobj)
                                    {
                                        var bodyData = body as PrintingDataObjects;
                                        if (bodyData != null)
                                        {
                                            var bodyName = string.Empty;
                                            // For the plain "Body" element the name to match comes
                                            // from the enclosing PrintFormat, not from the body
                                            // element, and it defaults to "Body1" when the format
                                            // has no BodyName.
                                            if (pritnFormat.Attribute("BodyName") != null)
                                            {
                                                bodyName = pritnFormat.Attribute("BodyName").Value;
                                            }
                                            else
                                            {
                                                bodyName = "Body1";
                                            }

                                            if (bodyData.Name.Equals(bodyName))
                                            {
                                                #region "Body1"

                                                // GenerateAutoFooter, GroupSimilarProducts and
                                                // RequiredGroupTitles are integer flags where 1 (or
                                                // above 0 for grouping) turns the feature on. Each
                                                // defaults to 0 when the attribute is absent. A
                                                // non-numeric value makes Convert.ToInt32 throw and
                                                // ends the whole fill.
                                                var generateAutoFooter = 0;
                                                if (pageCompItems.Attribute("GenerateAutoFooter") != null)
                                                {
                                                    generateAutoFooter = Convert.ToInt32(pageCompItems.Attribute("GenerateAutoFooter").Value);
                                                }

                                                var subTotals = string.Empty; var subTotalColumns = string.Empty;
                                                var groupKeys = string.Empty;
                                                var productVaraintWisePrint = 0;
                                                if (pageCompItems.Attribute("GroupSimilarProducts") != null)
                                                {
                                                    productVaraintWisePrint = Convert.ToInt32(pageCompItems.Attribute("GroupSimilarProducts").Value);
                                                }

                                                // The SubTotals element supplies the grouping key
                                                // and the columns to total. The key is also copied
                                                // to the shared subTotalKey field so other members
                                                // can read it.
                                                if (pageCompItems.Element("SubTotals") != null)
                                                {
                                                    subTotals = pageCompItems.Element("SubTotals").Attribute("Key").Value;
                                                    subTotalKey = subTotals;
                                                    subTotalColumns = pageCompItems.Element("SubTotals").Attribute("Values").Value;
                                                }
                                                if (pageCompItems.Element("GroupSimilarProducts") != null)
                                                {
                                                    groupKeys = pageCompItems.Element("GroupSimilarProducts").Attribute("GSBValues").Value;
                                                }

                                                // requiredBandColumns and rowMargin are shared
                                                // fields, so they are reset before each body reads
                                                // its own attributes. Otherwise a value from the
                                                // previous body would leak into one that omits the
                                                // attribute.
                                                requiredBandColumns = 0;
                                                if (pageCompItems.Attribute("RequiredBandColumns") != null)
                                                {
                                                    requiredBandColumns = Convert.ToInt32(pageCompItems.Attribute("RequiredBandColumns").Value);
                                                }

                                                rowMargin = 0;
                                                if (pageCompItems.Attribute("RowMargin") != null)
                                                {
                                                    rowMargin = Convert.ToInt32(pageCompItems.Attribute("RowMargin").Value);
                                                }

                                                var requiredGroupTitles = 0;
                                                if (pageCompItems.Attribute("RequiredGroupTitles") != null)
                                                {
                                                    requiredGroupTitles = Convert.ToInt32(pageCompItems.Attribute("RequiredGroupTitles").Value);
                                                }

                                                // The body's Top is mandatory here. In this branch
                                                // currentPageHeight is always overwritten, so the
                                                // last "Body" element processed decides the starting
                                                // height.
                                                double currentBodyHeight1 = Convert.ToDouble(pageCompItems.Attribute("Top").Value);
                                                currentPageHeight = currentBodyHeight1;

                                                var rowsXEle = new XElement("Rows");
                                                var footerColumnsXEle = new XElement("Data");
                                                int rowNo = 0;

                                                // rowNo restarts at 1 for each body, while
                                                // bodyRowsCount keeps counting across bodies.
                                                foreach (var item in bodyData.ObjList)
                                                {
                                                    rowNo = rowNo + 1;
                                                    bodyRowsCount++;
                                                    // Each item gets a fresh row template from the
                                                    // body's column layout. Every attribute of the
                                                    // template is then filled from the item's same-named
                                                    // property, so the attribute names must match
                                                    // property names.
                                                    var rowXEle = GetBodyRowXElement(pageCompItems);
                                                    foreach (var attr in rowXEle.Attributes())
                                                    {
                                                        if (item != null)
                                                        {
                                                            // RNo is the row's 1-based position in this body,
                                                            // for example the third item gets RNo "3", instead
                                                            // of a property value.
                                                            if (attr.Name.LocalName == "RNo")
                                                            {
                                                                attr.Value = rowNo.ToString();
                                                            }
                                                            else
                                                            {
                                                                attr.Value = new PrintWorkerNew().GetPropertyValue(item, attr.Name.LocalName);
                                                            }
                                                        }
                                                    }
                                                    // IsPrinted="0" marks the row as not yet printed.
                                                    rowXEle.Add(new XAttribute("IsPrinted", "0")); rowsXEle.Add(rowXEle);
                                                }

                                                // The auto footer is one extra Data row holding a
                                                // total for every column with RequiredTotal="1" and
                                                // an empty string for the rest.
                                                if (generateAutoFooter == 1)
                                                {
                                                    foreach (var column in pageCompItems.Element("Columns").Elements())
                                                    {
                                                        var sumColumnRow1 = string.Empty;
                                                        if (column.Attribute("RequiredTotal") != null)
                                                        {
                                                            if (column.Attribute("RequiredTotal").Value.Equals("1"))
                                                            {
                                                                string footerColumnName1 = column.Attribute("Title").Value;
                                                                var rowsXEle1 = rowsXEle.Elements().ToList();
                                                                // Every row's value for the column is parsed with
                                                                // Convert.ToDecimal and summed. For example, rows
                                                                // with Amount "10.5" and "4" give "14.5". An empty
                                                                // or non-numeric cell throws here and stops the
                                                                // fill.
                                                                sumColumnRow1 = rowsXEle1.Sum(x => Convert.ToDecimal(x.Attribute(footerColumnName1).Value)).ToString();
                                                            }
                                                        }
                                                        // Only the first column with a given Title adds an
                                                        // attribute, so a repeated Title keeps the first
                                                        // column's total.
                                                        if (footerColumnsXEle.Attribute(column.Attribute("Title").Value) == null) footerColumnsXEle.Add(new XAttribute(column.Attribute("Title").Value, sumColumnRow1));
                                                    }
                                                    footerColumnsXEle.Add(new XAttribute("IsPrinted", "0"));
                                                }
                                                // this condition is for UOM variant size printing
                                                if (!string.IsNullOrEmpty(groupKeys) && productVaraintWisePrint > 0)
                                                {
                                                    // Grouping replaces the plain rows with the element
                                                    // returned by GetSimilarProductsXEle, which is
                                                    // grouped by the GSBValues keys. When it has
                                                    // children, the body row count becomes the number of
                                                    // its Data rows.
                                                    var atHXEle = GetSimilarProductsXEle(rowsXEle, pageCompItems, groupKeys, subTotals);
                                                    if (atHXEle.HasElements)
                                                    {
                                                        var gList = atHXEle.Elements("Data").ToList();
                                                        bodyRowsCount = gList.Count();
                                                    }
                                                    rowsXEle = atHXEle;
                                                }
                                                // Adding Subtotals Row 
                                                if (!string.IsNullOrEmpty(subTotals) && !string.IsNullOrEmpty(subTotalColumns))
                                                {
                                                    var subTotWXEle = GetSubTotalsRowsXEle(rowsXEle, subTotals, subTotalColumns, pageCompItems);
                                                    var subToatlRows = subTotWXEle.Elements("Data").ToList();
                                                    bodyRowsCount = subToatlRows.Count();
                                                    pageCompItems.Add(subTotWXEle);
                                                }
                                                else
                                                {
                                                    pageCompItems.Add(rowsXEle);
                                                }

                                                // The footer row is appended to the first Rows child
                                                // after the body rows are in place, so it prints
                                                // last, and it counts as one more row.
                                                if (generateAutoFooter == 1) { pageCompItems.Elements("Rows").ToList()[0].Add(footerColumnsXEle); bodyRowsCount++; }
                                                #endregion
                                            }
                                        }
                                    }
                                }
                                else if (pageCompItems.Name.LocalName.Equals("Body" + actualBodyNo.ToString()))
                                {
                                    // The counter advances as soon as the element name matches,
                                    // even if no data object has this body's name.
                                    actualBodyNo++;
                                    foreach (var body in bodyobj)
                                    {
                                        var bodyData = body as PrintingDataObjects;
                                        if (bodyData != null)
                                        {
                                            // Numbered bodies must carry their own BodyName
                                            // attribute. Without it no data object matches and the
                                            // body's Rows stay as they were.
                                            if (pageCompItems.Attribute("BodyName") != null)
                                            {                                              
                                                if (bodyData.Name.Equals(pageCompItems.Attribute("BodyName").Value))
                                                {
                                            #region "Other Bodies"
                                                
                                                var generateAutoFooter = 0;
                                                if (pageCompItems.Attribute("GenerateAutoFooter") != null)
                                                {
                                                    generateAutoFooter = Convert.ToInt32(pageCompItems.Attribute("GenerateAutoFooter").Value);
                                                }
                                                var subTotals = string.Empty; var subTotalColumns = string.Empty;
                                                var productVaraintWisePrint = 0;

                                                if (pageCompItems.Attribute("GroupSimilarProducts") != null)
                                                {
                                                    productVaraintWisePrint = Convert.ToInt32(pageCompItems.Attribute("GroupSimilarProducts").Value);
                                                }

                                                // SubTotal="1" turns on the subtotal rows for this
                                                // body. A SubTotals element alone is not enough in
                                                // this branch.
                                                var subTotalSline = 0;
                                                if (pageCompItems.Attribute("SubTotal") != null)
                                                {
                                                    subTotalSline = Convert.ToInt32(pageCompItems.Attribute("SubTotal").Value);
                                                }

                                                var groupWiseSubTotals = 0;
                                                if (pageCompItems.Attribute("GroupWiseSubTotals") != null)
                                                {
                                                    groupWiseSubTotals = Convert.ToInt32(pageCompItems.Attribute("GroupWiseSubTotals").Value);
                                                }

                                                if (pageCompItems.Element("SubTotals") != null)
                                                {
                                                    subTotals = pageCompItems.Element("SubTotals").Attribute("Key").Value;
                                                    subTotalKey = subTotals;
                                                    subTotalColumns = pageCompItems.Element("SubTotals").Attribute("Values").Value;
                                                }

                                                requiredBandColumns = 0;
                                                if (pageCompItems.Attribute("RequiredBandColumns") != null)
                                                {
                                                    requiredBandColumns = Convert.ToInt32(pageCompItems.Attribute("RequiredBandColumns").Value);
                                                }

                                                rowMargin = 0;
                                                if (pageCompItems.Attribute("RowMargin") != null)
                                                {
                                                    rowMargin = Convert.ToInt32(pageCompItems.Attribute("RowMargin").Value);
                                                }

                                                var requiredGroupTitles = 0;
                                                if (pageCompItems.Attribute("RequiredGroupTitles") != null)
                                                {
                                                    requiredGroupTitles = Convert.ToInt32(pageCompItems.Attribute("RequiredGroupTitles").Value);
                                                }

                                                // PrintOnlySubTotals="1" later drops every row
                                                // except subtotal lines.
                                                var printOnlySubTotals = 0;
                                                if (pageCompItems.Attribute("PrintOnlySubTotals") != null)
                                                {
                                                    printOnlySubTotals = Convert.ToInt32(pageCompItems.Attribute("PrintOnlySubTotals").Value);
                                                }

                                                // ProductVariantWisePrinting is a separate flag from
                                                // GroupSimilarProducts. It selects the group-title
                                                // overload that also receives the subtotal value
                                                // columns.
                                                var productVariantWisePrint = 0;
                                                if (pageCompItems.Attribute("ProductVariantWisePrinting") != null)
                                                {
                                                    productVariantWisePrint = Convert.ToInt32(pageCompItems.Attribute("ProductVariantWisePrinting").Value);
                                                }

                                                double currentBodyHeight = Convert.ToDouble(pageCompItems.Attribute("Top").Value);

                                                // BodiesInfoData records this body's layout for
                                                // later use. ColumnHeaderHeight and Height are read
                                                // without a null check, so numbered bodies must
                                                // define both.
                                                var bodyInfoData = new BodiesInfoData();
                                                bodyInfoData.BodyName = pageCompItems.Name.ToString();
                                                bodyInfoData.ColumnHeaderHeight = pageCompItems.Attribute("ColumnHeaderHeight").Value;
                                                bodyInfoData.Top = pageCompItems.Attribute("Top").Value;
                                                if (pageCompItems.Attribute("Left") != null) bodyInfoData.Left = pageCompItems.Attribute("Left").Value;
                                                if (pageCompItems.Elements("Columns") != null && pageCompItems.Elements("Columns").Count() > 0 && pageCompItems.Elements("Columns").Elements() != null && pageCompItems.Elements("Columns").Elements().Count() > 0)
                                                {
                                                    // The body width is the sum of all positive column
                                                    // widths, skipping zero or negative ones. For
                                                    // example, widths 40, 0 and 60 give "100". Width is
                                                    // only set when a Columns element with children
                                                    // exists.
                                                    double bodyWidth = 0;
                                                    foreach (var column in pageCompItems.Element("Columns").Elements())
                                                    {
                                                        if (column.Attribute("Width") != null)
                                                        {
                                                            if (Convert.ToDouble(column.Attribute("Width").Value) > 0)
                                                                bodyWidth = Convert.ToDouble(column.Attribute("Width").Value) + bodyWidth;
                                                        }
                                                    }
                                                    bodyInfoData.Width = bodyWidth.ToString();
                                                }
                                                bodyInfoData.BodyHeight = pageCompItems.Attribute("Height").Value;

                                                // The first band-column pass edits column headers. A
                                                // column whose BandColumn names another column gets
                                                // that column's name appended to its caption after
                                                // Width spaces, and WordWrap is forced on. The named
                                                // columns themselves are hidden.
                                                if (requiredBandColumns == 1)
                                                {
                                                    if (pageCompItems.Elements("Columns") != null && pageCompItems.Elements("Columns").Count() > 0 && pageCompItems.Elements("Columns").Elements() != null && pageCompItems.Elements("Columns").Elements().Count() > 0)
                                                    {
                                                        // This list holds the value of every BandColumn
                                                        // attribute, including empty ones. A column is
                                                        // hidden when its Name appears in this list.
                                                        List<string> bandColumns = pageCompItems.Element("Columns").Elements().Where(x => x.Attribute("BandColumn") != null).Select(x => x.Attribute("BandColumn").Value).ToList();
                                                        if (bandColumns != null && bandColumns.Count() > 0)
                                                        {
                                                            foreach (var column in pageCompItems.Element("Columns").Elements())
                                                            {
                                                                // Only columns that have all four of Caption,
                                                                // BandColumn, Width and WordWrap are touched. A
                                                                // column without a BandColumn attribute can't be
                                                                // hidden by either branch below.
                                                                if (column.Attribute("Caption") != null && column.Attribute("BandColumn") != null && column.Attribute("Width") != null && column.Attribute("WordWrap") != null)
                                                                {
                                                                    if (!string.IsNullOrEmpty(column.Attribute("BandColumn").Value))
                                                                    {
                                                                        var strg = string.Empty;
                                                                        // For example, Caption "Qty", Width "3" and
                                                                        // BandColumn "Free" become "Qty" followed by three
                                                                        // spaces and "Free". Width must be an integer string
                                                                        // for Convert.ToInt32.
                                                                        for (int i = 0; i < Convert.ToInt32(column.Attribute("Width").Value); i++)
                                                                        {
                                                                            strg = strg + " ";
                                                                        }
                                                                        column.Attribute("Caption").Value = column.Attribute("Caption").Value + strg + column.Attribute("BandColumn").Value;
                                                                        column.Attribute("WordWrap").Value = "1";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (column.Attribute("Name") != null && column.Attribute("Hide") != null)
                                                                        {
                                                                            if (bandColumns.Contains(column.Attribute("Name").Value))
                                                                                column.Attribute("Hide").Value = "1";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // When the page has several bodies and footers, the
                                                // starting height is taken only from the first
                                                // numbered body, because after the increment above
                                                // actualBodyNo is 2 only for Body1. Otherwise every
                                                // numbered body overwrites it, and the last one
                                                // wins.
                                                if (_pagePropertiesData.MultipleBodyAndFooter == 1)
                                                {
                                                    if (actualBodyNo == 2)
                                                    {
                                                        currentPageHeight = currentBodyHeight;
                                                    }
                                                }
                                                else
                                                {
                                                    currentPageHeight = currentBodyHeight;
                                                }

                                                // Stale rows are removed before rebuilding, as in
                                                // the plain body branch. Elements() never returns
                                                // null, so the check always passes and the removal
                                                // always runs.
                                                if (pageCompItems.Elements("Rows") != null)
                                                {
                                                    pageCompItems.Elements("Rows").Remove();
                                                }

                                                var rowsXEle = new XElement("Rows");
                                                var footerColumnsXEle = new XElement("Data");
                                                // Rows are only built when the body defines columns.
                                                // With no columns, rowsXEle stays empty but is still
                                                // added below, so the body ends up with an empty
                                                // Rows element.
                                                if (pageCompItems.Elements("Columns") != null && pageCompItems.Elements("Columns").Count() > 0 && pageCompItems.Elements("Columns").Elements() != null && pageCompItems.Elements("Columns").Elements().Count() > 0)
                                                {
                                                    var rowNo = 0;
                                                    foreach (var item in bodyData.ObjList)
                                                    {
                                                        rowNo = rowNo + 1;
                                                        bodyRowsCount++;
                                                        var rowXEle = GetBodyRowXElement(pageCompItems);
                                                        foreach (var attr in rowXEle.Attributes())
                                                        {
                                                            if (item != null)
                                                            {
                                                                
                                                                // Finds the column whose Title matches this
                                                                // attribute name to see whether it is a formula
                                                                // column. IsFormula must parse with
                                                                // Convert.ToBoolean, as "True" or "false" do, and
                                                                // the column's Name is the formula key. The search
                                                                // stops at the first Title match.
                                                                var IsFormulaColumn = false;
                                                                var formulaKey = string.Empty;
                                                                foreach (var column in pageCompItems.Element("Columns").Elements())
                                                                {
                                                                    if (column.Attribute("Title") != null && column.Attribute("Title").Value == attr.Name.LocalName)
                                                                    {
                                                                        if (column.Attribute("IsFormula") != null && Convert.ToBoolean(column.Attribute("IsFormula").Value))
                                                                        {
                                                                            IsFormulaColumn = true;
                                                                            if (column.Attribute("Name") != null)
                                                                                formulaKey = column.Attribute("Name").Value;
                                                                        }
                                                                        break;
                                                                    }
                                                                }
                                                                // RNo takes precedence over any formula or property
                                                                // lookup.
                                                                if (attr.Name.LocalName == "RNo")
                                                                {
                                                                    attr.Value = rowNo.ToString();
                                                                }
                                                                else if (IsFormulaColumn)
                                                                {
                                                                    // The formula receives the row being filled.
                                                                    // Attributes earlier in the template's order already
                                                                    // hold this item's values, while later ones still
                                                                    // hold template values, so a formula should only
                                                                    // depend on columns placed before it.
                                                                    attr.Value = new PrintWorkerNew().GetFormulaColumnValueForBody(formulaKey, item, rowXEle, pageCompItems);
                                                                }
                                                                else
                                                                {
                                                                    attr.Value = new PrintWorkerNew().GetPropertyValue(item, attr.Name.LocalName);
                                                                }
                                                            }
                                                        }

                                                        rowXEle.Add(new XAttribute("IsPrinted", "0"));
                                                        // Without grouping, each row's height is computed
                                                        // now from its contents. With grouping on, heights
                                                        // are computed after grouping instead, on the
                                                        // grouped rows.
                                                        if (productVaraintWisePrint == 0)
                                                            GetRowHeightByUsingTheContentsOfValue(rowXEle, pageCompItems);
                                                        rowsXEle.Add(rowXEle);
                                                    }
                                                }

                                                // this condition is for UOM variant size printing
                                                if (!string.IsNullOrEmpty(subTotalColumns) && productVaraintWisePrint > 0 && !string.IsNullOrEmpty(subTotals))
                                                {
                                                    var rowsXEle1 = GetSimilarProductsXEle(rowsXEle, pageCompItems, subTotalColumns, subTotals);
                                                    var gList = rowsXEle1.Elements("Data").ToList();
                                                    if (rowsXEle1.HasElements)
                                                    {
                                                        bodyRowsCount = gList.Count();
                                                    }

                                                    // Set row height for Productvariant wise printing

                                                    var rowsXEle2 = new XElement("Rows");

                                                    // Each grouped row gets its own height and is moved
                                                    // into a new Rows element. XElement.Add copies an
                                                    // element that already has a parent, so rowsXEle2
                                                    // holds copies of the grouped rows.
                                                    foreach (var item in gList)
                                                    {
                                                        GetRowHeightByUsingTheContentsOfValue(item, pageCompItems);
                                                        rowsXEle2.Add(item);
                                                    }
                                                    rowsXEle = rowsXEle2;
                                                }

                                                // this below Code Is For Hiding Band Columns
                                                if (requiredBandColumns == 1)
                                                {
                                                    // The second band-column pass edits row data. Each
                                                    // band column's cell becomes two lines, the main
                                                    // value and then the source column's value with that
                                                    // source column's prefix and suffix. The row height
                                                    // is then recomputed for the extra line.
                                                    if (pageCompItems.Elements("Columns") != null && pageCompItems.Elements("Columns").Count() > 0 && pageCompItems.Elements("Columns").Elements() != null && pageCompItems.Elements("Columns").Elements().Count() > 0)
                                                    {
                                                        var bandColumns = pageCompItems.Element("Columns").Elements().Where(x => x.Attribute("BandColumn") != null).Select(x => x.Attribute("BandColumn").Value).ToList();

                                                        if (bandColumns != null && bandColumns.Count() > 0)
                                                        {
                                                            foreach (var xEle in pageCompItems.Element("Columns").Elements())
                                                            {
                                                                if (xEle.Attribute("Caption") != null && xEle.Attribute("BandColumn") != null && xEle.Attribute("Width") != null && xEle.Attribute("WordWrap") != null)
                                                                {
                                                                    if (!string.IsNullOrEmpty(xEle.Attribute("BandColumn").Value))
                                                                    {
                                                                        string concatenatedString = string.Empty;

                                                                        if (rowsXEle != null && rowsXEle.Elements().Count() > 0)
                                                                        {

                                                                            foreach (var row in rowsXEle.Elements())
                                                                            {
                                                                                if (row.Attribute(xEle.Attribute("Name").Value) != null && row.Attribute(xEle.Attribute("BandColumn").Value) != null)
                                                                                {
                                                                                    // The hidden-column height step is skipped for any
                                                                                    // row that already carries a
                                                                                    // RowHeightAddedForBandColumn attribute.
                                                                                    if (row.Attribute("RowHeightAddedForBandColumn") == null)
                                                                                        GetRowHeightByUsingTheContentsOfValueForHiddenColumns(row, pageCompItems);

                                                                                    var prefix = string.Empty;
                                                                                    var suffix = string.Empty;
                                                                                    var bandColumnValue = string.Empty;
                                                                                    var mainColumnValue = string.Empty;
                                                                                    // The source column is the column whose Name equals
                                                                                    // this column's BandColumn. Its Prefix, Suffix and
                                                                                    // decimal settings are applied to the band value,
                                                                                    // while the main value uses this column's settings.
                                                                                    var sourceColumn = pageCompItems.Element("Columns").Elements().Where(x => x.Attribute("Name").Value.Equals(xEle.Attribute("BandColumn").Value)).ToList();
                                                                                    if (sourceColumn != null && sourceColumn.Count > 0)
                                                                                    {
                                                                                        if (sourceColumn[0].Attribute("Prefix") != null)
                                                                                            prefix = sourceColumn[0].Attribute("Prefix").Value;

                                                                                        if (sourceColumn[0].Attribute("Suffix") != null)
                                                                                            suffix = sourceColumn[0].Attribute("Suffix").Value;

                                                                                        bandColumnValue = SetDecimalPlacesForBandColumns(sourceColumn[0], row.Attribute(xEle.Attribute("BandColumn").Value).Value);
                                                                                    }

                                                                                    mainColumnValue = SetDecimalPlacesForBandColumns(xEle, row.Attribute(xEle.Attribute("Name").Value).Value);

                                                                                    // For example, a main value "10", band value "2" and
                                                                                    // prefix "+" give "10", a line break, then "+2".
                                                                                    row.Attribute(xEle.Attribute("Name").Value).Value = mainColumnValue + Environment.NewLine + prefix + bandColumnValue + suffix;
                                                                                    GetRowHeightByUsingTheContentsOfValue(row, pageCompItems);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (xEle.Attribute("Name") != null && xEle.Attribute("Hide") != null)
                                                                        {
                                                                            if (bandColumns.Contains(xEle.Attribute("Name").Value))
                                                                                xEle.Attribute("Hide").Value = "1";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The footer totals below are taken from rowsXEle as
                                                // it stands now, after any grouping and band-column
                                                // edits, but before subtotal or group-title rows are
                                                // added.
                                                var tempItems = rowsXEle.Elements().ToList();

                                                if (generateAutoFooter == 1)
                                                {
                                                    foreach (var column in pageCompItems.Element("Columns").Elements())
                                                    {
                                                        var sumColumnRow1 = string.Empty;
                                                        if (column.Attribute("RequiredTotal") != null)
                                                        {
                                                            if (column.Attribute("RequiredTotal").Value.Equals("1"))
                                                            {
                                                                string footerColumnName1 = column.Attribute("Title").Value;
                                                                var rowsXEle1 = rowsXEle.Elements().ToList();
                                                                // A total is computed only for columns that state a
                                                                // ColumnDataType. Other RequiredTotal columns get an
                                                                // empty footer cell.
                                                                if (column.Attribute("ColumnDataType") != null)
                                                                {
                                                                    decimal totalCount = 0;
                                                                    // Text columns skip empty cells. For example, "5",
                                                                    // "" and "7" total 12. Other types parse every cell,
                                                                    // so an empty cell throws.
                                                                    if (column.Attribute("ColumnDataType").Value.ToLower().Equals("text"))
                                                                    {
                                                                        foreach (var rowItem in rowsXEle1)
                                                                        {
                                                                            var temp = rowItem.Attribute(footerColumnName1).Value;
                                                                            if (!string.IsNullOrEmpty(temp))
                                                                                totalCount = Convert.ToDecimal(temp) + totalCount;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        totalCount = rowsXEle1.Sum(x => Convert.ToDecimal(x.Attribute(footerColumnName1).Value));
                                                                    }
                                                                    sumColumnRow1 = totalCount.ToString();
                                                                }
                                                            }
                                                        }
                                                        // Every column adds a footer attribute named after
                                                        // its Title, with an empty string when no total was
                                                        // computed.
                                                        footerColumnsXEle.Add(new XAttribute(column.Attribute("Title").Value, sumColumnRow1));
                                                    }
                                                    footerColumnsXEle.Add(new XAttribute("IsPrinted", "0"));
                                                }
                                                // Subtotal rows are added alongside the body
                                                // element's other children. The plain rows are then
                                                // not added by the fallback below, because a Rows
                                                // element already exists.
                                                if (!string.IsNullOrEmpty(subTotals) && !string.IsNullOrEmpty(subTotalColumns))
                                                {
                                                    if (subTotalSline == 1)
                                                    {
                                                        var subTotWXEle = GetSubTotalsRowsXEle(rowsXEle, subTotals, subTotalColumns, pageCompItems);
                                                        var subToatlRows = subTotWXEle.Elements("Data").ToList();
                                                        bodyRowsCount = subToatlRows.Count();
                                                        pageCompItems.Add(subTotWXEle);
                                                    }
                                                }

                                                // this below Code Is For Hiding columns because of GroupImposition
                                                if (requiredGroupTitles == 1 && !string.IsNullOrEmpty(subTotals))
                                                {
                                                    if (!string.IsNullOrEmpty(subTotals))
                                                    {
                                                        var SatHList = new List<XElement>();
                                                        SatHList = GetXElementAfterAssigningGroupTitlesForHideColumn(pageCompItems, subTotals, rowsXEle);
                                                        if (SatHList != null && SatHList.Count > 0)
                                                        {
                                                            var SATHXEle = new XElement("Rows", SatHList);
                                                            bodyRowsCount = SatHList.Count;
                                                            rowsXEle = SATHXEle;
                                                            pageCompItems.Elements("Rows").Remove();
                                                            pageCompItems.Add(rowsXEle);
                                                        }
                                                    }
                                                }

                                                // this below Code Is For Hiding columns because of GroupImposition and Product Variant wise printing
                                                if (productVariantWisePrint == 1 && !string.IsNullOrEmpty(subTotals) && !string.IsNullOrEmpty(subTotalColumns))
                                                {
                                                    if (!string.IsNullOrEmpty(subTotals))
                                                    {
                                                        var SatHList = GetXElementAfterAssigningGroupTitlesForHideColumn(pageCompItems, subTotals, subTotalColumns, rowsXEle);
                                                        if (SatHList != null && SatHList.Count > 0)
                                                        {
                                                            var SATHXEle = new XElement("Rows", SatHList);
                                                            bodyRowsCount = SatHList.Count;
                                                            rowsXEle = SATHXEle;
                                                            pageCompItems.Elements("Rows").Remove();
                                                            pageCompItems.Add(rowsXEle);
                                                        }
                                                    }
                                                }

                                                // This Code is for SubTotal print on or Off
                                                if (printOnlySubTotals == 1)
                                                {
                                                    if (pageCompItems.Elements("Rows") != null && pageCompItems.Elements("Rows").Count() > 0)
                                                    {
                                                        if (!string.IsNullOrEmpty(subTotals))
                                                        {
                                                            string[] arrayy = subTotals.Split(',');
                                                            if (arrayy != null && arrayy.Count() > 0)
                                                            {
                                                                if (pageCompItems.Elements("Rows").Elements().Attributes("Product").Any())
                                                                {
                                                                    pageCompItems.Elements("Rows").Elements().Where(x => !x.Attribute("Product").Value.Contains(" Sub Total")).Remove();
                                                                }
                                                                else
                                                                {
                                                                    pageCompItems.Elements("Rows").Elements().Where(x => !x.Attribute(arrayy[0]).Value.Contains(" Sub Total")).Remove();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // The plain rows are added only when no earlier step
                                                // has already placed a Rows element. This also
                                                // guarantees the footer step below finds at least
                                                // one Rows element.
                                                if (pageCompItems.Elements("Rows") != null && pageCompItems.Elements("Rows").Count() > 0)
                                                {
                                                }
                                                else
                                                {
                                                    pageCompItems.Add(rowsXEle);
                                                }

                                                // The footer row is appended after the subtotal-only
                                                // filter, so it is never removed by that filter.
                                                if (generateAutoFooter == 1) { pageCompItems.Elements("Rows").ToList()[0].Add(footerColumnsXEle); bodyRowsCount++; }

                                                // RowsCount counts every row under every Rows
                                                // element of this body, including subtotal,
                                                // group-title and footer rows.
                                                var rowsList = pageCompItems.Elements("Rows").Elements().ToList();
                                                bodyInfoData.RowsCount = rowsList.Count().ToString();

                                                // Word-wrap growth is the amount each row's
                                                // RowHeight exceeds the body's RowHeight plus a
                                                // margin above and below. For example, body
                                                // RowHeight 20 and rowMargin 2 give 24, so a row of
                                                // 30 adds 6. With multiple bodies and footers the
                                                // growth is kept per body, otherwise it is added to
                                                // the shared total.
                                                if (_pagePropertiesData.MultipleBodyAndFooter == 1)
                                                {
                                                    double increasedRowHeight = 0;
                                                    if (rowsList != null && rowsList.Count > 0)
                                                    {
                                                        foreach (var rItem in rowsList)
                                                        {
                                                            if (rItem.Attribute("RowHeight") != null)
                                                            {
                                                                if (Convert.ToDouble(rItem.Attribute("RowHeight").Value) > Convert.ToDouble(pageCompItems.Attribute("RowHeight").Value) + 2 * rowMargin)
                                                                {
                                                                    increasedRowHeight = increasedRowHeight + Convert.ToDouble(rItem.Attribute("RowHeight").Value) - (Convert.ToDouble(pageCompItems.Attribute("RowHeight").Value) + 2 * rowMargin);
                                                                }
                                                            }

                                                        }
                                                    }
                                                    bodyInfoData.IncreasedRowHeightDueToWordWrapBodyWise = increasedRowHeight;
                                                }
                                                else
                                                {
                                                    if (rowsList != null && rowsList.Count > 0)
                                                    {
                                                        foreach (var rItem in rowsList)
                                                        {
                                                            if (rItem.Attribute("RowHeight") != null)
                                                            {
                                                                if (Convert.ToDouble(rItem.Attribute("RowHeight").Value) > Convert.ToDouble(pageCompItems.Attribute("RowHeight").Value) + 2 * rowMargin)
                                                                {
                                                                    increasedRowHeightDueToWordWrap = increasedRowHeightDueToWordWrap + Convert.ToDouble(rItem.Attribute("RowHeight").Value) - (Convert.ToDouble(pageCompItems.Attribute("RowHeight").Value) + 2 * rowMargin);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // bodiesList is only appended to here and is not
                                                // cleared in this method.
                                                bodiesList.Add(bodyInfoData);
                                                #endregion
                                            }
                                            }
                                        }
                                    }
                                }
                                else if (pageCompItems.Name.LocalName == "Footer")
                                {
                                    // A new backup is started for each Footer element, so after
                                    // the loop only the last Footer processed remains in
                                    // footerBackUpXEle.
                                    footerBackUpXEle = new XElement("Footer");
                                    foreach (var pFooterItems in pageCompItems.Elements())
                                    {
                                        // Each footer item is evaluated before it is added to the
                                        // backup. The backup gets a copy, because the item still
                                        // has a parent, so the copy reflects whatever that call
                                        // changed on the item.
                                        new PrintWorkerNew().GetFooterPrintDesignValues(pFooterItems, headerobj, bodyobj, footerobj);
                                        footerBackUpXEle.Add(pFooterItems);
                                    }                                    
                                }
                            }
                        }
                    }
                }
                // Printing starts only after every PrintFormat has been filled. It uses the row
                // count and starting height gathered above.
                PrintHelper(designXEle, bodyRowsCount, currentPageHeight, false, noOfCopies, defaultPrinter);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK);
            }

            // The caller gets back the same designXEle it passed in, now holding the filled rows
            // and footer.
            return designXEle;
        }

    }
}
