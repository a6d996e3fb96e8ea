/*
 * Lays out one body section of a print template on a WPF canvas for one page. It reads the body's
 * XML settings and picks a vertical position, placing a flowing body under the one before it in
 * bodiesList. It then builds the column header grid and fills grid rows from the body's row
 * elements until the space runs out. Progress lives in the XML itself: each printed row gets
 * IsPrinted set to "1", so the next call for the next page resumes at the first row still marked
 * "0". printPageTotalsList carries column sums across pages, and each body's NextBodyPlace,
 * written once all its rows are out, tells the following body where to start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Imaging;
using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerNewForSyraTo
    {
        /// <summary>
        /// Int flags count as on when greater than zero. fixedBody picks between a fixed-height
        /// body, which takes rows until its own Height is full and can print page totals, and a
        /// flowing body, which takes rows until the page is full. The caller's panel is returned
        /// with one child canvas added. footerTop is only computed for flowing bodies and stays 0
        /// for fixed ones.
        /// </summary>
        public Canvas GetBodyPrintablePanel(XElement xele, Canvas panel, int fixedBody, int printTwoCopiesInTheSamePage, int shouldNotPrintHeaderOnEveryPage, int footerShouldPrintOnEveryPage, double footerHeight, int itemsCount, out double footerTop, int itemsCountToPrint, int pageNo,double pageHeight)
        {
            // Optional flags default to 0 when the attribute is missing; present values go through
            // Convert.ToInt32, so they must be whole numbers.
            int generateFooter = 0;
            if (xele.Attribute("GenerateAutoFooter") != null)
            {
                generateFooter = Convert.ToInt32(xele.Attribute("GenerateAutoFooter").Value);
            }
            int addBorderLinesForEveryRow = 0;
            if (xele.Attribute("PrintBorderLinesForEveryRow") != null)
            {
                addBorderLinesForEveryRow = Convert.ToInt32(xele.Attribute("PrintBorderLinesForEveryRow").Value);
            }
            int printPageTotal = 0;
            if (xele.Attribute("PrintPageTotals") != null)
            {
                printPageTotal = Convert.ToInt32(xele.Attribute("PrintPageTotals").Value);
            }

            int isBroughtForwardVisible = 0;
            if (xele.Attribute("BroughtForward") != null)
            {
                isBroughtForwardVisible = Convert.ToInt32(xele.Attribute("BroughtForward").Value);
            }
            // BroughtForwardText labels the brought-forward row and CarriedOver labels the
            // page-total row; both stay empty when the attribute is absent.
            string totalText = string.Empty;
            if (xele.Attribute("BroughtForwardText") != null)
            {
                totalText = xele.Attribute("BroughtForwardText").Value;
            }

            string grandTotalText = string.Empty;
            if (xele.Attribute("CarriedOver") != null)
            {
                grandTotalText = xele.Attribute("CarriedOver").Value;
            }
            // When on, rows whose GroupId is "3" are counted into rowNo, which is added to the row
            // count used for NextBodyPlace.
            int ProductVariantWisePrinting = 0;
            if (xele.Attribute("ProductVariantWisePrinting") != null)
            {
                ProductVariantWisePrinting = Convert.ToInt32(xele.Attribute("ProductVariantWisePrinting").Value);
            }
            footerTop = 0;
            Canvas sampleChildPanel = new Canvas();
            // Left, Top and Height are read without a null check, so every body element must carry
            // them.
            double left = Convert.ToDouble(xele.Attribute("Left").Value);
            double colHeaderHeight = 25;
            if (xele.Attribute("ColumnHeaderHeight") != null)
            {
                colHeaderHeight = Convert.ToDouble(xele.Attribute("ColumnHeaderHeight").Value);
            }
            // The default row is 25 plus rowMargin on both sides, so a rowMargin of 2 gives 29. A
            // RowHeight attribute replaces the 25 and must be an integer string.
            int rowHeight = 25 + (2 * rowMargin);
            if (xele.Attribute("RowHeight") != null)
            {
                rowHeight = Convert.ToInt32(xele.Attribute("RowHeight").Value) + (2 * rowMargin);
            }

            // top stays 0 unless the body is moved below; on continuation pages the zero is tested
            // to choose a default position.
            double top = 0;
            BodiesInfoData bodyData = new BodiesInfoData();
            // Repositioning applies only to flowing bodies that have a preceding entry in
            // bodiesList (index above 0) and whose rows have not started printing. That previous
            // entry becomes bodyData for the rest of the method.
            if (fixedBody == 0)
            {
                if (bodiesList != null && bodiesList.Count > 0)
                {
                    var bodies = bodiesList.Where(x => x.BodyName.Equals(xele.Name.ToString())).ToList();
                    if (bodies != null && bodies.Count > 0)
                    {
                        int index = bodiesList.IndexOf(bodies[0]);
                        if (index > 0)
                        {
                            var rowsList = xele.Elements("Rows").Elements().ToList();
                            if (rowsList != null && rowsList.Count > 0)
                            {
                               var printedRows = rowsList.Where(x=>x.Attribute("IsPrinted").Value.Equals("1")).ToList();
                                if (printedRows != null && printedRows.Count == 0)
                                {


                                    // bodyData is the body just before this one; its NextBodyPlace
                                    // is written further down once all of its rows are printed.
                                    bodyData = bodiesList[index - 1];
                                    if (bodyData != null)
                                    {
                                        if (!string.IsNullOrEmpty(bodyData.NextBodyPlace))
                                        {
                                            // The body is moved only when at least two default
                                            // rows fit below the previous body's end on this page.
                                            if (pageHeight > (Convert.ToDouble(bodyData.NextBodyPlace) + (rowHeight * 2)))
                                            {     
                                                // xx is the designed gap between the previous body's
                                                // bottom and this body's top. Example: previous Top
                                                // 100 and BodyHeight 200, this Top 350, so xx is 50;
                                                // with NextBodyPlace 260 the new Top is 310, keeping
                                                // the gap.
                                                var xx = Convert.ToDouble(bodies[0].Top) - (Convert.ToDouble(bodyData.Top) + Convert.ToDouble(bodyData.BodyHeight));
                                                if (xx>0)
                                                {
                                                    xele.Attribute("Top").Value = (Convert.ToDouble(bodyData.NextBodyPlace) + xx).ToString();
                                                    top = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                else if ((Convert.ToDouble(bodyData.Left) + Convert.ToDouble(bodyData.Width)) > Convert.ToDouble(bodies[0].Left))
                                                {
                                                    // Reached when this body's designed top is at or
                                                    // above the previous bottom but the previous body's
                                                    // right edge passes this body's left, so the two
                                                    // overlap horizontally and this one starts right at
                                                    // NextBodyPlace.
                                                    xele.Attribute("Top").Value = bodyData.NextBodyPlace;
                                                    top = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                                else {
                                                    // Otherwise the bodies sit side by side, so the
                                                    // designed Top is kept.
                                                    xele.Attribute("Top").Value = Convert.ToDouble(bodies[0].Top).ToString();
                                                    top = Convert.ToDouble(xele.Attribute("Top").Value);
                                                }
                                       
                                            }
                                            else {
                                                // With too little room on a page after the first,
                                                // the previous body's NextBodyPlace is cleared,
                                                // which lets the header checks below pass. On page 1
                                                // it stays set and those checks suppress the header.
                                                if (!(pageNo == 1))
                                                {
                                                    if (fixedBody == 0)
                                                    {
                                                        bodyData.NextBodyPlace = string.Empty;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else {
                                    // Once some rows are printed, Top goes back to the designed
                                    // Top from bodiesList, so continuation pages don't reuse a
                                    // moved position.
                                    xele.Attribute("Top").Value = bodies[0].Top;
                                }
                            }
                        }
                    }
                }
            }

            double header = 0;
            // On later pages of a body whose header isn't repeated, the Top attribute is ignored.
            // Roll printing starts at -10. Otherwise a top already set by the move above is kept,
            // and an unset one becomes 30, or pagetopMargin if that is larger.
            if (shouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1)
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
                // In every other case the Top attribute decides, including a value just rewritten
                // above.
                top = Convert.ToDouble(xele.Attribute("Top").Value);
            }
      
            // Despite its name, header is the height left for data rows. Example: pageHeight 1000,
            // top 150, pagetopMargin 50, footerHeight 100 and colHeaderHeight 25 give 1000 - 100 -
            // 100 - 25 = 775. If it is left at 0 here, it is computed at the first unprinted row.
            if (footerShouldPrintOnEveryPage > 0 && pageNo == 1)
            {
                header = pageHeight - (top - pagetopMargin) - footerHeight - colHeaderHeight;
            }
            // The child canvas is shifted to (left, top), and the grid inside it lays out from the
            // canvas origin.
            sampleChildPanel.RenderTransform = new TranslateTransform(left, top);

            double ht = Convert.ToDouble(xele.Attribute("Height").Value);
            // Expected data height of a flowing body: itemsCount rows of rowHeight plus the extra
            // height already recorded for word-wrapped rows.
            double actualHt = itemsCount * rowHeight + increasedRowHeightDueToWordWrap;
            string subTotal = string.Empty;
            string subHeading = string.Empty;

            // Key names the column title whose Hide flag is copied into columnHide below; the key
            // is also passed to every cell label.
            if (xele.Element("SubTotals") != null)
            {
                subTotal = xele.Element("SubTotals").Attribute("Key").Value;
                subHeading = xele.Element("SubTotals").Attribute("Values").Value;
            }
            // A fixed body keeps its designed height plus the column header; a flowing body takes
            // the height its items need.
            if (fixedBody > 0)
            {
                sampleChildPanel.Height = ht + colHeaderHeight;
            }
            else
            {
                sampleChildPanel.Height = actualHt;
            }
            List<PrintableBodyColumnPropertiesData> headerNamesList = new List<PrintableBodyColumnPropertiesData>();
            // columnsGrid is replaced by the header grid when one is built, and each border helper
            // below returns the grid it should continue with.
            Grid columnsGrid = new Grid();
            List<PrintableBodyColumnPropertiesData> headerNames = new List<PrintableBodyColumnPropertiesData>();


            XElement rowsEle = xele.Element("Rows");
            // In single-copy mode the header grid is built only if unprinted rows remain. With
            // none left, columnsGrid stays an empty Grid and headerNames stays empty.
            if (printTwoCopiesInTheSamePage == 0)
            {
                List<XElement> rowsList = GetUnPrintedRowsList(rowsEle);
                if (rowsList != null && rowsList.Count > 0)
                {
                    bool shoulPrintHeader = true;
                    // If the previous body ended too low for two more rows, the header is skipped.
                    // headerNamesList then stays empty, so no row attribute matches a column and
                    // the row loop adds no cells.
                    if (!string.IsNullOrEmpty(bodyData.NextBodyPlace))
                    {
                        if (pageHeight > (Convert.ToDouble(bodyData.NextBodyPlace) + (rowHeight * 2)))
                        {
                        }
                        else
                        {
                            shoulPrintHeader = false;
                        }
                    }

                    if (shoulPrintHeader)
                    {
                       columnsGrid = GetBoadyHeader(xele, xele.Element("Columns"), left, pageNo, fixedBody, out headerNamesList);
                    }
                    headerNames = headerNamesList;
                }
            }
            else {
                // For two copies on one page, every row is marked unprinted again, so the second
                // copy prints the same rows as the first.
                foreach (var pr in xele.Element("Rows").Elements())
                {
                    if (pr.Attribute("IsPrinted").Value == "1")
                    {
                        pr.Attribute("IsPrinted").Value = "0";
                    }
                }
                bool shoulPrintHeader = true;
                if (!string.IsNullOrEmpty(bodyData.NextBodyPlace))
                {
                    if (pageHeight > (Convert.ToDouble(bodyData.NextBodyPlace) + (rowHeight * 2)))
                    {
                    }
                    else
                    {
                        shoulPrintHeader = false;
                    }
                }

                if (shoulPrintHeader)
                {
                    columnsGrid = GetBoadyHeader(xele, xele.Element("Columns"), left, pageNo, fixedBody, out headerNamesList);
                }
                headerNames = headerNamesList;
            }

            List<XElement> columnsList = new List<XElement>();

            if (xele.Elements("Columns") != null && xele.Elements("Columns").Count()>0)
            {
                columnsList = xele.Element("Columns").Elements().ToList();
            }

            if (xele.Elements("Columns") != null && xele.Elements("Columns").Count() > 0)
            {
                foreach (var columnEle in xele.Elements("Columns").Elements())
                {
                    // The column whose Title equals the SubTotals key sets the shared columnHide
                    // field from its Hide attribute; with several matches the last one wins.
                    if(  columnEle.Attribute("Title").Value.Equals(subTotal))
                    {
                        columnHide = Convert.ToInt32(columnEle.Attribute("Hide").Value);
                    }
                }
            }
            // cols is the header column count, handed to every cell and totals call.
            int cols = headerNames.Count;
            // count holds the unprinted rows handled on this call, including one that fails to
            // fit, and rowIndex the 1-based position among all rows. lastRowIndex holds the cell
            // count of the latest filled row, which goes to the border helpers. heightRemaining
            // sums the extra height of rows taller than rowHeight.
            int count = 0;
            int rowNo = 0;

            int lastRowIndex = 0;
            int rowIndex = 0;
            double heightRemaining = 0;
                            
            if (xele.Elements("Rows").Count() > 0)
            {
                // Cleared at the start of each row and after a fixed-body row is printed. If it is
                // still true after the loop, the totals row reuses the grid row already added
                // instead of appending a 25-pixel one.
                bool pageTotalsAdded = false;
                int rowCount = xele.Element("Rows").Elements().ToList().Count();
                if (ProductVariantWisePrinting > 0)
                {
                    // rowNo counts rows with GroupId "3" among all rows, printed or not.
                    rowNo = xele.Element("Rows").Elements().ToList().Where(x=>x.Attribute("GroupId")!=null && x.Attribute("GroupId").Value.Equals("3")).ToList().Count();
                }
                foreach (var xr in xele.Element("Rows").Elements())
                {
                    pageTotalsAdded = false;
                    rowIndex++;
                    // A row without the flag counts as unprinted and gets IsPrinted="0" added, so
                    // every later read of the attribute finds it.
                    if (xr.Attribute("IsPrinted") == null)
                    {
                        xr.Add(new XAttribute("IsPrinted", "0"));
                    }
                    // A printed row resets count, so after rows printed on earlier pages the count
                    // restarts at 0 and covers only this page's rows.
                    if (xr.Attribute("IsPrinted").Value == "1")
                    {
                        count = 0;
                    }

                    // A row's own RowHeight overrides the default and, unlike the default, gets no
                    // rowMargin added.
                    double rHt = 0;
                    if (xr.Attribute("RowHeight") != null)
                        rHt = Convert.ToDouble(xr.Attribute("RowHeight").Value);
                    else
                        rHt = rowHeight;

                    // Every unprinted row gets a grid row before the fit check. Fixed bodies use
                    // an exact pixel height; flowing bodies use Auto, so the row sizes to its
                    // content and wrapped text can make it taller.
                    if (fixedBody > 0)
                    {
                        if (xr.Attribute("IsPrinted").Value == "0")
                        {
                            columnsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(rHt, GridUnitType.Pixel) });
                            pageTotalsAdded = true;
                        }
                    }
                    else {
                        if (xr.Attribute("IsPrinted").Value == "0")
                        {
                            columnsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(rHt, GridUnitType.Auto) });
                            pageTotalsAdded = true;
                        }
                    }
                    
                    int elementCount = 0;
                    
                    if (fixedBody == 0)
                    {
                        if (xr.Attribute("IsPrinted").Value == "0")
                        {
                            count++;

                            // The row space is worked out once, at the first unprinted row, unless
                            // it was set earlier. Example: header not repeated, no footer on every
                            // page, page 2, top 30, pageHeight 1000 and colHeaderHeight 25 give
                            // 1000 - 25 - 30 = 945.
                            if (header == 0)
                            {
                                if (shouldNotPrintHeaderOnEveryPage > 0)
                                {
                                    if (footerShouldPrintOnEveryPage > 0)
                                    {
                                        header = pageHeight - footerHeight - colHeaderHeight;
                                    }
                                    else
                                    {
                                        if (pageNo == 1)
                                        {
                                            header = pageHeight - (top - pagetopMargin) - colHeaderHeight;
                                        }
                                        else {
                                            header = pageHeight - colHeaderHeight - top;
                                        }
                                    }
                                }
                                else
                                {
                                    if (footerShouldPrintOnEveryPage > 0)
                                    {
                                        header = pageHeight - (top - pagetopMargin) - footerHeight - colHeaderHeight;
                                    }
                                    else
                                    {
                                        header = pageHeight - (top - pagetopMargin) - colHeaderHeight;
                                    }
                                }
                            }

                            // Same previous-body room test as above, now also counting word-wrap
                            // growth. Failing it skips the row without printing it.
                            bool shoulPrintHeader = true;
                            if (!string.IsNullOrEmpty(bodyData.NextBodyPlace))
                            {
                                if (pageHeight > (Convert.ToDouble(bodyData.NextBodyPlace) + (rowHeight * 2)+ increasedRowHeightDueToWordWrap))
                                {
                                }
                                else
                                {
                                    shoulPrintHeader = false;
                                }
                            }



                            if (shoulPrintHeader)
                            {
                                // Rows taller than the default shrink the usable space. Example:
                                // rowHeight 25 and a row of 40 add 15.
                                heightRemaining = heightRemaining + rHt - rowHeight;

                                // Fit test for flowing bodies, using strict less-than. With header
                                // 775, rowHeight 25 and no extra height, the 30th row passes (750
                                // < 775) and the 31st fails (775 < 775), so 30 rows print.
                                if ((count * rowHeight) < (header - heightRemaining))
                                {

                                    // Only attributes whose name matches a header column become
                                    // cells, in the order they appear on the row element.
                                    // elementCount is the cell's column position.
                                    foreach (var att in xr.Attributes())
                                    {
                                        var prop = headerNamesList.Where(x => x.Name.Equals(att.Name.ToString())).ToList();
                                        if (prop != null && prop.Count > 0)
                                        {
                                            // With an auto footer, the final row of the body gets
                                            // a bottom border.
                                            if (generateFooter == 1)
                                            {
                                                if (rowIndex == rowCount)
                                                {
                                                    columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 2);
                                                }
                                            }
                                            bool shouldAddRowSpacingToLabel=false;
                                            // Marks the last row printed on this call, either
                                            // because the next row wouldn't fit or because this is
                                            // the body's last row, so its label can carry the
                                            // bottom spacing. It is never set when rowMargin is 0.
                                            if ((((count + 1) * rowHeight) >= (header - heightRemaining)||rowIndex==rowCount) && rowMargin != 0 )
                                            {
                                                shouldAddRowSpacingToLabel = true;
                                            }
                                            EveryColumnDataAddedToALabelToPrinting(xr, xele, att, elementCount, cols, columnsGrid, subTotal, headerNames, rHt, shouldAddRowSpacingToLabel);

                                            elementCount++;
                                            lastRowIndex = elementCount;
                                            // This flag makes the next call skip the row; a row
                                            // with no matching attribute stays unprinted.
                                            xr.Attribute("IsPrinted").Value = "1";
                                        }
                                    }
                                    // When the body header is hidden, the first row gets no
                                    // per-row border; otherwise each row gets one if
                                    // PrintBorderLinesForEveryRow is 1.
                                    if (xele.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value) > 0 && count == 1)
                                    {
                                    }
                                    else if (addBorderLinesForEveryRow == 1)
                                    {
                                        columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 2);
                                    }
                                }
                                else
                                {
                                    // The border test reduces to: DoNotPrintBodyBorderLines
                                    // present and 0, or DoNotPrintBorderLines present and 0. The
                                    // break leaves this row and all later ones unprinted for the
                                    // next page.
                                    if (!(xele.Attribute("DoNotPrintBodyBorderLines") == null || Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) != 0) || xele.Attribute("DoNotPrintBorderLines") != null&&Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value)==0)
                                    {
                                        columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 2);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    else {
                        // On pages after the first, a fixed body's first row is preceded by a
                        // brought-forward row when PrintPageTotals and BroughtForward are both 1.
                        // Each visible column shows the sum kept for its name, and the first
                        // visible column shows BroughtForwardText if it has no sum. i counts
                        // visible columns only.
                        if (rowIndex == 1 && printPageTotal == 1 && isBroughtForwardVisible == 1&&pageNo!=1)
                        {
                            if (printPageTotalsList != null && printPageTotalsList.Count > 0)
                            {
                                int i = 0;
                                decimal total = 0;

                                    columnsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(rHt, GridUnitType.Pixel) });
                                    pageTotalsAdded = true;


                                foreach (var colData in headerNames)
                                {
                                    if (colData.Hide == 0)
                                    {
                                        if (printPageTotalsList.Where(x => x.Key.Equals(colData.Name)).ToList().Count != 0)
                                        {
                                            total = printPageTotalsList.Where(x => x.Key.Equals(colData.Name)).Sum(x => x.Value);
                                            PrintPageTotals(colData, total.ToString(), xele, i, cols, columnsGrid, rHt, false);
                                        }
                                        else
                                        {
                                            if (i == 0)
                                                PrintPageTotals(colData, totalText, xele, i, cols, columnsGrid, rHt, true);
                                        }
                                        i++;
                                        lastRowIndex = i;
                                    }
                                }

                            }
                        }
                        if (xr.Attribute("IsPrinted").Value == "0")
                        {
                            count++;
                            heightRemaining = heightRemaining + rHt - rowHeight;
                            // Fit test for fixed bodies uses the body's own height, with
                            // less-than-or-equal. Example: Height 300, colHeaderHeight 25 and
                            // rowHeight 25 leave 275, so 11 rows fit (275 <= 275) and the 12th
                            // breaks.
                            if ((count * rowHeight) <= (ht- colHeaderHeight-heightRemaining))
                            {
                                foreach (var att in xr.Attributes())
                                {
                                    var prop = headerNames.Where(x => x.Name.Equals(att.Name.ToString())).ToList();
                                    if (prop != null && prop.Count > 0)
                                    {
                                        bool shouldAddRowSpacingToLabel = false;
                                        // True for the last row that fits inside the fixed height,
                                        // so its label gets the row spacing.
                                        if ((((count + 1) * rowHeight) > (ht - colHeaderHeight - heightRemaining)) && rowMargin != 0)
                                        {
                                            shouldAddRowSpacingToLabel = true;
                                        }

                                        EveryColumnDataAddedToALabelToPrinting(xr, xele, att, elementCount, cols, columnsGrid, subTotal, headerNames, rHt, shouldAddRowSpacingToLabel);
                                        elementCount++;
                                        xr.Attribute("IsPrinted").Value = "1";
                                        lastRowIndex = elementCount;

                                        // Columns with an entry in printPageTotalsList add this
                                        // cell's value to their running sum, so the value must
                                        // parse as a decimal.
                                        if(printPageTotalsList.Keys.Contains(att.Name.ToString()))
                                        {
                                            printPageTotalsList[att.Name.ToString()] = printPageTotalsList[att.Name.ToString()] + Convert.ToDecimal(att.Value);
                                        }
                                    }
                                }
                                if (xele.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyHeader").Value) > 0 && count == 1)
                                {
                                }
                                else if (addBorderLinesForEveryRow == 1)
                                {
                                    columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 2);
                                }

                                // A printed fixed-body row fills the grid row just added, so the
                                // totals row has to get a new one.
                                pageTotalsAdded = false;
                            }
                            else
                            {
                                // The border test reduces to: PrintPageTotals not 1 and
                                // DoNotPrintBodyBorderLines present and 0, or
                                // DoNotPrintBorderLines present and 0. With page totals on, only
                                // the second condition can add the border here.
                                if (!(printPageTotal == 1 || xele.Attribute("DoNotPrintBodyBorderLines") == null || Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) != 0)||(xele.Attribute("DoNotPrintBorderLines")!=null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value)==0))
                                {
                                    columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 2);
                                }

                                break;
                            }
                        }
                    }
                    // After each row of a flowing body, NextBodyPlace records where the next body
                    // may start once the printed-row count equals the RowsCount string stored for
                    // this body. Example: top 150, count 10, rHt 25 and colHeaderHeight 25 give
                    // 425. rHt is the current row's height, and rowNo is added to count when
                    // ProductVariantWisePrinting is on.
                    if (fixedBody == 0)
                    {
                          if (bodiesList != null && bodiesList.Count > 0)
                        {
                            var bodies = bodiesList.Where(x => x.BodyName.Equals(xele.Name.ToString())).ToList();
                            if (bodies != null && bodies.Count > 0)
                            {
                                var bodyRows = xele.Elements("Rows").Elements().ToList();
                                if (bodyRows != null && bodyRows.Count > 0)
                                {

                                    var printedRow = bodyRows.Where(x => x.Attribute("IsPrinted").Value.Equals("1")).ToList();
                                    if (printedRow != null && printedRow.Count > 0)
                                    {
                                      var bodCount=  printedRow.Count;
                                      if (bodCount.ToString() == bodies[0].RowsCount)
                                      {
                                          if (ProductVariantWisePrinting > 0)
                                          {
                                              count = count + rowNo;
                                          }
                                          bodies[0].NextBodyPlace = (top + (count * rHt) + colHeaderHeight).ToString();
                                      }

                                      
                                        
                                    }
                                }
                            }
                        }
                    }
                    // At the body's last row element, closing border lines are drawn if border
                    // lines pass the same test as above and at least one row was counted on this
                    // page. A break earlier skips this, so only a page that reaches the last row
                    // gets them.
                    if (xr.NextNode == null)
                    {
                        if (!(xele.Attribute("DoNotPrintBodyBorderLines") == null || Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) != 0) || (xele.Attribute("DoNotPrintBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBorderLines").Value) == 0))
                        {
                            if (count > 0)
                            {
                                new BodyPrintableBorderLines().BorderLineIfNextNodeIsNull(fixedBody, ht - colHeaderHeight, count, xr, columnsGrid, rowHeight, heightRemaining, rowMargin);
                                columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderLine(elementCount, columnsGrid);
                            }
                        }
                    }


                }

                // Page totals row for fixed bodies. PageTotalValues is a comma-separated list of
                // column names, and every name is checked for each visible column. A matching
                // column shows its sum from printPageTotalsList. The first visible column shows
                // the label when the second name is checked, so the label needs at least two
                // names.
                if (printPageTotal == 1 && fixedBody == 1)
                {
                    string[] totalValueNames = null;
                    if (xele.Attribute("PageTotalValues") != null && !string.IsNullOrEmpty(xele.Attribute("PageTotalValues").Value))
                        totalValueNames = xele.Attribute("PageTotalValues").Value.Split(',');

                      bool addLine=false;
                      if (headerNames != null && printPageTotalsList != null)
                      {
                          int i = 0;
                          if (!pageTotalsAdded)
                          {
                              columnsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Pixel) });
                          }
                        foreach (var colData in headerNames)
                        {
                            if (colData.Hide == 0)
                            {
                                string lable = string.Empty;
                                string subHead = string.Empty;

                                decimal total = 0;
                                if (totalValueNames != null && totalValueNames.Length > 0)
                                {
                                    for (int j = 0; j < totalValueNames.Length; j++)
                                    {
                                        if (colData.Name == totalValueNames[j])
                                        {
                                            total = printPageTotalsList.Where(x => x.Key.Equals(totalValueNames[j])).Sum(x => x.Value);
                                            PrintPageTotals(colData, total.ToString(), xele, i, cols, columnsGrid, 25, false);

                                            // Without a brought-forward row, each summed column is
                                            // reset to 0 so the next page starts a new total. With
                                            // BroughtForward on, sums keep running across pages.
                                            if(isBroughtForwardVisible==0)
                                            printPageTotalsList[totalValueNames[j].ToString()] = 0;

                                            addLine = true;
                                        }
                                        else {
                                            if (i == 0 && j==1)
                                            {
                                                // The label becomes the grand-total text when
                                                // itemsCountToPrint equals pageNo; otherwise the
                                                // CarriedOver text is used.
                                                if (itemsCountToPrint == pageNo)
                                                {
                                                    grandTotalText = "G r a n d  T o t a l";
                                                }
                                                PrintPageTotals(colData, grandTotalText, xele, i, cols, columnsGrid, 25, false);

                                            }
                                        }
                                    }                                
                                }
                                i++;
                                lastRowIndex = i;
                            }
                        }
                      }
                      // The totals row gets a bottom border only when DoNotPrintBodyBorderLines is
                      // present and 0. It uses style 1 if any column total was printed and style 2
                      // otherwise.
                      if (xele.Attribute("DoNotPrintBodyBorderLines") != null &&Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value)==0)
                      {
                          if (addLine)
                              columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 1);
                          else
                              columnsGrid = new BodyPrintableBorderLines().AddDataGridBottomBorderForFixedBody(lastRowIndex, columnsGrid, 2);
                      }
                   
            
                }
            }

            // The grid goes into the positioned canvas, which is added to the caller's panel; the
            // same panel instance is returned.
            sampleChildPanel.Children.Add(columnsGrid);
            panel.Children.Add(sampleChildPanel);

            // footerTop is computed only for flowing bodies. This first branch holds when the last
            // counted row passed the fit test. Example: top 150, count 10, rowHeight 29 (rowMargin
            // 2), heightRemaining 0 and colHeaderHeight 25 give 150 + 290 + 0 + 25 + 40 = 505.
            if (fixedBody == 0)
            {
                if ((count * rowHeight) < (header - heightRemaining))
                {
                    if (footerShouldPrintOnEveryPage > 0 && shouldNotPrintHeaderOnEveryPage> 0)
                    {
                        footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                    }
                    else if (footerShouldPrintOnEveryPage > 0)
                    {
                        // With a footer on every page and the header repeated, one extra row of
                        // space is left before the footer.
                        count++;
                        footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                    }
                    else
                    {
                        // This nested chain covers the case where the header isn't repeated, and
                        // the outer else below covers a repeated header. In roll printing, no rows
                        // put the footer at 0, and continuation pages measure only the rows,
                        // without top or column header.
                        if (shouldNotPrintHeaderOnEveryPage > 0 )
                            if (count <= 0 && _pagePropertiesData.PrintMode=="RollPrint")
                                footerTop = 0;
                            else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                            {
                                footerTop =  (count * rowHeight) + heightRemaining + (count * (2 * rowMargin));
                            }
                                else
                        footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                        else
                        {
                            if (count <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                                footerTop = 0;
                            else
                                footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                        }
                    }
                }
                else
                {
                    // Here the last counted row failed the fit test. On continuation pages without
                    // a repeated header, count is reduced by one to drop that row before
                    // measuring.
                    if (shouldNotPrintHeaderOnEveryPage > 0 && pageNo > 1)
                    {
                        count--;
                        if (count <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                            footerTop = 0;
                        else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                        {
                            footerTop = (count * rowHeight) + heightRemaining + (count * (2 * rowMargin));
                        }
                            else
                        footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                    }
                    else
                    {
                        // On the first page or with a repeated header, count still includes the
                        // row that didn't fit.
                        if (footerShouldPrintOnEveryPage > 0)
                        {
                            footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                        }
                        else
                            if (count <= 0 && _pagePropertiesData.PrintMode == "RollPrint")
                                footerTop = 0;
                        else if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                        {
                            footerTop =  (count * rowHeight) + heightRemaining + (count * (2 * rowMargin));
                        }
                        else
                        {
                            footerTop = top + (count * rowHeight) + heightRemaining + colHeaderHeight + (count * (2 * rowMargin));
                        }

                    }
                }
            }
            // Rounded to whole units, so for example 505.4 becomes 505.
            footerTop = Math.Round(footerTop, 0);
            return panel;
        }

        /// <summary>
        /// Sets only the label's Height to the given row height; no border property is set.
        /// </summary>
        public void SetLableBorder(MyPrintableLabel lb, double rowHeight)
        {
            lb.Height = rowHeight;
        }
    }
}
