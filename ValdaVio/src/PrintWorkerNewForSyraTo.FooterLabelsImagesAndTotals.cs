/*
 * Builds the printable pieces of a page from layout XML and places them on WPF canvases and grids.
 * These pieces are footer labels and group boxes, barcode and picture images, and bold page-total
 * cells, and the file also predicts how many pages a run will need. The footer method fills in
 * company and page-item values first, then moves each footer group box and its labels to the
 * page's real footer position. It marks each label with an IsPrinted attribute and reports through
 * an out value where an overflowing footer should continue. The footer method mutates the source
 * XML in place (Value, Top and IsPrinted), so calling it again for the next page depends on the
 * attributes left behind by the previous call. Barcode placement shares the
 * leftoffsetForBarcodeImage and topoffsetForBarcodeImage fields with other members of the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using ValdaVio.Helper;

using IxneTor;

namespace ValdaVio
{
    public partial class PrintWorkerNewForSyraTo
    {
        #region Methods of Helper
        /// <summary>
        /// Lays out one page's footer on the given canvas and returns that same canvas;
        /// printFooterNextPage stays 0 unless some label could not fit below pageHeight, in which
        /// case it holds that label's shifted top. Each first-level child is treated as a group box
        /// whose children are labels; fixedBody 0 shifts the label Tops by the group's new
        /// position, while fixedBody 1 draws the group box as designed and leaves sumTop at 0.
        /// </summary>
        private System.Windows.Controls.Canvas GetFooterPrintablePanelForNotFixedBody
            (XElement sourceXEle, System.Windows.Controls.Canvas panel, int fixedBody, double footerStartPosition, int footerShouldPrintOnEveryPage, out double printFooterNextPage, int noOfCopies, int pageNo, double pageHeight)
        {
            // An out parameter must be assigned on every path, and 0 is the "whole footer fitted"
            // result that the caller sees when no branch below overrides it.
            printFooterNextPage = 0;

            // lastTop is the designed Top of the previous group box, fromTop is where that group
            // box was finally placed, gbheight is the GBFooter height used in the non-roll fit
            // test, and lastRecTop records the last label's designed Top.
            double lastTop = 0;
            double fromTop = 0;
            double gbheight = 0;
            double lastRecTop = 0;
            if (sourceXEle.HasElements)
            {

                // First pass, done before any positioning, so that CompanyInfo and PageItems
                // labels already carry their final text when they are drawn later.
                foreach (XElement firstLevelXEle in sourceXEle.Elements())
                {
                    foreach (XElement xele in firstLevelXEle.Elements())
                    {

                        if (xele.Attribute("Type").Value == "CompanyInfo")
                        {
                            string companyDatavalue = GetCompanyInfoDataValues(xele);
                            string prefix = string.Empty;
                            string suffix = string.Empty;
                            if (xele.Attribute("Prefix") != null)
                            {
                                prefix = xele.Attribute("Prefix").Value;
                            }
                            if (xele.Attribute("Suffix") != null)
                            {
                                suffix = xele.Attribute("Suffix").Value;
                            }
                            // Overwrites the element's Value in the XML itself, so the label built
                            // later from "Value" shows prefix, data and suffix joined, for example
                            // "Tel: " + "12345" + "" gives "Tel: 12345".
                            xele.Attribute("Value").Value = prefix + companyDatavalue + suffix;
                        }
                        else if (xele.Attribute("Type").Value == "PageItems")
                        {
                            // Page-item elements are handed the current page number here, ahead of
                            // the layout pass that draws them.
                            GetPateItemPrintablePanelForFooter(xele, pageNo);
                        }
                    }
                }
                // Requires a GBFooter child, since First() throws when there is none. Relocation
                // only happens when its designed Top differs from the requested start; otherwise
                // the else branch draws everything at its designed position.
                if (sourceXEle.Elements("GBFooter").First().Attribute("Top") != null && Convert.ToDouble(sourceXEle.Elements("GBFooter").First().Attribute("Top").Value) != footerStartPosition)
                {

                    if (sourceXEle.Elements("GBFooter").First().Attribute("Height") != null)
                        gbheight = Convert.ToDouble(sourceXEle.Elements("GBFooter").First().Attribute("Height").Value);
                    foreach (XElement firstLevelXEle in sourceXEle.Elements())
                    {
                        // A group box without a Top attribute keeps gbTop 0 and does not update
                        // lastTop, so its labels are offset from the page top.
                        double gbTop = 0;
                        if (firstLevelXEle.Attribute("Top") != null)
                        {
                            double curTop = Convert.ToDouble(firstLevelXEle.Attribute("Top").Value);
                            double diff = Math.Abs(curTop - lastTop);

                            // Later group boxes keep their designed spacing from the previous one.
                            // Example: footerStartPosition 500 and designed Tops 10 and 60 give
                            // the first box 500 and the second 500 + |60 − 10| = 550.
                            if (lastTop > 0)
                            {
                                gbTop = fromTop + diff;

                            }
                            else
                            {
                                // For the first group box, a start of 0 keeps the designed Top
                                // except in RollPrint, where gbTop stays 0; any other start moves
                                // the box to footerStartPosition. A designed Top of 0 leaves
                                // lastTop at 0, so the next box is also placed as if it were
                                // first.
                                if (footerStartPosition == 0)
                                {
                                    if (_pagePropertiesData.PrintMode != "RollPrint")
                                    {
                                        gbTop = curTop;
                                    }
                                }
                                else
                                {
                                    gbTop = footerStartPosition;
                                }
                            }
                            lastTop = curTop;
                        }
                        // Only fixedBody 0 passes the computed gbTop to the group-box drawer; any
                        // value other than 0 or 1 draws no group box at all.
                        if (fixedBody == 0)
                        {
                            PrintGroupBoxForFooterIfNotFixedBody(firstLevelXEle, gbTop, panel);

                        }
                        else if (fixedBody == 1)
                        {
                            PrintGroupBox(firstLevelXEle, panel);

                        }
                        // In RollPrint the group Top is blanked so that the label loop and the
                        // code after it can tell whether a new Top has been recorded for this
                        // group during this call.
                        if (_pagePropertiesData.PrintMode == "RollPrint")
                        {
                            if (firstLevelXEle.Attribute("Top") != null)
                                firstLevelXEle.Attribute("Top").Value = string.Empty;
                        }
                        double sumTop = 0;


                        foreach (XElement xele in firstLevelXEle.Elements())
                        {
                            // The IsPrinted flag must exist before the checks below read its
                            // Value; "0" means not yet drawn.
                            if (xele.Attribute("IsPrinted") == null)
                            {
                                xele.Add(new XAttribute("IsPrinted", "0"));
                            }

                            if (fixedBody == 0)
                            {
                                // Shifts the label by its distance from the group's designed Top.
                                // Example: group designed at 10 and placed at 500, label designed
                                // at 25, so sumTop = 500 + 15 = 515, which is written back to the
                                // label's Top.
                                double currentTop = Convert.ToDouble(xele.Attribute("Top").Value);
                                lastRecTop = currentTop;
                                double diffVal = Math.Abs(currentTop - lastTop);
                                double prevdiff = gbTop + diffVal;
                                sumTop = prevdiff;
                                xele.Attribute("Top").Value = sumTop.ToString();
                            }
                            // When sumTop reaches pageHeight the label is not drawn, and its
                            // position is reported through printFooterNextPage.
                            if (sumTop < pageHeight)
                            {
                                // With footerShouldPrintOnEveryPage set, an unprinted label is
                                // drawn at the group's top and is not marked printed, so it is
                                // drawn again on the next page.
                                if (xele.Attribute("IsPrinted").Value == "0" && footerShouldPrintOnEveryPage > 0)
                                {
                                    PrintableFooterLabels(xele, panel, gbTop);

                                }
                                else
                                {
                                    if (_pagePropertiesData.PrintMode == "RollPrint")
                                    {
                                        // In RollPrint a label is drawn only when its full height
                                        // fits above pageHeight and it has not been drawn before;
                                        // it is then marked "1" so a later page skips it.
                                        if (xele.Attribute("Height") != null && (sumTop + Convert.ToDouble(xele.Attribute("Height").Value)) < pageHeight)
                                        {
                                            if (xele.Attribute("IsPrinted") != null && xele.Attribute("IsPrinted").Value == "0")
                                            {
                                                PrintableFooterLabels(xele, panel, sumTop);
                                                xele.Attribute("IsPrinted").Value = "1";
                                            }
                                        }
                                        else
                                        {
                                            // An overflowing RollPrint label records the smallest
                                            // overflowing sumTop as the group's Top, so the group
                                            // resumes from its first unfitted label.
                                            if (firstLevelXEle.Attribute("Top") != null && firstLevelXEle.Attribute("Top").Value == string.Empty)
                                                firstLevelXEle.Attribute("Top").Value = sumTop.ToString();

                                            else if (sumTop < Convert.ToDouble(firstLevelXEle.Attribute("Top").Value))
                                                firstLevelXEle.Attribute("Top").Value = sumTop.ToString();
                                            printFooterNextPage = sumTop;

                                        }
                                    }
                                    else
                                    {
                                        // Outside RollPrint the fit test covers the whole GBFooter
                                        // height, so all labels of a group either print together
                                        // or all report overflow.
                                        if ((gbTop + gbheight) < pageHeight)
                                        {
                                            PrintableFooterLabels(xele, panel, gbTop);

                                            xele.Attribute("IsPrinted").Value = "1";
                                        }
                                        else
                                        {

                                            printFooterNextPage = sumTop;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Tops at or beyond the page height always defer to the next page.
                                printFooterNextPage = sumTop;
                            }
                        }
                        // RollPrint keeps the group Top from the first overflow, or else takes the
                        // last label's sumTop; other modes store gbTop. In both cases fromTop
                        // becomes the base for the next group's spacing.
                        if (_pagePropertiesData.PrintMode == "RollPrint")
                        {
                            if (firstLevelXEle.Attribute("Top").Value == string.Empty)
                                firstLevelXEle.Attribute("Top").Value = sumTop.ToString();
                            fromTop = Convert.ToDouble(firstLevelXEle.Attribute("Top").Value);
                        }
                        else
                        {
                            firstLevelXEle.Attribute("Top").Value = gbTop.ToString();
                            fromTop = Convert.ToDouble(firstLevelXEle.Attribute("Top").Value);
                        }
                    }

                }
                else
                {
                    // With no relocation needed, every label is drawn at offset 0 and marked
                    // printed, whatever its previous flag.
                    foreach (XElement firstLevelXEle in sourceXEle.Elements())
                    {
                        foreach (XElement xele in firstLevelXEle.Elements())
                        {

                            PrintableFooterLabels(xele, panel, 0);

                            // PrintableFooterLabels adds a missing IsPrinted attribute, so the
                            // attribute is sure to exist by this line.
                            xele.Attribute("IsPrinted").Value = "1";
                        }
                    }
                }
            }

            // The canvas returned is the one passed in, now holding the added children.
            return panel;
        }


        /// <summary>
        /// Builds a label from the element's Value attribute and adds it to the canvas.
        /// designedFooterTop is used only for barcode placement.
        /// </summary>
        private void PrintableFooterLabels(XElement xdata, System.Windows.Controls.Canvas panel, double designedFooterTop)
        {
            MyPrintableLabel label = new MyPrintableLabel(xdata, "Value");

            // Ensures the IsPrinted flag exists even for callers that did not create it, which the
            // unconditional write after this method's call relies on.
            if (xdata.Attribute("IsPrinted") == null)
            {
                xdata.Add(new XAttribute("IsPrinted", "0"));
            }
            if (xdata.Attribute("Type").Value == "Field")
            {
                FieldPropertiesHelper fieldPropHelper = new FieldPropertiesHelper();
                fieldPropHelper.SetAdditionalPropertiesOfPrintableLabel(label, xdata);
            }
            // Barcode columns get their image from GetBarcodeImage using the header object and
            // header XML; the text label is still added afterwards.
            if (xdata.Attribute("ColumnType") != null && xdata.Attribute("ColumnType").Value == "BarcodeImage")
            {
                panel = GetBarcodeImage(xdata, this._headerObject, panel, this._headerXElement, designedFooterTop);
            }
            panel.Children.Add(label);
        }


        /// <summary>
        /// Draws a barcode image at the element's Left/Top. The value comes from the header object
        /// when IsFooterTitle is "0" and from the footer object otherwise.
        /// </summary>
        private System.Windows.Controls.Canvas GetFooterBarImage(XElement xdata, System.Windows.Controls.Canvas panel)
        {
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            BarcodeImagePropertiesData barcodeImageProperties = new BarcodeImagePropertiesData();
            double barimageleft = Convert.ToDouble(xdata.Attribute("Left").Value);
            double barimagetop = Convert.ToDouble(xdata.Attribute("Top").Value);
            // Stores the position in shared fields, which the TranslateTransform below reads back.
            leftoffsetForBarcodeImage = barimageleft;
            topoffsetForBarcodeImage = barimagetop;
            // Each child overwrites the properties, so only the last child's settings are used;
            // with no children the defaults from the constructor remain.
            foreach (XElement xele in xdata.Elements())
            {
                barcodeImageProperties = GetBarcodeImagePropertiesData(xele);
            }
            string barMemberValue = string.Empty;
            if (xdata.Attribute("IsFooterTitle").Value == "0")
            {
                if (_headerObject != null)
                {
                    barMemberValue = new PrintWorkerNew().GetPropertyValue(_headerObject, barcodeImageProperties.Member);

                }
            }
            else
            {
                if (_footerObject != null)
                {
                    barMemberValue = new PrintWorkerNew().GetPropertyValue(_footerObject, barcodeImageProperties.Member);
                }
            }
            // No image is added when the member value is empty or the owning object is null, or
            // when IsBarcodeProperty is anything but 0.
            if (!string.IsNullOrEmpty(barMemberValue))
            {
                if (barcodeImageProperties.IsBarcodeProperty == 0)
                {
                    image = new BodyPropertiesHelper().GetBarcodeImage(barcodeImageProperties, barMemberValue);
                    if (image != null)
                    {
                        image.RenderTransform = new TranslateTransform(leftoffsetForBarcodeImage, topoffsetForBarcodeImage);
                        panel.Children.Add(image);
                    }
                }
            }

            return panel;
        }
        /// <summary>
        /// Adds one picture per child element whose Value names a file relative to the application
        /// base directory. Children whose file is missing are skipped silently.
        /// </summary>
        private System.Windows.Controls.Canvas GetImagePrintablePanel(XElement xele, System.Windows.Controls.Canvas panel)
        {
            foreach (XElement xdata in xele.Elements())
            {
                if (xdata.Attribute("Value") != null)
                {
                    // Plain string concatenation, so Value must be relative to the base directory,
                    // for example "Images\\logo.png".
                    string currentPath = AppDomain.CurrentDomain.BaseDirectory + xdata.Attribute("Value").Value;
                    if (File.Exists(currentPath))
                    {
                        PrintableImage image = new PrintableImage(null);
                        ImagePrintablePanelHelper imageHelper = new ImagePrintablePanelHelper();
                        imageHelper.ImageGettingProcess(currentPath, image);
                        // A child whose file exists must carry Left, Top, Width and Height,
                        // because each is converted without a null check.
                        double imageLeft = Convert.ToDouble(xdata.Attribute("Left").Value);
                        double imageTop = Convert.ToDouble(xdata.Attribute("Top").Value);
                        image.RenderTransform = new TranslateTransform(imageLeft, imageTop);
                        image.Width = Convert.ToDouble(xdata.Attribute("Width").Value);
                        image.Height = Convert.ToDouble(xdata.Attribute("Height").Value);
                        panel.Children.Add(image);
                    }
                }
            }
            return panel;
        }
        /// <summary>
        /// Draws a single header picture, first trying Value relative to the application base
        /// directory and then Value as a path on its own.
        /// </summary>
        private System.Windows.Controls.Canvas GetHeaderImagePrintablePanel(XElement imageXEle, System.Windows.Controls.Canvas panel)
        {
            if (imageXEle.Attribute("Value") != null)
            {
                string currentPath = AppDomain.CurrentDomain.BaseDirectory + imageXEle.Attribute("Value").Value;
                if (File.Exists(currentPath))
                {
                    PrintableImage image = new PrintableImage(null);
                    ImagePrintablePanelHelper imageHelper = new ImagePrintablePanelHelper();
                    imageHelper.ImageGettingProcess(currentPath, image);

                    // The picture is loaded before this check, but it is added to the canvas only
                    // when all four placement attributes are present.
                    if (imageXEle.Attribute("Left") != null && imageXEle.Attribute("Top") != null && imageXEle.Attribute("Width") != null &&
                        imageXEle.Attribute("Height") != null)
                    {
                        double imageLeft = Convert.ToDouble(imageXEle.Attribute("Left").Value);
                        double imageTop = Convert.ToDouble(imageXEle.Attribute("Top").Value);
                        image.RenderTransform = new TranslateTransform(imageLeft, imageTop);
                        image.Width = Convert.ToDouble(imageXEle.Attribute("Width").Value);
                        image.Height = Convert.ToDouble(imageXEle.Attribute("Height").Value);
                        panel.Children.Add(image);
                    }
                }
                else
                {
                    // Fallback for absolute paths, or paths resolved against the process's current
                    // directory.
                    currentPath = imageXEle.Attribute("Value").Value;
                    if (File.Exists(currentPath))
                    {
                        PrintableImage image = new PrintableImage(null);
                        ImagePrintablePanelHelper imageHelper = new ImagePrintablePanelHelper();
                        imageHelper.ImageGettingProcess(currentPath, image);
                        if (imageXEle.Attribute("Left") != null && imageXEle.Attribute("Top") != null && imageXEle.Attribute("Width") != null &&
                    imageXEle.Attribute("Height") != null)
                        {
                            double imageLeft = Convert.ToDouble(imageXEle.Attribute("Left").Value);
                            double imageTop = Convert.ToDouble(imageXEle.Attribute("Top").Value);
                            image.RenderTransform = new TranslateTransform(imageLeft, imageTop);
                            image.Width = Convert.ToDouble(imageXEle.Attribute("Width").Value);
                            image.Height = Convert.ToDouble(imageXEle.Attribute("Height").Value);
                            panel.Children.Add(image);
                        }
                    }
                }
            }
            return panel;
        }

        /// <summary>
        /// Getting total page count before printing.
        /// </summary>
        /// <param name="contentXEle">XML</param>
        /// <returns>Total page count of invoice</returns>
        /// <topic>Main</topic>
        public int GetTotalPageCounts(XElement contentXEle, double bodyHeightt, double headerHeight, double footerHeight, int pageType)
        {
            // totCount starts at one page and tem is the height already used on the current page.
            int totCount = 1;
            int tem = 0;
            List<XElement> bodyElements = new List<XElement>();
            // With multiple bodies and a fixed body, only Body1's rows count; otherwise the rows
            // of every top-level section are combined.
            if (_pagePropertiesData.MultipleBodyAndFooter == 1 && _pagePropertiesData.FixedBody == 1)
            {
                bodyElements = contentXEle.Elements("Body1").Elements("Rows").Elements().ToList();
            }
            else
            {
                bodyElements = contentXEle.Elements().Elements("Rows").Elements().ToList();
            }
            foreach (var bodyRecord in bodyElements)
            {
                // RowHeight must be an integer string, since Convert.ToInt32 on a string rejects
                // values such as "12.5".
                if (bodyRecord.Attribute("RowHeight") != null && !string.IsNullOrEmpty(bodyRecord.Attribute("RowHeight").Value))
                {
                    int rHeight = Convert.ToInt32(bodyRecord.Attribute("RowHeight").Value);
                    // For page types 1 and 3 the header height is deducted from the first page
                    // only. Example: body 100, header 30, rows 40, 40, 40: page 1 fits 40 (80 > 70
                    // breaks), and page 2 holds 40 + 40 = 80.
                    if (pageType.Equals(1) || pageType.Equals(3))
                    {
                        if (totCount.Equals(1))
                        {
                            if (bodyHeightt - headerHeight >= (tem + rHeight))
                            {
                                tem += rHeight;
                            }
                            else
                            {
                                // A row that does not fit starts a new page holding that row
                                // alone; a row taller than the page still counts as one page.
                                tem = 0;
                                totCount++;
                                tem += rHeight;
                            }

                        }
                        else
                        {
                            if (bodyHeightt >= tem + rHeight)
                            {
                                tem += rHeight;
                            }
                            else
                            {
                                tem = 0;
                                totCount++;
                                tem += rHeight;
                            }
                        }

                    }
                    else
                    {
                        if (bodyHeightt >= tem + rHeight)
                        {
                            tem += rHeight;
                        }
                        else
                        {
                            tem = 0;
                            totCount++;
                            tem += rHeight;
                        }
                    }
                }
                else
                {
                    // Rows without their own height fall back to Body1's RowHeight; if that is
                    // missing too, the row adds nothing to the count.
                    List<XElement> lstelements = contentXEle.Elements("Body1").ToList();
                    if (lstelements[0].Attribute("RowHeight") != null && !string.IsNullOrEmpty(lstelements[0].Attribute("RowHeight").Value))
                    {
                        int rHeight = Convert.ToInt32(lstelements[0].Attribute("RowHeight").Value);
                        if (pageType.Equals(1) || pageType.Equals(3))
                        {
                            if (totCount.Equals(1))
                            {
                                if (bodyHeightt - headerHeight >= (tem + rHeight))
                                {
                                    tem += rHeight;
                                }
                                else
                                {
                                    tem = 0;
                                    totCount++;
                                    tem += rHeight;
                                }

                            }
                            else
                            {
                                if (bodyHeightt >= tem + rHeight)
                                {
                                    tem += rHeight;
                                }
                                else
                                {
                                    tem = 0;
                                    totCount++;
                                    tem += rHeight;
                                }
                            }

                        }
                        else
                        {
                            if (bodyHeightt >= tem + rHeight)
                            {
                                tem += rHeight;
                            }
                            else
                            {
                                tem = 0;
                                totCount++;
                                tem += rHeight;
                            }
                        }
                    }
                }
            }

            // Page type 2 adds a page when the footer does not fit in the space left on the last
            // page. Example: body 100, tem 80, footer 30 gives 20 < 30, so one more page.
            if (pageType.Equals(2))
            {
                if (footerHeight != 0 && (bodyHeightt - tem) < footerHeight)
                {
                    totCount = totCount + 1;
                }
            }
            else if (pageType.Equals(3))
            {
                // Page type 3 measures the remaining space minus the header while the run fits on
                // one page. Continuing the earlier example, 2 pages with tem 80 and footer 30 give
                // 3.
                if (footerHeight != 0)
                {
                    if (totCount.Equals(1) && (bodyHeightt - headerHeight - tem) < footerHeight)
                        totCount = totCount + 1;
                    else if (((bodyHeightt - tem) < footerHeight))
                        totCount = totCount + 1;
                }

            }
            // With no rows this is 1, unless the footer alone exceeds the body height.
            return totCount;



        }

        /// <summary>
        /// Printable Page totals.
        /// </summary>
        /// <param name="pageTotal">Page Total</param>
        /// <param name="xele">Xelement(Data Source)</param>
        /// <param name="colindex">Column Index</param>
        /// <param name="columnsCount">Columns Count</param>
        /// <param name="bodypanel"> Body Panel</param>
        /// <topic>Body</topic>
        /// 
        public void PrintPageTotals(PrintableBodyColumnPropertiesData colData, string pageTotal, XElement xele, int colindex, int columnsCount, Grid bodypanel, double rowHeight, bool isBrFD)
        {

            // Column indexes at or beyond columnsCount add nothing to the grid.
            if (colindex < columnsCount)
            {
                MyPrintableLabel ptotal;
                // Hide boder
                if (xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    // DoNotPrintBodyBorderLines above zero selects the all-zero variant; otherwise
                    // the first column with isBrFD uses (1,0,1,0) and every other column uses
                    // (0,0,1,0).
                    ptotal = new MyPrintableLabel(0, 0, 0, 0);
                }
                else
                {
                    if (colindex == 0 & isBrFD)
                        ptotal = new MyPrintableLabel(1, 0, 1, 0);
                    else
                        ptotal = new MyPrintableLabel(0, 0, 1, 0);
                }

                ptotal.FontWeight = FontWeights.Bold;
                SetLableBorder(ptotal, rowHeight);
                // The cell goes in the grid's last row, so the caller must add the totals row
                // definition before calling this.
                ptotal.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                ptotal.SetValue(Grid.ColumnProperty, colindex);
                bool chkCashNumber = false;
                decimal pTotalCash; pTotalCash = default(decimal);
                // Parsing uses the current culture; a value such as "1,234.50" under en-US becomes
                // 1234.50 and is passed on as "1234.50".
                chkCashNumber = decimal.TryParse(pageTotal, out pTotalCash);
                BodyPropertiesHelper bodyHelperPro = new BodyPropertiesHelper();
                // Decimal-place formatting needs both column data and a numeric total; text
                // totals, or totals without column data, are shown word-wrapped as given.
                if (colData != null & chkCashNumber)
                {
                    bodyHelperPro.SetDecimalPlacesForBodyColumnValues(colData, pTotalCash.ToString(), ptotal);
                }
                else
                {
                    SetLabelWordWrapContent(ptotal, pageTotal);
                }
                // Alignment is applied after the content is set, for both numeric and text totals.
                bodyHelperPro.SetAlignmentForBodyColumnValues(colData, ptotal);
                SetRowMargin(ptotal, rowHeight);

                bodypanel.Children.Add(ptotal);
            }
        }

        #endregion Methods of Helper
    }
}
