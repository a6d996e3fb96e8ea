/*
 * Value converters for WPF bindings in grids and reports. RateConverter turns numbers into text
 * using the session's decimal places and US or Indian digit grouping, and turns edited text back.
 * Two multi-value converters read a column layout held as XML and ask ReportColorHelper for a
 * brush for a grid cell or a whole row, falling back to a transparent brush on any error.
 * StringToImageConverter turns a path into a bitmap, a plain Uri or empty text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using DevExpress.Xpf.Grid;
using RalbeFen;

namespace GarlaRex.ControlFactory
{
    public class RateConverter : IValueConverter
    {
        /// <summary>
        /// Null gives an empty string. A number is first formatted with the user's preferred format
        /// string. For the US or India amount format it is then parsed again as a decimal and
        /// regrouped with the rate decimal places; if that second parse fails, the first formatted
        /// text stays.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultuer)
        {
            string strValue = string.Empty;
            if (value != null)
            {
                string amt = value.ToString();
                // Start with the user's numeric format string; if the value is not a number, its
                // own text is what gets returned or regrouped below.
                strValue = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);

                double num = 0;
                bool result = double.TryParse(amt, out num);
                if (result)
                {
                    strValue = num.ToString(strValue);
                }
                else
                {
                    strValue = amt;
                }
                System.Globalization.NumberFormatInfo numberFormatWithDecrement = new System.Globalization.NumberFormatInfo();
                numberFormatWithDecrement.CurrencyGroupSeparator = ",";
                numberFormatWithDecrement.CurrencySymbol = "";
                // A null or "None" amount format skips regrouping and keeps the text from the
                // first step.
                if (LoginUserSession._amountFormat != null && !LoginUserSession._amountFormat.Equals("None"))
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {

                        decimal decimalNum = 0;
                        Boolean res = decimal.TryParse(strValue, out decimalNum);
                        if (res == true)
                        {
                            // The N format with a new NumberFormatInfo groups by threes with
                            // commas and a period point, so 1234567.5 with 2 places gives
                            // 1,234,567.50.
                            strValue = decimalNum.ToString("N" + LoginUserSession._rateDecimalPlaces.ToString(), numberFormatWithDecrement);

                        }


                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        decimal decimalNum = 0;
                        Boolean res = decimal.TryParse(strValue, out decimalNum);
                        if (res == true)
                        {

                            // The hi-IN culture groups the first three digits and then pairs, so
                            // 1234567.5 with 2 places shows its digits as 12,34,567.50; the
                            // currency symbol is blanked on this new culture instance only.
                            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("hi-IN");
                            NumberFormatInfo nf = culture.NumberFormat;
                            nf.CurrencySymbol = "";
                            strValue = decimalNum.ToString("c" + LoginUserSession._rateDecimalPlaces.ToString(), culture);
                        }

                    }


                }

            }

            return strValue;
        }

        /// <summary>
        /// Text that parses as a number comes back regrouped with the rate decimal places when the
        /// amount format is US or India, and as the parsed double otherwise.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultuer)
        {

            string amt = value.ToString();
            string strValue = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);

            double num = 0;
            bool result = double.TryParse(amt, out num);
            if (result)
            {
                System.Globalization.NumberFormatInfo numberFormatWithDecrement = new System.Globalization.NumberFormatInfo();
                numberFormatWithDecrement.CurrencyGroupSeparator = ",";
                numberFormatWithDecrement.CurrencySymbol = "";
                if (LoginUserSession._amountFormat != null && !LoginUserSession._rateDecimalPlaces.Equals("None"))
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        return strValue = num.ToString("N" + LoginUserSession._rateDecimalPlaces.ToString(), numberFormatWithDecrement);

                    }
                    if (LoginUserSession._amountFormat.Equals("India"))
                    {

                        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("hi-IN");
                        NumberFormatInfo nf = culture.NumberFormat;
                        nf.CurrencySymbol = "";
                        return strValue = num.ToString("c" + LoginUserSession._rateDecimalPlaces.ToString(), culture);
                    }
                }

                return num;

            }
            // Text that does not parse as a number returns the input.
            return amt;
        }

    }


    public class ReportColumnsColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0] is the column layout XML and values[1] the cell editor. The column's FieldName
        /// and the editor's displayed text go, with the parsed layout, to AssignColumnColors. Fewer
        /// than two values, a cell with no column, or any exception, such as malformed XML or a
        /// null first value, yields a transparent brush.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values != null && values.Count() > 1)
                {
                    XElement xe = new XElement("Columns");


                    string value = values[0].ToString();

                    // Empty layout text leaves an empty Columns element instead of failing the
                    // parse.
                    if (!string.IsNullOrEmpty(value))
                    {
                        xe = XElement.Parse(value);
                    }
                    var m = values[1] as LightweightCellEditor;
                    if (m != null && m.Column != null)
                    {
                        string display = string.Empty;
                        string companyCode = m.Column.FieldName;
                        // Only when the presenter's content is an InplaceBaseEdit is its display
                        // text used; otherwise an empty string is passed.
                        var temp = (m as ContentPresenter).Content as DevExpress.Xpf.Editors.InplaceBaseEdit;
                        if (temp != null)
                        {
                            display = temp.DisplayText;
                        }
                        return new ReportColorHelper().AssignColumnColors(companyCode, display, xe);
                    }


                }
            }
            catch
            {
                return new ReportColorHelper().SetColorBrush("Transparent");

            }
            return new ReportColorHelper().SetColorBrush("Transparent");
        }

        /// <summary>
        /// Returns two empty strings for any input.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes,
                 object parameter, CultureInfo culture)
        {
            object a = "";
            object b = "";
            return new object[] { a, b };
        }

    }

    public class ReportRowColorConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[0] is the layout XML and values[2] the row's data object. The first layout
        /// element that has a Binding attribute and RowColor children decides the colour: the named
        /// property is read from the row by reflection, and its text is matched through
        /// AssignColors. An empty layout or no qualifying element gives a transparent brush, as
        /// does an exception such as a missing third value.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values != null && values.Count() > 1)
                {
                    XElement xe = new XElement("Columns");
                    if (values[0] != null)
                    {
                        string value = values[0].ToString();
                        if (!string.IsNullOrEmpty(value))
                        {
                            xe = XElement.Parse(value);

                        }

                        foreach (var item in xe.Elements())
                        {
                            if (item.Attribute("Binding") != null)
                            {
                                object r = values[2];
                                if (r != null)
                                {
                                    // GetProperty returns null for an unknown name and GetValue
                                    // may return null, so either case throws here and ends in the
                                    // catch.
                                    string rowColoumnName = r.GetType().GetProperty(item.Attribute("Binding").Value).GetValue(r, null).ToString();
                                    List<XElement> il = item.Elements("RowColor").ToList();
                                    if (il != null && il.Count > 0)
                                    {
                                        return new ReportColorHelper().AssignColors(rowColoumnName, item, "RowColor");
                                    }
                                }

                            }
                        }
                    }



                }
            }
            catch
            {
                return new ReportColorHelper().SetColorBrush("Transparent");

            }
            return new ReportColorHelper().SetColorBrush("Transparent");
        }

        /// <summary>
        /// Like the column converter, returns two empty strings for any input.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes,
                 object parameter, CultureInfo culture)
        {
            object a = "";
            object b = "";
            return new object[] { a, b };
        }

    }

    public class StringToImageConverter : IValueConverter
    {
        /// <summary>
        /// A null or empty string gives empty text. A path ending in .jpg, .jpeg, .bmp, .gif, .png
        /// or .tif, checked without regard to case, becomes a BitmapImage; any other text becomes a
        /// Uri. A value that is not a string, or text that is not an absolute URI, throws and
        /// yields an empty BitmapImage.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                string stringValue = (string)value;
                if (stringValue != null && !string.IsNullOrEmpty(stringValue) && (stringValue.ToLower().EndsWith(".jpg") || stringValue.ToLower().EndsWith(".bmp") || stringValue.ToLower().EndsWith(".gif") || stringValue.ToLower().EndsWith(".png") || stringValue.ToLower().EndsWith(".tif") || stringValue.ToLower().EndsWith(".jpeg")))
                {
                    return new BitmapImage(new Uri(stringValue));
                }
                else if (stringValue != null && !string.IsNullOrEmpty(stringValue))
                {
                    return new Uri(stringValue);
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return new BitmapImage();

            }
        }

        /// <summary>
        /// Returns an empty string for any input.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Empty;
        }
    }
}
