/*
 * Creates the plain text editor used by the control factory, with no input mask or converter. It
 * is 150×25 with small left and top padding, and its font family, weight and size are taken from
 * the login session.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.TextEdit
    /// </summary>
    public class FDevExpTextBox : TextEdit
    {
        #region********************Constructors*************
        /// <summary>
        /// Default Constructor of FDevExpTextBox
        /// </summary>
        public FDevExpTextBox()
            : base()
        {
            this.Height = 25;
            this.Width = 150;
           
            // Padding moves the text 2 pixels in from the left edge and 3 down from the top within
            // the 25-pixel height.
            this.Padding = new Thickness(2, 3, 0, 0);
            string _appFontName = LoginUserSession._appFontType;
            string _appFontStyle = LoginUserSession._appFontStyle;
            int _appFontSize = LoginUserSession._appFontSize;
            // A null or empty session font name leaves the inherited font family in place.
            if (!string.IsNullOrEmpty(_appFontName))
            {
                this.FontFamily = new FontFamily(_appFontName);
            }
           
            // Unrecognised or null styles fall through to Normal weight.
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

            // Sizes 13 and 14 are applied as given; every other value, such as 10 or 18, becomes
            // 12.
            if (_appFontSize == 13)
            {
                this.FontSize = _appFontSize;
            }
            else if (_appFontSize == 14)
            {
                this.FontSize = _appFontSize;
            }
            else
            {
                this.FontSize = 12;//by default size  
            }
           
        }
        #endregion************Event Handler End************
    }
    // Clas End################################################################################
}
