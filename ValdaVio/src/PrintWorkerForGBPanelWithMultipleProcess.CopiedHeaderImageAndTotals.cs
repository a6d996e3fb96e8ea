/*
 * Places a header image on a print canvas from XML attributes, estimates how many pages a report
 * body needs from its row heights, and adds a bold total label to the last row of a body grid. The
 * image path is tried first relative to the application base directory, then as written. Page
 * counting adds up row heights until a page overflows, then checks whether the footer still fits.
 * Page totals go into the grid's last row definition, so that row must already exist when they are
 * printed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using ValdaVio.Helper;
using TalleTor;
using System.Windows.Xps.Packaging;
using System.Printing;
using System.Drawing.Printing;
using System.Xml.Linq;
using System.IO;
using IxneTor;
namespace ValdaVio
{
    public partial class PrintWorkerForGBPanelWithMultipleProcess
    {
        #region HeaderImageOperations
        /// <summary>
        /// The image is added only when Value is present, the file exists and all four of Left,
        /// Top, Width and Height are present. Otherwise the panel comes back unchanged. The same
        /// panel instance is returned either way.
        /// </summary>
        private Canvas GetHeaderImagePrintablePanel(XElement imageXEle, Canvas panel)
        {
            if (imageXEle.Attribute("Value") != null)
            {
                // The Value text is joined directly onto the base directory, so a relative Value
                // is looked up beside the application first.
                var applicationFilePath = AppDomain.CurrentDomain.BaseDirectory + imageXEle.Attribute("Value").Value;
                if (File.Exists(applicationFilePath))
                {
                    PrintableImage printableImage = new PrintableImage(null);
                    new ImagePrintablePanelHelper().ImageGettingProcess(applicationFilePath, printableImage);
                    if (imageXEle.Attribute("Left") != null && imageXEle.Attribute("Top") != null &&
                        imageXEle.Attribute("Width") != null && imageXEle.Attribute("Height") != null)
                    {
                        var left = Convert.ToDouble(imageXEle.Attribute("Left").Value);
                        var top = Convert.ToDouble(imageXEle.Attribute("Top").Value);
                        printableImage.RenderTransform = new TranslateTransform(left, top);
                        printableImage.Width = Convert.ToDouble(imageXEle.Attribute("Width").Value);
                        printableImage.Height = Convert.ToDouble(imageXEle.Attribute("Height").Value);
                        panel.Children.Add(printableImage);
                    }
                }
                else
                {
                    // This fallback uses Value unchanged, as an absolute path or one relative to
                    // the working directory.
                    var imageLocation = imageXEle.Attribute("Value").Value;
                    if (File.Exists(imageLocation))
                    {
                        PrintableImage printableImage = new PrintableImage(null);
                        new ImagePrintablePanelHelper().ImageGettingProcess(imageLocation, printableImage);
                        if (imageXEle.Attribute("Left") != null && imageXEle.Attribute("Top") != null &&
                            imageXEle.Attribute("Width") != null && imageXEle.Attribute("Height") != null)
                        {
                            var left = Convert.ToDouble(imageXEle.Attribute("Left").Value);
                            var top = Convert.ToDouble(imageXEle.Attribute("Top").Value);
                            printableImage.RenderTransform = new TranslateTransform(left, top);
                            printableImage.Width = Convert.ToDouble(imageXEle.Attribute("Width").Value);
                            printableImage.Height = Convert.ToDouble(imageXEle.Attribute("Height").Value);
                            panel.Children.Add(printableImage);
                        }
                    }
                }
            }
            return panel;
        }
        #endregion
        /// <summary>
        /// The count starts at 1, so an empty body still yields one page. Rows without a RowHeight
        /// are skipped. Only for pageType 1 and 3 does the first page lose the header height.
        /// </summary>
        public int GetTotalPageCounts(XElement contentXEle, double bodyHeightt, double headerHeight, double footerHeight, int pageType)
        {
            int pageCnt = 1;
            int bodyRowsTotal = 0;
            var BodyRowsList = contentXEle.Elements().Elements("Rows").ToList();
            foreach (XElement row in BodyRowsList)
            {
                #region Row Wise

                if (row.Attribute("RowHeight") != null && !string.IsNullOrEmpty(row.Attribute("RowHeight").Value))
                {
                    var rowHeight = Convert.ToInt32(row.Attribute("RowHeight").Value);
                    // With bodyHeightt 500, headerHeight 100 and rows of 150, page one takes 150
                    // and then 300, which is at most 400. The third row would make 450, so it
                    // opens page 2 with a total of 150, and later pages use the full 500.
                    if (((pageType.Equals(1) || pageType.Equals(3)) && pageCnt.Equals(1)))//for main report one page header will be printed,so by subtracting header height from body height
                    {
                        if (bodyHeightt - headerHeight >= bodyRowsTotal + rowHeight)
                        {
                            bodyRowsTotal += rowHeight;
                        }
                        else
                        {
                            // The total is reset before the row is added, so the overflowing row
                            // opens the new page. A row taller than a whole page still counts as
                            // just one page.
                            bodyRowsTotal = 0;
                            pageCnt++;
                            bodyRowsTotal += rowHeight;
                        }
                    }
                    else//for sub report bodies
                    {
                        if (bodyHeightt >= bodyRowsTotal + rowHeight)
                        {
                            bodyRowsTotal += rowHeight;
                        }
                        else
                        {
                            bodyRowsTotal = 0;
                            pageCnt++;
                            bodyRowsTotal += rowHeight;
                        }
                    }
                }
                #endregion
            }
            // For pageType 2, one page is added when the space left on the last page is smaller
            // than the footer. A zero footer never adds a page.
            if (pageType.Equals(2))//bottom type details
            {
                if (footerHeight != 0 && bodyHeightt - bodyRowsTotal < footerHeight)
                {
                    pageCnt++;
                }
            }
            else if (pageType.Equals(3))//right and left : ,so no need of checking the details zero height footer
            {
                if (footerHeight != 0)
                {
                    // On a single page the header is subtracted as well. With bodyHeightt 500,
                    // header 100, rows totalling 350 and footer 80, the remaining 50 is less than
                    // 80, which gives 2 pages.
                    if (pageCnt.Equals(1) && bodyHeightt - headerHeight - bodyRowsTotal < footerHeight)
                        pageCnt++;
                    else if (bodyHeightt - bodyRowsTotal < footerHeight)
                        pageCnt++;
                }
            }
            return pageCnt;
        }
        public void PrintPageTotals(PrintableBodyColumnPropertiesData colData, string pageTotal, XElement xele, int colindex, int columnsCount, Grid bodypanel,
            double rowHeight,bool isBrFD)
        {
            // Column indexes at or beyond columnsCount are ignored without any output.
            if (colindex < columnsCount)
            {
                MyPrintableLabel printableLabel;
                // Any positive DoNotPrintBodyBorderLines value removes all border values.
                // Otherwise the first column gets an extra border value only when isBrFD is true.
                if (xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    printableLabel = new MyPrintableLabel(0, 0, 0, 0);
                }
                else
                {
                    if (colindex == 0 & isBrFD) printableLabel = new MyPrintableLabel(1, 0, 1, 0);
                    else printableLabel = new MyPrintableLabel(0, 0, 1, 0);
                }
                printableLabel.FontWeight = FontWeights.Bold;
                SetLableBorder(printableLabel, rowHeight);

                // The label goes into the grid's current last row, so the caller must add that row
                // before this call.
                printableLabel.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                printableLabel.SetValue(Grid.ColumnProperty, colindex);
                bool isDecimal = false;
                Decimal decvalue;
                // TryParse uses the current culture. A parsed value is reformatted through the
                // column's decimal-place settings only when colData is present. Any other text is
                // shown as given, with word wrap.
                isDecimal = Decimal.TryParse(pageTotal, out decvalue);

                BodyPropertiesHelper helper = new BodyPropertiesHelper();
                if (colData != null & isDecimal)
                {
                    helper.SetDecimalPlacesForBodyColumnValues(colData, decvalue.ToString(), printableLabel);
                }
                else
                {
                    SetLabelWordWrapContent(printableLabel, pageTotal);
                }
                // Alignment is applied on both the decimal path and the text path.
                helper.SetAlignmentForBodyColumnValues(colData, printableLabel);
                SetRowMargin(printableLabel, rowHeight);
                bodypanel.Children.Add(printableLabel);
            }
        }
    }
}
