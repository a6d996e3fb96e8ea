/*
 * Turns XML layout elements into WPF print visuals: a header Grid for body columns, a label for
 * each record cell, and Canvas content for footers and images. GetBoadyHeader builds a one-row
 * Grid with one column for each visible column element and fills columnDataList through
 * GetPrintableBodyColumnsData. The caller must then add a row to that Grid before passing the same
 * list to EveryColumnDataAddedToALabelToPrinting, once for each record attribute, which places a
 * cell in the last row. The footer methods write their results back into the XML: Value for
 * CompanyInfo items, and Top and IsPrinted for reflowed labels, so later pages see what earlier
 * ones did. The field rowMargin and the page settings in _pagePropertiesData are shared by these
 * methods.
 */
#region Using section

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalleTor;
using ValdaVio.Helper;
using System.Xml.Linq;
using IxneTor;

#endregion

namespace ValdaVio
{
    public partial class PrintWorkerForGBPanelWithMultipleProcess
    {
        /// <summary>
        /// Adds one record cell for attribute att to the last row of bodypanel at column colindex.
        /// Font styling comes from xele's Columns children, and content type comes from
        /// columnDataList as built by GetBoadyHeader. When colindex is not below columnsCount,
        /// nothing is added, so attributes beyond the header's column count are dropped.
        /// </summary>
        public void EveryColumnDataAddedToALabelToPrinting(XElement xdata, XElement xele, XAttribute att, int colindex, int columnsCount, Grid bodypanel, string key, List<PrintableBodyColumnPropertiesData> columnDataList, double rowHeight, bool isLastrow)
        {
            if (colindex < columnsCount)
            {
                double columnStartPadding = 0.0D;

                // Only the record's first attribute gets 1 as the first border argument. Every
                // other cell gets 0, so the shared edge between cells is not drawn twice.
                if (att.PreviousAttribute == null)
                {
                    columnStartPadding = 1;
                }

                MyPrintableLabel mylabelforRecord;

                // DoNotPrintBodyBorderLines above zero switches all cell borders off, whatever the
                // row. A value that is not an integer makes Convert.ToInt32 throw.
                if (xele.Attribute("DoNotPrintBodyBorderLines") != null && Convert.ToInt32(xele.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    mylabelforRecord = new MyPrintableLabel(0, 0, 0, 0);
                }
                else
                {
                    // The last row also gets no borders, even when border lines are enabled.
                    mylabelforRecord = isLastrow ? new MyPrintableLabel(0, 0, 0, 0) : new MyPrintableLabel(columnStartPadding, 0, 1, 0);
                }

                // With a non-empty key, a data element that has a GroupId attribute is treated as
                // a subtotal row and gets subtotal fonts. Every other case gets body fonts,
                // matched to the column definition.
                if (!string.IsNullOrEmpty(key))
                {
                    if (xdata.Attribute("GroupId") != null)
                    {
                        new PrintWorkerNew().GetSubTotalsFontStyles(xele, mylabelforRecord);
                    }
                    else
                    {
                        // Finds the column definitions whose Name equals the attribute's local
                        // name and uses the first one. When none match, null is passed, and body
                        // fonts are set without column-specific settings.
                        List<XElement> bcpdata = (xele.Elements("Columns")).Elements().ToList().Where(x => x.Attribute("Name").Value.Equals(att.Name.LocalName)).ToList();

                        if (bcpdata != null && bcpdata.Count > 0)
                        {
                            new PrintWorkerNew().GetFontStylesOfBody(xele, bcpdata[0],
                                mylabelforRecord);
                        }
                        else
                        {
                            new PrintWorkerNew().GetFontStylesOfBody(xele, null, mylabelforRecord);
                        }
                    }
                }
                else
                {
                    List<XElement> bcpdata = (xele.Elements("Columns")).Elements().ToList().Where(x => x.Attribute("Name").Value.Equals(att.Name.LocalName)).ToList();

                    if (bcpdata != null && bcpdata.Count > 0)
                    {
                        new PrintWorkerNew().GetFontStylesOfBody(xele, bcpdata[0],
                            mylabelforRecord);
                    }
                    else
                    {
                        new PrintWorkerNew().GetFontStylesOfBody(xele, null, mylabelforRecord);
                    }
                }

                SetLableBorder(mylabelforRecord, rowHeight);

                // The cell goes into the newest row, so the caller must add this record's
                // RowDefinition first. With no rows the index would be -1, which Grid.Row rejects.
                mylabelforRecord.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                mylabelforRecord.SetValue(Grid.ColumnProperty, colindex);

                // Looks up column metadata by the full attribute name against
                // PrintableBodyColumnPropertiesData.Name, which GetPrintableBodyColumnsData copies
                // from the column's Title. The font lookup above matches a column's Name attribute
                // instead, so the two lookups can pick different columns.
                List<PrintableBodyColumnPropertiesData> datalist = columnDataList.ToList().Where(x => x.Name.Equals(att.Name.ToString())).ToList();

                if (datalist != null && datalist.Count > 0)
                {
                    // The checks run in order. WordWrap == 1 wins, so a wrapped column shows its
                    // path as text even if it is an image column. An attribute named ImagePath is
                    // treated as an image whatever its ColumnType. When the image file does not
                    // exist, the label is left with no content at all, not the path text.
                    if (datalist[0].WordWrap == 1)
                    {
                        SetLabelWordWrapContent(mylabelforRecord, att.Value);
                    }
                    else if (att.Name == "ImagePath")
                    {
                        if (att.Value != null)
                        {
                            if (File.Exists(att.Value))
                            {
                                // The image is loaded from the attribute's value used directly as
                                // a file path. It becomes the label's content, not a separate
                                // child of the grid.
                                PrintableImage imageControlForPrintingrecordInStock = new PrintableImage(null);

                                new ImagePrintablePanelHelper().ImageGettingProcess(att.Value, imageControlForPrintingrecordInStock);

                                imageControlForPrintingrecordInStock.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                                imageControlForPrintingrecordInStock.SetValue(Grid.ColumnProperty, colindex);

                                mylabelforRecord.Content = imageControlForPrintingrecordInStock;
                            }
                        }
                    }
                    else if (datalist[0].ColumnType == "Image")
                    {
                        if (att.Value != null)
                        {
                            if (File.Exists(att.Value))
                            {
                                PrintableImage imageControlForPrintingrecordInStock = new PrintableImage(null);

                                new ImagePrintablePanelHelper().ImageGettingProcess(att.Value, imageControlForPrintingrecordInStock);

                                imageControlForPrintingrecordInStock.SetValue(Grid.RowProperty, bodypanel.RowDefinitions.Count - 1);
                                imageControlForPrintingrecordInStock.SetValue(Grid.ColumnProperty, colindex);

                                mylabelforRecord.Content = imageControlForPrintingrecordInStock;
                            }
                        }
                    }
                    else
                    {
                        // A column that is neither wrapped nor an image shows the raw attribute
                        // value on one line.
                        SetLabelContent(mylabelforRecord, att.Value);
                    }
                }
                else
                {
                    // An attribute with no matching column metadata still prints as plain text.
                    SetLabelContent(mylabelforRecord, att.Value);
                }

                new BodyPropertiesHelper().SetAdditionalPropertiesOfBodyPrintableLabelByList(mylabelforRecord, att, columnDataList, rowMargin);

                // Runs after the helper, so the Height and Margin set here win over any values the
                // helper gave those properties.
                SetRowMargin(mylabelforRecord, rowHeight);

                bodypanel.Children.Add(mylabelforRecord);
            }
        }

        /// <summary>
        /// Wraps long values inside the column width. The TextBlock gets its own top and bottom
        /// margin of rowMargin on top of the label's margin, so with rowMargin 2 the text sits 2
        /// units inside a label that is also spaced 2 units from its neighbours.
        /// </summary>
        private void SetLabelWordWrapContent(Label lb, string value)
        {
            lb.Content = new TextBlock { Text = value, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, rowMargin, 0, rowMargin) };

        }

