using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using IxneTor;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ValdaVio.Helper;

namespace ValdaVio
{
    /// <summary>
    /// The page step of the print worker: the filled design is laid out page by page (header
    /// group boxes, bodies, footer group boxes, through the page builders of the other pieces),
    /// the pages go into one FixedDocument, and that is printed, previewed or saved as PDF.
    /// </summary>
    public partial class PrintWorkerNewForSyraTo
    {
        private static readonly string[] copyNames = { "Original", "Duplicate", "Triplicate", "Quadruplicate" };

        /// <summary>
        /// Lays out every page of the filled design and sends the pages on: to a PDF file for
        /// e-mail (_emailPrintHelper), and to the printer (defaultPrinter, or else the default
        /// one) unless the design is only mailed; with showPrintPreview or the design's
        /// ShowPrintPreview the pages are shown in a preview window instead, which can print them.
        /// </summary>
        private void PrintHelper(XElement designXEle, int bodyRowsCount, double bodyTop, bool showPrintPreview, int noOfCopies, string defaultPrinter)
        {
            rowsCountOfBody = bodyRowsCount;
            _printCanvasList.Clear();
            _printPageContentList.Clear();
            foreach (XElement printFormat in designXEle.Elements("PrintFormat"))
            {
                foreach (XElement page in printFormat.Elements())
                {
                    SetTotalPageProperties(page);
                    LayoutPages(page, bodyTop, noOfCopies);
                }
            }
            if (_printCanvasList.Count == 0)
                return;

            FixedDocument document = new FixedDocument();
            document.DocumentPaginator.PageSize = new Size(printPageWidth, printPageHeight);
            foreach (PrintableCanvas canvas in _printCanvasList)
            {
                FixedPage fixedPage = new FixedPage();
                fixedPage.Width = printPageWidth;
                fixedPage.Height = printPageHeight;
                fixedPage.Children.Add(canvas);
                PageContent pageContent = new PageContent();
                ((IAddChild)pageContent).AddChild(fixedPage);
                _printPageContentList.Add(pageContent);
                document.Pages.Add(pageContent);
            }

            if (_emailPrintHelper)
            {
                SaveAsPdf(document);
            }
            if (!_emailPrintHelper || _printSelect)
            {
                if (showPrintPreview || _pagePropertiesData.ShowPrintPreview == 1)
                {
                    Window previewWindow = new Window();
                    previewWindow.Title = "Print Preview";
                    previewWindow.WindowState = WindowState.Maximized;
                    previewWindow.Content = new DocumentViewer() { Document = document };
                    previewWindow.ShowDialog();
                }
                else
                {
                    PrintDialog printDialog = new PrintDialog();
                    if (!string.IsNullOrEmpty(defaultPrinter))
                    {
                        try
                        {
                            printDialog.PrintQueue = new LocalPrintServer().GetPrintQueue(defaultPrinter);
                        }
                        catch (PrintQueueException)
                        {
                            // A printer that is not installed here leaves the default printer.
                        }
                    }
                    printDialog.PrintTicket.PageOrientation = printPageWidth > printPageHeight ? PageOrientation.Landscape : PageOrientation.Portrait;
                    printDialog.PrintDocument(document.DocumentPaginator, string.IsNullOrEmpty(_emailVoucherNo) ? "Print" : _emailVoucherNo);
                }
            }
        }

