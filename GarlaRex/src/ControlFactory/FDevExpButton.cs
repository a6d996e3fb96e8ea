/*
 * Builds a read-only button editor with a fixed 25-pixel height, a 5-pixel left margin and
 * 12-point text. Only the font family and weight come from the login session's font settings.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelDesigner;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Derived class of DevExpress.Xpf.Editors.ButtonEdit
    /// </summary>
    public class FDevExpButton : ButtonEdit
    {
        #region********************Constructors*************
        /// <summary>
        /// Constructor of FDevExpButton
        /// </summary>
        public FDevExpButton()
            : base()
        {
            this.Height = 25;
            
            // IsReadOnly stops text from being typed into the editor's text area.
            this.IsReadOnly = true;
            string _appFontName = LoginUserSession._appFontType;
            string _appFontStyle = LoginUserSession._appFontStyle;
            int _appFontSize = LoginUserSession._appFontSize;
            // A null or empty session font name keeps the inherited font family instead of
            // building a FontFamily from it.
            if (!string.IsNullOrEmpty(_appFontName))
            {
                this.FontFamily = new FontFamily(_appFontName);
            }
            this.Margin = new Thickness(5, 0, 0, 0);
            // Size is fixed at 12 for this control, unlike the text and date editors, which accept
            // 13 or 14 from the session.
            this.FontSize = 12;
            
            if (_appFontStyle == "Bold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_appFontStyle == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_appFontStyle == "Regular")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else
            {
                this.FontWeight = FontWeights.UltraBold;
            }
        }
        #endregion***********************************************
    }
    // Clas End################################################################################
}
