/*
 * Lays out one body of a report page: it reads layout flags from the body's XML element, works out
 * where the body starts (possibly flowing it below the preceding body recorded in bodiesList),
 * builds a WPF Grid with a header and as many unprinted rows as fit, and places that grid on a
 * translated Canvas added to the caller's panel. Progress is kept in the XML itself: each placed
 * row gets IsPrinted="1" and the Top attribute may be rewritten, so repeated calls for successive
 * pages continue where the previous call stopped. Class state carries data between bodies and
 * pages: bodiesList entries receive NextBodyPlace for the following body, printPageTotalsList
 * accumulates column totals for page-total and brought-forward rows, and columnHide is set from
 * the subtotal column. The out value footerTop gives the caller the vertical position for a footer
 * under a flowing body, and stays 0 for fixed bodies.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Controls;
using System.Xml.Linq;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Printing;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerForGBPanelWithMultipleProcess
    {
        /// <summary>
        /// Builds the body for page pageNo and adds it to panel, which is also returned. fixedBody
        /// &gt; 0 means the body has a fixed Height and its rows are checked against that; 0 means
        /// the body flows, and rows are checked against the page space above the footer. The XML
        /// element is changed in place, so the order of calls across pages matters.
        /// </summary>
        public Canvas GetBodyPrintablePanelForMBD(XElement xele, Canvas panel, int fixedBody, int printTwoCopiesInTheSamePage, int shouldNotPrintHeaderOnEveryPage, int footerShouldPrintOnEveryPage, double footerHeight, int itemsCount, out double footerTop, int itemsCountToPrint, int pageNo, double pageHeight)
        {
            // Each optional flag below defaults to 0, or to an empty string, when its attribute is
            // absent; a present but non-numeric value makes Convert.ToInt32 throw.
            int generateAutoFooter = 0;
            if (xele.Attribute("GenerateAutoFooter") != null)
            {
                generateAutoFooter = Convert.ToInt32(xele.Attribute("GenerateAutoFooter").Value);
            }
            int printBorderLinesForEveryRow = 0;
            if (xele.Attribute("PrintBorderLinesForEveryRow") != null)
            {
                printBorderLinesForEveryRow = Convert.ToInt32(xele.Attribute("PrintBorderLinesForEveryRow").Value);
            }
            int printPageTotals = 0;
            if (xele.Attribute("PrintPageTotals") != null)
            {
                printPageTotals = Convert.ToInt32(xele.Attribute("PrintPageTotals").Value);
            }
            int broughtForward = 0;
            if (xele.Attribute("BroughtForward") != null)
            {
                broughtForward = Convert.ToInt32(xele.Attribute("BroughtForward").Value);
            }
            // Label written in the first column of the brought-forward row that opens a later
            // page.
            string broughtForwardValue = string.Empty;
            if (xele.Attribute("BroughtForwardText") != null)
            {
                broughtForwardValue = xele.Attribute("BroughtForwardText").Value;
            }
            // Label written beside the page totals. On the last page it is replaced by a fixed
            // grand-total text further down.
            string summaryCarriedOverText = string.Empty;
            if (xele.Attribute("CarriedOver") != null)
            {
                summaryCarriedOverText = xele.Attribute("CarriedOver").Value;
            }
            // The out parameter must be assigned on every path, so it starts at 0 and is only set
            // again for flowing bodies.
            footerTop = 0;

            Canvas panelArContent = new Canvas();

            // Left has no null check and must be present on every body element.
            double left = Convert.ToDouble(xele.Attribute("Left").Value);

            double columnHeaderHeight = 25;
            if (xele.Attribute("ColumnHeaderHeight") != null)
            {
                columnHeaderHeight = Convert.ToDouble(xele.Attribute("ColumnHeaderHeight").Value);
            }
            // Both the default and the RowHeight attribute get twice rowMargin added, so with
            // RowHeight 20 and rowMargin 3 each standard row counts as 26. Every fit and footer
            // calculation uses this value.
            int rowHeight = 25 + (2 * rowMargin);
            if (xele.Attribute("RowHeight") != null)
            {
                rowHeight = Convert.ToInt32(xele.Attribute("RowHeight").Value) + (2 * rowMargin);
            }
            // Starting vertical offset. It may be set by the flowing logic below, but it is read
            // again from the element unless the first-body later-page branch applies.
            double top = 0;

            // Stays a new instance unless the preceding body's entry is picked up below. Its
            // NextBodyPlace decides later whether this body's header and rows are drawn at all.
            BodiesInfoData bodyInfoData = new BodiesInfoData();

            List<BodiesInfoData> bodyListInfoData = new List<BodiesInfoData>();
            // Flowing bodies can be moved so they start under whatever the preceding body in
            // bodiesList actually used. This is only tried when this body is not the first entry
            // and none of its rows have been printed yet.
            if (fixedBody == 0)
            {
                if (bodiesList != null && bodiesList.Count > 0)
                {
                    // Entries are matched by the element's name, such as Body1, and the first
                    // match is used as this body's record.
                    bodyListInfoData = bodiesList.Where(x => x.BodyName.Equals(xele.Name.ToString())).ToList();
                    if (bodyListInfoData != null && bodyListInfoData.Count > 0)
                    {
                        int indexOfBody = bodiesList.IndexOf(bodyListInfoData[0]);
                        if (indexOfBody > 0)
                        {
                            List<XElement> rowList = xele.Elements("Rows").Elements().ToList();
                            if (rowList != null && rowList.Count > 0)
                            {
                                // Here every row must already carry an IsPrinted attribute,
                                // because the value is read directly. The attribute is only added
                                // when missing later, inside the row loop.
                                List<XElement> printedPresentRows = rowList.Where(x => x.Attribute("IsPrinted").Value.Equals("1")).ToList();
                                if (printedPresentRows != null && printedPresentRows.Count == 0)
                                {
                                    bodyInfoData = bodiesList[indexOfBody - 1];
                                    if (bodyInfoData != null)
                                    {
                                        if (!string.IsNullOrEmpty(bodyInfoData.NextBodyPlace))
                                        {
                                            // Moves the body only if at least two standard rows
                                            // still fit below where the preceding body ended.
                                            if (pageHeight > Convert.ToDouble(bodyInfoData.NextBodyPlace) + rowHeight * 2)
                                            {
                                                // Vertical gap between this body's designed top and
                                                // the preceding body's designed bottom. Example:
                                                // preceding Top 100, BodyHeight 50, this Top 170
                                                // gives 20, and with NextBodyPlace 300 the new Top
                                                // becomes 320.
                                                double difference = Convert.ToDouble(bodyListInfoData[0].Top) - (Convert.ToDouble(bodyInfoData.Top) + Convert.ToDouble(bodyInfoData.BodyHeight));

                                                if (difference > 0)
                                                {
                                                    xele.Attribute("Top").Value = (Convert.ToDouble(bodyInfoData.NextBodyPlace) + difference).ToString();
                                                    top = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                else if (Convert.ToDouble(bodyInfoData.Left) + Convert.ToDouble(bodyInfoData.Width) > Convert.ToDouble(bodyListInfoData[0].Left))
                                                {
                                                    xele.Attribute("Top").Value = bodyInfoData.NextBodyPlace;
                                                    top = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                else
                                                {
                                                    xele.Attribute("Top").Value = Convert.ToDouble(bodyListInfoData[0].Top).ToString();
                                                    top = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                            }
                                            else
                                            {
                                                // Not enough room on a later page: clearing the
                                                // preceding body's NextBodyPlace makes the header
                                                // and row checks below treat this body as not
                                                // following another body.
                                                if (pageNo != 1)
                                                {
                                                    if (fixedBody == 0)
                                                    {
                                                        bodyInfoData.NextBodyPlace = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }//printedpresentrows
                                else
                                {
                                    // Once some rows are printed, the Top written on an earlier
                                    // page is reset to the designed top from bodiesList, so
                                    // continuation pages use the original position.
                                    xele.Attribute("Top").Value = bodyListInfoData[0].Top;
                                }
                            }
                        }
                    }
                }
            }

            double footerFromBottom = 0;
            // On later pages, when page headers are not repeated, the first body moves up into the
            // space a page header would take. In roll printing it goes to -10; otherwise it goes
            // to 30 or the page top margin, whichever is larger, unless a top was already chosen.
            if (shouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1 && xele.Name.ToString() == "Body1")
            {
                if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                {
                    top = -10;
                }
                else
                {
                    if (top == 0)
                    {
                        top = 30;
                        if (pagetopMargin > top)
                        {
                            top = pagetopMargin;
                        }
                    }
                }
            }
            else
            {
                // Every other case takes the element's Top, which includes any repositioning
                // written above.
                top = Convert.ToDouble(xele.Attribute("Top").Value);
            }

            // Space left for rows on page 1 when a footer repeats on every page. Example: page
            // 1000, top 200, top margin 50, footer 100, header 25 gives 1000 - 150 - 100 - 25 =
            // 725. In all other cases the value stays 0 and is computed at the first unprinted
            // row.
            if (footerShouldPrintOnEveryPage > 0 && pageNo == 1)
            {
                footerFromBottom = pageHeight - (top - pagetopMargin) - footerHeight- columnHeaderHeight;
            }
            // The content canvas is placed by a render transform, so left and top shift the whole
            // body, header and rows together.
            panelArContent.RenderTransform = new TranslateTransform(left, top);

            double totalHeight = Convert.ToDouble(xele.Attribute("Height").Value);
            // Height the flowing body needs: one standard row per item plus the recorded extra
            // height from word-wrapped rows. For example, 10 items at 26 plus 12 extra gives 272.
            // For fixed bodies bodyListInfoData is empty, so the sum is 0.
            double actualHeight = (itemsCount * rowHeight) + bodyListInfoData.Sum(x => x.IncreasedRowHeightDueToWordWrapBodyWise);

            string subTotalKey = string.Empty;
            string subTotalValue = string.Empty;
            // Key is compared below with column titles to find the subtotal column.
            if (xele.Element("SubTotals") != null)
            {
                subTotalKey = xele.Element("SubTotals").Attribute("Key").Value;
                subTotalValue = xele.Element("SubTotals").Attribute("Values").Value;
            }

            // Fixed bodies take their designed height plus the column header; flowing bodies take
            // the computed content height.
            if (fixedBody > 0)
            {
                panelArContent.Height = totalHeight + columnHeaderHeight;
            }
            else
            {
                panelArContent.Height = actualHeight;
            }

            List<PrintableBodyColumnPropertiesData> printableVisibleColumns = new List<PrintableBodyColumnPropertiesData>();

            // If the header is skipped, this empty grid is used and headerPrintableCols stays
            // empty. No row attribute then matches a column, so no cells are added to any row.
            Grid g = new Grid();

            List<PrintableBodyColumnPropertiesData> headerPrintableCols = new List<PrintableBodyColumnPropertiesData>();
            XElement xmlRowsEle = xele.Element("Rows");

            // Single copy: the header is built only when unprinted rows remain and, after a
            // preceding body, at least two rows still fit below its end.
            if (printTwoCopiesInTheSamePage == 0)
            {
                List<XElement> unPrintedRows = GetUnPrintedRowsList(xmlRowsEle);
                if (unPrintedRows != null && unPrintedRows.Count > 0)
                {
                    bool shouldPrintBodyHeaderOnEveryBody = true;
                    if (!string.IsNullOrEmpty(bodyInfoData.NextBodyPlace))
                    {
                        if (pageHeight > Convert.ToDouble(bodyInfoData.NextBodyPlace) + rowHeight * 2)
                        {
                        }
                        else
                        {
                            shouldPrintBodyHeaderOnEveryBody = false;
                        }
                    }
                    if (shouldPrintBodyHeaderOnEveryBody)
                    {
                        g = GetBoadyHeader(xele, xele.Element("Columns"), left, pageNo, fixedBody, out headerPrintableCols);
                    }
                    printableVisibleColumns = headerPrintableCols;
                }
            }
            else
            {
                // Two copies on one page: every printed row is reset to unprinted so the same rows
                // are laid out again for the second copy.
                foreach (XElement rowEle in xele.Element("Rows").Elements())
                {
                    if (rowEle.Attribute("IsPrinted").Value == "1")
                    {
                        rowEle.Attribute("IsPrinted").Value = "0";
                    }
                }
                bool shouldPrintBodyHeaderOnEveryBody1 = true;
                if (!string.IsNullOrEmpty(bodyInfoData.NextBodyPlace))
                {
                    if (pageHeight > Convert.ToDouble(bodyInfoData.NextBodyPlace) + rowHeight * 2)
                    {
                    }
                    else
                    {
                        shouldPrintBodyHeaderOnEveryBody1 = false;
                    }
                }
                if (shouldPrintBodyHeaderOnEveryBody1)
                {
                    g = GetBoadyHeader(xele, xele.Element("Columns"), left, pageNo, fixedBody, out headerPrintableCols);
                }

                // headerPrintableCols is filled by GetBoadyHeader through its out parameter and
                // also drives cell matching and the page-total columns.
                printableVisibleColumns = headerPrintableCols;
            }
            List<XElement> columnHeaders = new List<XElement>();
            if (xele.Elements("Columns") != null && xele.Elements("Columns").Count() > 0)
            {
                columnHeaders = xele.Element("Columns").Elements().ToList();
            }
            // Sets the shared columnHide from the column whose Title equals the subtotal key. If
            // several match, the last one wins; if none match, the field keeps its previous value.
            if (xele.Elements("Columns") != null && xele.Elements("Columns").Count() > 0)
            {
                foreach (XElement ele in xele.Elements("Columns").Elements())
                {
                    if (ele.Attribute("Title").Value.Equals(subTotalKey))
                    {
                        columnHide = Convert.ToInt32(ele.Attribute("Hide").Value);
                    }

                }
            }
            // Number of header columns, passed to the cell and total writers for placement.
            int totalHeaders = headerPrintableCols.Count;
            // Rows placed on this page by this call. It drives every fit test and the footer
            // position.
            int printCounter = 0;
            List<PrintableBodyColumnPropertiesData> printableHeader = new List<PrintableBodyColumnPropertiesData>();
            // Number of cells in the most recently filled row, used as the span for bottom border
            // lines.
            int colIndex = 0;
            string subTotalColumn = string.Empty;
            int totalRowCount = 0;
            // Running difference between each placed row's own RowHeight and the standard
            // rowHeight. A 40 row with a standard 26 adds 14; a smaller row subtracts.
            double increaseInHeightByEachRow = 0;

            if (xele.Elements("Rows").Count() > 0)
            {
                // True while the most recently added grid row has no cells yet. The page-total
                // block then reuses that row instead of adding another.
                bool allDataAdded = false;
                int rowElements = xele.Element("Rows").Elements().ToList().Count();
                foreach (XElement r in xele.Element("Rows").Elements())
                {
                    allDataAdded = false;
                    // 1-based position of the current row, compared with rowElements to detect the
                    // last row.
                    totalRowCount++;
                    if (r.Attribute("IsPrinted") == null)
                    {
                        r.Add(new XAttribute("IsPrinted", "0"));
                    }

                    // Rows printed on earlier pages reset the counter, so only rows placed in this
                    // call count toward the space used.
                    if (r.Attribute("IsPrinted").Value == "1")
                    {
                        printCounter = 0;
                    }
                    double rowHeightt = 0;
                    // A per-row RowHeight overrides the standard height as given, without the
                    // rowMargin addition.
                    if (r.Attribute("RowHeight") != null) rowHeightt = Convert.ToDouble(r.Attribute("RowHeight").Value); else rowHeightt = rowHeight;
                    // The grid row is added before the fit test below. Fixed bodies use exact
                    // pixel heights; flowing bodies use Auto, which sizes the row to its content
                    // and ignores the number.
                    if (fixedBody > 0)
                    {
                        if (r.Attribute("IsPrinted").Value == "0")
                        {
                            g.RowDefinitions.Add(new RowDefinition { Height = new GridLength(rowHeightt, GridUnitType.Pixel) });
                            allDataAdded = true;
                        }
                    }
                    else
                    {
                        if (r.Attribute("IsPrinted").Value == "0")
                        {
                            g.RowDefinitions.Add(new RowDefinition { Height = new GridLength(rowHeightt, GridUnitType.Auto) });
                            allDataAdded = true;
                        }
                    }

                    // Column position of the next cell within this row.
                    int j = 0;
                    if (fixedBody == 0)
                    {
                        if (r.Attribute("IsPrinted").Value == "0")
                        {
                            printCounter++;
                            // Computed once per call at the first unprinted row. It is the
                            // vertical space available for rows, which depends on whether page
                            // headers repeat, whether a footer repeats, and whether this is page
                            // 1. Example, page 2 with no repeated header or footer: pageHeight -
                            // columnHeaderHeight - top.
                            if (footerFromBottom == 0)
                            {
                                if (shouldNotPrintHeaderOnEveryPage > 0)
                                {
                                    if (footerShouldPrintOnEveryPage > 0)
                                    {
                                        footerFromBottom = pageHeight - footerHeight - columnHeaderHeight;
                                    }
                                    else
                                    {
                                        if (pageNo == 1)
                                        {
                                            footerFromBottom = pageHeight - (top - pagetopMargin) - columnHeaderHeight;
                                        }
                                        else
                                        {
                                            footerFromBottom = pageHeight - columnHeaderHeight - top;
                                        }
                                    }
                                }
                                else
                                {
                                    if (footerShouldPrintOnEveryPage > 0)
                                    {
                                        footerFromBottom = pageHeight - (top - pagetopMargin) - footerHeight - columnHeaderHeight;
                                    }
                                    else
                                    {
                                        footerFromBottom = pageHeight - (top - pagetopMargin) - columnHeaderHeight;
                                    }
                                }
                            }
                            // After a preceding body, rows are placed only if two standard rows
                            // plus the recorded word-wrap extra still fit under that body's end;
                            // otherwise this row is left unprinted.
                            bool shouldPrintBodyHeaderOnEveryBody2 = true;
                            if (!string.IsNullOrEmpty(bodyInfoData.NextBodyPlace))
                            {
                                if (pageHeight > Convert.ToDouble(bodyInfoData.NextBodyPlace) + rowHeight * 2 + bodyListInfoData[0].IncreasedRowHeightDueToWordWrapBodyWise)
                                {
                                }
                                else
                                {
                                    shouldPrintBodyHeaderOnEveryBody2 = false;
                                }
                            }
                            if (shouldPrintBodyHeaderOnEveryBody2)
                            {
                                increaseInHeightByEachRow = increaseInHeightByEachRow + rowHeightt - rowHeight;
                                // Fit test for flowing bodies. Example: rowHeight 26,
                                // footerFromBottom 725, no extra height: the 27th row passes (702
                                // < 725) and the 28th fails (728).
                                if (printCounter * (rowHeight) < footerFromBottom - increaseInHeightByEachRow)
                                {
                                    // Cells come from the row's attributes in attribute order.
                                    // Only attributes whose name matches a header column become
                                    // cells, so bookkeeping attributes such as IsPrinted are
                                    // skipped.
                                    foreach (XAttribute att in r.Attributes())
                                    {
                                        List<PrintableBodyColumnPropertiesData> columnProps = headerPrintableCols.Where(x => x.Name.Equals(att.Name.ToString())).ToList();
                                        if (columnProps != null && columnProps.Count > 0)
                                        {
                                            // On the last row, with automatic footers on, a bottom
                                            // border is added for each matching cell, using the
                                            // span left by the previous cell.
                                            if (generateAutoFooter == 1)
                                            {
                                                if (totalRowCount == rowElements)
                                                {
                                                    g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Top);
                                                }
                                            }
                                            bool shouldApplyFooterBordersTogether = false;
                                            // Marks the row that closes the block, because the
                                            // next row would not fit or this is the last row. This
                                            // only matters when rowMargin is not 0.
                                            if (((printCounter + 1) * (rowHeight) >= footerFromBottom - increaseInHeightByEachRow) || (totalRowCount == rowElements))
                                            {
                                                if (rowMargin != 0)
                                                    shouldApplyFooterBordersTogether = true;
                                            }
                                            EveryColumnDataAddedToALabelToPrinting(r, xele, att, j, totalHeaders, g, subTotalKey, headerPrintableCols, rowHeightt, shouldApplyFooterBordersTogether);

                                            j++;
                                            colIndex = j;
                                            // Marking the row printed is what lets the next page's
                                            // call skip it.
                                            r.Attribute("IsPrinted").Value = "1";
                                        }
                                    }

                                    // The first row of a body drawn without a header gets no
                                    // per-row border line.
                                    if (xele.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value) > 0 && printCounter == 1)
                                    {
                                    }
                                    else
                                    {
                                        if (printBorderLinesForEveryRow == 1)
                                        {
                                            g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Top);
                                        }


                                    }

                                }
                                else
                                {
                                    // Row does not fit: a closing border is drawn only when one of
                                    // the two border attributes is present and equals 0; if both
                                    // are absent, no line is drawn. The break leaves this and
                                    // later rows unprinted for the next page.
                                    if ((xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0) || (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                                    {
                                        g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Top);
                                    }
                                    break;
                                }
                            }
                        }
                        // Runs after every row of a flowing body, including rows printed earlier.
                        if (bodiesList != null && bodiesList.Count > 0)
                        {
                            List<BodiesInfoData> nextBodyInfoData = bodiesList.Where(x => x.BodyName.Equals(xele.Name.ToString())).ToList();
                            if (nextBodyInfoData != null && nextBodyInfoData.Count > 0)
                            {
                                List<XElement> rowListRemaining = xele.Elements("Rows").Elements().ToList();
                                if (rowListRemaining != null && rowListRemaining.Count > 0)
                                {
                                    List<XElement> printedRows = rowListRemaining.Where(x => x.Attribute("IsPrinted").Value.Equals("1")).ToList();
                                    if (printedRows != null && printedRows.Count > 0)
                                    {
                                        int printedRowCount = printedRows.Count;
                                        // Once printed rows equal the body's RowsCount, compared
                                        // as text, the body records where its content ends.
                                        // Example: top 320, 5 rows of 26, no extra height, header
                                        // 25 gives NextBodyPlace 475 for the next body.
                                        if (printedRowCount.ToString() == nextBodyInfoData[0].RowsCount)
                                        {
                                            nextBodyInfoData[0].NextBodyPlace =
                                                (top
                                                + (printCounter * (rowHeight))
                                                + increaseInHeightByEachRow
                                                + columnHeaderHeight).ToString();
                                        }
                                    }
                                }
                            }
                        }

                    }
                    else
                    {
                        // Fixed body with page totals and brought-forward on a later page: an
                        // extra pixel row at the start carries the totals accumulated so far.
                        if (totalRowCount == 1 && printPageTotals == 1 && broughtForward == 1)
                        {
                            if (pageNo != 1)
                            {
                                if (printPageTotalsList != null && printPageTotalsList.Count > 0)
                                {
                                    int printPageTotalsCounter = 0;
                                    decimal totalsFromdictionary = 0;
                                    g.RowDefinitions.Add(new RowDefinition { Height = new GridLength(rowHeightt, GridUnitType.Pixel) });
                                    allDataAdded = true;
                                    foreach (PrintableBodyColumnPropertiesData colData in headerPrintableCols)
                                    {
                                        // Only visible columns count as cell positions. A column
                                        // with a running total gets that total; the first visible
                                        // column without one gets the brought-forward text
                                        // instead.
                                        if (colData.Hide == 0)
                                        {
                                            if (printPageTotalsList.Where(x => x.Key.Equals(colData.Name)).ToList().Count > 0)
                                            {
                                                totalsFromdictionary = printPageTotalsList.Where(x => x.Key.Equals(colData.Name)).Sum(x => x.Value);
                                                PrintPageTotals(colData, totalsFromdictionary.ToString(), xele, printPageTotalsCounter, totalHeaders, g, rowHeightt, false);
                                            }
                                            else
                                            {
                                                if (printPageTotalsCounter == 0)
                                                    PrintPageTotals(colData, broughtForwardValue, xele, printPageTotalsCounter, totalHeaders, g, rowHeightt, true);
                                            }
                                            printPageTotalsCounter++;
                                            colIndex = printPageTotalsCounter;
                                        }
                                    }
                                }
                            }
                        }
                        if (r.Attribute("IsPrinted").Value == "0")
                        {
                            printCounter++;
                            increaseInHeightByEachRow = increaseInHeightByEachRow + rowHeightt - rowHeight;
                            // Fit test for fixed bodies, inclusive, against the designed height
                            // minus the header. Example: height 300, header 25, rowHeight 26: 10
                            // rows fit (260 <= 275) and the 11th fails (286).
                            if (printCounter * (rowHeight) <= totalHeight - columnHeaderHeight - increaseInHeightByEachRow)
                            {
                                foreach (XAttribute att in r.Attributes())
                                {
                                    List<PrintableBodyColumnPropertiesData> columnProps = headerPrintableCols.Where(x => x.Name.Equals(att.Name.ToString())).ToList();
                                    if (columnProps != null && columnProps.Count > 0)
                                    {
                                        bool shouldApplyFooterBordersTogether = false;
                                        // Flags the row after which no further standard row would
                                        // fit, for joint border handling when rowMargin is not 0.
                                        if (((printCounter + 1) * (rowHeight) > totalHeight - columnHeaderHeight - increaseInHeightByEachRow) && rowMargin != 0)
                                        {
                                            shouldApplyFooterBordersTogether = true;
                                        }
                                        EveryColumnDataAddedToALabelToPrinting(r, xele, att, j, totalHeaders, g, subTotalKey, headerPrintableCols, rowHeightt, shouldApplyFooterBordersTogether);

                                        j++;
                                        r.Attribute("IsPrinted").Value = "1";
                                        colIndex = j;

                                        // Adds each printed value to the running total for its
                                        // column name. Values must convert to decimal. Totals
                                        // carry across calls until the page-total block resets
                                        // them.
                                        if (printPageTotalsList.Keys.Contains(att.Name.ToString()))
                                        {
                                            printPageTotalsList[att.Name.ToString()] = printPageTotalsList[att.Name.ToString()] + Convert.ToDecimal(att.Value);
                                        }
                                    }
                                }
                                if (xele.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value) > 0 && printCounter == 1)
                                {
                                }
                                else
                                {
                                    if (printBorderLinesForEveryRow == 1)
                                    {
                                        g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Top);
                                    }
                                }
                                // The row now has cells, so the page-total block must add its own
                                // grid row.
                                allDataAdded = false;
                            }
                            else
                            {
                                // Overflow in a fixed body: a closing border is drawn when page
                                // totals are off and DoNotPrintBodyBorderLines is 0, or when
                                // DoNotPrintBorderLines is 0. The break leaves the remaining rows
                                // for the next page.
                                if ((printPageTotals != 1 && xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0) || (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                                {
                                    g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Top);
                                }
                                break;
                            }
                        }
                    }
                    // Only for the last node in Rows. A break above skips this, so closing lines
                    // are drawn here only when the loop reaches the final row.
                    if (r.NextNode == null)
                    {
                        if ((xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0) || (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                        {
                            // Needs at least one row placed in this call. j is the cell count of
                            // that final row and sets the width of the bottom line.
                            if (printCounter > 0)
                            {
                                new BodyPrintableBorderLines().BorderLineIfNextNodeIsNull(fixedBody, totalHeight - columnHeaderHeight, printCounter, r, g, rowHeight, increaseInHeightByEachRow, rowMargin);
                                g = new BodyPrintableBorderLines().AddDataGridBottomBorderLine(j, g);
                            }
                        }
                    }

                }//foreach (XElement r in xele.Element))

                // Page totals apply only to bodies whose fixedBody flag is exactly 1.
                // PageTotalValues is a comma-separated list of the column names that get totals.
                if (printPageTotals == 1 && fixedBody == 1)
                {
                    string[] totalValueNames = null;
                    if (xele.Attribute("PageTotalValues") != null && !string.IsNullOrEmpty(xele.Attribute("PageTotalValues").Value))
                        totalValueNames = xele.Attribute("PageTotalValues").Value.Split(',');

                    bool printedCarriedOverText = false;

                    if (printableVisibleColumns != null && printPageTotalsList != null)
                    {
                        // Counts visible columns so each total lands in its column position.
                        int printCounterForCarriedOver = 0;     //Instead of printCounter variable used as printCounterSummaryCarriedOver
                        // Reuses a row added without cells, such as the one left by an overflowing
                        // row; otherwise a new 25 pixel row holds the totals.
                        if (!allDataAdded)
                        {
                            g.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25, GridUnitType.Pixel) });
                        }
                        foreach (PrintableBodyColumnPropertiesData columnProp in printableVisibleColumns)
                        {
                            if (columnProp.Hide == 0)
                            {
                                string summaryValue = string.Empty;
                                string totalText = string.Empty;
                                decimal summaryValueDecimal = 0;
                                if (totalValueNames != null && totalValueNames.Length > 0)
                                {
                                    for (int i = 0; i < totalValueNames.Length; i++)
                                    {
                                        // Prints the accumulated total. Without brought-forward
                                        // the total restarts at 0 for the next page; with it, the
                                        // total keeps growing for the next page's brought-forward
                                        // row.
                                        if (columnProp.Name == totalValueNames[i])
                                        {
                                            summaryValueDecimal = printPageTotalsList.Where(x => x.Key.Equals(totalValueNames[i])).Sum(x => x.Value);
                                            PrintPageTotals(columnProp, summaryValueDecimal.ToString(), xele, printCounterForCarriedOver, totalHeaders, g, 25, false);
                                            if (broughtForward == 0)
                                                printPageTotalsList[totalValueNames[i].ToString()] = 0;
                                            // Set whenever any total is printed, not only when the
                                            // carried-over label is printed. It chooses the border
                                            // alignment below.
                                            printedCarriedOverText = true;
                                        }
                                        else
                                        {
                                            // The label goes into the first visible column, and
                                            // only while checking the second name in the list, so
                                            // it needs at least two names. It becomes the
                                            // grand-total text when itemsCountToPrint equals
                                            // pageNo.
                                            if (printCounterForCarriedOver == 0 && i == 1)
                                            {
                                                if (itemsCountToPrint == pageNo)
                                                {
                                                    summaryCarriedOverText = "G r a n d  T o t a l";
                                                }
                                                PrintPageTotals(columnProp, summaryCarriedOverText, xele, printCounterForCarriedOver, totalHeaders, g, 25, false);
                                            }
                                        }
                                    }
                                }
                                printCounterForCarriedOver++;
                                colIndex = printCounterForCarriedOver;
                            }
                        }
                    }
                    // Border under the totals, drawn only when DoNotPrintBodyBorderLines is
                    // present and 0. Its alignment is bottom when totals were printed and top
                    // otherwise.
                    if (xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                    {
                        if (printedCarriedOverText)
                            g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Bottom);
                        else
                            g = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(colIndex, g, (int)BodyPositionVertAlign.Top);
                    }
                }
                
            }

            // The grid goes into the translated content canvas, and that canvas goes into the
            // caller's panel.
            panelArContent.Children.Add(g);
            panel.Children.Add(panelArContent);

            // Footer position for flowing bodies only. If the loop stopped on a row that did not
            // fit, printCounter already includes that row, so the fit test fails and the second
            // branch is used.
            if (fixedBody == 0)
            {
                if (printCounter * (rowHeight) < footerFromBottom - increaseInHeightByEachRow)
                {
                    if (footerShouldPrintOnEveryPage > 0 && shouldNotPrintHeaderOnEveryPage > 0)
                    {
                        // General formula: top + rows * rowHeight + extra height + header + rows *
                        // 2 * rowMargin. Example: top 100, 4 rows of 26, no extra, header 25,
                        // rowMargin 3 gives 100 + 104 + 25 + 24 = 253.
                        footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                    }
                    else if (footerShouldPrintOnEveryPage > 0)
                    {
                        // With a repeating footer but a repeating header, one additional row's
                        // space is reserved before the footer.
                        printCounter++;
                        footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                    }
                    else
                    {
                        if (shouldNotPrintHeaderOnEveryPage > 0)
                        {
                            // Roll printing with nothing placed puts no footer offset. The first
                            // body on later roll pages starts at -10 with no header, so its footer
                            // position is measured from the rows alone.
                            if (printCounter <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                                footerTop = 0;
                            else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1 && xele.Name.ToString() == "Body1")
                            {
                                footerTop = printCounter * (rowHeight) + increaseInHeightByEachRow + (printCounter * (2 * rowMargin));
                            }
                            else
                                footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                        }
                        else
                        {
                            if (printCounter <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                                footerTop = 0;
                            else
                                footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                        }
                    }

                }
                else
                {
                    // The counted row that did not fit is removed before positioning the footer on
                    // later pages without repeated headers.
                    if (shouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1)
                    {
                        printCounter--;
                        if (printCounter <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                            footerTop = 0;
                        else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                        {
                            footerTop = printCounter * (rowHeight) + increaseInHeightByEachRow + (printCounter * (2 * rowMargin));
                        }
                        else
                            footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                    }
                    else
                    {
                        if (footerShouldPrintOnEveryPage > 0)
                        {
                            footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                        }
                        else if (printCounter <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                        {
                            footerTop = 0;
                        }
                        else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                        {
                            footerTop = printCounter * (rowHeight) + increaseInHeightByEachRow + (printCounter * (2 * rowMargin));
                        }
                        else
                        {
                            footerTop = top + printCounter * (rowHeight) + increaseInHeightByEachRow + columnHeaderHeight + (printCounter * (2 * rowMargin));
                        }
                    }

                }
            }
            // Rounded to whole units before the caller uses it.
            footerTop = Math.Round(footerTop, 0);
            return panel;
        }

        /// <summary>
        /// Only the label's Height is set, to the given row height; nothing else on the label
        /// changes.
        /// </summary>
        public void SetLableBorder(MyPrintableLabel lb, double rowHeight)
        {
            lb.Height = rowHeight;
        }
    }
}
