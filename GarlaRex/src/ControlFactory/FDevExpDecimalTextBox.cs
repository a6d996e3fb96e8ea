/*
 * Creates a right-aligned numeric text editor whose font comes from the login session. Its
 * displayed text is formatted by a converter chosen from the dataType argument.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using System;
using System.Windows.Media;
using TalleTor;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.TextEdit
    /// </summary>
    public class FDevExpDecimalTextBox : TextEdit
    {
        #region********************Constructors*************
        /// <summary>
        /// Default Constructor of FDevExpDecimalTextBox
        /// </summary>
        public FDevExpDecimalTextBox(string dataType)
            : base()
        {
            this.Height = 25;
            this.Width = 150;
            string _appFontName = TalleTor.Constants.LoginUserSession._appFontType;
            string _appFontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;
            int _appFontSize = TalleTor.Constants.LoginUserSession._appFontSize;
            if (!string.IsNullOrEmpty(_appFontName))
            {
                this.FontFamily = new FontFamily(_appFontName);
            }
           
            // Any style other than the three named values, including null, gives Normal weight.
            if (_appFontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
            else if (_appFontStyle == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_appFontStyle == "Regular")
            {
                this.FontWeight = FontWeights.Regular;
            }
            else
            {
                this.FontWeight = FontWeights.Normal;
            }

            // Sizes 13 and 14 pass through; a session size of 15, for example, is shown at 12.
            if (_appFontSize == 13)
            {
                this.FontSize = _appFontSize;
            }
            else if(_appFontSize == 14)
            {
                this.FontSize = _appFontSize;
            }
            else
            {
                this.FontSize = 12;//by default size  
            }
            // Content is right-aligned, and input is restricted by a numeric mask.
            this.HorizontalContentAlignment = HorizontalAlignment.Right;
            this.MaskType = MaskType.Numeric;
            // dataType must not be null and is compared case-sensitively: "Qty" gets QtyConverter,
            // "Rate" gets RateConverter, and "Amount" or "Decimal" get AmountConverter. Any other
            // text, such as "qty", leaves the default display text.
            if (dataType.Equals("Qty")) this.DisplayTextConverter = new QtyConverter();
            else if (dataType.Equals("Rate")) this.DisplayTextConverter = new RateConverter();
            else if (dataType.Equals("Amount") || dataType.Equals("Decimal")) this.DisplayTextConverter = new AmountConverter();
        }
        #endregion************Event Handler End************
    }
    // Clas End################################################################################
}
