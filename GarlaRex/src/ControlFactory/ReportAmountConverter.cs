/*
 * Converts report amounts between stored values and display text, using the logged-in user's
 * decimal places and amount format from LoginUserSession. Convert first formats the number with
 * the numeric format string from VoucherDataHelper, then regroups it in US style or with Indian
 * hi-IN grouping. ConvertBack parses the edited text and returns formatted text for US or India,
 * or the plain double for any other format. Both methods read the session fields on every call, so
 * a changed preference takes effect the next time a binding updates.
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
    public class ReportAmountConverter : IValueConverter
    {
        /// <summary>
        /// Null gives an empty string. For any other value the result passes through two stages:
        /// first the user's numeric format string, then the regrouping for "US" or "India" when one
        /// of those is set.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strAmountFormat = string.Empty;
            if (value != null)
            {
                string strAmt = value.ToString();
                // If the value does not parse as a number, its own text is what gets
                // regrouped or returned.
                strAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);


                double dAmount;
                // Parsing as double uses the current culture; text that fails keeps its own text,
                // which the later decimal parse may still accept.
                bool blNumber = Double.TryParse(strAmt, out dAmount);
                if (blNumber)
                {
                    strAmountFormat = dAmount.ToString(strAmountFormat);
                }
                else
                {
                    strAmountFormat = strAmt;
                }

                // A fresh NumberFormatInfo starts from invariant settings, so its number group
                // separator is already a comma; only the "N" format in the US branch uses it.
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                nfi.CurrencySymbol = "";
                if (LoginUserSession._amountFormat != null)
                {
                    // Any format other than "US" or "India", and a null format, keep the text from
                    // the first stage.
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        decimal number = 0;
                        if (decimal.TryParse(strAmountFormat, out number))
                        {
                            // Example with 2 decimal places: 1234567.5 gives "1,234,567.50".
                            strAmountFormat = number.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString(), nfi);
                        }
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        decimal number = 0;
                        if (decimal.TryParse(strAmountFormat, out number))
                        {
                            // hi-IN groups in threes then twos, so with 2 decimal places 1234567.5
                            // gives "12,34,567.50" once the symbol is cleared.
                            System.Globalization.CultureInfo cin = new System.Globalization.CultureInfo("hi-IN");
                            // NumberFormat returns the culture's own instance, so clearing its
                            // symbol here changes what the "c" format below prints for cin.
                            System.Globalization.NumberFormatInfo nfii = cin.NumberFormat;
                            nfii.CurrencySymbol = "";


                            strAmountFormat = number.ToString("c" + LoginUserSession._amountDecimalPlaces.ToString(), cin);
                        }
                    }
                }

            }

            // A null value or a parse failure in the regrouping step returns the text from the
            // first stage unchanged.
            return strAmountFormat;
        }

        /// <summary>
        /// Takes edited text back from the cell and returns formatted text for US or India, a
        /// double for any other format, or the text itself when it does not parse.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // ToString is called without a null check, so a null value throws here.
            string strAmt = value.ToString();

            string strAmountFormat = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._amountDecimalPlaces);
            double dAmount;
            bool blNumber = Double.TryParse(strAmt, out dAmount);

            // Only text that parses as a double is reformatted; the text itself is returned
            // otherwise.
            if (blNumber)
            {
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                nfi.CurrencySymbol = "";
                if (LoginUserSession._amountFormat != null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        // Returns a string, not a number, so the bound source receives regrouped
                        // text.
                        return strAmountFormat = dAmount.ToString("N" + LoginUserSession._amountDecimalPlaces.ToString(), nfi);
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        System.Globalization.CultureInfo cin = new System.Globalization.CultureInfo("hi-IN");
                        System.Globalization.NumberFormatInfo nfii = cin.NumberFormat;
                        nfii.CurrencySymbol = "";


                        return strAmountFormat = dAmount.ToString("c" + LoginUserSession._amountDecimalPlaces.ToString(), cin); 
                    }
                    else
                    {
                        // For any other format, or a null one, the parsed double goes back to the
                        // source.
                        return dAmount;
                    }
                }
                else return dAmount;
            }
            return strAmt;
        }
    }
}