        /// <summary>
        /// One page canvas after another (LayoutPage) until every body row and footer label is
        /// printed; where the design prints two copies in the same page, each page holds the
        /// page twice.
        /// </summary>
        private void LayoutPages(XElement page, double bodyTop, int noOfCopies)
        {
            _contentXEle = page;
            _headerXElement = page.Element("Header");
            _footerXElement = page.Element("Footer");
            int fixedBody = _pagePropertiesData.FixedBody;
            int headerOnce = _pagePropertiesData.ShouldNotPrintHeaderOnEveryPage;
            int footerEveryPage = _pagePropertiesData.FooterShouldPrintOnEveryPage;

            List<XElement> bodies = page.Elements().Where(x => x.Name.LocalName.StartsWith("Body") && x.Element("Rows") != null).ToList();
            List<XElement> headerBoxes = _headerXElement != null ? _headerXElement.Elements().ToList() : new List<XElement>();
            List<XElement> footerBoxes = _footerXElement != null ? _footerXElement.Elements().ToList() : new List<XElement>();

            double footerHeight = 0;
            if (footerBoxes.Count > 0)
            {
                footerHeight = footerBoxes.Max(x => GetDoubleAttribute(x, "Top", 0) + GetDoubleAttribute(x, "Height", 0)) - footerBoxes.Min(x => GetDoubleAttribute(x, "Top", 0));
            }
            noOfPagesCount = GetPagesCount(page, bodies, fixedBody, headerOnce, footerEveryPage, bodyTop, footerHeight);

            // The page totals of the bodies that print them (the columns PageTotalValues names)
            // start from zero.
            foreach (XElement body in bodies.Where(x => GetAttributeValue(x, "PrintPageTotals") == "1"))
            {
                foreach (string name in GetAttributeValue(body, "PageTotalValues").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    printPageTotalsList[name] = 0;
                }
            }

            // Header labels are moved on pages after the first; each page starts from their
            // designed places.
            Dictionary<XAttribute, string> designedTops = headerBoxes.Elements().Where(x => x.Attribute("Top") != null).ToDictionary(x => x.Attribute("Top"), x => x.Attribute("Top").Value);

            double footerNextPage = 0;
            int pageNo = 0;
            while (true)
            {
                pageNo++;
                int leftBefore = GetLeftToPrintCount(bodies, footerBoxes);
                PrintableCanvas pageCanvas = new PrintableCanvas();
                pageCanvas.Width = printPageWidth;
                pageCanvas.Height = printPageHeight;

                if (_pagePropertiesData.PrintTwoCopiesInTheSamePage == 1)
                {
                    // The second copy is the same page again, from the same state, in the lower
                    // half of the sheet (or the right half, printing horizontally).
                    Dictionary<XElement, string> printedMarks = page.Descendants().ToDictionary(x => x, x => x.Attribute("IsPrinted") != null ? x.Attribute("IsPrinted").Value : null);
                    Dictionary<string, decimal> pageTotals = new Dictionary<string, decimal>(printPageTotalsList);
                    List<string> nextBodyPlaces = bodiesList.Select(x => x.NextBodyPlace).ToList();
                    double footerNextPageBefore = footerNextPage;
                    LayoutPage(page, pageCanvas, pageNo, bodies, headerBoxes, footerBoxes, designedTops, footerHeight, noOfCopies, ref footerNextPage);

                    foreach (var printedMark in printedMarks)
                    {
                        printedMark.Key.SetAttributeValue("IsPrinted", printedMark.Value);
                    }
                    printPageTotalsList = pageTotals;
                    for (int i = 0; i < nextBodyPlaces.Count; i++)
                    {
                        bodiesList[i].NextBodyPlace = nextBodyPlaces[i];
                    }
                    footerNextPage = footerNextPageBefore;
                    PrintableCanvas secondCopy = new PrintableCanvas();
                    secondCopy.Width = printPageWidth;
                    secondCopy.Height = printPageHeight;
                    LayoutPage(page, secondCopy, pageNo, bodies, headerBoxes, footerBoxes, designedTops, footerHeight, noOfCopies, ref footerNextPage);
                    secondCopy.RenderTransform = _pagePropertiesData.HorizontalPrinting == 1 ? new TranslateTransform(printPageWidth / 2, 0) : new TranslateTransform(0, printPageHeight / 2);
                    pageCanvas.Children.Add(secondCopy);
                }
                else
                {
                    LayoutPage(page, pageCanvas, pageNo, bodies, headerBoxes, footerBoxes, designedTops, footerHeight, noOfCopies, ref footerNextPage);
                }
                bool rowsLeft = bodies.Any(x => GetUnPrintedRowsList(x.Element("Rows")).Count > 0);

                _printCanvasList.Add(pageCanvas);
                int leftAfter = GetLeftToPrintCount(bodies, footerBoxes);
                bool footerLeft = footerEveryPage == 0 && footerBoxes.Elements().Any(IsNotPrinted);
                if (!rowsLeft && !footerLeft)
                    break;
                // Nothing more fits on an empty page (a row or label higher than the page): the
                // rest is left out rather than giving blank pages without end.
                if (leftAfter == leftBefore)
                    break;
            }
        }

