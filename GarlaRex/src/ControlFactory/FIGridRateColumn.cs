/*
 * Defines grid editor settings for rate cells. It uses the session's rate decimal places for both
 * the mask and the display format, along with a report rate converter and a hi-IN mask culture
 * whose group separators are emptied.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using System.Globalization;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// FIGridRateColumn
    /// </summary>
    public class FIGridRateColumn : TextEditSettings
    {
        public FIGridRateColumn()
            : base()
        {
            // Input is masked with the rate decimal places and the display uses the rate
            // places.
            this.MaskType = MaskType.Numeric;
            this.MaskUseAsDisplayFormat = true;
            this.Mask = "N" + LoginUserSession._rateDecimalPlaces.ToString();
            this.DisplayTextConverter = new ReportRateConverter();
            this.DisplayFormat = "N" + LoginUserSession._rateDecimalPlaces.ToString();
            CultureInfo cultureinfo = new CultureInfo("hi-IN");
            NumberFormatInfo nfi = cultureinfo.NumberFormat;
            // Both the currency and number separators are blanked, so neither format style inserts
            // grouping commas into rates.
            nfi.CurrencyGroupSeparator = "";
            nfi.NumberGroupSeparator = "";
            this.MaskCulture = cultureinfo;
            this.MaskUseAsDisplayFormat = true;
            this.TextWrapping = TextWrapping.Wrap;
            this.AllowSpinOnMouseWheel = false;
        }
    }
}
