/*
 * Formats report amounts as whole numbers using the logged-in user's amount format from
 * LoginUserSession. Both directions parse the value as a decimal and print it with no decimal
 * places, in US grouping for "US" or in Indian lakh grouping for "India". Any other format gives
 * the value's own text, and a null format or text that is not a number gives an empty string.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{    
     public class ReportAmountFormater : IValueConverter 
     {
        /// <summary>
        /// No setup is needed; the converter keeps no state and reads the session on each call.
        /// </summary>
        public ReportAmountFormater() 
        {       
        }
        /// <summary>
        /// System.Convert.ToString turns null into an empty string, so a null value simply fails to
        /// parse instead of throwing.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            decimal d = 0;
            string amt = string.Empty;

            // A null value or text that is not a number gives an empty string.
            if (decimal.TryParse(System.Convert.ToString(value), out d))
            {
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                nfi.CurrencySymbol = "";
                if (LoginUserSession._amountFormat != null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        // "N0" rounds to a whole number: 1234567.89 gives "1,234,568".
                        amt = d.ToString("N0", nfi);
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        // The "c0" format uses this info with its symbol cleared, grouped in lakhs
                        // (three, then twos) with a leading minus sign.
                        nfi.CurrencyGroupSizes = new int[] { 3, 2 };
                        nfi.CurrencyNegativePattern = 1;
                        // Example: -1234567 gives "-12,34,567".
                        amt = d.ToString("c0", nfi);
                    }
                    else
                    {
                        // For other formats the value's original text is returned, not the parsed
                        // decimal.
                        amt = value.ToString();
                    }
                }
            }
            return amt;
        }

        /// <summary>
        /// Mirrors Convert, so the source receives formatted text rather than a number.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            decimal d = 0;
            string amt = string.Empty;

            // Unlike Convert, this calls ToString directly, so a null value throws.
            if (decimal.TryParse(value.ToString(), out d))
            {
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.CurrencyGroupSeparator = ",";
                nfi.CurrencySymbol = "";
                if (LoginUserSession._amountFormat != null)
                {
                    if (LoginUserSession._amountFormat.Equals("US"))
                    {
                        amt = d.ToString("N0", nfi);
                    }
                    else if (LoginUserSession._amountFormat.Equals("India"))
                    {
                        nfi.CurrencyGroupSizes = new int[] { 3, 2 };
                        nfi.CurrencyNegativePattern = 1;
                        amt = d.ToString("c0", nfi);
                    }
                    else
                    {
                        amt = value.ToString();
                    }
                }
            }
            // An unparsable value or a null format gives an empty string.
            return amt;

        }
    }
}
