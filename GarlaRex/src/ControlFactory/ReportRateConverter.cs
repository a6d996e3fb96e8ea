/*
 * Formats a bound rate value as display text and turns edited text back, for WPF bindings. Convert
 * applies the user's rate decimal-place format first, then, if the session's amount format is "US"
 * or "India", reformats the result with the amount decimal places. ConvertBack parses the text and
 * applies the same amount formatting. Both read static LoginUserSession settings on every call.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Globalization;
using System.Windows.Data;

namespace GarlaRex.ControlFactory
{
    public class ReportRateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo cultuer)
        {
            // A null value yields this empty string rather than null.
            string str = string.Empty;
            
            if (value != null)
            {

                string valueStr = value.ToString();
                str = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);
                
                double x = 0;

                // Text that does not parse as a number passes through unchanged to the amount step
                // below.
                bool Isnumeric = double.TryParse(valueStr, out x);

                if (Isnumeric)
                {
                    str = x.ToString(str);
                }
                else
                {
                    str = valueStr;
                }

                    // A new NumberFormatInfo uses invariant-culture separators, so "N" output
                    // groups with commas and uses a period for decimals whatever the user's
                    // culture.
                    System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                nfi.CurrencySymbol = "";

                if (LoginUserSession._amountFormat != null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        decimal amt = 0;
                        // This rounds again, so the final digit count follows
                        // _amountDecimalPlaces, not the rate places; e.g. 1234567.5 with 2 amount
                        // places gives "1,234,567.50".
                        if (Decimal.TryParse(str, out amt))
                        {
                            str = amt.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString(), nfi);
                        }
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        decimal amt = 0;

                        if (Decimal.TryParse(str, out amt))
                        {
                            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("hi-IN");

                            System.Globalization.NumberFormatInfo nfis = ci.NumberFormat;
                            // The culture built here is writable, so clearing its currency symbol
                            // makes the "c" format below print Indian-grouped digits with no
                            // symbol.
                            nfis.CurrencySymbol = "";
                            str = amt.ToString("c" + LoginUserSession._amountDecimalPlaces.ToString(), ci);
                        }

                    }
                }
            }

            // With no amount format, or one other than "US" or "India", the rate-formatted text is
            // returned.
            return str;
        }


        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo cultuer)
        {

            string str = value.ToString();
            string valueStr = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._rateDecimalPlaces);

            double x = 0;

            // The result type depends on the path: formatted text for "US" or "India", otherwise
            // the parsed double, or the entered text when parsing fails.
            bool Isnumeric = double.TryParse(str, out x);

            if (Isnumeric)
            {
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                nfi.CurrencySymbol = "";

                if (LoginUserSession._amountFormat != null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        return valueStr = x.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString(), nfi);
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("hi-IN");

                        System.Globalization.NumberFormatInfo nfis = ci.NumberFormat;
                        nfis.CurrencySymbol = "";
                        return valueStr = x.ToString("c" + LoginUserSession._amountDecimalPlaces.ToString(), ci);

                    }
                }

                return x;

            }


            // Text that does not parse as a number gives back the entered text.
            return str;
        } 
    }
    
}
