/*
 * Formats the text of printable body-column labels and builds barcode images for printing. For
 * each XML attribute, the column settings whose Title matches the attribute name drive three steps
 * in a fixed order: alignment, then decimal places and amount grouping, then prefix, suffix and
 * wrapping. Later steps read the label's Content as written by earlier ones, and the last step
 * replaces that Content with a TextBlock. The row margin passed to the entry method is kept in a
 * field for that last step. The barcode method turns text settings into encoder options, renders a
 * GDI bitmap and converts it into a WPF Image.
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
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using IxneTor.Barcodes;
using ValdaVio;

namespace IxneTor
{
    public class BodyPropertiesHelper
    {
        /// <summary>
        /// Vertical margin for the TextBlock built in SetPrefixAndSuffixForBodyColumnValues; it is
        /// overwritten on every call to SetAdditionalPropertiesOfBodyPrintableLabelByList, so it
        /// holds the last row margin passed in.
        /// </summary>
        int _rowMargin = 0;

        /// <summary>
        /// Frees the GDI bitmap handle created by Bitmap.GetHbitmap in GetBarcodeImage; disposing
        /// the Bitmap does not release that handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public BodyPropertiesHelper() { }

        /// <summary>
        /// Returns true only when Data and Query are non-null and Member, Title and Query are all
        /// non-empty. If a field is missing, it shows a prompt and returns false. A Query that is
        /// non-null but empty passes the first check, fails the inner one and returns false without
        /// any message.
        /// </summary>
        public bool AddFIColumnValidation(AddFIColumnsWindow uc)
        {
            if (uc._fiColumnData.Data != null && uc._fiColumnData.Query != null && !string.IsNullOrEmpty(uc._fiColumnData.Member) && !string.IsNullOrEmpty(uc._fiColumnData.Title))
            {
                if (!string.IsNullOrEmpty(uc._fiColumnData.Query))
                {
                    return true;
                }
            }
            else
            {
                MessageBox.Show("Please enter all fields.", "Message");
            }
            return false;
        }
        public void SetAdditionalPropertiesOfBodyPrintableLabelByList(MyPrintableLabel lb, XAttribute att, List<PrintableBodyColumnPropertiesData> columnDataList, int rowMargin)
        {
            _rowMargin = rowMargin;
            // Matching is an exact, case-sensitive comparison of Title with the attribute's local
            // name. SingleOrDefault gives null when nothing matches, which leaves the label
            // untouched, and throws InvalidOperationException when two columns share the title.
            var currentColumnData = columnDataList.Where(x => x.Title.Equals(att.Name.LocalName)).ToList().SingleOrDefault();
            if (currentColumnData != null)
            {
                // Order matters: the decimal step may rewrite lb.Content, and the prefix/suffix
                // step then reads that Content for numeric columns before wrapping it in a
                // TextBlock.
                SetAlignmentForBodyColumnValues(currentColumnData, lb);
                SetDecimalPlacesForBodyColumnValues(currentColumnData, att.Value, lb);
                SetPrefixAndSuffixForBodyColumnValues(currentColumnData, att.Value, lb);
            }
        }

        /// <summary>
        /// Does nothing when Alignment is null, even for numeric data types. "Right" and "Center"
        /// must match exactly. Any other value, such as "Left" or an empty string, right-aligns
        /// only Rate, Qty and Amount columns. Every other column keeps its current alignment.
        /// </summary>
        public void SetAlignmentForBodyColumnValues(PrintableBodyColumnPropertiesData currentColumnData, Label lb)
        {
            if (currentColumnData.Alignment != null)
            {
                if (currentColumnData.Alignment == "Right")
                {
                    lb.HorizontalContentAlignment = HorizontalAlignment.Right;
                }
                else if (currentColumnData.Alignment == "Center")
                {
                    lb.HorizontalContentAlignment = HorizontalAlignment.Center;
                }
                else
                {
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

        /// <summary>
        /// NumericColumn uses the column's own DecimalPlaces and then its amount format. The other
        /// two branches are identical: a non-empty value is padded to the session's default
        /// decimals for its data type, and empty values or empty data types leave the label
        /// unchanged.
        /// </summary>
        public void SetDecimalPlacesForBodyColumnValues(PrintableBodyColumnPropertiesData currentColumnData, string lbContent, Label lb)
        {
            if (currentColumnData.ColumnType == "NumericColumn")
            {
                string finalValue = string.Empty;
                if (currentColumnData.DecimalPlaces != null)
                {
                    if (!string.IsNullOrEmpty(lbContent))
                    {
                        // An empty attribute value with DecimalPlaces "2" skips this line and
                        // yields "0.00" from the else branch, so blank numeric cells still print a
                        // zero.
                        finalValue = DecimalPlacesToContent(currentColumnData.DecimalPlaces, lbContent, currentColumnData.BandColumn);
                    }
                    else
                        finalValue = GetDecimalPlacesValue(currentColumnData.DecimalPlaces, 0);
                }
                else
                {
                    // With no DecimalPlaces set, the label's existing Content is used as is; a
                    // null Content would throw here.
                    finalValue = lb.Content.ToString();
                }
                // Grouping runs after rounding, so the formatter below receives text that is
                // already rounded.
                lb.Content = SetColumnFormatForBodyColumns(currentColumnData.ColumnFormat, finalValue, currentColumnData.DecimalPlaces);
            }

            else if (currentColumnData.ColumnType == "NonNumericColumn")
            {
                if (!string.IsNullOrEmpty(lbContent))
                {
                    if (!string.IsNullOrEmpty(currentColumnData.ColumnDataType))
                    {
                        var decimalAppendedContent = SetDefaultDecimalPlaces(currentColumnData.ColumnDataType, lbContent);
                        lb.Content = decimalAppendedContent;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(lbContent))
                {
                    if (!string.IsNullOrEmpty(currentColumnData.ColumnDataType))
                    {
                        var decimalAppendedContent = SetDefaultDecimalPlaces(currentColumnData.ColumnDataType, lbContent);
                        lb.Content = decimalAppendedContent;
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty bandColumn returns the content untouched with no rounding. Otherwise both
        /// branches format result. A failed TryParse leaves result at 0, so "abc" with "2" becomes
        /// "0.00".
        /// </summary>
        private string DecimalPlacesToContent(string decimalPlaces, string content, string bandColumn)
        {
            decimal result = 0;

            if (!string.IsNullOrEmpty(bandColumn))
            {
                return content;
            }
            else
            {
                if (decimal.TryParse(content, out result))
                {
                    return GetDecimalPlacesValue(decimalPlaces, result);
                }
                else
                    return GetDecimalPlacesValue(decimalPlaces, result);
            }
        }

        /// <summary>
        /// Supports 0 to 4 places through custom formats using the current culture's decimal
        /// separator. For example, 12.3456m with "2" gives "12.35". Any other value, including
        /// null, falls back to the default ToString, which keeps every stored digit.
        /// </summary>
        private string GetDecimalPlacesValue(string decimalPlaces, decimal value)
        {
            if (decimalPlaces == "0")
                return value.ToString("0");
            else if (decimalPlaces == "1")
                return value.ToString("0.0");
            else if (decimalPlaces == "2")
                return value.ToString("0.00");
            else if (decimalPlaces == "3")
                return value.ToString("0.000");
            else if (decimalPlaces == "4")
                return value.ToString("0.0000");
            else return value.ToString();
        }

        /// <summary>
        /// Always formats parseable text to two decimals, so "5" becomes "5.00". Text that does not
        /// parse is returned unchanged.
        /// </summary>
        private string SetDefaultDecimalPlacesForDesignedPrintFormat(string attVal)
        {
            string _decimalValue = string.Empty;
            decimal result;
            bool isValid = decimal.TryParse(attVal, out result);
            if (isValid)
            {
                _decimalValue = result.ToString("0.00");
            }
            else
            {
                _decimalValue = attVal;
            }
            return _decimalValue;
        }

        /// <summary>
        /// A column's explicit format takes priority. Only a null or empty ColumnFormat falls back
        /// to the session's amount format, where "US" or "India" apply and "None", null or any
        /// other value leave the text as is. A non-empty format that matches neither name also
        /// leaves the text unchanged.
        /// </summary>
        private string SetColumnFormatForBodyColumns(string ColumnFormat, string finalValue, string decimalPlaces)
        {
            if (ColumnFormat == "Amount Format US")
            {
                finalValue = GetAmountInUSFormat(finalValue, decimalPlaces);
            }
            else if (ColumnFormat == "Amount Format India")
            {
                finalValue = GetAmountInIndiaFormat(finalValue, decimalPlaces);
            }
            else if (string.IsNullOrEmpty(ColumnFormat))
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
            return finalValue;
        }

        /// <summary>
        /// Uses the hi-IN culture's currency pattern with the symbol blanked out to get Indian
        /// digit grouping. For example, 1234567.5 with "2" gives "12,34,567.50". Text that does not
        /// parse is returned as given.
        /// </summary>
        private string GetAmountInIndiaFormat(string finalValue, string decimalPlaces)
        {
            decimal number = 0;
            if (decimal.TryParse(finalValue, out number))
            {
                // A CultureInfo created with new is writable, which lets CurrencySymbol be
                // cleared; because a fresh instance is built on each call, the shared culture data
                // is not changed.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("hi-IN");
                System.Globalization.NumberFormatInfo n = ci.NumberFormat;
                n.CurrencySymbol = "";
                finalValue = number.ToString("c" + decimalPlaces, ci);
            }
            return finalValue;
        }

        /// <summary>
        /// Uses the "N" format with a default NumberFormatInfo: comma groups of three and a "."
        /// decimal separator, whatever the current culture is. For example, 1234567.5 with "2"
        /// gives "1,234,567.50". Text that does not parse is returned unchanged.
        /// </summary>
        private string GetAmountInUSFormat(string finalValue, string decimalPlaces)
        {
            decimal number = 0;
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
            numberFormatInfo.CurrencyGroupSeparator = ",";
            numberFormatInfo.CurrencySymbol = "";
            if (decimal.TryParse(finalValue, out number))
            {
                finalValue = number.ToString("N" + decimalPlaces, numberFormatInfo);
            }
            return finalValue;
        }

        /// <summary>
        /// The number of places comes from the session by data type: Rate, Amount and Qty each have
        /// their own setting, and any other type uses 2. For example, Qty with a session value of 3
        /// turns "7" into "7.000".
        /// </summary>
        private string SetDefaultDecimalPlaces(string columnDataType, string attVal)
        {
            string _decimalValue = string.Empty;
            int _decimalPlacesValue = 2;
            if (columnDataType.Equals("Rate"))
            {
                _decimalPlacesValue = LoginUserSession._rateDecimalPlaces;
            }
            else if (columnDataType.Equals("Amount"))
            {
                _decimalPlacesValue = LoginUserSession._amountDecimalPlaces;
            }
            else if (columnDataType.Equals("Qty"))
            {
                _decimalPlacesValue = LoginUserSession._qtyDecimalPlaces;
            }
            decimal result;
            bool isValid = decimal.TryParse(attVal, out result);
            if (isValid)
            {
                // Values 0 to 6 are supported, and anything outside that range falls back to two
                // places. Text that does not parse is returned unchanged in the else branch below.
                if (_decimalPlacesValue.ToString() == "0")
                {
                    _decimalValue = result.ToString("0");
                }
                else if (_decimalPlacesValue.ToString() == "1")
                {
                    _decimalValue = result.ToString("0.0");
                }
                else if (_decimalPlacesValue.ToString() == "2")
                {
                    _decimalValue = result.ToString("0.00");
                }
                else if (_decimalPlacesValue.ToString() == "3")
                {
                    _decimalValue = result.ToString("0.000");
                }
                else if (_decimalPlacesValue.ToString() == "4")
                {
                    _decimalValue = result.ToString("0.0000");
                }
                else if (_decimalPlacesValue.ToString() == "5")
                {
                    _decimalValue = result.ToString("0.00000");
                }
                else if (_decimalPlacesValue.ToString() == "6")
                {
                    _decimalValue = result.ToString("0.000000");
                }
                else
                {
                    _decimalValue = result.ToString("0.00");
                }

            }
            else
            {
                _decimalValue = attVal;
            }
            return _decimalValue;
        }

        /// <summary>
        /// Returns null when no encoder type is chosen or encoding yields no image. Otherwise it
        /// returns an Image sized to BarcodeWidth × BarcodeHeight.
        /// </summary>
        public System.Windows.Controls.Image GetBarcodeImage(BarcodeImagePropertiesData _barcodeImagePropertiesData, string barcodeText)
        {
            Barcode b = new Barcode();
            // BarcodeAlignment is turned into a string before the check, so a null value throws
            // here. Values other than "left" or "right" after trimming and lower-casing centre the
            // barcode.
            if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.BarcodeAlignment.ToString().Trim().ToLower()))
            {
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
            // UNSPECIFIED acts as a sentinel: an EncodeType name not in the list below leaves it
            // set, which skips encoding and makes the method return null. An empty or null
            // EncodeType defaults to Code 128.
            TYPE type = TYPE.UNSPECIFIED;
            if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.EncodeType))
            {
                switch (_barcodeImagePropertiesData.EncodeType)
                {
                    case "UPC-A":
                        type = TYPE.UPCA;
                        break;
                    case "UPC-E":
                        type = TYPE.UPCE;
                        break;
                    case "UPC 2 Digit Ext.":
                        type = TYPE.UPC_SUPPLEMENTAL_2DIGIT;
                        break;
                    case "UPC 5 Digit Ext.":
                        type = TYPE.UPC_SUPPLEMENTAL_5DIGIT;
                        break;
                    case "EAN-13":
                        type = TYPE.EAN13;
                        break;
                    case "JAN-13":
                        type = TYPE.JAN13;
                        break;
                    case "EAN-8":
                        type = TYPE.EAN8;
                        break;
                    case "ITF-14":
                        type = TYPE.ITF14;
                        break;
                    case "Codabar":
                        type = TYPE.Codabar;
                        break;
                    case "PostNet":
                        type = TYPE.PostNet;
                        break;
                    case "Bookland/ISBN":
                        type = TYPE.BOOKLAND;
                        break;
                    case "Code 11":
                        type = TYPE.CODE11;
                        break;
                    case "Code 39":
                        type = TYPE.CODE39;
                        break;
                    case "Code 39 Extended":
                        type = TYPE.CODE39Extended;
                        break;
                    case "Code 93":
                        type = TYPE.CODE93;
                        break;
                    case "LOGMARS":
                        type = TYPE.LOGMARS;
                        break;
                    case "MSI":
                        type = TYPE.MSI_Mod10;
                        break;
                    case "Interleaved 2 of 5":
                        type = TYPE.Interleaved2of5;
                        break;
                    case "Standard 2 of 5":
                        type = TYPE.Standard2of5;
                        break;
                    case "Code 128":
                        type = TYPE.CODE128;
                        break;
                    case "Code 128-A":
                        type = TYPE.CODE128A;
                        break;
                    case "Code 128-B":
                        type = TYPE.CODE128B;
                        break;
                    case "Code 128-C":
                        type = TYPE.CODE128C;
                        break;
                    case "Telepen":
                        type = TYPE.TELEPEN;
                        break;
                    case "FIM":
                        type = TYPE.FIM;
                        break;
                    case "Pharmacode":
                        type = TYPE.PHARMACODE;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                type = TYPE.CODE128;
            }
            System.Drawing.Image img = null;
            if (type != TYPE.UNSPECIFIED)
            {
                b.IncludeLabel = Convert.ToBoolean(_barcodeImagePropertiesData.IncludeLabel);
                // Parsing the name "RotateNoneFlipNone" gives no rotation and no flip.
                b.RotateFlipType = (System.Drawing.RotateFlipType)Enum.Parse(typeof(System.Drawing.RotateFlipType), "RotateNoneFlipNone", true);
                // Label position matching trims and upper-cases the text. An empty value or one
                // that is not listed places the label at bottom centre.
                if (!string.IsNullOrEmpty(_barcodeImagePropertiesData.LableAlignment))
                {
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
                // The label font is bold only when LableFontStyle is exactly "Bold"; every other
                // value gives regular weight.
                if (_barcodeImagePropertiesData.LableFontStyle == "Bold")
                    b.LabelFont = new Font(_barcodeImagePropertiesData.LableFontStyle, _barcodeImagePropertiesData.LableSize, System.Drawing.FontStyle.Bold);
                else
                    b.LabelFont = new Font(_barcodeImagePropertiesData.LableFontStyle, _barcodeImagePropertiesData.LableSize, System.Drawing.FontStyle.Regular);
                // Always renders at 1024×512, black on white. The WPF Image below then stretches
                // it to the configured size with Stretch.Fill, so the aspect ratio is not kept.
                img = b.Encode(type, barcodeText, System.Drawing.Color.Black, System.Drawing.Color.White, 1024, 512);
            }
            if (img != null)
            {
                System.Windows.Controls.Image i = new System.Windows.Controls.Image();
                i.Width = _barcodeImagePropertiesData.BarcodeWidth;
                i.Height = _barcodeImagePropertiesData.BarcodeHeight;

                // The GDI handle from GetHbitmap is freed with DeleteObject straight after
                // conversion. The GDI+ bitmaps are disposed before the WPF source is assigned to
                // the Image.
                System.Drawing.Bitmap bm = new System.Drawing.Bitmap(img);
                IntPtr hBitmap = bm.GetHbitmap();
                System.Windows.Media.ImageSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hBitmap);
                bm.Dispose();
                img.Dispose();
                i.Source = bitmapSource;
                i.Stretch = System.Windows.Media.Stretch.Fill;
                return i;
            }

            return null;
        }

        /// <summary>
        /// For NonNumericColumn the text starts from the raw attribute value, not from the Content
        /// set by the decimal step. Other column types read the Content as already formatted. If
        /// that Content is null, the text stays empty.
        /// </summary>
        private void SetPrefixAndSuffixForBodyColumnValues(PrintableBodyColumnPropertiesData currentColumnData, string lbContent, Label lb)
        {
            string finalValue = string.Empty;

            if (currentColumnData != null && !string.IsNullOrEmpty(currentColumnData.ColumnType) && currentColumnData.ColumnType == "NonNumericColumn")
            {
                finalValue = lbContent;
            }
            else if (lb.Content != null)
            {
                finalValue = lb.Content.ToString();
            }

            // Prefix and suffix are applied only when both are non-null. After that, either or
            // both can be empty. For example, prefix "Rs " and suffix "/-" turn "10.00" into "Rs
            // 10.00/-". The Content set here is then replaced by the TextBlock below.
            if (currentColumnData.Prefix != null && currentColumnData.Suffix != null && finalValue != null)
            {
                if (!string.IsNullOrEmpty(currentColumnData.Prefix) && !string.IsNullOrEmpty(currentColumnData.Suffix))
                {
                    finalValue = currentColumnData.Prefix + finalValue + currentColumnData.Suffix;
                    lb.Content = finalValue;
                }
                else if (!string.IsNullOrEmpty(currentColumnData.Prefix))
                {
                    finalValue = currentColumnData.Prefix + finalValue;
                    lb.Content = finalValue;
                }
                else if (!string.IsNullOrEmpty(currentColumnData.Suffix))
                {
                    finalValue = finalValue + currentColumnData.Suffix;
                    lb.Content = finalValue;
                }
            }
            // The label's Content always ends up as a TextBlock with the row margin above and
            // below. WordWrap equal to 1 turns on wrapping, and any other value keeps the text on
            // one line.
            if (currentColumnData.WordWrap == 1 && finalValue != null)
            {
                lb.Content = new TextBlock { Text = finalValue, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, _rowMargin, 0, _rowMargin) };
            }
            else
            {
                lb.Content = new TextBlock { Text = finalValue, Margin = new Thickness(0, _rowMargin, 0, _rowMargin) };
            }
        }
    }
}
