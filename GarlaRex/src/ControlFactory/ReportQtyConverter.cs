/*
 * Formats report quantities with the numeric format string that VoucherDataHelper builds from the
 * user's quantity decimal places. Both directions parse the value as a double and return formatted
 * text; text that is not a number passes through unchanged.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace GarlaRex.ControlFactory
{
    public class ReportQtyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultuer)
        {
            // Null gives an empty string; text that is not a number gives its own text.
            string strAmountFormat = string.Empty;
            if (value != null)
            {
                string strAmt = value.ToString();
                // The format string comes from the quantity decimal places, not the amount decimal
                // places.
                strAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
                double dAmount;
                bool blNumber = Double.TryParse(strAmt, out dAmount);
                if (blNumber)
                {
                    // Returns the formatted text straight away; the assignment to strAmt has no
                    // further use.
                    return strAmt = dAmount.ToString(strAmountFormat);
                }
                return strAmt;
            }
            // Reached only when the value is null, and then it returns an empty string.
            return strAmountFormat;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo cultuer)
        {
            // ToString is called without a null check, so a null value throws here.
            string strAmt = value.ToString();

            string strAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            double dAmount;
            bool blNumber = Double.TryParse(strAmt, out dAmount);

            if (blNumber)
            {
                // The source receives the formatted string, not the parsed double.
                return strAmountFormat = dAmount.ToString(strAmountFormat);

            }
            // Text that is not a number returns the text that was typed.
            return strAmt;
        }
    }
}
