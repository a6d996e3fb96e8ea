/*
 * Formats the values of printed body columns and builds barcode images for printable labels. For
 * each XML attribute, SetAdditionalPropertiesOfBodyPrintableLabelByList finds the column settings
 * whose Caption matches the attribute name. It then applies alignment, then number formatting,
 * then prefix, suffix and wrapping, each step reading the label content the step before it left.
 * Decimal places and the fallback amount style come from LoginUserSession. The row margin is
 * stored on the instance by the entry method and read later by the prefix and suffix step.
 * GetBarcodeImage separately converts barcode settings and text into a WPF Image, or returns null.
 */
using TalleTor.Constants;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace ValdaVio
{
    public class BodyPropertiesHelper
    {
        /// <summary>
        /// Vertical padding applied above and below the final TextBlock. It is set on each call to
        /// SetAdditionalPropertiesOfBodyPrintableLabelByList and read only by
        /// SetPrefixAndSuffixForBodyColumnValues, so it always holds the value from the latest
        /// call.
        /// </summary>
        private int _rowMargin = 0;
        public BodyPropertiesHelper()
        {
        }

        /// <summary>
        /// att.Value is the raw cell text. It is passed to each formatting step, so the steps can
        /// fall back to the unformatted value. If no column's Caption matches the attribute's local
        /// name, the label is left as it is.
        /// </summary>
        public void SetAdditionalPropertiesOfBodyPrintableLabelByList(MyPrintableLabel lb, XAttribute att, List<PrintableBodyColumnPropertiesData> columnDataList, int rowMargin)
        {
            this._rowMargin = rowMargin;
            // SingleOrDefault returns null when nothing matches and throws
            // InvalidOperationException when two or more columns share the same Caption.
            PrintableBodyColumnPropertiesData currentColumnData = (
                from x in (
                from x in columnDataList
                where (x.Caption).Equals(att.Name.LocalName)
                select x).ToList()
                select x).SingleOrDefault();
            if (currentColumnData != null)
            {
                // The order matters: the prefix and suffix step may read lb.Content as rewritten
                // by the decimal step. It also finishes by wrapping the text in a TextBlock.
                SetAlignmentForBodyColumnValues(currentColumnData, lb);
                SetDecimalPlacesForBodyColumnValues(currentColumnData, att.Value, lb);
                SetPrefixAndSuffixForBodyColumnValues(currentColumnData, att.Value, lb);
            }
        }

        public void SetAlignmentForBodyColumnValues(PrintableBodyColumnPropertiesData currentColumnData, Label lb)
        {
            // A null Alignment leaves the label's alignment untouched, even for Rate, Qty or
            // Amount columns.
            if (currentColumnData.Alignment != null)
            {
                if (currentColumnData.Alignment == "Right")
                {
                    lb.HorizontalContentAlignment = HorizontalAlignment.Right;
                }
                else
                {
                    if (currentColumnData.Alignment == "Center")
                    {
                        lb.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    else
                    {
                        // Any Alignment value other than "Right" or "Center" (for example "Left")
                        // still right-aligns Rate, Qty and Amount data types. All other data types
                        // keep their current alignment.
                        if (!string.IsNullOrEmpty(currentColumnData.ColumnDataType))
                        {
                            if (currentColumnData.ColumnDataType.Equals("Rate") || currentColumnData.ColumnDataType.Equals("Qty") || currentColumnData.ColumnDataType.Equals("Amount"))
                            {
                                lb.HorizontalContentAlignment = HorizontalAlignment.Right;
                            }

                        }

                    }
                }
            }
        }
        public void SetDecimalPlacesForBodyColumnValues(PrintableBodyColumnPropertiesData currentColumnData, string lbContent, Label lb)
        {
            // NumericColumn uses the column's own DecimalPlaces and ColumnFormat. The other two
            // branches are identical: they fall back to session-wide defaults chosen by data type.
            if (currentColumnData.ColumnType == "NumericColumn")
            {
                if (currentColumnData.DecimalPlaces != null)
                {
                    if (!string.IsNullOrEmpty(lbContent))
                    {
                        decimal num;
                        if (decimal.TryParse(lbContent, out num))
                        {
                            // Only "0" through "4" are recognised. For example, "1234.567" with
                            // "2" becomes "1234.57". Any other DecimalPlaces value, or text that
                            // does not parse, leaves the label's existing content in place for the
                            // format step below.
                            if ((currentColumnData.DecimalPlaces) == "0")
                                lb.Content = (num.ToString("0"));
                            else if ((currentColumnData.DecimalPlaces) == "1")
                                lb.Content = (num.ToString("0.0"));
                            else if ((currentColumnData.DecimalPlaces) == "2")
                                lb.Content = (num.ToString("0.00"));
                            else if ((currentColumnData.DecimalPlaces) == "3")
                                lb.Content = (num.ToString("0.000"));
                            else if ((currentColumnData.DecimalPlaces) == "4")
                                lb.Content = (num.ToString("0.0000"));
                        }
                    }
                }
                // This formats whatever the label now shows, whether that is the rounded text
                // above or the earlier content, and applies thousands grouping according to
                // ColumnFormat.
                string lbContentString = lb.Content.ToString();
                lb.Content = SetColumnFormatForBodyColumns(currentColumnData.ColumnFormat, lbContentString, currentColumnData.DecimalPlaces);

            }
            else if (currentColumnData.ColumnType == "NonNumericColumn")
            {
                // The default decimal places for the data type are applied to the raw attribute
                // value. Empty values or an empty data type leave the label unchanged.
                if (!string.IsNullOrEmpty(lbContent))
                {
                    if (!string.IsNullOrEmpty(currentColumnData.ColumnDataType))
                    {
                        string decimalStr = SetDefaultDecimalPlaces(currentColumnData.ColumnDataType, lbContent);
                        lb.Content = decimalStr;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(lbContent))
                {
                    if (!string.IsNullOrEmpty(currentColumnData.ColumnDataType))
                    {
                        string decimalStr = SetDefaultDecimalPlaces(currentColumnData.ColumnDataType, lbContent);
                        lb.Content = decimalStr;
                    }
                }
            }
        }
        /// <summary>
        /// Parses the text and renders it with exactly two decimals, so "5" becomes "5.00". Text
        /// that does not parse is returned unchanged.
        /// </summary>
        private string SetDefaultDecimalPlacesForDesignedPrintFormat(string attVal)
        {
            string decimalStr = string.Empty;
            decimal numfff;
            bool result = decimal.TryParse(attVal, out numfff);
            if (result == true)
            {
                decimalStr = numfff.ToString("0.00");
            }
            else
            {
                decimalStr = attVal;
            }
            return decimalStr;
        }
        /// <summary>
        /// An explicit ColumnFormat takes priority. Only an empty or null format falls back to the
        /// session's _amountFormat. A session value of "None", null or anything other than "US" or
        /// "India" leaves the value unchanged, as does any other non-empty ColumnFormat.
        /// </summary>
        private string SetColumnFormatForBodyColumns(string ColumnFormat, string finalValue, string decimalPlaces)
        {
            if (ColumnFormat == "Amount Format US")
            {
                finalValue = GetAmountInUSFormat(finalValue, decimalPlaces);
            }
            else
            {
                if (ColumnFormat == "Amount Format India")
                {
                    finalValue = GetAmountInIndiaFormat(finalValue, decimalPlaces);
                }
                else
                {
                    if (string.IsNullOrEmpty(ColumnFormat))
                    {
                        if (LoginUserSession._amountFormat != null && !LoginUserSession._amountFormat.Equals("None"))
                        {
                            if (LoginUserSession._amountFormat.Equals("US"))
                            {
                                finalValue = GetAmountInUSFormat(finalValue, decimalPlaces);
                            }
                            else if (LoginUserSession._amountFormat.Equals("India"))
                            {
                                finalValue = GetAmountInIndiaFormat(finalValue, decimalPlaces);
                            }

                        }

                    }
                }
            }

            return finalValue;
        }
        /// <summary>
        /// Parses the value and renders it with the hi-IN currency format, with the currency symbol
        /// blanked out. This gives Indian digit grouping, where the first group has three digits
        /// and later groups have two. For example, 1234567.5 with decimalPlaces "2" is grouped as
        /// 12,34,567.50. Text that does not parse is returned unchanged.
        /// </summary>
        private string GetAmountInIndiaFormat(string finalValue, string decimalPlaces)
        {
            decimal amountTrial;
            amountTrial = 0;
            if (decimal.TryParse(finalValue, out amountTrial))
            {
                // A fresh CultureInfo is created on each call, so its NumberFormat is writable and
                // blanking the symbol does not affect any shared culture.
                CultureInfo cultureinfo = new CultureInfo("hi-IN");
                NumberFormatInfo numberFormatInfo = cultureinfo.NumberFormat;
                numberFormatInfo.CurrencySymbol = "";
                finalValue = amountTrial.ToString("c" + decimalPlaces.ToString(), cultureinfo);
            }
            return finalValue;
        }
        /// <summary>
        /// Uses the "N" numeric format with a new NumberFormatInfo, which groups thousands with ','
        /// and uses '.' for decimals. For example, 1234567.5 with decimalPlaces "2" gives
        /// "1,234,567.50". Text that does not parse is returned unchanged.
        /// </summary>
        private string GetAmountInUSFormat(string finalValue, string decimalPlaces)
        {
            decimal amountTrial;
            amountTrial = 0;
            System.Globalization.NumberFormatInfo info = new System.Globalization.NumberFormatInfo();
            info.CurrencyGroupSeparator = ",";
            info.CurrencySymbol = "";
            if (decimal.TryParse(finalValue, out amountTrial))
            {
                finalValue = amountTrial.ToString("N" + decimalPlaces.ToString(), info);

            }
            return finalValue;
        }
        /// <summary>
        /// Picks the number of decimals from the session setting for Rate, Amount or Qty, and uses
        /// 2 for any other data type. For example, with a Qty setting of 3, "12.5" becomes
        /// "12.500". Text that does not parse is returned as it was.
        /// </summary>
        private string SetDefaultDecimalPlaces(string columnDataType, string attVal)
        {
            string decimalStr = string.Empty;
            int defaultDecimalPlaces = 2;

            if (columnDataType.Equals("Rate"))
            {
                defaultDecimalPlaces = TalleTor.Constants.LoginUserSession._rateDecimalPlaces;
            }
            else if (columnDataType.Equals("Amount"))
            {
                defaultDecimalPlaces = TalleTor.Constants.LoginUserSession._amountDecimalPlaces;
            }
            else if (columnDataType.Equals("Qty"))
            {
                defaultDecimalPlaces = TalleTor.Constants.LoginUserSession._qtyDecimalPlaces;
            }

            decimal num;
            var result = decimal.TryParse(attVal, out num);
            if (result == true)
            {
                if (defaultDecimalPlaces.ToString() == "0")
                {
                    decimalStr = num.ToString("0");
                }
                else if (defaultDecimalPlaces.ToString() == "1")
                {
                    decimalStr = num.ToString("0.0");
                }
                else if (defaultDecimalPlaces.ToString() == "2")
                {
                    decimalStr = num.ToString("0.00");
                }
                else if (defaultDecimalPlaces.ToString() == "3")
                {
                    decimalStr = num.ToString("0.000");
                }
                else if (defaultDecimalPlaces.ToString() == "4")
                {
                    decimalStr = num.ToString("0.0000");
                }
                else if (defaultDecimalPlaces.ToString() == "5")
                {
                    decimalStr = num.ToString("0.00000");
                }
                else if (defaultDecimalPlaces.ToString() == "6")
                {
                    decimalStr = num.ToString("0.000000");
                }
                else
                {
                    decimalStr = num.ToString("0.00");
                }
            }
            else
            {
                decimalStr = attVal;
            }
            return decimalStr;
        }
        /// <summary>
        /// Returns null when EncodeType names a symbology not listed below. Otherwise the barcode
        /// is drawn at a fixed 1024x512 and scaled to the configured width and height.
        /// </summary>
        public System.Windows.Controls.Image GetBarcodeImage(BarcodeImagePropertiesData _barcodeImagePropertiesData, string barcodeText)
        {
            Barcode b = new Barcode();

            if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.BarcodeAlignment.ToString().Trim().ToLower()))
            {
                // Alignment matching ignores case and surrounding spaces. Anything other than left
                // or right, including an empty value, centres the barcode.
                switch (_barcodeImagePropertiesData.BarcodeAlignment.ToString().Trim().ToLower())
                {
                    case "left":
                        b.Alignment = AlignmentPositions.LEFT;
                        break;
                    case "right":
                        b.Alignment = AlignmentPositions.RIGHT;
                        break;
                    default:
                        b.Alignment = AlignmentPositions.CENTER;
                        break;
                }
            }
            else
            {
                b.Alignment = AlignmentPositions.CENTER;
            }

            TYPE _encodeType=TYPE.UNSPECIFIED;

            // An empty EncodeType defaults to Code 128. A non-empty name that matches no case
            // keeps UNSPECIFIED, and that skips encoding below.
            if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.EncodeType))
            {
                switch (_barcodeImagePropertiesData.EncodeType)
                {
                    case "UPC-A":
                        _encodeType = TYPE.UPCA;
                        break;
                    case "UPC-E":
                        _encodeType = TYPE.UPCE;
                        break;
                    case "UPC 2 Digit Ext.":
                        _encodeType = TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                        break;
                    case "UPC 5 Digit Ext.":
                        _encodeType = TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                        break;
                    case "EAN-13":
                        _encodeType = TYPE.EAN13;
                        break;
                    case "JAN-13":
                        _encodeType = TYPE.JAN13;
                        break;
                    case "EAN-8":
                        _encodeType = TYPE.EAN8;
                        break;
                    case "ITF-14":
                        _encodeType = TYPE.ITF14;
                        break;
                    case "Codabar":
                        _encodeType = TYPE.Codabar;
                        break;
                    case "PostNet":
                        _encodeType = TYPE.PostNet;
                        break;
                    case "Bookland/ISBN":
                        _encodeType = TYPE.BOOKLAND;
                        break;
                    case "Code 11":
                        _encodeType = TYPE.CODE11;
                        break;
                    case "Code 39":
                        _encodeType = TYPE.CODE39;
                        break;
                    case "Code 39 Extended":
                        _encodeType = TYPE.CODE39Extended;
                        break;
                    case "Code 93":
                        _encodeType = TYPE.CODE93;
                        break;
                    case "LOGMARS":
                        _encodeType = TYPE.LOGMARS;
                        break;
                    case "MSI":
                        _encodeType = TYPE.MSI_Mod10;
                        break;
                    case "Interleaved 2 of 5":
                        _encodeType = TYPE.Interleaved2of5;
                        break;
                    case "Standard 2 of 5":
                        _encodeType = TYPE.Standard2of5;
                        break;
                    case "Code 128":
                        _encodeType = TYPE.CODE128;
                        break;
                    case "Code 128-A":
                        _encodeType = TYPE.CODE128A;
                        break;
                    case "Code 128-B":
                        _encodeType = TYPE.CODE128B;
                        break;
                    case "Code 128-C":
                        _encodeType = TYPE.CODE128C;
                        break;
                    case "Telepen":
                        _encodeType = TYPE.TELEPEN;
                        break;
                    case "FIM":
                        _encodeType = TYPE.FIM;
                        break;
                    case "Pharmacode":
                        _encodeType = TYPE.PHARMACODE;
                        break;
                    

                }
            }
            else
            {
                _encodeType = TYPE.CODE128;
            }

            System.Drawing.Image barcodeImage = null;
            if (_encodeType != TYPE.UNSPECIFIED)
            {
                // Convert.ToBoolean accepts values such as true, "True" or a non-zero number, and
                // throws on text it cannot interpret.
                b.IncludeLabel = System.Convert.ToBoolean(_barcodeImagePropertiesData.IncludeLabel);
                b.RotateFlipType = (System.Drawing.RotateFlipType)Enum.Parse(typeof(System.Drawing.RotateFlipType),
                                  "RotateNoneFlipNone",
                                  true);
                if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.LableAlignment))
                {
                    // Matching ignores case and surrounding spaces. Any unknown or empty label
                    // alignment falls back to bottom centre.
                    switch (_barcodeImagePropertiesData.LableAlignment.Trim().ToUpper())
                    {
                        case "BOTTOMLEFT":
                            b.LabelPosition = LabelPositions.BOTTOMLEFT;
                            break;
                        case "BOTTOMRIGHT":
                            b.LabelPosition = LabelPositions.BOTTOMRIGHT;
                            break;
                        case "TOPCENTER":
                            b.LabelPosition = LabelPositions.TOPCENTER;
                            break;
                        case "TOPLEFT":
                            b.LabelPosition = LabelPositions.TOPLEFT;
                            break;
                        case "TOPRIGHT":
                            b.LabelPosition = LabelPositions.TOPRIGHT;
                            break;
                        default:
                            b.LabelPosition = LabelPositions.BOTTOMCENTER;
                            break;
                    }
                }
                else
                {
                    b.LabelPosition = LabelPositions.BOTTOMCENTER;
                }
                // The LableFontStyle string is passed both as the font family name and as the test
                // for bold. Only the exact value "Bold" selects bold; everything else is regular.
                if (_barcodeImagePropertiesData.LableFontStyle == "Bold")
                    b.LabelFont = new System.Drawing.Font(_barcodeImagePropertiesData.LableFontStyle, (float)_barcodeImagePropertiesData.LableSize, System.Drawing.FontStyle.Bold);
                else
                    b.LabelFont = new System.Drawing.Font(_barcodeImagePropertiesData.LableFontStyle, (float)_barcodeImagePropertiesData.LableSize, System.Drawing.FontStyle.Regular);
                // The barcode is encoded black on white into a 1024x512 bitmap.
                barcodeImage = b.Encode(_encodeType, barcodeText, System.Drawing.Color.Black, System.Drawing.Color.White, 1024, 512);
            }
            if (barcodeImage != null)
            {
                System.Windows.Controls.Image barcodeWpfImage = new System.Windows.Controls.Image();
                barcodeWpfImage.Width = _barcodeImagePropertiesData.BarcodeWidth;
                barcodeWpfImage.Height = _barcodeImagePropertiesData.BarcodeHeight;
                // The System.Drawing image is copied into a Bitmap and passed through a GDI
                // HBITMAP, because WPF can only display it as a BitmapSource.
                var bmp = new Bitmap(barcodeImage);
                var hbitmap = bmp.GetHbitmap();
                var source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                           hbitmap,
                           IntPtr.Zero,
                           Int32Rect.Empty,
                           System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                barcodeWpfImage.Source = source;
                // Fill stretches the 1024x512 bitmap to exactly BarcodeWidth by BarcodeHeight,
                // without keeping its aspect ratio.
                barcodeWpfImage.Stretch = System.Windows.Media.Stretch.Fill;
                return barcodeWpfImage;
            }
            else
                return null;
        }

        /// <summary>
        /// Chooses the base text first. NonNumeric columns, and Numeric columns with a BandColumn,
        /// use the raw attribute value rather than the label's current content. All other columns
        /// use the text left by the earlier steps.
        /// </summary>
        private void SetPrefixAndSuffixForBodyColumnValues(PrintableBodyColumnPropertiesData currentColumnData, string lbContent, Label lb)
        {
            string lbFinalContent = string.Empty;
            if (currentColumnData != null && !string.IsNullOrEmpty(currentColumnData.ColumnType) && currentColumnData.ColumnType == "NonNumericColumn")
            {
                lbFinalContent = lbContent;
            }
            else if(currentColumnData != null && !string.IsNullOrEmpty(currentColumnData.BandColumn) && currentColumnData.ColumnType == "NumericColumn")
            {
                lbFinalContent = lbContent;
            }
            else if (lb.Content != null)
            {
                lbFinalContent = lb.Content.ToString();
            }
            // A prefix and suffix are added only when both are non-null; either one may be empty.
            // For example, prefix "Rs " and an empty suffix turn "10.00" into "Rs 10.00".
            if ((currentColumnData.Prefix) != null && (currentColumnData.Suffix) != null && lbFinalContent != null )
            {
                if (!string.IsNullOrEmpty(currentColumnData.Prefix) && !string.IsNullOrEmpty(currentColumnData.Suffix))
                {
                    lbFinalContent = currentColumnData.Prefix + lbFinalContent + currentColumnData.Suffix;
                    lb.Content = lbFinalContent;
                }
                else
                {
                    if (!string.IsNullOrEmpty(currentColumnData.Prefix))
                    {
                        lbFinalContent = currentColumnData.Prefix + lbFinalContent;
                        lb.Content = lbFinalContent;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(currentColumnData.Suffix))
                        {
                            lbFinalContent = lbFinalContent + currentColumnData.Suffix;
                            lb.Content = lbFinalContent;
                        }
                    }
                }
            }

            // The label always ends up holding a TextBlock, padded top and bottom by _rowMargin. A
            // WordWrap value of 1 also lets long text wrap onto more lines.
            if (currentColumnData.WordWrap == 1 && lbFinalContent != null)
            {
                lb.Content = new TextBlock() 
                { 
                    Text = lbFinalContent 
                    , TextWrapping = TextWrapping.Wrap
                    , Margin = new Thickness(0, this._rowMargin, 0 , this._rowMargin)
                };

            }
            else
            {
                lb.Content = new TextBlock() { Text = lbFinalContent ,Margin = new Thickness(0, this._rowMargin, 0, this._rowMargin) };
            }

        }
    }
}
