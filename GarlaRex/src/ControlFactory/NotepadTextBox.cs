/*
 * A text box that uses the shared TextBoxStyle resource and the session's font settings, with a
 * right-click Notepad item for editing its text in a larger dialog. The dialog opens modally with
 * the current text. The box's text is replaced only when the dialog reports OK, and cancelling
 * leaves it unchanged.
 */
using TalleTor;
using System;
using System.Windows.Controls;
using TalleTor.Constants;
using System.Windows;
using System.Windows.Media;

namespace GarlaRex.ControlFactory
{
    public class NotepadTextBox : TextBox
    {
        ResourceDictionary MyStyle = new ResourceDictionary(); 
        public NotepadTextBox()
        { 
            MyStyle.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)MyStyle["TextBoxStyle"];

            this.Height = 25;
            this.Width = 150;

            this.Padding = new System.Windows.Thickness(2, 3, 0, 0);

            string fontType = TalleTor.Constants.LoginUserSession._appFontType;

            string fontStyle = TalleTor.Constants.LoginUserSession._appFontStyle;

            int fontSize = TalleTor.Constants.LoginUserSession._appFontSize;

            // Without a font name, the font family from the style is kept.
            if (!string.IsNullOrEmpty(fontType))
            {
                this.FontFamily = new System.Windows.Media.FontFamily(fontType);
            }

            // Three weights are recognised by exact name, and any other value, including null,
            // falls back to Normal.
            if (fontStyle == "Bold")
            {
                this.FontWeight = System.Windows.FontWeights.Bold;
            }
            else if (fontStyle == "UltraBold")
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

            // Only sizes 13 and 14 are honoured. Any other session size, such as 16 or 0, gives
            // 12.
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

            ContextMenu cMenu = new ContextMenu();
          
                MenuItem mi = new MenuItem();
                mi.Header = "Notepad";
                mi.Click += new RoutedEventHandler(mi_Click);
                cMenu.Items.Add(mi);
                this.ContextMenu = cMenu;
        }

        private void mi_Click(object sender, RoutedEventArgs e)
        {

           FCustomWindow fcWin = new FCustomWindow(Text);
           fcWin.Title = "Notepad";
           fcWin.ShowDialog();
           // ShowDialog blocks until the window closes, so OKClicked and ReturnText are read only
           // after the user has finished.
           if (fcWin.OKClicked)
           {
               this.Text = fcWin.ReturnText;
           }

        }
    }
}
