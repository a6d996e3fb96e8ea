/*
 * Builds the printable body of a page as a WPF Grid and fills a footer Canvas, all driven by XML
 * layout elements and XML data rows. GetBoadyHeader runs first: it adds one header row and one
 * column per visible column element, and it returns through its out parameter the column property
 * list. EveryColumnDataAddedToALabelToPrinting then reads that list once per data attribute to
 * pick wrapping, image or plain text content. The shared rowMargin field sets the label and
 * TextBlock margins. _pagePropertiesData controls how the header is drawn, and _footerObject or
 * _headerObject is the source that footer barcodes are read from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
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
        /// Adds one cell label for a single data attribute to the last row of bodypanel, so the
        /// caller must add that row's RowDefinition first. The label is built from border flags,
        /// then given font styles, border and bold settings, content and extra properties, then
        /// margins, and only then added to the grid. columnDataList is expected to be the list that
        /// GetBoadyHeader produced for the same columns.
        /// </summary>
        public void EveryColumnDataAddedToALabelToPrinting(XElement xdata, XElement xele, XAttribute att, int colindex,
            int columnsCount, Grid bodypanel, string key, List<PrintableBodyColumnPropertiesData> columnDataList, double rowHeight, bool isLastrow)
        {
            // Attributes past the column count add nothing, so surplus data attributes on a row
            // are silently dropped.
            if (colindex < columnsCount)
            {
                double leftb = 0;
                // The first number passed to the label constructor is 1 only for the row's first
                // attribute; every later attribute passes 0.
                if (att.PreviousAttribute == null)
                {
                    leftb = 1;
                }
                MyPrintableLabel lbl;
                // A positive DoNotPrintBodyBorderLines on the layout element, or being on the last
                // row, makes all four constructor numbers zero. Otherwise the label gets leftb, 0,
                // 1, 0.
                if (xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    lbl = new MyPrintableLabel(0, 0, 0, 0);
                }
                else
                {
                    if (!isLastrow)
                        lbl = new MyPrintableLabel(leftb, 0, 1, 0);
                    else
                        lbl = new MyPrintableLabel(0, 0, 0, 0);
                }

                // A non-empty key together with a GroupId attribute on the data row selects
                // subtotal font styles. Every other case takes the body font style of the matching
                // Columns entry, or null when none matches.
                if (!string.IsNullOrEmpty(key))
                {
                    if (xdata.Attribute("GroupId") != null)
                    {
                        // Rows whose GroupId is "3", when ProductVariantWisePrinting is positive,
                        // replace the label with one that passes 0, 1, 0, 1 and add 25 to the row
                        // height. For example, a rowHeight of 20 becomes 45 before it reaches
                        // SetLableBorder and SetRowMargin.
                        if (xele.Attribute("ProductVariantWisePrinting") != null && Convert.ToInt32(xele.Attribute("ProductVariantWisePrinting").Value) > 0)
                        {
                            if (xdata.Attribute("GroupId").Value.Equals("3"))
                            {
                                lbl = new MyPrintableLabel(0, 1, 0, 1);
                                rowHeight += 25;
                            }
                        }
                        new PrintWorkerNew().GetSubTotalsFontStyles(xele, lbl);
                    }
                    else
                    {
                        // The Columns child of the layout is matched to the data attribute by
                        // comparing each column's Name attribute with the attribute's local name.
                        List<XElement> list = xele.Elements("Columns").Elements().ToList().Where(x => x.Attribute("Name").Value.Equals(att.Name.LocalName)).ToList();
                        if (list != null && list.Count > 0)
                            new PrintWorkerNew().GetFontStylesOfBody(xele, list[0], lbl);
                        else new PrintWorkerNew().GetFontStylesOfBody(xele, null, lbl);
                    }
                }
                else
                {
                    List<XElement> list = xele.Elements("Columns").Elements().ToList().Where(x => x.Attribute("Name").Value.Equals(att.Name.LocalName)).ToList();
                    if (list != null && list.Count > 0)
                        new PrintWorkerNew().GetFontStylesOfBody(xele, list[0], lbl);
                    else new PrintWorkerNew().GetFontStylesOfBody(xele, null, lbl);
                }

                // This runs after font styling and after any GroupId "3" height change, so the
                // border uses the adjusted rowHeight.
                SetLableBorder(lbl, rowHeight);

                // The cell is made bold only if its matching column has IsValid "1" and a
                // DepBinding attribute. That DepBinding names another attribute on the same data
                // row, and the cell is bold when that attribute's value is exactly "1".
                if (xdata != null)
                {
                    List<XElement> list = xele.Elements("Columns").Elements().ToList().Where(x => x.Attribute("Name").Value.Equals(att.Name.LocalName)).ToList();
                    if (list != null && list.Count > 0)
                    {
                        if (list[0].Attribute("IsValid") != null)
                        {
                            if (list[0].Attribute("IsValid").Value == "1")
                            {
                                if (list[0].Attribute("DepBinding") != null)
                                {
                                    string attKey = list[0].Attribute("DepBinding").Value;
                                    if (xdata.Attribute(attKey) != null)
                                    {
                                        string value = xdata.Attribute(attKey).Value;
                                        if (!string.IsNullOrEmpty(value))
                                        {
                                            if (value == "1")
                                            {
                                                lbl.FontWeight = FontWeights.Bold;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                // The row index is the last RowDefinition, which is why the caller adds the row
                // before filling its cells.
                lbl.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                lbl.SetValue(Grid.ColumnProperty, colindex);

                // Column data is matched by Name, which GetPrintableBodyColumnsData copies from
                // the column Title. Data attribute names must therefore equal column titles, or
                // the cell falls back to plain text content.
                List<PrintableBodyColumnPropertiesData> bodyColumnData = columnDataList.Where
                    (x => x.Name.Equals(att.Name.ToString())).ToList();

                if (bodyColumnData != null && bodyColumnData.Count > 0)
                {
                    // WordWrap 1 takes precedence over image handling, so a wrapping column shows
                    // even an image path as text.
                    if (bodyColumnData[0].WordWrap == 1)
                    {
                        SetLabelWordWrapContent(lbl, att.Value.ToString());
                    }
                    else
                    {
                        // An attribute named ImagePath, or a column typed "Image", shows a
                        // PrintableImage loaded from the path. If the file does not exist, no
                        // content is set and the cell stays empty.
                        if (att.Name == "ImagePath")
                        {
                            if (att.Value != null)
                            {
                                if (File.Exists(att.Value))
                                {
                                    PrintableImage image = new PrintableImage(null);
                                    new Helper.ImagePrintablePanelHelper().ImageGettingProcess(att.Value, image);
                                    image.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                                    image.SetValue(Grid.ColumnProperty, colindex);
                                    lbl.Content = image;
                                }
                            }
                        }
                        else if (bodyColumnData[0].ColumnType == "Image")
                        {
                            if (att.Value != null)
                            {
                                if (File.Exists(att.Value))
                                {
                                    PrintableImage image = new PrintableImage(null);
                                    new Helper.ImagePrintablePanelHelper().ImageGettingProcess(att.Value, image);
                                    image.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                                    image.SetValue(Grid.ColumnProperty, colindex);
                                    lbl.Content = image;
                                }
                            }
                        }
                        else
                        {
                            SetLabelContent(lbl, att.Value);
                        }
                    }
                }
                else
                {
                    SetLabelContent(lbl, att.Value);
                }

                // Extra properties are applied after the content has been set. SetRowMargin runs
                // last, so the margin it sets replaces any margin applied before it.
                new BodyPropertiesHelper().SetAdditionalPropertiesOfBodyPrintableLabelByList(lbl, att, columnDataList, rowMargin);
                SetRowMargin(lbl, rowHeight);

                bodypanel.Children.Add(lbl);
            }
        }

        /// <summary>
        /// Wraps the value in a wrapping TextBlock whose top and bottom margins equal rowMargin,
        /// which lets long text grow the row height instead of being cut off.
        /// </summary>
        private void SetLabelWordWrapContent(Label lb, string value)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = value;
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.Margin = new Thickness(0, rowMargin, 0, rowMargin);
            lb.Content = textBlock;
        }
        /// <summary>
        /// Same as the wrapping variant but without TextWrapping, so the text stays on one line.
        /// </summary>
        private void SetLabelContent(Label lb, string value)
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = value;
            textBlock.Margin = new Thickness(0, rowMargin, 0, rowMargin);
            lb.Content = textBlock;
        }

        /// <summary>
        /// When rowMargin is 0 the label height is fixed to rowHeight. Otherwise the height is left
        /// to the content and only the top and bottom margins are set; for example, rowMargin 3
        /// gives Thickness(0, 3, 0, 3).
        /// </summary>
        private void SetRowMargin(MyPrintableLabel lbl, double rowHeight)
        {
            if (rowMargin == 0)
                lbl.Height = rowHeight;

            lbl.Margin = new Thickness(0, rowMargin, 0, rowMargin);

        }

        /// <summary>
        /// Creates a grid with a single header row and, for each visible column element in
        /// xcoldata, one column definition and one caption label. Every column it builds is also
        /// recorded in columnDataList, in the same order as the grid columns. The leftoffset and
        /// fixedBody parameters are not read here.
        /// </summary>
        public Grid GetBoadyHeader(XElement xeleForBorderLineOption, XElement xcoldata, double leftoffset, int pageNo, int fixedBody,
            out List<PrintableBodyColumnPropertiesData> columnDataList)
        {
            columnDataList = new List<PrintableBodyColumnPropertiesData>();

            Grid panel = new Grid();

            RowDefinition rd1 = new RowDefinition();
            panel.RowDefinitions.Add(rd1);

            foreach (XElement xele in xcoldata.Elements())
            {
                // A column without a Hide attribute is shown. With Hide present, it is shown only
                // when Hide is non-empty and not "1": Hide="0" shows, while Hide="1" and Hide=""
                // both hide.
                if (xele.Attribute("Hide") != null)
                {
                    if (!string.IsNullOrEmpty(xele.Attribute("Hide").Value) && xele.Attribute("Hide").Value != "1")
                    {
                        GetBodyHeaderFields(xele, columnDataList, panel, xeleForBorderLineOption, pageNo);
                    }
                }
                else
                {
                    GetBodyHeaderFields(xele, columnDataList, panel, xeleForBorderLineOption, pageNo);
                }
            }
            return panel;
        }


        /// <summary>
        /// Records the column's properties, adds a pixel-width grid column, and puts a header label
        /// in row 0 of that new column. The column definition must be added before the label so
        /// that ColumnDefinitions.Count - 1 points at it.
        /// </summary>
        private void GetBodyHeaderFields(XElement xele, List<PrintableBodyColumnPropertiesData> columnDataList,
            Grid mainGrid, XElement xeleForBorderLineOption, int pageNo)
        {
            PrintableBodyColumnPropertiesData pColData = GetPrintableBodyColumnsData(xele);
            columnDataList.Add(pColData);

            ColumnDefinition cd1n = new ColumnDefinition();
            double val;
            // If Width does not parse, val is left at 0 and the column gets zero pixel width.
            bool issucess = double.TryParse(xele.Attribute("Width").Value, out val);

            cd1n.Width = new GridLength(val, GridUnitType.Pixel);

            // The header height defaults to 25 unless the layout element gives ColumnHeaderHeight.
            double colHeaderHeight = 25;
            if (xeleForBorderLineOption.Attribute("ColumnHeaderHeight") != null)
            {
                colHeaderHeight = Convert.ToDouble(xeleForBorderLineOption.Attribute("ColumnHeaderHeight").Value);
            }
            mainGrid.ColumnDefinitions.Add(cd1n);

            Helper.MyBodyPrintableLabel lab;

            double leftb = 0;
            // The first number for the label is 1 only when the column element has no preceding
            // node, that is, for the first column.
            if (xele.PreviousNode == null)
            {
                leftb = 1;
            }
            // When MultipleBodyAndFooter is 1, the roll-print skip rule applies only to the layout
            // named Body1. Otherwise it applies to every body.
            if (_pagePropertiesData.MultipleBodyAndFooter == 1)
            {
                // In RollPrint mode with ShouldNotPrintHeaderOnEveryPage set, pages after the
                // first get a caption-less label that passes 0, 0, 0, 1 in place of the header.
                if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1 && xeleForBorderLineOption.Name.ToString() == "Body1")
                {
                    lab = new Helper.MyBodyPrintableLabel(0, 0, 0, 1);
                }
                else
                {
                    // The branches test DoNotPrintBodyHeader first, then
                    // DoNotPrintHeaderBorderLines, each paired with DoNotPrintBodyBorderLines. A
                    // branch is taken only when both of its attributes exist. For example,
                    // DoNotPrintBodyHeader="1" with no DoNotPrintBodyBorderLines attribute skips
                    // the first two branches.
                    if (xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader").Value) > 0
                        && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                    {
                        // With the header suppressed, the caption-less label passes all zeros when
                        // body border lines are off, and 0, 0, 0, 1 when they are on.
                        lab = new Helper.MyBodyPrintableLabel(0, 0, 0, 0);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader").Value) > 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(0, 0, 0, 1);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) > 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                    {
                        // These branches keep the Caption text at colHeaderHeight and only change
                        // the four numbers. If no pair of attributes matches, the final branch
                        // uses leftb, 1, 1, 1.
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", 0, 0, 0, 0, colHeaderHeight);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) > 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", 0, 0, 0, 1, colHeaderHeight);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) == 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", 0, 1, 0, 1, colHeaderHeight);
                    }
                    else
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", leftb, 1, 1, 1, colHeaderHeight);
                    }
                }
            }
            else
            {
                // Same selection as above without the Body1 restriction; every label it can
                // produce is identical to the Body1 variant's.
                if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" && pageNo > 1)
                {
                    lab = new Helper.MyBodyPrintableLabel(0, 0, 0, 1);
                }
                else
                {
                    if (xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader").Value) > 0
                        && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(0, 0, 0, 0);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader").Value) > 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(0, 0, 0, 1);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) > 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", 0, 0, 0, 0, colHeaderHeight);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) > 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", 0, 0, 0, 1, colHeaderHeight);
                    }
                    else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) == 0
                    && xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", 0, 1, 0, 1, colHeaderHeight);
                    }
                    else
                    {
                        lab = new Helper.MyBodyPrintableLabel(xele, "Caption", leftb, 1, 1, 1, colHeaderHeight);
                    }
                }
            }
            // The label goes into the column just added, in row 0, which is the only row the
            // header grid has.
            lab.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.Count - 1);
            lab.SetValue(Grid.RowProperty, 0);
            mainGrid.Children.Add(lab);
        }

        /// <summary>
        /// Copies the column element's attributes into a property object and fills in defaults
        /// where attributes are absent. Header and row fonts default to size 12, style Regular and
        /// Tahoma; other text fields stay unset and numeric ones keep their type defaults.
        /// </summary>
        private PrintableBodyColumnPropertiesData GetPrintableBodyColumnsData(XElement xele)
        {
            PrintableBodyColumnPropertiesData pColData = new PrintableBodyColumnPropertiesData();

            // Both Caption and Name come from Title. Name is the key that body cells later match
            // against data attribute names.
            pColData.Caption = xele.Attribute("Title").Value;
            pColData.Name = xele.Attribute("Title").Value;
            if (xele.Attribute("ColumnHeaderAlignment") != null)
            {
                pColData.ColumnHeaderAlignment = xele.Attribute("ColumnHeaderAlignment").Value;
            }
            if (xele.Attribute("Alignment") != null)
            {
                pColData.Alignment = xele.Attribute("Alignment").Value;
            }

            if (xele.Attribute("ColumnType") != null)
            {
                pColData.ColumnType = xele.Attribute("ColumnType").Value;
            }
            if (xele.Attribute("DecimalPlaces") != null)
            {
                pColData.DecimalPlaces = xele.Attribute("DecimalPlaces").Value;
            }
            if (xele.Attribute("ColumnFormat") != null)
            {
                pColData.ColumnFormat = xele.Attribute("ColumnFormat").Value;
            }

            pColData.FontSize = 12;
            if (xele.Attribute("FontSize") != null)
            {
                pColData.FontSize = Convert.ToDouble(xele.Attribute("FontSize").Value);
            }
            pColData.FontStyle = "Regular";
            if (xele.Attribute("FontStyle") != null)
            {
                pColData.FontStyle = xele.Attribute("FontStyle").Value;
            }
            pColData.FontType = "Tahoma";
            if (xele.Attribute("FontType") != null)
            {
                pColData.FontType = xele.Attribute("FontType").Value;
            }
            if (xele.Attribute("ColumnDataType") != null)
            {
                pColData.ColumnDataType = xele.Attribute("ColumnDataType").Value;
            }
            if (xele.Attribute("BandColumn") != null)
            {
                pColData.BandColumn = xele.Attribute("BandColumn").Value;
            }
            if (xele.Attribute("WordWrap") != null)
            {
                pColData.WordWrap = Convert.ToInt32(xele.Attribute("WordWrap").Value);
            }

            pColData.ColumnRowsFontSize = 12;
            if (xele.Attribute("ColumnRowsFontSize") != null)
            {
                pColData.ColumnRowsFontSize = Convert.ToDouble(xele.Attribute("ColumnRowsFontSize").Value);
            }
            pColData.ColumnRowsFontStyle = "Regular";
            if (xele.Attribute("ColumnRowsFontStyle") != null)
            {
                pColData.ColumnRowsFontStyle = xele.Attribute("ColumnRowsFontStyle").Value;
            }
            pColData.ColumnRowsFontType = "Tahoma";
            if (xele.Attribute("ColumnRowsFontType") != null)
            {
                pColData.ColumnRowsFontType = xele.Attribute("ColumnRowsFontType").Value;
            }
            if (xele.Attribute("Width") != null)
            {
                pColData.Width = Convert.ToDouble(xele.Attribute("Width").Value);
            }
            if (xele.Attribute("Hide") != null)
            {
                pColData.Hide = Convert.ToInt32(xele.Attribute("Hide").Value);
            }
            if (xele.Attribute("Prefix") != null)
            {
                pColData.Prefix = xele.Attribute("Prefix").Value;
            }
            if (xele.Attribute("Suffix") != null)
            {
                pColData.Suffix = xele.Attribute("Suffix").Value;
            }
            if (xele.Attribute("MultiLinePrint") != null)
            {
                pColData.MultiLinePrint = Convert.ToInt32(xele.Attribute("MultiLinePrint").Value);
            }
            return pColData;
        }

        /// <summary>
        /// Walks the footer elements in order and adds each one to the canvas, either as a barcode
        /// image or as a label read from its Value attribute. The panel may be replaced by the
        /// page-item and barcode helpers, so the returned canvas is the one to use. The noOfCopies
        /// and footerShouldPrintOnEveryPage parameters are not read here.
        /// </summary>
        public Canvas GetFooterPrintablePanelForFixedBody(XElement xele, Canvas panel, int fixedBody, Double footerStartPosition, int footerShouldPrintOnEveryPage, int noOfCopies, int pageNo)
        {
            foreach (var footers in xele.Elements())
            {
                // columnType stays empty when the element has no ColumnType, so such elements
                // always take the label path.
                var columnType = string.Empty;
                if (footers.Attribute("ColumnType") != null)
                {
                    columnType = footers.Attribute("ColumnType").Value;
                }
                // For CompanyInfo entries, the looked-up value wrapped in Prefix and Suffix is
                // written back into the element's Value attribute. This has to happen before the
                // label is created from "Value", and it changes the XML element itself. For
                // example, prefix "Tel: " and value "123" give "Tel: 123".
                if (footers.Attribute("Type").Value == "CompanyInfo")
                {
                    string infoAttributeValue = GetCompanyInfoDataValues(footers);
                    string prifix = string.Empty;
                    string suffix = string.Empty;
                    if (footers.Attribute("Prefix") != null)
                    {
                        prifix = footers.Attribute("Prefix").Value;
                    }
                    if (footers.Attribute("Suffix") != null)
                    {
                        suffix = footers.Attribute("Suffix").Value;
                    }
                    footers.Attribute("Value").Value = prifix + infoAttributeValue + suffix;
                }

                // PageItems entries pass through GetPateItemPrintablePanel and still fall through
                // to the barcode or label step below.
                if (footers.Attribute("Type").Value == "PageItems")
                {
                    panel = GetPateItemPrintablePanel(footers, panel, pageNo);
                }

                if (columnType.Equals("BarcodeImage"))
                {
                    panel = PrintFooterBarcodeImage(footers, panel, xele, footerStartPosition);
                }
                else
                {
                    MyPrintableLabel lble = new MyPrintableLabel(footers, "Value");
                    // Both branches add FieldPropertiesHelper properties to Field-type entries and
                    // then add the label, so fixedBody does not change the result.
                    if (fixedBody > 0)
                    {
                        if (footers.Attribute("Type").Value == "Field")
                        {
                            new Helper.FieldPropertiesHelper().SetAdditionalPropertiesOfPrintableLabel(lble, footers);
                        }
                        panel.Children.Add(lble);
                    }
                    else
                    {
                        if (footers.Attribute("Type").Value == "Field")
                        {
                            new Helper.FieldPropertiesHelper().SetAdditionalPropertiesOfPrintableLabel(lble, footers);
                        }
                        panel.Children.Add(lble);
                    }
                }

            }
            return panel;
        }
        /// <summary>
        /// Adds a barcode only for elements whose IsFooterTitle is "0". It prefers _footerObject
        /// and positions the barcode at footerStartPosition; otherwise it uses _headerObject with
        /// position 0. If both are null, the panel is returned unchanged.
        /// </summary>
        private Canvas PrintFooterBarcodeImage(XElement xdata, Canvas panel, XElement totalFooterXEle, double footerStartPosition)
        {
            if (xdata.Attribute("IsFooterTitle").Value == "0")
            {
                if (_footerObject != null)
                {
                    panel = GetBarcodeImage(xdata, _footerObject, panel, totalFooterXEle, footerStartPosition);
                }
                else
                {
                    if (_headerObject != null)
                    {
                        panel = GetBarcodeImage(xdata, _headerObject, panel, totalFooterXEle, 0);
                    }
                }
            }
            return panel;
        }
    }
}
