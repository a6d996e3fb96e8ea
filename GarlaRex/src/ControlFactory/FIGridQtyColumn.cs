/*
 * Defines grid editor settings for quantity cells: input masked to the session's quantity decimal
 * places, a report quantity converter for display, and a hi-IN culture without group separators.
 */
using System.Windows;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using System.Globalization;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// FIGridQtyColum
    /// </summary>
    public class FIGridQtyColumn : TextEditSettings
    {
        public FIGridQtyColumn()
            : base()
        {
            this.MaskType = MaskType.Numeric;
            this.MaskUseAsDisplayFormat = true;
            // With 3 quantity places the mask is "N3", so 12.5 is edited as 12.500.
            this.Mask = "N" + LoginUserSession._qtyDecimalPlaces.ToString();

            this.DisplayTextConverter = new ReportQtyConverter();
            this.DisplayFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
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
