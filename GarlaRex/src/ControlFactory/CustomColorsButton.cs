/*
 * A button with the standard 25-unit height, 12-point font, 5-unit left margin and session font
 * family, but no style loaded from resources, carrying a common master record through
 * ButtonCommonMst.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomColorsButton : Button
    {
        private CommonMstData buttonCommonMst = new CommonMstData();    
        
        public CustomColorsButton()
        {           
            this.Height = 25;

            string _FontType = LoginUserSession._appFontType;
            string _FontStyle = LoginUserSession._appFontStyle;
            int _FontSize = LoginUserSession._appFontSize;

            // A null or empty session font type keeps the inherited family.
            if (!string.IsNullOrEmpty(_FontType))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(_FontType);
            }
            this.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            // Fixed at 12, whatever the session font size.
            this.FontSize = 12;

            if (_FontStyle == "Bold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_FontStyle == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (_FontStyle == "Regular")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else
            {
                this.FontWeight = FontWeights.UltraBold;
            }
        }

        /// <summary>
        /// Starts as an empty CommonMstData, so reading it before a view sets it does not give
        /// null.
        /// </summary>
        public CommonMstData ButtonCommonMst
        {
            get { return buttonCommonMst; }
            set { buttonCommonMst = value; }
        }
    }
}
