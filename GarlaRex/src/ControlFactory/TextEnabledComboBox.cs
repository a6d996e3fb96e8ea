/*
 * Creates an editable combo box of fixed size, styled from the shared dictionary and using the
 * session's font family, weight and size.
 */
using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class TextEnabledComboBox : ComboBox
    {
        public TextEnabledComboBox()
        {
            ResourceDictionary myStyle = new ResourceDictionary();
            myStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)myStyle["ComboBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            // IsEditable lets the user type free text as well as pick an item from the list.
            this.IsEditable = true;
            this.Padding = new Thickness(2, 4, 0, 0);
            string fnt = LoginUserSession._appFontType;
            string fnt2 = LoginUserSession._appFontStyle;
            int fnt3 = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fnt))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fnt);
            }

            // Weight matches exact names only; an unknown or null style name gives Normal.
            if (fnt2 == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }
            else if (fnt2 == "UltraBold")
            {
                this.FontWeight = FontWeights.UltraBold;
            }
            else if (fnt2 == "Regular")
            {
                this.FontWeight = FontWeights.Regular;
            }
            else
            {
                this.FontWeight = FontWeights.Normal;
            }

            // Only sizes 13 and 14 are used as they are; any other session size, such as 0 or 16,
            // becomes 12.
            if (fnt3 == 13)
            {
                this.FontSize = fnt3;
            }
            else if (fnt3 == 14)
            {
                this.FontSize = fnt3;
            }
            else
            {
                this.FontSize = 12;
            }          

        }
    }
}
