/*
 * A non-focusable tab control styled from TabControlStyle whose font follows the login session:
 * the family when one is set, the weight from the style name, and the size held to 13 or 14.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class CustomTabControl : TabControl
    {
        ResourceDictionary MyStyle = new ResourceDictionary();
       
        public CustomTabControl()
        {
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TabandTabItemStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["TabControlStyle"];
            string fontType = LoginUserSession._appFontType;
            string fontStyle = LoginUserSession._appFontStyle;
            int fontSize = LoginUserSession._appFontSize;
            this.Focusable = false;

            if (!string.IsNullOrEmpty(fontType))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fontType);
            }

            // Bold, UltraBold and Regular map to those weights; any other or null style name gives
            // Normal.
            if (fontStyle == "Bold")
            {
                this.FontWeight = System.Windows.FontWeights.Bold;
            }
            else if(fontStyle == "UltraBold")
            {
                this.FontWeight = System.Windows.FontWeights.UltraBold;
            }
            else if (fontStyle == "Regular")
            {
                this.FontWeight = System.Windows.FontWeights.Regular;
            }
            else
            {
                this.FontWeight = System.Windows.FontWeights.Normal;
            }

            // Only 13 and 14 are kept; any other size, such as 16 or 0, becomes 12.
            if (fontSize == 13)
            {
                this.FontSize = fontSize;
            }
            else if (fontSize == 14)
            {
                this.FontSize = fontSize;

            }
            else
            {
                this.FontSize = 12;
            }
        }
    }
}
