/*
 * Formats a bound value as fixed-point text with two decimal places for WPF bindings, and parses
 * edited text back into a double. Both directions get their format from the same decimal-places
 * lookup, which here is always asked for two places.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DorriRio.CustomControls
{
    public class AmountConverter : IValueConverter
    {
        /// <summary>
        /// Maps a count of decimal places from 0 to 6 to a fixed-point format; any other count
        /// falls back to two places.
        /// </summary>
        public string GetUserPreferedNumericFormatString(int userPreferedFormatLength)
        {
            string getFormat = string.Empty;
            // For example, 3 gives "0.000", so 1.23456 is shown as 1.235, and 7 or -1 falls
            // through to the default.
            switch (userPreferedFormatLength)
            {
                case 0:
                    getFormat = @"0";
                    break;
                case 1:
                    getFormat = @"0.0";
                    break;
                case 2:
                    getFormat = @"0.00";
                    break;
                case 3:
                    getFormat = @"0.000";
                    break;
                case 4:
                    getFormat = @"0.0000";
                    break;
                case 5:
                    getFormat = @"0.00000";
                    break;
                case 6:
                    getFormat = @"0.000000";
                    break;
                default:
                    getFormat = @"0.00";
                    break;
            }
            return getFormat;
        }

        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // A null or unset source returns UnsetValue, which makes the binding use its fallback
            // value instead of formatting anything.
            if (value == null || value == DependencyProperty.UnsetValue)
                return DependencyProperty.UnsetValue;
            var Amount = value.ToString();
            // Two places is fixed here, so "12.5" becomes "12.50" and 3.14159 becomes "3.14",
            // using the current culture's decimal separator.
            var quantityConvert = GetUserPreferedNumericFormatString(2);
            // Throws on text that does not parse, and parses with the current thread
            // culture rather than the culture argument.
            return double.Parse(Amount).ToString(quantityConvert);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var Amount = value.ToString();
            var quantityConvert = GetUserPreferedNumericFormatString(2);
            double result = 0;
            // TryParse uses the current culture and returns false for empty or non-numeric text
            // instead of throwing.
            bool ss = double.TryParse(Amount, out result);
            if (ss)
            {
                return result;
            }
            else
                return quantityConvert;
        }
    }
}