        /// <summary>
        /// One page: the header group boxes (on the first page only where the design says so)
        /// and images, the bodies (each from where the last page stopped) and the footer (on every
        /// page or after the last row; a footer that does not fit goes on to the next page).
        /// </summary>
        private void LayoutPage(XElement page, Canvas panel, int pageNo, List<XElement> bodies, List<XElement> headerBoxes, List<XElement> footerBoxes,
            Dictionary<XAttribute, string> designedTops, double footerHeight, int noOfCopies, ref double footerNextPage)
        {
            int fixedBody = _pagePropertiesData.FixedBody;
            int headerOnce = _pagePropertiesData.ShouldNotPrintHeaderOnEveryPage;
            int footerEveryPage = _pagePropertiesData.FooterShouldPrintOnEveryPage;

            foreach (var designedTop in designedTops)
            {
                designedTop.Key.Value = designedTop.Value;
            }
            finalNextPostion = (pageNo > 1 && fixedBody == 0) ? pagetopMargin : 0;
            bool printHeader = pageNo == 1 || headerOnce == 0;
            if (printHeader)
            {
                int headerNo = 0;
                foreach (XElement headerBox in headerBoxes)
                {
                    headerNo++;
                    double headerBoxTop;
                    if (_pagePropertiesData.MultipleHeader == 1)
                    {
                        // Multiple headers follow one another down the page.
                        if (!HeaderValidation(finalNextPostion, printPageHeight, headerBox))
                            continue;
                        if (headerBoxes.All(x => x.Attribute("Position") != null) && !ValidateElements(headerBoxes, headerBox))
                            continue;
                        panel = PrintGroupBoxForMH(headerBox, panel, out headerBoxTop, pageNo);
                    }
                    else
                    {
                        // A header stays at its designed place on every page.
                        if (headerBox.Attribute("HeaderNo") == null)
                            headerBox.SetAttributeValue("HeaderNo", headerNo);
                        headerBoxTop = GetDoubleAttribute(headerBox, "Top", 0);
                        finalNextPostion = headerBoxTop;
                        PrintGroupBox(headerBox, panel);
                    }
                    panel = GetHeaderPrintablePanelForMH(headerBox, panel, headerOnce, pageNo, headerBoxTop);
                }
                if (page.Element("Image") != null)
                {
                    panel = GetImagePrintablePanel(page.Element("Image"), panel);
                }
            }

            double footerTop = 0;
            bool multipleBodies = bodies.Count > 1 || _pagePropertiesData.MultipleBodyAndFooter == 1;
            int bodyNo = 0;
            foreach (XElement body in bodies)
            {
                bodyNo++;
                int itemsCount = GetUnPrintedRowsList(body.Element("Rows")).Count;
                if (itemsCount == 0 && pageNo > 1)
                    continue;
                double bodyFooterTop;
                if (multipleBodies)
                {
                    int number;
                    if (!int.TryParse(body.Name.LocalName.Substring(4), out number))
                        number = bodyNo;
                    if (!ValidateBodyElementsForMH(page, number, fixedBody, body))
                        continue;
                    panel = GetBodyPrintablePanelForMBD(body, panel, fixedBody, 0, headerOnce, footerEveryPage, footerHeight, itemsCount, out bodyFooterTop, noOfPagesCount, pageNo, printPageHeight, page, number);
                }
                else
                {
                    panel = GetBodyPrintablePanel(body, panel, fixedBody, 0, headerOnce, footerEveryPage, footerHeight, itemsCount, out bodyFooterTop, noOfPagesCount, pageNo, printPageHeight);
                }
                footerTop = Math.Max(footerTop, bodyFooterTop);
            }
            bool rowsLeft = bodies.Any(x => GetUnPrintedRowsList(x.Element("Rows")).Count > 0);

            if (footerBoxes.Count > 0 && (footerEveryPage > 0 || !rowsLeft))
            {
                if (fixedBody > 0)
                {
                    foreach (XElement footerBox in footerBoxes)
                    {
                        PrintGroupBox(footerBox, panel);
                        panel = GetFooterPrintablePanelForFixedBody(footerBox, panel, fixedBody, GetDoubleAttribute(footerBox, "Top", 0), footerEveryPage, noOfCopies, pageNo);
                        foreach (XElement label in footerBox.Elements())
                        {
                            label.SetAttributeValue("IsPrinted", "1");
                        }
                    }
                }
                else
                {
                    // Only the group boxes with labels still to print go on this page; their
                    // printed marks are carried back to the design.
                    List<XElement> boxes = footerBoxes.Where(x => footerEveryPage > 0 || x.Elements().Any(IsNotPrinted)).ToList();
                    List<XElement> pageBoxes = boxes.Select(x => new XElement(x)).ToList();
                    if (pageBoxes.Count > 0)
                    {
                        double footerStart = footerNextPage > 0 ? pagetopMargin : (printFooterOnLastPageWhereFooterDesigned == 1 ? 0 : footerTop);
                        panel = GetFooterPrintablePanelForNotFixedBody(new XElement("Footer", pageBoxes), panel, fixedBody, footerStart, footerEveryPage, out footerNextPage, noOfCopies, pageNo, printPageHeight);
                        for (int i = 0; i < boxes.Count; i++)
                        {
                            List<XElement> labels = boxes[i].Elements().ToList();
                            List<XElement> pageLabels = pageBoxes[i].Elements().ToList();
                            for (int j = 0; j < labels.Count && j < pageLabels.Count; j++)
                            {
                                if (pageLabels[j].Attribute("IsPrinted") != null)
                                    labels[j].SetAttributeValue("IsPrinted", pageLabels[j].Attribute("IsPrinted").Value);
                            }
                        }
                    }
                }
            }
        }

