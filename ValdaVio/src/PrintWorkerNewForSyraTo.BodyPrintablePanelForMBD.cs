/*
 * Lays out one table-like body section of a print page from its XML element. It reads layout
 * options from the element's attributes and settles the body's top position, moving it below an
 * earlier body through the shared bodiesList entries when rows flow. It builds the column header
 * grid through GetBoadyHeader, then walks the Rows children and places each unprinted row until
 * the available height runs out. Placed rows get IsPrinted = "1", so calling this again for the
 * next page resumes with the rows still at "0". Fixed bodies use their designed Height as the
 * limit and can add brought-forward and page-total rows from the shared printPageTotalsList
 * running totals, while flowing bodies use a footer limit worked out from the page height. The
 * finished grid is wrapped in a translated Canvas and added to the caller's panel, and footerTop
 * returns the vertical position where a following footer can start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Data;
using System.Xml.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using TalleTor;
using System.Windows.Xps;
using System.IO.Packaging;
using System.Windows.Xps.Packaging;
using IxneTor;

namespace ValdaVio
{
     public partial class PrintWorkerNewForSyraTo
    {

        /// <summary>
        /// Returns the same panel it was given, with one new child Canvas added. footerTop is set
        /// only for flowing, non-parallel bodies (fixedBody == 0 and IsPanelParallel 0) and stays 0
        /// otherwise. The XML is changed in place, both the rows' IsPrinted flags and possibly the
        /// body's Top attribute, so the same element carries its progress from page to page.
        /// </summary>
        public Canvas GetBodyPrintablePanelForMBD(XElement xele, Canvas panel, int fixedBody, int printTwoCopiesInTheSamePage, int shouldNotPrintHeaderOnEveryPage, int footerShouldPrintOnEveryPage, double footerHeight, int itemsCount, out double footerTop, int itemsCountToPrint, int pageNo, double pageHeight, XElement contentXele, int bodyNo)
        {
            // Each optional flag attribute defaults to 0 when absent; a present value must parse
            // as an integer or Convert.ToInt32 throws.
            int generateAutoFooterForBody = 0;
            if (xele.Attribute("GenerateAutoFooter") != null)
            {
                generateAutoFooterForBody = Convert.ToInt32(xele.Attribute("GenerateAutoFooter").Value);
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
            // The text attributes default to an empty string. BroughtForwardText labels the
            // carry-in row, and CarriedOver labels the page-total row unless it is replaced by the
            // grand-total text on the last page.
            string broughtForwardText = string.Empty;
            if (xele.Attribute("BroughtForwardText") != null)
            {
                broughtForwardText = xele.Attribute("BroughtForwardText").Value;
            }
            string carriedOver = string.Empty;
            if (xele.Attribute("CarriedOver") != null)
            {
                carriedOver = xele.Attribute("CarriedOver").Value;
            }
            int isPanelParallel = 0;
            if (xele.Attribute("IsPanelParallel") != null)
            {
                isPanelParallel = Convert.ToInt32(xele.Attribute("IsPanelParallel").Value);
            }

            // footerTop must be assigned on every path because it is an out parameter; zero is
            // what the caller gets when no footer position is computed below.
            footerTop = 0;
            Canvas box = new Canvas();
            // Left is required: a body element without it throws here.
            double bodyLeft = Convert.ToDouble(xele.Attribute("Left").Value);
            double columnHeaderHeight = 25;

            if (xele.Attribute("ColumnHeaderHeight") != null)
            {
                columnHeaderHeight = Convert.ToDouble(xele.Attribute("ColumnHeaderHeight").Value);
            }
            // Row heights include the margin above and below each row, so with the default 25 and
            // a rowMargin field of 2, every row counts as 29 units in the fitting arithmetic
            // below.
            int rowHeight = 25 + (2 * rowMargin);
            if (xele.Attribute("RowHeight") != null)
            {
                rowHeight = Convert.ToInt32(xele.Attribute("RowHeight").Value) + (2 * rowMargin);
            }
            double bodyTop = 0;
            BodiesInfoData prevbodyData = new BodiesInfoData();
            List<BodiesInfoData> finalBodyXML = new List<BodiesInfoData>();
            // Only flowing bodies are repositioned; fixed bodies keep their designed Top.
            if (fixedBody == 0)
            {

                if (bodiesList != null && bodiesList.Count > 0)
                {
                    // The body's entry in bodiesList is found by matching its element name, and
                    // its index tells whether an earlier body precedes it.
                    finalBodyXML = bodiesList.Where(x => x.BodyName.Equals(xele.Name.ToString())).ToList();
                    if (finalBodyXML != null && finalBodyXML.Count > 0)
                    {

                        int indexone = bodiesList.IndexOf(finalBodyXML[0]);

                        // The first listed body (index 0) has nothing above it and keeps its own
                        // position.
                        if (indexone > 0)
                        {
                            List<XElement> rows = xele.Elements("Rows").Elements().ToList();
                            if (rows != null && rows.Count > 0)
                            {

                                List<XElement> printedRows = rows.Where(x => x.Attribute("IsPrinted").Value.Equals("1")).ToList();
                                // Repositioning happens only when none of this body's rows has
                                // been printed yet, the first time it is laid out. Once printing
                                // has started, the designed Top is restored instead.
                                if (printedRows != null && printedRows.Count == 0)
                                {
                                    prevbodyData = bodiesList[indexone - 1];
                                    if (prevbodyData != null)
                                    {
                                        if (!string.IsNullOrEmpty(prevbodyData.NextBodyPlace))
                                        {
                                            // The previous body's end point must leave room for at
                                            // least two rows before the page height. E.g., with
                                            // pageHeight 1000, NextBodyPlace 900 and rowHeight 25,
                                            // 900 + 50 = 950 is below 1000, so this body moves up
                                            // under it.
                                            if (pageHeight > (Convert.ToDouble(prevbodyData.NextBodyPlace) + (rowHeight * 2)))
                                            {
                                                // The designed gap between the previous body's
                                                // bottom and this body's top is kept. With previous
                                                // Top 100 and BodyHeight 200 the bottom is 300; a
                                                // Top of 320 gives a gap of 20, so a NextBodyPlace
                                                // of 450 moves this body to 470.
                                                double prevBodyTop = (Convert.ToDouble(prevbodyData.Top) + Convert.ToDouble(prevbodyData.BodyHeight));
                                                double positionNeededForThisBody = Convert.ToDouble(finalBodyXML[0].Top) - prevBodyTop;
                                                if (positionNeededForThisBody > 0)
                                                {
                                                    xele.Attribute("Top").Value = (Convert.ToDouble(prevbodyData.NextBodyPlace) + positionNeededForThisBody).ToString();
                                                    bodyTop = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                else if (((Convert.ToDouble(prevbodyData.Left) + Convert.ToDouble(prevbodyData.Width)) > Convert.ToDouble(finalBodyXML[0].Left)))
                                                {
                                                    // With no positive gap, a body whose left edge lies
                                                    // inside the previous body's horizontal span would
                                                    // overlap it, so it starts exactly at the previous
                                                    // body's end point.
                                                    xele.Attribute("Top").Value = prevbodyData.NextBodyPlace;
                                                    bodyTop = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                else
                                                {
                                                    // A body that sits beside the previous one rather
                                                    // than under it keeps its designed Top.
                                                    xele.Attribute("Top").Value = Convert.ToDouble(finalBodyXML[0].Top).ToString();
                                                    bodyTop = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                            }
                                            else
                                            {
                                                if (pageNo != 1)
                                                {
                                                    // On a later page the previous section's end
                                                    // point is stale, so it is cleared.
                                                    if (fixedBody == 0)
                                                    {
                                                        prevbodyData.NextBodyPlace = string.Empty;
                                                    }
                                                }
                                            }
                                        }

                                    }

                                }
                                else
                                {
                                    // Once some rows are printed, the Top stored in bodiesList is
                                    // written back, undoing any shift made on an earlier page.
                                    xele.Attribute("Top").Value = finalBodyXML[0].Top;
                                }
                            }
                        }
                    }
                }
            }

            double footer = 0;
            // On later pages when the header is not repeated, the first body moves up into the
            // space the header would have used.
            if (shouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1 && xele.Name.ToString() == "Body1")
            {
                if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                {
                    // In roll printing the body is drawn slightly above the panel origin, with no
                    // header gap at all.
                    bodyTop = -10;
                }
                else
                {
                    // Otherwise, on a single-header layout, a body with no top yet gets 30, or the
                    // page top margin when that is larger. A top already set by the repositioning
                    // above is kept.
                    if (bodyTop == 0 && _pagePropertiesData.MultipleHeader == 0)
                    {
                        bodyTop = 30;
                        if (pagetopMargin > bodyTop)
                        {
                            bodyTop = pagetopMargin;
                        }
                    }
                }
            }
            else
            {
                // Every other case reads Top from the element, which picks up any value written by
                // the repositioning above.
                bodyTop = Convert.ToDouble(xele.Attribute("Top").Value);
            }


            if (fixedBody == 0)
            {
                // For later bodies on a single-header layout, the group footer numbered one below
                // this body decides whether the body starts near the top of a new page.
                if (xele.Name.ToString() != "Body1" )
                {
                    if (_pagePropertiesData.MultipleHeader == 0)
                    {
                        List<XElement> headerXele = contentXele.Elements("Header").Elements().ToList();
                        // The header height is the sum of the Height attributes of all Header
                        // children, kept as a string and parsed back below.
                        string headerTotHeight = headerXele.Sum(x => Convert.ToDecimal(x.Attribute("Height").Value)).ToString();

                        List<XElement> allGBFootersList = contentXele.Elements("GBFooter").ToList();
                        // FooterNo is matched against bodyNo - 1, so body number 3 looks at the
                        // footer numbered 2.
                        List<XElement> currentGBFooterList = allGBFootersList.Where(x => x.Attribute("FooterNo") != null && Convert.ToInt32(x.Attribute("FooterNo").Value) == (bodyNo - 1)).ToList();
                        if (currentGBFooterList != null && currentGBFooterList.Count > 0)
                        {
                            if (currentGBFooterList[0].Attribute("PageNo") != null)
                            {
                                // If that footer was placed on a different page than the current
                                // one, this body starts near the top of the page. That is 5 units
                                // down when the header is not repeated, or 5 below the summed
                                // header height when it is; e.g., headers of 80 and 40 give a top
                                // of 125.
                                if (Convert.ToInt32(currentGBFooterList[0].Attribute("PageNo").Value) != pageNo)
                                {
                                    if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1)
                                    {
                                        bodyTop = 5;
                                    }
                                    else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage == 0 && pageNo > 1 )
                                    {
                                        bodyTop = Convert.ToDouble(headerTotHeight) + 5;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // On the first page with a footer on every page, the row space is the page height less
            // the part above the body, the footer and the column header. E.g., pageHeight 1000,
            // bodyTop 150, pagetopMargin 50, footerHeight 100 and columnHeaderHeight 25 give 1000
            // - 100 - 100 - 25 = 775.
            if (footerShouldPrintOnEveryPage > 0 && pageNo == 1)
            {
                footer = (pageHeight - (bodyTop - pagetopMargin)) - footerHeight - columnHeaderHeight;
            }
            // The whole body is positioned by a translation rather than Canvas.Left/Top, so its
            // children use coordinates relative to the body.
            box.RenderTransform = new TranslateTransform(bodyLeft, bodyTop);
            double thisHeight = Convert.ToDouble(xele.Attribute("Height").Value);
            // The estimated flowing height is itemsCount rows plus the extra height recorded for
            // this body's word-wrapped rows; e.g., 10 items at 29 plus 30 of wrap gives 320.
            double calculatedHeight = ((itemsCount * rowHeight) + finalBodyXML.Sum(x=> x.IncreasedRowHeightDueToWordWrapBodyWise));
            string key = string.Empty;
            string values = string.Empty;
            // SubTotals names the key column and the value columns handed to each cell renderer;
            // without it both stay empty.
            if (xele.Element("SubTotals") != null)
            {
                key = xele.Element("SubTotals").Attribute("Key").Value;
                values = xele.Element("SubTotals").Attribute("Values").Value;
            }

            // A fixed body reserves its designed Height plus the column header, whatever number of
            // rows fits.
            if (fixedBody > 0)
                box.Height = thisHeight + columnHeaderHeight;
            else
                box.Height = calculatedHeight;

            List<PrintableBodyColumnPropertiesData> dataBodyHeader = new List<PrintableBodyColumnPropertiesData>();
            Grid boxDataGrid = new Grid();
            List<PrintableBodyColumnPropertiesData> dataBodyListFinal = new List<PrintableBodyColumnPropertiesData>();


            XElement rowsElement = xele.Element("Rows");

            // The header grid is built only if the body will actually start on this page. If it is
            // skipped, dataBodyHeader stays empty, no row attribute matches a column, and every
            // row keeps IsPrinted 0 for a later page.
            if (printTwoCopiesInTheSamePage == 0 )
            {
                List<XElement> rowsXEle = GetUnPrintedRowsList(rowsElement);
                if (rowsXEle != null && rowsXEle.Count > 0)
                {
                    bool continueOrNot = true;
                    // For a non-parallel body after an earlier one, two conditions must hold
                    // within the page height: the earlier end point plus two rows, and this body's
                    // unprinted rows plus header. E.g., bodyTop 500, 20 rows of 25 and a header of
                    // 25 need 1025, which fails on a 1000-high page.
                    if (!string.IsNullOrEmpty(prevbodyData.NextBodyPlace) && isPanelParallel == 0)
                    {
                        if (pageHeight > (Convert.ToDouble(prevbodyData.NextBodyPlace) + (rowHeight * 2)))
                        {
                            if (pageHeight > (bodyTop + rowsXEle.Count * rowHeight + columnHeaderHeight))
                            {
                            }
                            else
                            {
                                continueOrNot = false;
                            }
                        }
                        else
                        {
                            continueOrNot = false;
                        }
                    }
                    if (continueOrNot)
                    {
                        boxDataGrid = GetBoadyHeader(xele, xele.Element("Columns"), bodyLeft, pageNo, fixedBody, out dataBodyHeader);
                    }
                    dataBodyListFinal = dataBodyHeader;
                }
            }
            else
            {

                // When two copies go on one page, every row is reset to unprinted so the second
                // copy repeats all rows from the start.
                foreach (XElement rowXele in xele.Element("Rows").Elements())
                {
                    if (rowXele.Attribute("IsPrinted").Value == "1")
                    {
                        rowXele.Attribute("IsPrinted").Value = "0";
                    }
                }

                bool continueOrNot = true;
                    // Only the previous body's end point is checked here, not the full height of
                    // the rows.
                    if (!string.IsNullOrEmpty(prevbodyData.NextBodyPlace) )
                    {
                        if (pageHeight > (Convert.ToDouble(prevbodyData.NextBodyPlace) + (rowHeight * 2)))
                        {

                        }
                        else
                        {
                            continueOrNot = false;
                        }
                    }
                if (continueOrNot)
                {
                    boxDataGrid = GetBoadyHeader(xele, xele.Element("Columns"), bodyLeft, pageNo, fixedBody, out dataBodyHeader);
                }
                dataBodyListFinal = dataBodyHeader;
            }

            List<XElement> colXele = new List<XElement>();
            if (xele.Elements("Columns") != null && xele.Elements("Columns").Count() > 0)
            {
                colXele = xele.Element("Columns").Elements().ToList();
            }
            // The column whose Title equals the SubTotals key sets the class field columnHide from
            // its Hide attribute; with several matches the last one wins.
            if (xele.Elements("Columns") != null && xele.Elements("Columns").Count() > 0)
            {
                foreach (XElement col in xele.Elements("Columns").Elements())
                {
                    if (col.Attribute("Title").Value.Equals(key))
                    {
                        columnHide = Convert.ToInt32(col.Attribute("Hide").Value);
                    }
                }
            }
            // colCount is the number of header columns and is passed to each cell renderer.
            int colCount = dataBodyHeader.Count;
            int rowsPrintedInBody = 0;
            List<PrintableBodyColumnPropertiesData> printedColumns = new List<PrintableBodyColumnPropertiesData>();

            int columnIndex = 0;
            string columnName = string.Empty;
            int printedCountOfItems = 0;

            // Accumulates how much taller than the standard rowHeight the placed rows are, so
            // wrapped rows shrink the space left for later rows.
            double incrementedHeightDueToWordWrapWithinBody = 0;

            if (xele.Elements("Rows").Count() > 0)
            {
                // In a fixed body this is left true only when the last row visited received a grid
                // row definition that was not then filled. The page-total step below then uses
                // that empty row instead of adding a 25-unit one.
                bool areAllRowsPrinted = false;


                int rowsXEleCount = xele.Element("Rows").Elements().ToList().Count();
                // Rows are walked in document order, and an unprinted row that does not fit stops
                // the loop, leaving it and all later rows for the next page.
                foreach (XElement XeleSubChild in xele.Element("Rows").Elements())
                {
                    areAllRowsPrinted = false;
                    // printedCountOfItems counts every row visited, printed or not, so it equals
                    // rowsXEleCount on the last row of the element.
                    printedCountOfItems++;
                    if(XeleSubChild.Attribute("IsPrinted")==null)
                    {
                        // Rows without the flag are treated as unprinted.
                        XeleSubChild.Add(new XAttribute("IsPrinted", "0"));
                    }
                    if (XeleSubChild.Attribute("IsPrinted").Value == "1")
                    {
                        // Meeting an already printed row resets the count, so rowsPrintedInBody
                        // counts only rows placed in this call after the last row printed earlier.
                        rowsPrintedInBody = 0;
                    }
                    double currentRowHeight = 0;
                    // A row's own RowHeight attribute overrides the body default; unlike the
                    // default, it does not include the row margin.
                    if (XeleSubChild.Attribute("RowHeight") != null)
                        currentRowHeight = Convert.ToDouble(XeleSubChild.Attribute("RowHeight").Value);
                    else
                        currentRowHeight = rowHeight;
                    // Every unprinted row visited gets a grid row, including the one then found
                    // not to fit. Fixed bodies use pixel height; flowing ones use auto height,
                    // where WPF ignores the numeric value and sizes the row to its content.
                    if (fixedBody > 0)
                    {
                        if (XeleSubChild.Attribute("IsPrinted").Value == "0")
                        {
                            boxDataGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(currentRowHeight, GridUnitType.Pixel) });
                            areAllRowsPrinted = true;
                        }
                    }
                    else
                    {
                        if (XeleSubChild.Attribute("IsPrinted").Value == "0")
                        {
                            boxDataGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(currentRowHeight, GridUnitType.Auto) });
                            areAllRowsPrinted = true;
                        }
                    }
                    int count = 0;

                    if (fixedBody == 0)
                    {
                        if (XeleSubChild.Attribute("IsPrinted").Value == "0")
                        {
                            rowsPrintedInBody = rowsPrintedInBody + 1;
                            // The row space limit is worked out once, on the first placed row,
                            // unless the first-page case above already set it. With the header
                            // suppressed and no footer on every page, page 1 subtracts only the
                            // part above the body, while later pages subtract the whole body top.
                            if (footer == 0)
                            {
                                if (shouldNotPrintHeaderOnEveryPage > 0)
                                {
                                    if (footerShouldPrintOnEveryPage > 0)
                                    {
                                        // With both options set, the footer height and column
                                        // header come off the full page height without subtracting
                                        // the body top.
                                        footer = (pageHeight - footerHeight) - columnHeaderHeight;
                                    }
                                    else
                                    {
                                        if (pageNo == 1)
                                        {
                                            footer = (pageHeight - (bodyTop - pagetopMargin)) - columnHeaderHeight;
                                        }
                                        else
                                        {
                                            footer = pageHeight - columnHeaderHeight-  bodyTop;
                                        }
                                    }
                                }
                                else
                                {
                                    if (footerShouldPrintOnEveryPage > 0)
                                    {
                                        footer = (pageHeight - (bodyTop - pagetopMargin)) - footerHeight - columnHeaderHeight;
                                    }
                                    else
                                    {
                                        footer = (pageHeight - (bodyTop - pagetopMargin)) - columnHeaderHeight;
                                    }
                                }
                             }
                            // The same two-row room check as above, now also allowing for this
                            // body's recorded wrap height. A failed check skips the row without
                            // breaking, so later rows are tested too and stay unprinted.
                            bool continueOrNot = true;
                                if (!string.IsNullOrEmpty(prevbodyData.NextBodyPlace) && isPanelParallel == 0)
                                {
                                    if (pageHeight > (Convert.ToDouble(prevbodyData.NextBodyPlace) + (rowHeight * 2) + finalBodyXML[0].IncreasedRowHeightDueToWordWrapBodyWise))
                                        {

                                    }
                                    else
                                    {
                                        continueOrNot = false;
                                    }
                                }
                            if (continueOrNot)
                            {
                                // A row with RowHeight 40 under a default of 25 adds 15 here; a
                                // shorter row subtracts.
                                incrementedHeightDueToWordWrapWithinBody = incrementedHeightDueToWordWrapWithinBody + currentRowHeight - rowHeight;
                                // The row fits while the rows placed so far stay below the limit.
                                // E.g., with rowHeight 25, footer 100 and no wrap, rows one to
                                // three give 25, 50 and 75 and fit, and the fourth gives 100 and
                                // breaks the loop.
                                if ((rowsPrintedInBody * rowHeight) < (footer - (incrementedHeightDueToWordWrapWithinBody)))
                                {
                                    foreach (XAttribute att in XeleSubChild.Attributes())
                                    {

                                        // Only attributes whose name matches a header column
                                        // become cells, so attributes such as IsPrinted or
                                        // RowHeight are skipped unless a column shares the name.
                                        List<PrintableBodyColumnPropertiesData> colDataList = dataBodyHeader.Where(x => x.Name.Equals(att.Name.ToString())).ToList();
                                        if (colDataList != null && colDataList.Count > 0)
                                        {
                                            // With an auto footer, a bottom border is added while
                                            // the last row of the element is being drawn, using
                                            // columnIndex as left by earlier cells.
                                            if (generateAutoFooterForBody == 1)
                                            {
                                                if (printedCountOfItems == rowsXEleCount)
                                                {
                                                    boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                                }
                                            }

                                            bool continueFooter = false;
                                            // continueFooter is true when the next row would no
                                            // longer fit, or this is the last row, and the row
                                            // margin is nonzero; it is passed to the cell renderer
                                            // as its last argument.
                                            if ((rowsPrintedInBody + 1) * rowHeight >= footer - (incrementedHeightDueToWordWrapWithinBody) || printedCountOfItems == rowsXEleCount)
                                            {
                                                if(rowMargin!=0)
                                                continueFooter = true;
                                            }

                                            EveryColumnDataAddedToALabelToPrinting(XeleSubChild, xele, att, count, colCount, boxDataGrid, key, dataBodyHeader, currentRowHeight, continueFooter);
                                            // count is the cell's column position within the row,
                                            // and columnIndex keeps the last value for the border
                                            // helpers.
                                            count++;
                                            columnIndex = count;
                                            // The row is marked printed once any of its attributes
                                            // produced a cell; a row with no matching attribute
                                            // stays unprinted.
                                            XeleSubChild.Attribute("IsPrinted").Value = "1";
                                        }
                                    }

                                    // When the body header is not printed, the first placed row
                                    // gets no per-row border; later rows get one only if
                                    // PrintBorderLinesForEveryRow is 1.
                                    if (xele.Attribute("DoNotPrintBodyHeader") != null && (Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value) > 0))
                                    {
                                        if (rowsPrintedInBody == 1)
                                        {

                                        }
                                        else if (printBorderLinesForEveryRow == 1)
                                        {
                                            boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                        }
                                    }
                                    else if (printBorderLinesForEveryRow==1)
                                    {
                                        boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                    }
                                }
                                else
                                {
                                    // A row that does not fit ends the body on this page. It gets
                                    // a closing border when either border-suppression attribute is
                                    // present and 0; an absent attribute does not count as 0.
                                    if ((xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0) ||
                                        (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                                    {
                                        boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On pages after the first, a fixed body with page totals and
                        // brought-forward enabled opens with a row carrying the totals accumulated
                        // so far. printedCountOfItems == 1 means this happens while visiting the
                        // first row element, whether or not that row was printed earlier.
                        if (printedCountOfItems == 1 && printPageTotals == 1 && broughtForward == 1)
                        {
                            if (pageNo != 1)
                            {

                                if (printPageTotalsList != null && printPageTotalsList.Count > 0)
                                {
                                    int colIndex = 0;
                                   decimal printPageTotalValue = 0;
                                    boxDataGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(currentRowHeight, GridUnitType.Pixel) });
                                    areAllRowsPrinted = true;
                                    // Only visible columns advance colIndex. A column with a
                                    // running total shows it, and the first visible column without
                                    // one shows the brought-forward label.
                                    foreach (PrintableBodyColumnPropertiesData colData in dataBodyListFinal)
                                    {
                                        if (colData.Hide == 0)
                                        {
                                            if (printPageTotalsList.Where(x => x.Key.Equals(colData.Name)).ToList().Count != 0)
                                            {

                                                // printPageTotalsList is keyed by column name, and
                                                // the running total for this column's name is
                                                // printed as its decimal text.
                                                printPageTotalValue = printPageTotalsList.Where(x => x.Key.Equals(colData.Name)).Sum(x => x.Value);
                                                PrintPageTotals(colData, printPageTotalValue.ToString(), xele, colIndex, colCount, boxDataGrid, currentRowHeight, false);
                                            }
                                            else
                                            {
                                                if(colIndex==0)
                                                PrintPageTotals(colData, broughtForwardText, xele, colIndex, colCount, boxDataGrid, currentRowHeight, true);
                                            }
                                            colIndex++;
                                            columnIndex = colIndex;

                                        }
                                    }
                                }
                            }
                        }
                        if (XeleSubChild.Attribute("IsPrinted").Value == "0")
                        {
                            rowsPrintedInBody = rowsPrintedInBody + 1;
                            incrementedHeightDueToWordWrapWithinBody = incrementedHeightDueToWordWrapWithinBody + currentRowHeight - rowHeight;
                            // A fixed body's limit is its designed Height less the column header
                            // and wrap growth, and a row that reaches the limit exactly still
                            // fits. E.g., Height 125 and header 25 leave 100, so four rows of 25
                            // fit and a fifth breaks the loop.
                            if ((rowsPrintedInBody * rowHeight) <= thisHeight - columnHeaderHeight - incrementedHeightDueToWordWrapWithinBody)
                            {
                                foreach (XAttribute att in XeleSubChild.Attributes())
                                {

                                    List<PrintableBodyColumnPropertiesData> colDataList = dataBodyHeader.Where(x => x.Name.Equals(att.Name.ToString())).ToList();

                                    if (colDataList != null && colDataList.Count > 0)
                                    {
                                        bool rowMarginZero = false;
                                        // rowMarginZero is true for the row after which no further
                                        // row would fit, provided the margin is nonzero; it goes
                                        // to the cell renderer as its last argument.
                                        if ((rowsPrintedInBody + 1) * rowHeight > thisHeight - columnHeaderHeight - incrementedHeightDueToWordWrapWithinBody && rowMargin != 0) rowMarginZero = true;
                                        EveryColumnDataAddedToALabelToPrinting(XeleSubChild, xele, att, count, colCount, boxDataGrid, key, dataBodyHeader, currentRowHeight, rowMarginZero);

                                        count++;

                                        XeleSubChild.Attribute("IsPrinted").Value = "1";
                                        columnIndex = count;
                                            // Placed values are added to the running page totals
                                            // only for columns already present as keys, and each
                                            // such value must parse as a decimal.
                                            if (printPageTotalsList.ContainsKey(att.Name.ToString()))
                                            {
                                                printPageTotalsList[att.Name.ToString()] = printPageTotalsList[att.Name.ToString()] + Convert.ToDecimal(att.Value);
                                            }
                                    }
                                }
                                if (xele.Attribute("DoNotPrintBodyHeader") != null && (Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value) > 0))
                                {
                                    if (rowsPrintedInBody == 1)
                                    {

                                    }
                                    else if (printBorderLinesForEveryRow == 1)
                                    {
                                        boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                    }
                                }
                                else if (printBorderLinesForEveryRow == 1)
                                {
                                    boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                }

                                // Resetting records that the grid row just added now holds data,
                                // so a page-total row must add its own row definition.
                                areAllRowsPrinted = false;
                            }
                            else
                            {
                                // When printPageTotals is 1, only DoNotPrintBorderLines = 0 draws
                                // this closing border; the totals step below draws the bottom
                                // border in that case.
                                if ((printPageTotals != 1 && xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0) ||
                                    (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                                {
                                    boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                                }
                                break;
                            }
                        }
                    }
                    // After each row of a flowing body, this body's NextBodyPlace is set to where
                    // it ends once the count of printed rows equals the RowsCount recorded in
                    // bodiesList. The next body reads that value when positioning itself.
                    if (fixedBody == 0)
                    {
                        if (bodiesList != null && bodiesList.Count > 0)
                        {
                            List<BodiesInfoData> finalBodyXMLs = bodiesList.Where(x => x.BodyName.Equals(xele.Name.ToString())).ToList();
                            if (finalBodyXMLs != null && finalBodyXMLs.Count > 0)
                            {

                                List<XElement> rows = xele.Elements("Rows").Elements().ToList();
                                if (rows != null && rows.Count > 0)
                                {
                                    List<XElement> printedRows = rows.Where(x => x.Attribute("IsPrinted").Value.Equals("1")).ToList();

                                    if (printedRows != null && printedRows.Count > 0)
                                    {
                                        int rowsCount1 = printedRows.Count;
                                        if (rowsCount1.ToString() == finalBodyXMLs[0].RowsCount)
                                        {
                                            // E.g., bodyTop 200, 4 rows of 25, 15 of wrap and a
                                            // header of 25 give an end point of 340.
                                            finalBodyXMLs[0].NextBodyPlace = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight).ToString();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // On the last row element, when border lines are enabled and something was
                    // placed, the body's remaining border lines and a bottom line are drawn; a
                    // loop that broke earlier never reaches this.
                    if (XeleSubChild.NextNode == null)
                    {
                        if ((xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0) ||
                            (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                        {
                            if (rowsPrintedInBody > 0)
                            {

                                new BodyPrintableBorderLines().BorderLineIfNextNodeIsNull(fixedBody,  thisHeight - columnHeaderHeight, rowsPrintedInBody, XeleSubChild, boxDataGrid, rowHeight, incrementedHeightDueToWordWrapWithinBody, rowMargin);
                                boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderLine(count, boxDataGrid);

                            }
                        }
                    }


                }
                // Page totals are drawn only for fixedBody exactly 1, after all rows, from the
                // comma-separated column names in PageTotalValues.
                if (printPageTotals == 1)
                {
                    if (fixedBody == 1)
                    {
                        string[] totalValueNames = null;
                        if (xele.Attribute("PageTotalValues") != null && !string.IsNullOrEmpty(xele.Attribute("PageTotalValues").Value))
                            totalValueNames = xele.Attribute("PageTotalValues").Value.Split(',');
                        bool doesPageHasTotal = false;
                        if (dataBodyListFinal != null && printPageTotalsList != null)
                        {
                            int colIndex = 0;
                            // If the last row visited left an empty grid row, the totals use it;
                            // otherwise a 25-unit row is added.
                            if(!areAllRowsPrinted)
                            {
                                boxDataGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Pixel) });
                            }
                            foreach (PrintableBodyColumnPropertiesData colData in dataBodyListFinal)
                            {
                                if (colData.Hide == 0)
                                {
                                    string carryOverText = string.Empty;
                                    string carriedOverTextToPrint = string.Empty;
                                    decimal printPageTotalValue = 0;
                                    if (totalValueNames != null && totalValueNames.Length > 0)
                                    {
                                        for (int i = 0; i < totalValueNames.Length; i++)
                                        {
                                            if (colData.Name == totalValueNames[i])
                                            {
                                                printPageTotalValue = printPageTotalsList.Where(x => x.Key.Equals(totalValueNames[i])).Sum(x => x.Value);
                                                PrintPageTotals(colData, printPageTotalValue.ToString(), xele, colIndex, colCount, boxDataGrid, 25, false);

                                                // Without brought-forward, the total is zeroed after
                                                // printing so the next page starts fresh; with it,
                                                // the sum keeps growing across pages.
                                                if (broughtForward == 0)
                                                    printPageTotalsList[totalValueNames[i].ToString()] = decimal.Zero;
                                                doesPageHasTotal = true;
                                            }
                                            else
                                            {
                                                // The label goes into the first visible column only,
                                                // at the second listed name. It needs at least two
                                                // names in PageTotalValues and appears unless that
                                                // column is itself the second name.
                                                if (colIndex == 0 && i == 1)
                                                {
                                                    // itemsCountToPrint equal to pageNo marks the final
                                                    // page, where the carried-over label becomes a
                                                    // grand-total label.
                                                    if (itemsCountToPrint == pageNo)
                                                    {
                                                        carriedOver = "G r a n d  T o t a l";
                                                    }
                                                    PrintPageTotals(colData, carriedOver, xele, colIndex, colCount, boxDataGrid, 25, false);
                                                }
                                            }
                                        }
                                    }
                                    colIndex++;
                                    columnIndex = colIndex;
                                }
                            }
                        }
                        // The bottom border's last argument is 1 when a total was printed and 2
                        // otherwise.
                        if (xele.Attribute("DoNotPrintBodyBorderLines") != null && (Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) == 0))
                        {
                            if(doesPageHasTotal)
                           boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 1);
                            else
                                boxDataGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(columnIndex, boxDataGrid, 2);
                        }
                    }
                }
            }

            // The grid goes into the translated body canvas, which is then added to the caller's
            // panel.
            box.Children.Add(boxDataGrid);
            panel.Children.Add(box);
            // footerTop, the position under this body where a footer can start, is computed only
            // for flowing bodies that are not parallel.
            if (fixedBody == 0 && isPanelParallel == 0)
            {
                // This repeats the fit test with the final counts. When nothing was placed and the
                // limit was never set, 0 < 0 is false and the else branch runs.
                if ((rowsPrintedInBody * rowHeight) < (footer - incrementedHeightDueToWordWrapWithinBody))
                {
                    if (footerShouldPrintOnEveryPage > 0 && shouldNotPrintHeaderOnEveryPage > 0)
                    {
                        // E.g., bodyTop 100, 3 rows of 25, no wrap, a header of 25 and rowMargin 0
                        // give 100 + 75 + 25 = 200.
                        footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));
                    }
                    else if (footerShouldPrintOnEveryPage > 0)
                    {
                        // With a footer on every page but the header repeated, one extra row is
                        // counted before the position is worked out, leaving a row of space above
                        // the footer.
                        rowsPrintedInBody = rowsPrintedInBody + 1;
                        footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));
                    }
                    else
                    {
                        if (shouldNotPrintHeaderOnEveryPage > 0)
                        {
                            // In roll printing, an empty body puts the footer at 0. The first body
                            // on later pages with no header uses only the height of its rows,
                            // without bodyTop or the column header.
                            if (rowsPrintedInBody <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                                footerTop = 0;
                            else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1 && xele.Name.ToString() == "Body1" )
                            {
                                footerTop = (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + (rowsPrintedInBody * (2 * rowMargin));
                            }
                            else
                                footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));

                        }
                        else
                        {
                            if (rowsPrintedInBody <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                                footerTop = 0;
                            else
                                footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));
                        }

                    }
                }
                else
                {
                    if (shouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1)
                    {
                        // When the rows overflowed on a later page with the header suppressed, one
                        // row fewer is counted.
                        rowsPrintedInBody = rowsPrintedInBody - 1;
                        if (rowsPrintedInBody <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                            footerTop = 0;
                        else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1 )
                        {
                            footerTop = (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + (rowsPrintedInBody * (2 * rowMargin));
                        }
                        else
                            footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));
                    }
                    else
                    {
                        if (footerShouldPrintOnEveryPage > 0)
                        {
                            footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));
                        }
                        else
                        {
                            if (rowsPrintedInBody <= 0 && _pagePropertiesData.PrintMode == "RollPrint" && _pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0)
                            {
                                footerTop = 0;
                            }
                            else  if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1 )
                            {
                                footerTop = (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + (rowsPrintedInBody * (2 * rowMargin));
                            }
                            else
                            {
                                footerTop = (bodyTop + (rowsPrintedInBody * rowHeight) + incrementedHeightDueToWordWrapWithinBody + columnHeaderHeight + (rowsPrintedInBody * (2 * rowMargin)));
                            }
                        }
                    }
                }
            }

            // The result is rounded to a whole unit with Math.Round's default banker's rounding,
            // so 200.5 becomes 200 and 201.5 becomes 202.
            footerTop = Math.Round(footerTop, 0);
            // The panel passed in is returned, now holding the new body canvas.
            return panel;

        }
}
}
