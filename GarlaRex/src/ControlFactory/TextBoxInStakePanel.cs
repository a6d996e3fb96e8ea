using TalleTor.Constants;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    /// <summary>
    /// Fixed-size text box, 25 by 105, whose fonts follow the session settings.
    /// </summary>
    public class TextBoxInStakePanel : TextBox
    {
        ResourceDictionary MyStyle = new ResourceDictionary();
        public TextBoxInStakePanel()
        {
            this.MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["TextBoxStyle"];
            
            this.Height = 25;
            this.Width = 105;
            this.Padding = new Thickness(2, 3, 0, 0);
            string fnt = LoginUserSession._appFontType;
            string fnt2 = LoginUserSession._appFontStyle;
            int fnt3 = LoginUserSession._appFontSize;

            if (!string.IsNullOrEmpty(fnt))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fnt);
            }
            
            // Unrecognised or null style names fall back to Normal weight.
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

            // Only sizes 13 and 14 are honoured; anything else, including 0 or 16, becomes 12.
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

        private bool allowWhiteSpace = true;
        /// <summary>
        /// Whether the box takes spaces; when false the space key types nothing.
        /// </summary>
        public bool AllowWhiteSpace
        {
            get { return allowWhiteSpace; }
            set
            {
                if (!value && allowWhiteSpace)
                    this.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(NoWhiteSpace_PreviewKeyDown);
                else if (value && !allowWhiteSpace)
                    this.PreviewKeyDown -= new System.Windows.Input.KeyEventHandler(NoWhiteSpace_PreviewKeyDown);
                allowWhiteSpace = value;
            }
        }

        void NoWhiteSpace_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
                e.Handled = true;
        }
    }
}