        private static bool IsNotPrinted(XElement xele)
        {
            return xele.Attribute("IsPrinted") == null || xele.Attribute("IsPrinted").Value != "1";
        }

        private int GetLeftToPrintCount(List<XElement> bodies, List<XElement> footerBoxes)
        {
            return bodies.Sum(x => GetUnPrintedRowsList(x.Element("Rows")).Count) + footerBoxes.Elements().Count(IsNotPrinted);
        }

        /// <summary>
        /// The pages the bodies' rows take (the NoOfPages page item): the rows' heights in the
        /// body height of a fixed body, or else in the page below the header (on the first page
        /// only where the header prints once) and above a footer that prints on every page.
        /// </summary>
        private int GetPagesCount(XElement page, List<XElement> bodies, int fixedBody, int headerOnce, int footerEveryPage, double bodyTop, double footerHeight)
        {
            if (bodies.Count == 0)
                return 1;
            // Rows without a height of their own are counted in Body1's row height.
            if (page.Element("Body1") == null && bodies.Elements("Rows").Elements().Any(x => x.Attribute("RowHeight") == null || string.IsNullOrEmpty(x.Attribute("RowHeight").Value)))
            {
                double rowHeight = GetDoubleAttribute(bodies[0], "RowHeight", 25) + 2 * rowMargin;
                foreach (XElement row in bodies.Elements("Rows").Elements().Where(x => x.Attribute("RowHeight") == null || string.IsNullOrEmpty(x.Attribute("RowHeight").Value)))
                {
                    row.SetAttributeValue("RowHeight", rowHeight.ToString());
                }
            }
            double columnHeaderHeight = GetDoubleAttribute(bodies[0], "ColumnHeaderHeight", 25);
            if (fixedBody > 0)
            {
                return GetTotalPageCounts(page, GetDoubleAttribute(bodies[0], "Height", printPageHeight) - columnHeaderHeight, 0, 0, 0);
            }
            double bodyHeight = printPageHeight - pagetopMargin - columnHeaderHeight;
            int pageType;
            if (headerOnce > 0)
            {
                pageType = footerEveryPage > 0 ? 1 : 3;
            }
            else
            {
                bodyHeight = bodyHeight - bodyTop;
                pageType = footerEveryPage > 0 ? 0 : 2;
            }
            if (footerEveryPage > 0)
                bodyHeight = bodyHeight - footerHeight;
            return GetTotalPageCounts(page, bodyHeight, bodyTop, footerHeight, pageType);
        }