        /// <summary>
        /// Same as the wrapping version, but the text stays on one line.
        /// </summary>
        private void SetLabelContent(Label lb, string value)
        {
            lb.Content = new TextBlock { Text = value, Margin = new Thickness(0, rowMargin, 0, rowMargin) };

        }

        /// <summary>
        /// With rowMargin 0, the label is pinned to rowHeight, so every cell in the row has the
        /// same height. With any other rowMargin, the height is left to the content, so a wrapped
        /// cell can grow its row.
        /// </summary>
        private void SetRowMargin(MyPrintableLabel lbl, double rowHeight)
        {
            if (rowMargin == 0)// when margin is zero setting row height to label
                lbl.Height = rowHeight;
            lbl.Margin = new Thickness(0, rowMargin, 0, rowMargin);
        }

        /// <summary>
        /// Builds the header Grid with a single row and one column for each visible child of
        /// xcoldata, in document order. columnDataList is recreated here, so it holds only the
        /// visible columns.
        /// </summary>
        public Grid GetBoadyHeader(XElement xeleForBorderLineOption, XElement xcoldata, double leftoffset, int pageNo, int fixedBody, out List<PrintableBodyColumnPropertiesData> columnDataList)
        {
            columnDataList = new List<PrintableBodyColumnPropertiesData>();

            Grid panel = new Grid();
            panel.RowDefinitions.Add(new RowDefinition { });

            foreach (XElement xele in xcoldata.Elements())
            {
                // Hide rules: with no Hide attribute the column is shown. An empty Hide or
                // Hide="1" skips it. Any other value, such as "0" or "2", shows it.
                if (xele.Attribute("Hide") != null)
                {
                    if (!String.IsNullOrEmpty(xele.Attribute("Hide").Value))
                        if (xele.Attribute("Hide").Value != "1")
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
        /// Records the column's metadata, adds a pixel-width column to mainGrid, and adds its
        /// header label in row 0 of that column.
        /// </summary>
        private void GetBodyHeaderFields(XElement xele, List<PrintableBodyColumnPropertiesData> columnDataList, Grid mainGrid, XElement xeleForBorderLineOption, int pageNo)
        {
            var columnProperty = GetPrintableBodyColumnsData(xele);
            columnDataList.Add(columnProperty);

            ColumnDefinition colm = new ColumnDefinition();

            double width = 0;

            // A Width that cannot be parsed leaves the column at 0 pixels. The Width attribute
            // itself must exist, or reading its Value throws.
            bool ispresent = Double.TryParse(xele.Attribute("Width").Value, out width);

            colm.Width = new GridLength(width, GridUnitType.Pixel);

            // Headers are 25 units high unless the border-option element gives ColumnHeaderHeight.
            double columnHeaderHeight = 25;

            if (xeleForBorderLineOption.Attribute("ColumnHeaderHeight") != null)
            {
                columnHeaderHeight = Convert.ToDouble(xeleForBorderLineOption.Attribute("ColumnHeaderHeight").Value);
            }

            // The column is added before the label is created, so ColumnDefinitions.Count - 1
            // below is this column's own index.
            mainGrid.ColumnDefinitions.Add(colm);

            MyBodyPrintableLabel bodershised2;

            double columnStartPadding = 0.0D;

            // PreviousNode counts any XML node, comments included. A column counts as first only
            // when nothing at all comes before it. Only the first column gets the start border,
            // and only in the fully bordered case.
            if (xele.PreviousNode == null)
            {
                columnStartPadding = 1;
            }

            // In roll printing with ShouldNotPrintHeaderOnEveryPage set, pages after the first
            // get, for the Body1 section, a label built without the column element and with only
            // the last border argument set.
            if (_pagePropertiesData.ShouldNotPrintHeaderOnEveryPage > 0 && _pagePropertiesData.PrintMode == "RollPrint" &&
                pageNo > 1 && xeleForBorderLineOption.Name.ToString() == "Body1")
            {
                bodershised2 = new MyBodyPrintableLabel(0, 0, 0, 1);
            }
            else
            {
                // Border table, checked in order. DoNotPrintBodyHeader>0 with
                // DoNotPrintBodyBorderLines>0 gives no caption and no borders.
                // DoNotPrintBodyHeader>0 with body lines at 0 gives no caption and only the last
                // border. The remaining cases show the Caption: both DoNotPrintHeaderBorderLines
                // and body lines >0 gives no borders; header lines only gives the last border;
                // body lines only gives the second and fourth borders. Any other combination,
                // including missing attributes, gives full borders.
                if (xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader").Value) > 0 &&
                    xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    bodershised2 = new MyBodyPrintableLabel(0, 0, 0, 0);
                }
                else if (xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyHeader").Value) > 0 &&
                    xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                {
                    bodershised2 = new MyBodyPrintableLabel(0, 0, 0, 1);
                }
                else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) > 0 &&
                    xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    bodershised2 = new MyBodyPrintableLabel(xele, "Caption", 0, 0, 0, 0,
                        columnHeaderHeight);
                }
                else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) > 0 &&
                    xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) == 0)
                {
                    bodershised2 = new MyBodyPrintableLabel(xele, "Caption", 0, 0, 0, 1,
                        columnHeaderHeight);
                }
                else if (xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintHeaderBorderLines").Value) == 0 &&
                    xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines") != null &&
                    Convert.ToInt32(xeleForBorderLineOption.Attribute("DoNotPrintBodyBorderLines").Value) > 0)
                {
                    bodershised2 = new MyBodyPrintableLabel(xele, "Caption", 0, 1, 0, 1,
                        columnHeaderHeight);
                }
                else
                {
                    bodershised2 = new MyBodyPrintableLabel(xele, "Caption", columnStartPadding, 1, 1, 1,
                        columnHeaderHeight);
                }

            }

