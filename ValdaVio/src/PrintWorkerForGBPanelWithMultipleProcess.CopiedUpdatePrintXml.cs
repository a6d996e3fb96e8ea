/*
 * Fills a print design tree with the data it will print, then hands that tree to PrintHelper.
 * Header and footer sections are filled through PrintWorkerNew. Each body section gets a freshly
 * built Rows element with one Data element per record. Optional steps add a column-total footer
 * row, grouping of similar rows, subtotal rows, group titles and merged band columns. Per-call
 * settings go into instance fields (copies, data objects, print mode, subtotal key, band and
 * margin settings), per-body layout goes into bodiesList, and a copy of the footer goes into
 * footerBackUpXEle, so later members of this partial class can read them during printing.
 */
using TalleTor.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerForGBPanelWithMultipleProcess
    {
        /// <summary>
        /// Updates designXEle in place and also returns it. Any exception inside stops the work at
        /// that point, is shown in a message box, and leaves the design partly filled. In that case
        /// PrintHelper is not reached.
        /// </summary>
        public XElement UpdatePrintXML(Object headerobj,
            IEnumerable<object> bodyobj,
            Object footerobj,
            XElement designXEle,
            int noOfCopies,
            string defaultPrinter,
            XElement companyInfoDataXEle,
            int currentPagePrintingNo,
            int printVariation)
        {
            try
            {
                // The call's inputs are stored on the instance because the design walk below, and
                // PrintHelper after it, run through other members of this partial class.
                _noOfCopies = noOfCopies;

                _headerObject = headerobj;
                _bodyObject = bodyobj;
                _footerObject = footerobj;
                _currentPagePrintingNo = currentPagePrintingNo;
                _printVariation = printVariation;

                // When the design has no PrintMode attribute, printMode keeps whatever value an
                // earlier call left in it.
                if (designXEle.Attribute("PrintMode") != null)
                {
                    printMode = designXEle.Attribute("PrintMode").Value;
                }
                // companyInfoXEle is replaced on every call, including with null if the caller
                // passes null.
                companyInfoXEle = companyInfoDataXEle;

                // intTotalRows accumulates across every body section of every format, but
                // grouping, subtotals and group titles overwrite it with their own row count
                // rather than adding to it. dbRowHeight becomes the Top of a body section and is
                // passed to PrintHelper as the starting position.
                int intTotalRows = 0;
                double dbRowHeight = 0;
                // bodyCount is the number expected in the next numbered body section name. It
                // starts at 1, so the first numbered section must be named Body1. It grows only
                // when a section matches, so Body1, Body2 and so on must appear in that order. A
                // Body3 seen while Body2 is expected is skipped.
                int bodyCount = 1;
                // Only top-level children named PrintFormat are read. Any other child of the
                // design is passed over.
                foreach (XElement xDesignEle in designXEle.Elements())
                {

                    if (xDesignEle.Name.LocalName == "PrintFormat")
                    {
                        // Each child of a PrintFormat element is a format whose own children are
                        // the Header, Body, numbered Body, Footer and Image sections.
                        foreach (XElement xEle in xDesignEle.Elements())
                        {
                            // Page totals are set from the format element before any of its
                            // sections are filled.
                            SetTotalPageProperties(xEle);

                            foreach (XElement x in xEle.Elements())
                            {
                                if (x.Name.LocalName == "Header")
                                {
                                    foreach (XElement xChild in x.Elements())
                                    {
                                        // Each header child is filled separately, with all three
                                        // data objects available, through a new PrintWorkerNew
                                        // instance.
                                        new PrintWorkerNew().GetHeaderPrintDesignValues(xChild, headerobj, bodyobj, footerobj);
                                    }
                                }
                                else if (x.Name.LocalName == "Body")
                                {
                                    // bodyobj may hold objects of other types. Only
                                    // PrintingDataObjects whose Name matches the section's body
                                    // name are used. Every match rebuilds the section's rows.
                                    foreach (Object bodyObj in bodyobj)
                                    {
                                        var bodyDataObj = bodyObj as PrintingDataObjects;
                                        if (bodyDataObj != null)
                                        {
                                            string bodyName = string.Empty;

                                            // For a plain Body section, the body name comes from
                                            // the enclosing PrintFormat element's BodyName
                                            // attribute. When that attribute is missing, the name
                                            // defaults to "Body1".
                                            if (xDesignEle.Attribute("BodyName") != null)
                                            {
                                                bodyName = xDesignEle.Attribute("BodyName").Value;
                                            }
                                            else
                                            {
                                                bodyName = "Body1";
                                            }
                                            if (bodyDataObj.Name.Equals(bodyName))
                                            {
                                                int intGenAddFooter = 0;
                                                if (x.Attribute("GenerateAutoFooter") != null)
                                                {
                                                    // Numeric attributes are parsed with
                                                    // Convert.ToInt32. A non-numeric value throws
                                                    // FormatException, which the outer catch reports.
                                                    intGenAddFooter = Convert.ToInt32(x.Attribute("GenerateAutoFooter").Value);
                                                }

                                                string subTotalColumn = string.Empty;
                                                string subTotalValues = string.Empty;

                                                string gsbValues = string.Empty;
                                                int groupSimilarProducts = 0;
                                                if (x.Attribute("GroupSimilarProducts") != null)
                                                {
                                                    groupSimilarProducts = Convert.ToInt32(x.Attribute("GroupSimilarProducts").Value);
                                                }
                                                // A SubTotals element must carry both a Key and a
                                                // Values attribute, or reading them throws. The key
                                                // is also stored in subTotalKey for other members to
                                                // use.
                                                if (x.Element("SubTotals") != null)
                                                {
                                                    subTotalColumn = x.Element("SubTotals").Attribute("Key").Value;
                                                    subTotalKey = subTotalColumn;
                                                    subTotalValues = x.Element("SubTotals").Attribute("Values").Value;
                                                }

                                                if (x.Element("GroupSimilarProducts") != null)
                                                {
                                                    gsbValues = x.Element("GroupSimilarProducts").Attribute("GSBValues").Value;
                                                }

                                                // requiredBandColumns and rowMargin are instance
                                                // fields. They are reset to 0 for each body so one
                                                // body's setting does not carry into the next.
                                                requiredBandColumns = 0;
                                                if (x.Attribute("RequiredBandColumns") != null)
                                                {
                                                    requiredBandColumns = Convert.ToInt32(x.Attribute("RequiredBandColumns").Value);
                                                }
                                                rowMargin = 0;
                                                if (x.Attribute("RowMargin") != null)
                                                {
                                                    rowMargin = Convert.ToInt32(x.Attribute("RowMargin").Value);
                                                }

                                                int intRequiredGroupTitles = 0;
                                                if (x.Attribute("RequiredGroupTitles") != null)
                                                {
                                                    intRequiredGroupTitles = Convert.ToInt32(x.Attribute("RequiredGroupTitles").Value);
                                                }

                                                // Top is required on every body section that has
                                                // matching data. Without it, the read throws.
                                                double dbBodyTop = Convert.ToDouble(x.Attribute("Top").Value);

                                                // The starting print position is this body's Top. A
                                                // later body overwrites it.
                                                dbRowHeight = dbBodyTop;

                                                // Rows left from an earlier fill of this design are
                                                // removed before the new rows are built.
                                                x.Elements("Rows").Remove();

                                                // xRows collects the data rows. xData is the
                                                // optional totals footer row, which is appended only
                                                // after grouping or subtotals have replaced xRows.
                                                XElement xRows = new XElement("Rows");
                                                XElement xData = new XElement("Data");



                                                // index numbers this body's records from 1 and is
                                                // written into the RNo column. intTotalRows keeps
                                                // counting across bodies.
                                                int index = 0;
                                                foreach (var prInfoObj in bodyDataObj.ObjList)
                                                {
                                                    index++;
                                                    intTotalRows++;
                                                    // GetBodyRowXElement supplies a new row template for
                                                    // this section. Each of its attribute names is a
                                                    // column key, and each attribute is overwritten with
                                                    // the record's value.
                                                    XElement xDataEle = GetBodyRowXElement(x);
                                                    foreach (var xAttr in xDataEle.Attributes())
                                                    {
                                                        // A null record keeps the template's attribute
                                                        // values, but the row is still added and counted.
                                                        if (prInfoObj != null)
                                                        {
                                                            if (xAttr.Name.LocalName == "RNo")
                                                            {
                                                                xAttr.Value = index.ToString();
                                                            }
                                                            else
                                                            {
                                                                // Every attribute except RNo is looked up by name on
                                                                // the record through GetPropertyValue.
                                                                xAttr.Value = new PrintWorkerNew().GetPropertyValue(prInfoObj, xAttr.Name.LocalName);
                                                            }
                                                        }
                                                    }
                                                    // Every generated row, and the footer row below,
                                                    // carries IsPrinted="0".
                                                    xDataEle.Add(new XAttribute("IsPrinted", "0"));
                                                    xRows.Add(xDataEle);
                                                }
                                                // With GenerateAutoFooter set to 1, the section must
                                                // have a Columns element. Each column whose
                                                // RequiredTotal is "1" gets the decimal sum of that
                                                // column over the raw rows, before any grouping. For
                                                // example, values "10.50" and "4.25" give "14.75".
                                                // Other columns get an empty string. An empty or
                                                // non-numeric cell makes Convert.ToDecimal throw.
                                                if (intGenAddFooter == 1)
                                                {
                                                    foreach (XElement xEleCl in x.Element("Columns").Elements())
                                                    {
                                                        string strVal = string.Empty;
                                                        if (xEleCl.Attribute("RequiredTotal") != null && xEleCl.Attribute("RequiredTotal").Value.Equals("1"))
                                                        {
                                                            string column = xEleCl.Attribute("Title").Value;

                                                            List<XElement> xRowsList = xRows.Elements().ToList();

                                                            strVal = xRowsList.Sum(x1 => Convert.ToDecimal(x1.Attribute(column).Value)).ToString();
                                                        }
                                                        // When two columns share a Title, the first one
                                                        // keeps its attribute and the duplicate is skipped.
                                                        // Adding the same attribute name twice would throw.
                                                        if (xData.Attribute(xEleCl.Attribute("Title").Value) == null)
                                                            xData.Add(new XAttribute(xEleCl.Attribute("Title").Value, strVal));
                                                    }
                                                    xData.Add(new XAttribute("IsPrinted", "0"));
                                                }

                                                // Grouping runs only when the section has GSBValues
                                                // and GroupSimilarProducts is above 0. The grouped
                                                // element replaces xRows. The row count is replaced
                                                // by its Data count only when the grouped element
                                                // has children.
                                                if (!string.IsNullOrEmpty(gsbValues) && groupSimilarProducts > 0)
                                                {
                                                    XElement xEleSim = GetSimilarProductsXEle(xRows, x, gsbValues, subTotalColumn);
                                                    if (xEleSim.HasElements)
                                                    {
                                                        List<XElement> xRowsList = xEleSim.Elements("Data").ToList();
                                                        intTotalRows = xRowsList.Count;
                                                    }
                                                    xRows = xEleSim;
                                                }

                                                // When both a subtotal key and values are given, the
                                                // element from GetSubTotalsRowsXEle is attached
                                                // instead of xRows. intTotalRows becomes its Data
                                                // count, which discards counts from earlier bodies.
                                                if (!string.IsNullOrEmpty(subTotalColumn) && !string.IsNullOrEmpty(subTotalValues))
                                                {
                                                    XElement xEle1 = GetSubTotalsRowsXEle(xRows, subTotalColumn, subTotalValues, x);

                                                    List<XElement> xSTRowsList = xEle1.Elements("Data").ToList();
                                                    intTotalRows = xSTRowsList.Count;
                                                    x.Add(xEle1);
                                                }
                                                else x.Add(xRows);

                                                if (intGenAddFooter == 1)
                                                {
                                                    // The totals row goes into the first Rows element
                                                    // under the section, after all data and subtotal
                                                    // rows, and counts as one more row.
                                                    x.Elements("Rows").ToList()[0].Add(xData);
                                                    intTotalRows++;//footer row
                                                }


                                            }
                                        }
                                    }
                                }
                                else if (x.Name.LocalName.Equals("Body" + bodyCount.ToString()))
                                {
                                    bodyCount++;
                                    foreach (Object bodyObj in bodyobj)
                                    {
                                        var bodyDataObj = bodyObj as PrintingDataObjects;
                                        if (bodyDataObj != null)
                                        {
                                            // A numbered section without its own BodyName
                                            // attribute is never filled and adds nothing to
                                            // bodiesList.
                                            if (x.Attribute("BodyName") != null)
                                            {
                                                if (bodyDataObj.Name.Equals(x.Attribute("BodyName").Value))
                                                {
                                                    int intGenAddFooter = 0;
                                                    if (x.Attribute("GenerateAutoFooter") != null)
                                                    {
                                                        intGenAddFooter = Convert.ToInt32(x.Attribute("GenerateAutoFooter").Value);
                                                    }
                                                    string subTotalColumn = string.Empty;
                                                    string subTotalValues = string.Empty;

                                                    int groupSimilarProducts = 0;
                                                    if (x.Attribute("GroupSimilarProducts") != null)
                                                    {
                                                        groupSimilarProducts = Convert.ToInt32(x.Attribute("GroupSimilarProducts").Value);
                                                    }

                                                    // Unlike the plain Body branch, subtotals here also
                                                    // need the SubTotal attribute set to 1.
                                                    int requiredSubTotals = 0;
                                                    if (x.Attribute("SubTotal") != null)
                                                    {
                                                        requiredSubTotals = Convert.ToInt32(x.Attribute("SubTotal").Value);
                                                    }

                                                    int requiredGWSubTotals = 0;
                                                    if (x.Attribute("GroupWiseSubTotals") != null)
                                                    {
                                                        requiredGWSubTotals = Convert.ToInt32(x.Attribute("GroupWiseSubTotals").Value);
                                                    }

                                                    if (x.Element("SubTotals") != null)
                                                    {
                                                        subTotalColumn = x.Element("SubTotals").Attribute("Key").Value;
                                                        subTotalKey = subTotalColumn;
                                                        subTotalValues = x.Element("SubTotals").Attribute("Values").Value;
                                                    }

                                                    requiredBandColumns = 0;
                                                    if (x.Attribute("RequiredBandColumns") != null)
                                                    {
                                                        requiredBandColumns = Convert.ToInt32(x.Attribute("RequiredBandColumns").Value);
                                                    }
                                                    rowMargin = 0;
                                                    if (x.Attribute("RowMargin") != null)
                                                    {
                                                        rowMargin = Convert.ToInt32(x.Attribute("RowMargin").Value);
                                                    }

                                                    int intRequiredGroupTitles = 0;
                                                    if (x.Attribute("RequiredGroupTitles") != null)
                                                    {
                                                        intRequiredGroupTitles = Convert.ToInt32(x.Attribute("RequiredGroupTitles").Value);
                                                    }

                                                    // PrintOnlySubTotals set to 1 strips the section
                                                    // down to subtotal rows after all rows are built.
                                                    int actualSubTotalRows = 0;
                                                    if (x.Attribute("PrintOnlySubTotals") != null)
                                                    {
                                                        actualSubTotalRows = Convert.ToInt32(x.Attribute("PrintOnlySubTotals").Value);
                                                    }

                                                    // Top, ColumnHeaderHeight and Height are all
                                                    // required on a matched numbered section. A missing
                                                    // one throws.
                                                    double dbBodyTop = Convert.ToDouble(x.Attribute("Top").Value);

                                                    // objBodyData records this body's layout for
                                                    // bodiesList: name, header height, position, total
                                                    // column width, height, row count and the extra
                                                    // height taken by wrapped rows.
                                                    BodiesInfoData objBodyData = new BodiesInfoData();
                                                    // XName.ToString includes the namespace in braces
                                                    // when the element has one. Without a namespace it
                                                    // is just the local name, such as "Body1".
                                                    objBodyData.BodyName = x.Name.ToString();
                                                    objBodyData.ColumnHeaderHeight = x.Attribute("ColumnHeaderHeight").Value;
                                                    objBodyData.Top = x.Attribute("Top").Value;

                                                    if (x.Attribute("Left") != null)
                                                        objBodyData.Left = x.Attribute("Left").Value;

                                                    // Width is the sum of the positive Width values of
                                                    // the section's columns. For example, widths 40, 0
                                                    // and 60 give "100". Columns without a Width are
                                                    // ignored. If the section has no columns, Width is
                                                    // never set.
                                                    if (x.Elements("Columns") != null && x.Elements("Columns").Count() > 0 && x.Elements("Columns").Elements() != null && x.Elements("Columns").Elements().Count() > 0)
                                                    {
                                                        double dTotalWidths = 0.0;
                                                        foreach (XElement xChild in x.Element("Columns").Elements())
                                                        {
                                                            if (xChild.Attribute("Width") != null)
                                                            {
                                                                if (Convert.ToDouble(xChild.Attribute("Width").Value) > 0.0)
                                                                    dTotalWidths = Convert.ToDouble(xChild.Attribute("Width").Value) + dTotalWidths;
                                                            }
                                                        }
                                                        objBodyData.Width = dTotalWidths.ToString();
                                                    }
                                                    objBodyData.BodyHeight = x.Attribute("Height").Value;



                                                    // The first band-column pass edits the column
                                                    // definitions themselves, before any row is built.
                                                    // Only columns that have all four of Caption,
                                                    // BandColumn, Width and WordWrap are touched.
                                                    if (requiredBandColumns == 1)
                                                    {
                                                        if (x.Elements("Columns") != null && x.Elements("Columns").Count() > 0 && x.Elements("Columns").Elements() != null && x.Elements("Columns").Elements().Count() > 0)
                                                        {
                                                            // hideColumns lists every BandColumn value,
                                                            // including empty ones from columns that name no
                                                            // band column.
                                                            List<string> hideColumns = x.Element("Columns").Elements().Where(x1 => x1.Attribute("BandColumn") != null).Select(x1 => x1.Attribute("BandColumn").Value).ToList();
                                                            if (hideColumns != null && hideColumns.Count() > 0)
                                                            {
                                                                foreach (XElement xEle1 in x.Element("Columns").Elements())
                                                                {
                                                                    if (xEle1.Attribute("Caption") != null && xEle1.Attribute("BandColumn") != null && xEle1.Attribute("Width") != null && xEle1.Attribute("WordWrap") != null)
                                                                    {
                                                                        // A column naming a band column gets a caption made
                                                                        // of its own caption, Width spaces, then the band
                                                                        // column's name, and word wrap is turned on. For
                                                                        // example, Caption "Qty", Width "3" and BandColumn
                                                                        // "Unit" become "Qty   Unit".
                                                                        if (!string.IsNullOrEmpty(xEle1.Attribute("BandColumn").Value))
                                                                        {
                                                                            string strSpc = string.Empty;
                                                                            for (int i = 0; i < Convert.ToInt32(xEle1.Attribute("Width").Value); i++)
                                                                            {
                                                                                strSpc = strSpc + " ";
                                                                            }
                                                                            xEle1.Attribute("Caption").Value = xEle1.Attribute("Caption").Value + strSpc + xEle1.Attribute("BandColumn").Value;
                                                                            xEle1.Attribute("WordWrap").Value = "1";
                                                                        }
                                                                        else
                                                                        {
                                                                            // A column with an empty BandColumn is hidden when
                                                                            // another column names it as its band column. It
                                                                            // needs Name and Hide attributes for this.
                                                                            if (xEle1.Attribute("Name") != null && xEle1.Attribute("Hide") != null)
                                                                            {
                                                                                if (hideColumns.Contains(xEle1.Attribute("Name").Value))
                                                                                    xEle1.Attribute("Hide").Value = "1";
                                                                            }
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // bodyCount has already been incremented, so 2 means
                                                    // the section being filled is Body1. Its Top
                                                    // replaces the start position set by any plain Body
                                                    // section.
                                                    if (bodyCount == 2)
                                                    {
                                                        dbRowHeight = dbBodyTop;
                                                    }

                                                    // Elements never returns null, so this always runs
                                                    // and removes every Rows element left from an
                                                    // earlier fill of this section.
                                                    if (x.Elements("Rows") != null)
                                                    {
                                                        x.Elements("Rows").Remove();
                                                    }

                                                    XElement xRows = new XElement("Rows");
                                                    XElement xData = new XElement("Data");
                                                    // Rows are built only when the section has at least
                                                    // one column definition. Otherwise xRows stays
                                                    // empty.
                                                    if (x.Elements("Columns") != null && x.Elements("Columns").Count() > 0 && x.Elements("Columns").Elements() != null && x.Elements("Columns").Elements().Count() > 0)
                                                    {
                                                        int rNo = 0;

                                                        foreach (var prInfoObj in bodyDataObj.ObjList)
                                                        {
                                                            rNo++;
                                                            intTotalRows++;
                                                            XElement xDataEle = GetBodyRowXElement(x);
                                                            foreach (var xAttr in xDataEle.Attributes())
                                                            {
                                                                if (prInfoObj != null)
                                                                {
                                                                    // For each cell, the first column whose Title equals
                                                                    // the attribute name decides whether the cell is a
                                                                    // formula. Convert.ToBoolean accepts only "True" or
                                                                    // "False", ignoring case, so an IsFormula value such
                                                                    // as "1" throws.
                                                                    bool blIsFormulaField = false;
                                                                    string formulaColumnName = string.Empty;
                                                                    foreach (XElement xColEle in x.Element("Columns").Elements())
                                                                    {
                                                                        if (xColEle.Attribute("Title") != null && xColEle.Attribute("Title").Value == xAttr.Name.LocalName)
                                                                        {
                                                                            if (xColEle.Attribute("IsFormula") != null && Convert.ToBoolean(xColEle.Attribute("IsFormula").Value))
                                                                            {
                                                                                blIsFormulaField = true;
                                                                                if (xColEle.Attribute("Name") != null)
                                                                                    formulaColumnName = xColEle.Attribute("Name").Value;
                                                                            }
                                                                            break;
                                                                        }
                                                                    }

                                                                    if (xAttr.Name.LocalName == "RNo")
                                                                    {
                                                                        xAttr.Value = rNo.ToString();
                                                                    }
                                                                    else if (blIsFormulaField)
                                                                    {
                                                                        // The partly filled row is passed to the formula
                                                                        // evaluation. Attributes later in the template's
                                                                        // order still hold their template values at that
                                                                        // point.
                                                                        xAttr.Value = new PrintWorkerNew().GetFormulaColumnValueForBody(formulaColumnName, prInfoObj, xDataEle, x);
                                                                    }
                                                                    else
                                                                    {
                                                                        xAttr.Value = new PrintWorkerNew().GetPropertyValue(prInfoObj, xAttr.Name.LocalName);
                                                                    }
                                                                }
                                                            }
                                                            xDataEle.Add(new XAttribute("IsPrinted", "0"));
                                                            // The row's content height is worked out only after
                                                            // all of its values are set. It is worked out again
                                                            // after band values are merged into the row below.
                                                            GetRowHeightByUsingTheContentsOfValue(xDataEle, x);
                                                            xRows.Add(xDataEle);
                                                        }
                                                    }
                                                    // The second band-column pass runs on the built
                                                    // rows. For each row holding both a column's value
                                                    // and its band column's value, the two are merged
                                                    // into the column's cell.
                                                    if (requiredBandColumns == 1)
                                                    {
                                                        if (x.Elements("Columns") != null && x.Elements("Columns").Count() > 0 && x.Elements("Columns").Elements() != null && x.Elements("Columns").Elements().Count() > 0)
                                                        {
                                                            List<string> hideColumns = x.Element("Columns").Elements().Where(x1 => x1.Attribute("BandColumn") != null).Select(x1 => x1.Attribute("BandColumn").Value).ToList();
                                                            if (hideColumns != null && hideColumns.Count() > 0)
                                                            {
                                                                foreach (XElement xEle1 in x.Element("Columns").Elements())
                                                                {
                                                                    if (xEle1.Attribute("Caption") != null && xEle1.Attribute("BandColumn") != null && xEle1.Attribute("Width") != null && xEle1.Attribute("WordWrap") != null)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(xEle1.Attribute("BandColumn").Value))
                                                                        {
                                                                            string bandValue = string.Empty;

                                                                            // Every column visited here must have a Name
                                                                            // attribute, because both this lookup and the one
                                                                            // below read it without a null check.
                                                                            if (xRows != null && xRows.Elements().Count() > 0)
                                                                            {
                                                                                foreach (XElement data in xRows.Elements())
                                                                                {
                                                                                    if (data.Attribute(xEle1.Attribute("Name").Value) != null && data.Attribute(xEle1.Attribute("BandColumn").Value) != null)
                                                                                    {
                                                                                        // The RowHeightAddedForBandColumn attribute keeps
                                                                                        // the hidden-column height adjustment to once per
                                                                                        // row, even when several band columns hit the same
                                                                                        // row.
                                                                                        if (data.Attribute("RowHeightAddedForBandColumn") == null)
                                                                                            GetRowHeightByUsingTheContentsOfValueForHiddenColumns(data, x);
                                                                                        string prefix = string.Empty;
                                                                                        string suffix = string.Empty;
                                                                                        string bandColumnValue = string.Empty;
                                                                                        string wsV = string.Empty;

                                                                                        // The band column's own definition supplies the
                                                                                        // optional Prefix and Suffix and the decimal format
                                                                                        // for its value. If no column has that Name, the
                                                                                        // band value stays empty.
                                                                                        List<XElement> xMainEleList = x.Element("Columns").Elements().Where(x1 => x1.Attribute("Name").Value.Equals(xEle1.Attribute("BandColumn").Value)).ToList();
                                                                                        if (xMainEleList != null && xMainEleList.Count > 0)
                                                                                        {
                                                                                            if (xMainEleList[0].Attribute("Prefix") != null)
                                                                                                prefix = xMainEleList[0].Attribute("Prefix").Value;

                                                                                            if (xMainEleList[0].Attribute("Suffix") != null)
                                                                                                suffix = xMainEleList[0].Attribute("Suffix").Value;

                                                                                            bandColumnValue = SetDecimalPlacesForBandColumns(xMainEleList[0], data.Attribute(xEle1.Attribute("BandColumn").Value).Value);

                                                                                        }
                                                                                        wsV = SetDecimalPlacesForBandColumns(xEle1, data.Attribute(xEle1.Attribute("Name").Value).Value);
                                                                                        // The cell becomes its own formatted value, a line
                                                                                        // break, then prefix, band value and suffix. For
                                                                                        // example, Qty "5" with band Unit "Box", Prefix "("
                                                                                        // and Suffix ")" becomes "5", a new line, then
                                                                                        // "(Box)", after decimal formatting.
                                                                                        data.Attribute(xEle1.Attribute("Name").Value).Value = wsV + Environment.NewLine + prefix + bandColumnValue + suffix;
                                                                                        GetRowHeightByUsingTheContentsOfValue(data, x);
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            if (xEle1.Attribute("Name") != null && xEle1.Attribute("Hide") != null)
                                                                            {
                                                                                if (hideColumns.Contains(xEle1.Attribute("Name").Value))
                                                                                    xEle1.Attribute("Hide").Value = "1";
                                                                            }
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }




                                                    List<XElement> prevXRows = xRows.Elements().ToList();
                                                    // Totals are summed over xRows as they stand after
                                                    // band merging, and before grouping and subtotals.
                                                    if (intGenAddFooter == 1)
                                                    {
                                                        foreach (XElement xEleCl in x.Element("Columns").Elements())
                                                        {
                                                            string strVal = string.Empty;
                                                            if (xEleCl.Attribute("RequiredTotal") != null && xEleCl.Attribute("RequiredTotal").Value.Equals("1"))
                                                            {
                                                                string column = xEleCl.Attribute("Title").Value;

                                                                List<XElement> xRowsList = xRows.Elements().ToList();
                                                                // A column is totalled only when it also has
                                                                // ColumnDataType. Otherwise its footer cell is
                                                                // empty. A "text" column skips empty cells. Any
                                                                // other type sums every cell, so an empty cell
                                                                // throws.
                                                                if (xEleCl.Attribute("ColumnDataType") != null)
                                                                {
                                                                    decimal sum = 0;
                                                                    if (xEleCl.Attribute("ColumnDataType").Value.ToLower().Equals("text"))
                                                                    {
                                                                        foreach (XElement x1 in xRowsList)
                                                                        {
                                                                            string val = x1.Attribute(column).Value;
                                                                            if (!string.IsNullOrEmpty(val))
                                                                                sum = Convert.ToDecimal(val) + sum;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        sum = xRowsList.Sum(x1 => Convert.ToDecimal(x1.Attribute(column).Value));
                                                                    }

                                                                    strVal = sum.ToString();
                                                                }
                                                            }

                                                            // There is no duplicate check here. Two columns with
                                                            // the same Title make XElement.Add throw, and the
                                                            // outer catch reports it.
                                                            xData.Add(new XAttribute(xEleCl.Attribute("Title").Value, strVal));
                                                        }
                                                        xData.Add(new XAttribute("IsPrinted", "0"));
                                                    }

                                                    // In numbered bodies, grouping uses the subtotal
                                                    // Values string as its grouping values and needs a
                                                    // subtotal key as well.
                                                    if (!string.IsNullOrEmpty(subTotalValues) && groupSimilarProducts > 0 && !string.IsNullOrEmpty(subTotalColumn))
                                                    {
                                                        XElement xEleSim = GetSimilarProductsXEle(xRows, x, subTotalValues, subTotalColumn);
                                                        if (xEleSim.HasElements)
                                                        {
                                                            List<XElement> xRowsList = xEleSim.Elements("Data").ToList();
                                                            intTotalRows = xRowsList.Count;
                                                        }
                                                        xRows = xEleSim;
                                                    }

                                                    if (!string.IsNullOrEmpty(subTotalColumn) && !string.IsNullOrEmpty(subTotalValues))
                                                    {
                                                        if (requiredSubTotals == 1)
                                                        {
                                                            // The subtotal element is added to the section
                                                            // directly and does not replace xRows. That is why
                                                            // the Rows check below skips adding xRows a second
                                                            // time.
                                                            XElement xEle1 = GetSubTotalsRowsXEle(xRows, subTotalColumn, subTotalValues, x);
                                                            List<XElement> xSTRowsList = xEle1.Elements("Data").ToList();
                                                            intTotalRows = xSTRowsList.Count;
                                                            x.Add(xEle1);
                                                        }
                                                    }
                                                    // Group titles replace every Rows element under the
                                                    // section, including one just added by subtotals,
                                                    // with a single Rows holding the titled list. When
                                                    // the returned list is empty, nothing changes.
                                                    if (intRequiredGroupTitles == 1 && !string.IsNullOrEmpty(subTotalColumn))
                                                    {
                                                        if (!string.IsNullOrEmpty(subTotalColumn))
                                                        {
                                                            List<XElement> xElementsList = new List<XElement>();

                                                            xElementsList = GetXElementAfterAssigningGroupTitlesForHideColumn(x, subTotalColumn, xRows);

                                                            if (xElementsList != null && xElementsList.Count() > 0)
                                                            {
                                                                XElement newxRows = new XElement("Rows", xElementsList);
                                                                intTotalRows = xElementsList.Count;
                                                                xRows = newxRows;
                                                                x.Elements("Rows").Remove();
                                                                x.Add(xRows);
                                                            }
                                                        }

                                                    }
                                                    if (actualSubTotalRows == 1)
                                                    {
                                                        if (x.Elements("Rows") != null && x.Elements("Rows").Count() > 0)
                                                        {
                                                            if (!string.IsNullOrEmpty(subTotalColumn))
                                                            {
                                                                // Only the first key of a comma-separated subtotal
                                                                // key is used. For example, "Category,Brand" filters
                                                                // on Category.
                                                                string[] arraySub = subTotalColumn.Split(',');
                                                                if (arraySub != null && arraySub.Count() > 0)
                                                                {
                                                                    // If any row has a Product attribute, the filter
                                                                    // reads Product on every row. Otherwise it reads the
                                                                    // first key column. A row lacking the chosen
                                                                    // attribute throws. Rows whose value does not
                                                                    // contain " Sub Total" are removed. The footer row
                                                                    // has not been added yet, so it is kept.
                                                                    if (x.Elements("Rows").Elements().Attributes("Product").Any())
                                                                    {
                                                                        x.Elements("Rows").Elements().Where(x1 => !x1.Attribute("Product").Value.Contains(" Sub Total")).Remove();
                                                                    }
                                                                    else
                                                                    {
                                                                        x.Elements("Rows").Elements().Where(x1 => !x1.Attribute(arraySub[0]).Value.Contains(" Sub Total")).Remove();
                                                                    }
                                                                }


                                                            }
                                                        }
                                                    }
                                                    // xRows is added only when no earlier step has
                                                    // already put a Rows element under the section.
                                                    if (x.Elements("Rows") != null && x.Elements("Rows").Count() > 0)
                                                    {

                                                    }
                                                    else x.Add(xRows);
                                                    if (intGenAddFooter == 1)
                                                    {
                                                        // The totals row is appended to the first Rows
                                                        // element, after any filtering, so it is always
                                                        // printed and counted.
                                                        x.Elements("Rows").ToList()[0].Add(xData);
                                                        intTotalRows++;//footer row
                                                    }

                                                    // RowsCount counts the rows of every Rows element
                                                    // under the section, including the footer.
                                                    List<XElement> rowsCount = x.Elements("Rows").Elements().ToList();
                                                    objBodyData.RowsCount = rowsCount.Count().ToString();

                                                    // Each row whose RowHeight exceeds the section's
                                                    // RowHeight plus twice rowMargin adds the excess.
                                                    // For example, with section RowHeight 20 and
                                                    // rowMargin 2 the limit is 24, so rows of 30 and 22
                                                    // add 6. The section must have RowHeight when any
                                                    // row does.
                                                    double increasedRowHeight = 0;
                                                    if (rowsCount != null && rowsCount.Count > 0)
                                                    {
                                                        foreach (XElement xRow in rowsCount)
                                                        {
                                                            if (xRow.Attribute("RowHeight") != null)
                                                            {
                                                                if (Convert.ToDouble(xRow.Attribute("RowHeight").Value) > Convert.ToDouble(x.Attribute("RowHeight").Value) + 2 * rowMargin)
                                                                {
                                                                    increasedRowHeight = increasedRowHeight + Convert.ToDouble(xRow.Attribute("RowHeight").Value) - (Convert.ToDouble(x.Attribute("RowHeight").Value) + 2 * rowMargin);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    objBodyData.IncreasedRowHeightDueToWordWrapBodyWise = increasedRowHeight;
                                                    // bodiesList only grows here. Entries from earlier
                                                    // calls stay unless something else clears the list.
                                                    bodiesList.Add(objBodyData);
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (x.Name.LocalName == "Footer")
                                {
                                    // The backup is remade for each Footer section. Each child is
                                    // added after its values are filled, and because the child
                                    // already has a parent, XContainer.Add stores a copy, leaving
                                    // the design's footer in place.
                                    footerBackUpXEle = new XElement("Footer");
                                    foreach (XElement xEleCh in x.Elements())
                                    {
                                        new PrintWorkerNew().GetFooterPrintDesignValues(xEleCh, headerobj, bodyobj, footerobj);
                                        footerBackUpXEle.Add(xEleCh);
                                    }
                                }
                                else if (x.Name.LocalName == "Image")
                                {

                                }
                            }
                        }
                    }
                }
                // PrintHelper runs once, after every format and section has been filled. It gets
                // the accumulated row count and the start position taken from the last Body or
                // Body1 section seen.
                PrintHelper(designXEle, intTotalRows, dbRowHeight, false, noOfCopies, defaultPrinter);

            }
            catch (Exception ex)
            {
                // The error is only shown to the user. The caller still gets designXEle back,
                // possibly half filled, with no sign that filling failed.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK);
            }
            return designXEle;
        }


    }
}