        /// <summary>
        /// The pages as one PDF file in the temp folder, named by the voucher number (with the
        /// date and time where _enableDateExt) and protected by the soft copy passwords where the
        /// design asks for them; its path goes on _emailFilePathsList for the mail.
        /// </summary>
        private void SaveAsPdf(FixedDocument document)
        {
            Size pageSize = new Size(printPageWidth, printPageHeight);
            using (PdfDocument pdfDocument = new PdfDocument())
            {
                foreach (PageContent pageContent in document.Pages)
                {
                    FixedPage fixedPage = pageContent.GetPageRoot(false);
                    fixedPage.Measure(pageSize);
                    fixedPage.Arrange(new Rect(pageSize));
                    fixedPage.UpdateLayout();
                    RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(printPageWidth * 2), (int)Math.Ceiling(printPageHeight * 2), 192, 192, PixelFormats.Pbgra32);
                    bitmap.Render(fixedPage);
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));
                    using (MemoryStream stream = new MemoryStream())
                    {
                        encoder.Save(stream);
                        stream.Position = 0;
                        PdfPage pdfPage = pdfDocument.AddPage();
                        pdfPage.Width = XUnit.FromPoint(printPageWidth * 72 / 96);
                        pdfPage.Height = XUnit.FromPoint(printPageHeight * 72 / 96);
                        using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                        using (XImage image = XImage.FromStream(stream))
                        {
                            graphics.DrawImage(image, 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
                        }
                    }
                }
                if (_pagePropertiesData.PwdForSC == 1 && (!string.IsNullOrEmpty(_userPwd) || !string.IsNullOrEmpty(_ownerPwd)))
                {
                    pdfDocument.SecuritySettings.UserPassword = _userPwd;
                    pdfDocument.SecuritySettings.OwnerPassword = _ownerPwd;
                }
                string fileName = string.IsNullOrEmpty(_emailVoucherNo) ? "Print" : _emailVoucherNo;
                if (_enableDateExt)
                    fileName = fileName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                foreach (char c in Path.GetInvalidFileNameChars())
                {
                    fileName = fileName.Replace(c, '-');
                }
                string filePath = Path.Combine(Path.GetTempPath(), fileName + ".pdf");
                pdfDocument.Save(filePath);
                _emailFilePathsList.Add(filePath);
            }
        }

        /// <summary>
        /// The company information that a CompanyInfo item names in its Title, from the company
        /// data given to UpdatePrintXML (an attribute or an element of that name); empty when
        /// there is none.
        /// </summary>
        private string GetCompanyInfoDataValues(XElement xele)
        {
            string title = GetAttributeValue(xele, "Title");
            if (companyInfoXEle == null || string.IsNullOrEmpty(title))
                return string.Empty;
            foreach (XElement data in companyInfoXEle.DescendantsAndSelf())
            {
                if (data.Attribute(title) != null)
                    return data.Attribute(title).Value;
            }
            XElement element = companyInfoXEle.DescendantsAndSelf(title).FirstOrDefault();
            return element != null ? element.Value : string.Empty;
        }

        /// <summary>
        /// A CompanyInfo label of the header, its value between its prefix and suffix; where the
        /// header prints on the first page only, the label too.
        /// </summary>
        private Canvas SetCompanyInfoDataToLabel(XElement xele, Canvas panel, int shouldNotPrintHeaderOnEveryPage)
        {
            if (shouldNotPrintHeaderOnEveryPage > 0)
            {
                if (!IsNotPrinted(xele))
                    return panel;
                xele.SetAttributeValue("IsPrinted", "1");
            }
            XElement labelXEle = new XElement(xele);
            labelXEle.SetAttributeValue("Value", GetAttributeValue(xele, "Prefix") + GetAttributeValue(xele, "Value") + GetAttributeValue(xele, "Suffix"));
            panel.Children.Add(new MyPrintableLabel(labelXEle, "Value"));
            return panel;
        }

        /// <summary>
        /// A page item (its Title: PageNo, NoOfPages, PrintDate, PrintTime, UserName,
        /// OriginalDuplicate or RowCountOfBody) as a label with its value for this page.
        /// </summary>
        private Canvas GetPateItemPrintablePanel(XElement xele, Canvas panel, int pageNo)
        {
            GetPateItemPrintablePanelForFooter(xele, pageNo);
            panel.Children.Add(new MyPrintableLabel(xele, "Value"));
            return panel;
        }

        /// <summary>
        /// Writes the page item's value for this page into its Value, between its prefix and
        /// suffix; the footer prints it with its other labels.
        /// </summary>
        private void GetPateItemPrintablePanelForFooter(XElement xele, int pageNo)
        {
            string value;
            string dateFormat = GetAttributeValue(xele, "DateFormat");
            switch (GetAttributeValue(xele, "Title"))
            {
                case "PageNo":
                    value = pageNo.ToString();
                    break;
                case "NoOfPages":
                    value = noOfPagesCount.ToString();
                    break;
                case "PrintDate":
                    value = DateTime.Now.ToString(string.IsNullOrEmpty(dateFormat) ? "dd/MM/yyyy" : dateFormat);
                    break;
                case "PrintTime":
                    value = DateTime.Now.ToString("hh:mm tt");
                    break;
                case "UserName":
                    value = TalleTor.Constants.LoginUserSession._userName;
                    break;
                case "OriginalDuplicate":
                    value = _currentPagePrintingNo < copyNames.Length ? copyNames[_currentPagePrintingNo] : "Copy";
                    break;
                case "RowCountOfBody":
                    value = rowsCountOfBody.ToString();
                    break;
                default:
                    return;
            }
            xele.SetAttributeValue("Value", GetAttributeValue(xele, "Prefix") + value + GetAttributeValue(xele, "Suffix"));
        }

        /// <summary>
        /// The border of a group box at its designed place.
        /// </summary>
        private void PrintGroupBox(XElement groupBoxXEle, Canvas panel)
        {
            PrintGroupBoxForFooterIfNotFixedBody(groupBoxXEle, GetDoubleAttribute(groupBoxXEle, "Top", 0), panel);
        }

        /// <summary>
        /// The border of a footer group box at top, where the footer follows the body's rows.
        /// </summary>
        private void PrintGroupBoxForFooterIfNotFixedBody(XElement groupBoxXEle, double top, Canvas panel)
        {
            MyPrintableLabel groupBox = new MyPrintableLabel(GetDoubleAttribute(groupBoxXEle, "BLLeft", 0), GetDoubleAttribute(groupBoxXEle, "BLTop", 0),
                GetDoubleAttribute(groupBoxXEle, "BLRight", 0), GetDoubleAttribute(groupBoxXEle, "BLBottom", 0));
            Canvas.SetLeft(groupBox, GetDoubleAttribute(groupBoxXEle, "Left", 0));
            Canvas.SetTop(groupBox, top);
            double width = GetDoubleAttribute(groupBoxXEle, "Width", 0);
            double height = GetDoubleAttribute(groupBoxXEle, "Height", 0);
            if (width > 0)
                groupBox.Width = width;
            if (height > 0)
                groupBox.Height = height;
            panel.Children.Add(groupBox);
        }

        /// <summary>
        /// The barcode settings of a barcode field, as the designer saves them
        /// (BarcodeImageProparties).
        /// </summary>
        private BarcodeImagePropertiesData GetBarcodeImagePropertiesData(XElement xele)
        {
            BarcodeImagePropertiesData data = new BarcodeImagePropertiesData();
            data.Data = GetAttributeValue(xele, "Data");
            data.Member = GetAttributeValue(xele, "Member").Trim();
            data.EncodeType = GetAttributeValue(xele, "EncodeType");
            data.BarcodeWidth = GetIntAttribute(xele, "BarcodeWidth");
            data.BarcodeHeight = GetIntAttribute(xele, "BarcodeHeight");
            data.IncludeLabel = GetIntAttribute(xele, "IncludeLabel");
            data.BarcodeAlignment = GetAttributeValue(xele, "BarcodeAlignment");
            data.LableSize = GetIntAttribute(xele, "LableSize");
            data.LableFontStyle = GetAttributeValue(xele, "LableFontStyle");
            data.LableFontType = GetAttributeValue(xele, "LableFontType");
            data.LableAlignment = GetAttributeValue(xele, "LableAlignment");
            data.IsBarcodeProperty = GetIntAttribute(xele, "IsBarcodeProperty");
            data.RowWiseGap = GetIntAttribute(xele, "RowWiseGap");
            data.ColumnWiseGap = GetIntAttribute(xele, "ColumnWiseGap");
            return data;
        }

        /// <summary>
        /// The barcode of a barcode field: its member's value in dataObject, encoded as the field's
        /// settings say, at the field's place. Where designedFooterTop is given, the field keeps
        /// its place within its group box (totalFooterXEle) and the box starts there.
        /// </summary>
        private Canvas GetBarcodeImage(XElement xdata, object dataObject, Canvas panel, XElement totalFooterXEle, double designedFooterTop = 0)
        {
            BarcodeImagePropertiesData barcodeProperties = null;
            foreach (XElement xele in xdata.Elements())
            {
                barcodeProperties = GetBarcodeImagePropertiesData(xele);
            }
            if (barcodeProperties == null || dataObject == null || barcodeProperties.IsBarcodeProperty != 0)
                return panel;
            string barcodeText = new PrintWorkerNew().GetPropertyValue(dataObject, barcodeProperties.Member);
            if (string.IsNullOrEmpty(barcodeText))
                return panel;
            System.Windows.Controls.Image image = new BodyPropertiesHelper().GetBarcodeImage(barcodeProperties, barcodeText);
            if (image == null)
                return panel;

            leftoffsetForBarcodeImage = GetDoubleAttribute(xdata, "Left", 0);
            topoffsetForBarcodeImage = GetDoubleAttribute(xdata, "Top", 0);
            if (designedFooterTop > 0 && totalFooterXEle != null && totalFooterXEle.Attribute("Top") != null)
            {
                topoffsetForBarcodeImage = designedFooterTop + topoffsetForBarcodeImage - GetDoubleAttribute(totalFooterXEle, "Top", 0);
            }
            image.RenderTransform = new TranslateTransform(leftoffsetForBarcodeImage, topoffsetForBarcodeImage);
            panel.Children.Add(image);
            return panel;
        }

        /// <summary>
        /// A barcode field of the header, of the footer object where it is a footer field, else of
        /// the header object.
        /// </summary>
        private Canvas PrintHeaderBarcodeImage(XElement xdata, Canvas panel, XElement headerBoxXEle)
        {
            object dataObject = GetAttributeValue(xdata, "IsFooterTitle") == "1" ? _footerObject : _headerObject;
            return GetBarcodeImage(xdata, dataObject, panel, headerBoxXEle);
        }
    }
}