            bodershised2.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.Count - 1);
            bodershised2.SetValue(Grid.RowProperty, 0);

            mainGrid.Children.Add(bodershised2);
        }

        /// <summary>
        /// Copies a column element's attributes into a PrintableBodyColumnPropertiesData. Title is
        /// required and becomes both Caption and Name. Header and row fonts default to 12, Regular
        /// and Tahoma when their attributes are missing. Other properties keep their class
        /// defaults. Numeric attributes go through Convert, so FontSize="abc" throws a
        /// FormatException instead of falling back to 12.
        /// </summary>
        private PrintableBodyColumnPropertiesData GetPrintableBodyColumnsData(XElement xele)
        {
            var columnProperty = new PrintableBodyColumnPropertiesData();
            columnProperty.Caption = xele.Attribute("Title").Value;
            columnProperty.Name = xele.Attribute("Title").Value;

            if (xele.Attribute("ColumnHeaderAlignment") != null)
            {
                columnProperty.ColumnHeaderAlignment = xele.Attribute("ColumnHeaderAlignment").Value;
            }

            if (xele.Attribute("Alignment") != null)
            {
                columnProperty.Alignment = xele.Attribute("Alignment").Value;
            }

            if (xele.Attribute("ColumnType") != null)
            {
                columnProperty.ColumnType = xele.Attribute("ColumnType").Value;
            }

            if (xele.Attribute("DecimalPlaces") != null)
            {
                columnProperty.DecimalPlaces = xele.Attribute("DecimalPlaces").Value;
            }

            if (xele.Attribute("ColumnFormat") != null)
            {
                columnProperty.ColumnFormat = xele.Attribute("ColumnFormat").Value;
            }

            columnProperty.FontSize = 12;

            if (xele.Attribute("FontSize") != null)
            {
                columnProperty.FontSize = Convert.ToDouble(xele.Attribute("FontSize").Value);
            }

            columnProperty.FontStyle = "Regular";

            if (xele.Attribute("FontStyle") != null)
            {
                columnProperty.FontStyle = xele.Attribute("FontStyle").Value;
            }

            columnProperty.FontType = "Tahoma";

            if (xele.Attribute("FontType") != null)
            {
                columnProperty.FontType = xele.Attribute("FontType").Value;
            }

            if (xele.Attribute("ColumnDataType") != null)
            {
                columnProperty.ColumnDataType = xele.Attribute("ColumnDataType").Value;
            }

            if (xele.Attribute("BandColumn") != null)
            {
                columnProperty.BandColumn = xele.Attribute("BandColumn").Value;
            }

            if (xele.Attribute("WordWrap") != null)
            {
                columnProperty.WordWrap = Convert.ToInt32(xele.Attribute("WordWrap").Value);
            }

            // for body columns/ records/ items details

            columnProperty.ColumnRowsFontSize = 12;

            if (xele.Attribute("ColumnRowsFontSize") != null)
            {
                columnProperty.ColumnRowsFontSize = Convert.ToDouble(xele.Attribute("ColumnRowsFontSize").Value);
            }

            columnProperty.ColumnRowsFontStyle = "Regular";

            if (xele.Attribute("ColumnRowsFontStyle") != null)
            {
                columnProperty.ColumnRowsFontStyle = xele.Attribute("ColumnRowsFontStyle").Value;
            }

            columnProperty.ColumnRowsFontType = "Tahoma";

            if (xele.Attribute("ColumnRowsFontType") != null)
            {
                columnProperty.ColumnRowsFontType = xele.Attribute("ColumnRowsFontType").Value;
            }

            if (xele.Attribute("Width") != null)
            {
                columnProperty.Width = Convert.ToDouble(xele.Attribute("Width").Value);
            }

            if (xele.Attribute("Hide") != null)
            {
                columnProperty.Hide = Convert.ToInt32(xele.Attribute("Hide").Value);
            }

            if (xele.Attribute("Prefix") != null)
            {
                columnProperty.Prefix = Convert.ToString(xele.Attribute("Prefix").Value);
            }

            if (xele.Attribute("Suffix") != null)
            {
                columnProperty.Suffix = Convert.ToString(xele.Attribute("Suffix").Value);
            }

            return columnProperty;
        }

        /// <summary>
        /// Adds every child of xele to the canvas. CompanyInfo items first get their Value
        /// attribute rewritten in the XML. PageItems also go through GetPateItemPrintablePanel, and
        /// still receive a label afterwards. BarcodeImage columns are drawn as barcodes instead of
        /// labels. Every child needs a Type attribute.
        /// </summary>
        public Canvas GetFooterPrintablePanelForFixedBody(XElement xele, Canvas panel, int fixedBody, double footerStartPosition, 
            int footerShouldPrintOnEveryPage, int noOfCopies, int pageNo)
        {
            foreach (XElement x in xele.Elements())
            {
                string columnType = string.Empty;

                if (x.Attribute("ColumnType") != null)
                {
                    columnType = x.Attribute("ColumnType").Value;
                }

                if (x.Attribute("Type").Value == "CompanyInfo")
                {
                    string compInfo = GetCompanyInfoDataValues(x);
                    var prefix = string.Empty;
                    var suffix = string.Empty;

                    if (x.Attribute("Prefix") != null)
                    {
                        prefix = x.Attribute("Prefix").Value;
                    }

                    if (x.Attribute("Suffix") != null)
                    {
                        suffix = x.Attribute("Suffix").Value;
                    }

                    // The assembled text is written back into the source XML, so the label built
                    // below reads it from Value. With Prefix "Tel: " and company text "123", Value
                    // becomes "Tel: 123".
                    x.Attribute("Value").Value = prefix + compInfo + suffix;
                }

                if (x.Attribute("Type").Value == "PageItems")
                {
                    panel = GetPateItemPrintablePanel(x, panel, pageNo);
                }

                if (columnType.Equals("BarcodeImage")) // For barcode printing
                {
                    panel = PrintFooterBarcodeImage(x, panel, xele);
                }
                else
                {
                    // Both fixedBody branches build the label the same way. Only Field items get
                    // the extra field properties.
                    MyPrintableLabel tb = new MyPrintableLabel(x, "Value");

                    if (fixedBody > 0)
                    {
                        if (x.Attribute("Type").Value == "Field")
                        {
                            new FieldPropertiesHelper().SetAdditionalPropertiesOfPrintableLabel(tb, x);
                        }

                        panel.Children.Add(tb);
                    }
                    else
                    {
                        if (x.Attribute("Type").Value == "Field")
                        {
                            new FieldPropertiesHelper().SetAdditionalPropertiesOfPrintableLabel(tb, x);
                        }

                        panel.Children.Add(tb);
                    }
                }
            }

            return panel;
        }

        /// <summary>
        /// IsFooterTitle "0" draws the barcode from _footerObject, and any other value draws it
        /// from _headerObject. When the chosen object is null, nothing is drawn and the panel is
        /// returned unchanged. The IsFooterTitle attribute must exist.
        /// </summary>
        private Canvas PrintFooterBarcodeImage(XElement xdata, Canvas panel, XElement totalFooterXEle)
        {
            if (xdata.Attribute("IsFooterTitle").Value == "0") // footer
            {
                if (_footerObject != null)
                {
                    panel = GetBarcodeImage(xdata, _footerObject, panel, totalFooterXEle);
                }
            }
            else // header
            {
                if (_headerObject != null)
                {
                    panel = GetBarcodeImage(xdata, _headerObject, panel, totalFooterXEle);
                }
            }

            return panel;
        }

        /// <summary>
        /// Lays out group-box footers whose position depends on where the body ended. The first
        /// pass fills CompanyInfo values and page items for every label. When the first GBFooter's
        /// Top differs from footerStartPosition, each group box is shifted and its labels printed
        /// only if they fit above pageHeight. printFooterNextPage then reports the Top where
        /// printing stopped, and 0 means nothing overflowed. Otherwise every label is printed at
        /// its design position. A GBFooter child is required, since First() throws when there is
        /// none.
        /// </summary>
        private Canvas GetFooterPrintablePanelForNotFixedBody(XElement sourceXEle, Canvas panel, int fixedBody, double footerStartPosition, 
            int footerShouldPrintOnEveryPage, out double printFooterNextPage, int noOfCopies, int pageNo, double pageHeight)
        {
            printFooterNextPage = 0;

            double previousGBTop = 0;
            double previousGBActualTop = 0;
            var height = 0.0;

            if (sourceXEle.HasElements)
            {
                foreach (XElement groupBoxn in sourceXEle.Elements())
                {
                    foreach (XElement xele in groupBoxn.Elements())
                    {
                        if (xele.Attribute("Type").Value == "CompanyInfo")
                        {
                            string compInfo = GetCompanyInfoDataValues(xele);
                            var prefix = string.Empty;
                            var suffix = string.Empty;

                            if (xele.Attribute("Prefix") != null)
                            {
                                prefix = xele.Attribute("Prefix").Value;
                            }

                            if (xele.Attribute("Suffix") != null)
                            {
                                suffix = xele.Attribute("Suffix").Value;
                            }

                            xele.Attribute("Value").Value = prefix + compInfo + suffix;
                        }
                        else if (xele.Attribute("Type").Value == "PageItems")
                        {
                            GetPateItemPrintablePanelForFooter(xele, pageNo);
                        }
                    }
                }

                if (sourceXEle.Elements("GBFooter").First().Attribute("Top") != null &&
                    !(Convert.ToDouble(sourceXEle.Elements("GBFooter").First().Attribute("Top").Value) == footerStartPosition))
                {
                    // The GBFooter Height is used only in the non-roll fit test: the whole footer
                    // must fit below the group box's new top.
                    if (sourceXEle.Elements("GBFooter").First().Attribute("Height") != null)
                        height = Convert.ToDouble(sourceXEle.Elements("GBFooter").First().Attribute("Height").Value);

                    foreach (XElement groupBox in sourceXEle.Elements())
                    {
                        double tempGBTop = 0;

                        // The first group box with a Top is placed at footerStartPosition, or at
                        // its own design Top when footerStartPosition is 0 and the mode is not
                        // roll printing. Later boxes keep their design spacing from the previous
                        // box. With design tops 400 and 460 and footerStartPosition 700, they land
                        // at 700 and 760. A box with no Top stays at 0.
                        if (groupBox.Attribute("Top") != null)
                        {
                            double actualTop = Convert.ToDouble(groupBox.Attribute("Top").Value);
                            double difference = Math.Abs(actualTop - previousGBTop);

                            // A box whose design Top is 0 leaves previousGBTop at 0, so the next
                            // box is also treated as the first.
                            if (previousGBTop > 0)
                            {
                                tempGBTop = previousGBActualTop + difference;
                            }
                            else
                            {
                                if (footerStartPosition == 0)
                                {
                                    if (_pagePropertiesData.PrintMode != "RollPrint")
                                    {
                                        tempGBTop = actualTop;
                                    }
                                }
                                else
                                {
                                    tempGBTop = footerStartPosition;
                                }
                            }

                            previousGBTop = actualTop;
                        }

                        if (fixedBody == 0)
                        {
                            PrintGroupBoxForFooterIfNotFixedBody(groupBox, tempGBTop, panel);
                        }
                        else if (fixedBody == 1)
                        {
                            PrintGroupBox(groupBox, panel);
                        }

                        if (_pagePropertiesData.PrintMode == "RollPrint")
                        {
                           // Roll printing blanks the box's Top here. The overflow branch below
                           // can then store the first label that did not fit, and the end of the
                           // loop fills Top when none overflowed.
                           if (groupBox.Attribute("Top") != null)  groupBox.Attribute("Top").Value = string.Empty;
                        }

                        double maxHeightOfGroupBoxLabels = 0;

                        foreach (XElement label in groupBox.Elements())
                        {
                            if (label.Attribute("IsPrinted") == null)
                            {
                                label.Add(new XAttribute("IsPrinted", "0"));
                            }

                            if (fixedBody == 0)
                            {
                                // A label keeps its design offset from its own box, because
                                // previousGBTop already holds this box's design Top. A label at
                                // 470 in a box at 460 placed at 760 moves to 770, and that value
                                // is written back to its Top attribute.
                                double actualTop = Convert.ToDouble(label.Attribute("Top").Value);

                                double difference = Math.Abs(actualTop - previousGBTop);

                                double tempLabelTop = tempGBTop + difference;

                                // Despite its name, this holds the computed Top of the most recent
                                // label. It stays 0 when fixedBody is not 0, so the page-height
                                // test then always passes.
                                maxHeightOfGroupBoxLabels = tempLabelTop;

                                label.Attribute("Top").Value = maxHeightOfGroupBoxLabels.ToString();
                            }

                            if (maxHeightOfGroupBoxLabels < pageHeight)
                            {
                                // With footerShouldPrintOnEveryPage set, an unprinted label is
                                // drawn but not marked printed, so it is drawn again on every
                                // page.
                                if (label.Attribute("IsPrinted").Value == "0" && footerShouldPrintOnEveryPage > 0)
                                {
                                    this.PrintableFooterLabels(label, panel);
                                }
                                else
                                {
                                    if (_pagePropertiesData.PrintMode == "RollPrint")
                                    {
                                        // In roll printing each label is tested on its own: its
                                        // top plus its Height must stay below pageHeight, and it
                                        // is printed only once. A label that does not fit lowers
                                        // the box's Top to its position and is reported through
                                        // printFooterNextPage.
                                        if (label.Attribute("Height") != null && maxHeightOfGroupBoxLabels + Convert.ToDouble(label.Attribute("Height").Value) < pageHeight)
                                        {
                                            if (label.Attribute("IsPrinted") != null && label.Attribute("IsPrinted").Value == "0")
                                            {
                                                this.PrintableFooterLabels(label, panel);
                                                label.Attribute("IsPrinted").Value = "1";
                                            }
                                        }
                                        else
                                        {
                                            if (groupBox.Attribute("Top") != null && groupBox.Attribute("Top").Value == string.Empty) groupBox.Attribute("Top").Value = maxHeightOfGroupBoxLabels.ToString();                                               else
                                                if (maxHeightOfGroupBoxLabels < Convert.ToDouble(groupBox.Attribute("Top").Value)) groupBox.Attribute("Top").Value = maxHeightOfGroupBoxLabels.ToString();

                                            printFooterNextPage = maxHeightOfGroupBoxLabels;
                                        }
                                    }
                                    else
                                    {
                                        // Outside roll printing, the whole footer height decides
                                        // for every label of the box. When it does not fit,
                                        // printFooterNextPage gets the current label's Top.
                                        if (tempGBTop + height < pageHeight)
                                        {
                                            if (label.Attribute("IsPrinted").Value == "0")
                                                this.PrintableFooterLabels(label, panel);
                                            label.Attribute("IsPrinted").Value = "1";
                                        }
                                        else
                                        {
                                            printFooterNextPage = maxHeightOfGroupBoxLabels;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                printFooterNextPage = maxHeightOfGroupBoxLabels;
                            }
                        }

                        if (_pagePropertiesData.PrintMode == "RollPrint")

                        {
                            // Records where this box ended up. The next box's position is measured
                            // from this value.
                            if(groupBox.Attribute("Top").Value == string.Empty) groupBox.Attribute("Top").Value = maxHeightOfGroupBoxLabels.ToString();
                            previousGBActualTop = Convert.ToDouble(groupBox.Attribute("Top").Value);
                        }
                        else
                        {
                            groupBox.Attribute("Top").Value = tempGBTop.ToString();
                            previousGBActualTop = Convert.ToDouble(groupBox.Attribute("Top").Value);
                        }


                    }
                }
                else
                {
                    // When the footer already starts at footerStartPosition, all labels are
                    // printed at their stored positions and marked printed. PrintableFooterLabels
                    // adds a missing IsPrinted attribute first, which lets the next line assign
                    // it.
                    foreach (XElement groupBox in sourceXEle.Elements())
                    {
                        foreach (XElement label in groupBox.Elements())
                        {
                            this.PrintableFooterLabels(label, panel);
                            label.Attribute("IsPrinted").Value = "1";
                        }
                    }
                }
            }

            return panel;
        }

        /// <summary>
        /// Draws one footer label from its Value attribute. It makes sure IsPrinted exists so
        /// callers can read and update it, and applies field properties to Field items.
        /// </summary>
        private void PrintableFooterLabels(XElement xdata, Canvas panel)
        {
            var tb = new MyPrintableLabel(xdata, "Value");

            if (xdata.Attribute("IsPrinted") == null)
            {
                xdata.Add(new XAttribute("IsPrinted", "0"));
            }

            if (xdata.Attribute("Type").Value == "Field")
            {
                new FieldPropertiesHelper().SetAdditionalPropertiesOfPrintableLabel(tb, xdata);
            }

            panel.Children.Add(tb);
        }

        /// <summary>
        /// Draws each child with a Value as an image, loaded from the application base directory
        /// joined directly with that Value. Children whose file does not exist are skipped. Left,
        /// Top, Width and Height are required on children whose file exists.
        /// </summary>
        private Canvas GetImagePrintablePanel(XElement xele, Canvas panel)
        {
            foreach (XElement x in xele.Elements())
            {
                if (x.Attribute("Value") != null)
                {
                    string path = AppDomain.CurrentDomain.BaseDirectory + x.Attribute("Value").Value;

                    if (File.Exists(path))
                    {
                        var image = new PrintableImage(null);
                        new ImagePrintablePanelHelper().ImageGettingProcess(path, image);

                        double left = Convert.ToDouble(x.Attribute("Left").Value);
                        double top = Convert.ToDouble(x.Attribute("Top").Value);

                        // The image is moved by a render transform, not by Canvas.Left and
                        // Canvas.Top. It is laid out at the canvas origin and only drawn at the
                        // offset.
                        image.RenderTransform = new TranslateTransform(left, top);
                        image.Width = Convert.ToDouble(x.Attribute("Width").Value);
                        image.Height = Convert.ToDouble(x.Attribute("Height").Value);

                        panel.Children.Add(image);
                    }
                }
            }

            return panel;
        }
    }
}
