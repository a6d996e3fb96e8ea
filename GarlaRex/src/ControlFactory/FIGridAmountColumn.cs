/*
 * Defines grid editor settings for amount cells: a numeric mask from the session's amount decimal
 * places, a report amount converter for display, and a hi-IN mask culture with its digit group
 * separators removed.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using System.Globalization;
using TalleTor;
using TalleTor.Helpers;
using TalleTor.DataModel;
using GarlaRex.Helpers;
using GarlaRex.Rules;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// FIGridAmountColum
    /// </summary>
    public class FIGridAmountColumn : TextEditSettings
    {
        public FIGridAmountColumn()
            : base()
        {
            // Input and display both use the amount decimal places, for example "N2".
            this.MaskType = MaskType.Numeric;
            this.MaskUseAsDisplayFormat = true;
            this.Mask = "N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString();
            this.DisplayTextConverter = new ReportAmountConverter();
            this.DisplayFormat = "N" + TalleTor.Constants.LoginUserSession._amountDecimalPlaces.ToString();
            // A newly constructed hi-IN culture is writable, so its separators can be blanked.
            // Masked input with two places then shows 1234567.50 rather than 12,34,567.50.
            CultureInfo cultureinfo = new CultureInfo("hi-IN");
            NumberFormatInfo nfi = cultureinfo.NumberFormat;
            nfi.CurrencyGroupSeparator = "";
            nfi.NumberGroupSeparator = "";
            this.MaskCulture = cultureinfo;
            this.MaskUseAsDisplayFormat = true;
            this.TextWrapping = TextWrapping.Wrap;
            this.AllowSpinOnMouseWheel = false;
        }
    }
}
