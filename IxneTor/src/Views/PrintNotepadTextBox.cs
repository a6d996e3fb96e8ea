/*
 * Provides a fixed-size TextBox that takes its style from a shared resource dictionary and its
 * font from the logged-in user's session settings. It adds a context menu whose one item opens
 * NotepadCustomWindow as a modal dialog seeded with the current text, which is replaced only when
 * OK was clicked.
 */
using System;


namespace IxneTor.Views
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using TalleTor.Constants;

    public class PrintNotepadTextBox : TextBox
    {
        private ResourceDictionary MyStyle = new ResourceDictionary();

        public PrintNotepadTextBox()
        {
            // Setting Source loads the dictionary's entries, so it must come before the style
            // lookup on the next line.
            this.MyStyle.Source = new System.Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/TextBoxStyle.xaml", UriKind.RelativeOrAbsolute);
            this.Style = (Style)this.MyStyle["TextBoxStyle"];
            this.Height = 25;
            this.Width = 150;
            this.Padding = new Thickness(2.0, 3.0, 0, 0);
            string fontType = LoginUserSession._appFontType;
            string fontStyle = LoginUserSession._appFontStyle;
            int fontSize = LoginUserSession._appFontSize;
            // A null or empty font type leaves FontFamily at whatever the style or default gives.
            if (!string.IsNullOrEmpty(fontType))
            {
                this.FontFamily = new FontFamily(fontType);
            }
            // Any other value, null included, falls back to Normal weight.
            if (fontStyle == "Bold")
                this.FontWeight = FontWeights.Bold;
            else if (fontStyle == "UltraBold")
                this.FontWeight = FontWeights.UltraBold;
            else if (fontStyle == "Regular")
                this.FontWeight = FontWeights.Regular;
            else
                this.FontWeight = FontWeights.Normal;

            // Only 13 and 14 are kept; any other size, such as 0 or 16, becomes 12.
            if (fontSize == 13)
                this.FontSize = fontSize;
            else if (fontSize == 14)
                this.FontSize = fontSize;
            else this.FontSize = 12;

            ContextMenu cm = new ContextMenu();
            MenuItem mi = new MenuItem();
            mi.Header = "Notepad";
            mi.Click += new RoutedEventHandler(this.mi_Click);
            cm.Items.Add(mi);
            this.ContextMenu = cm;
        }

        private void mi_Click(object sender, RoutedEventArgs e)
        {
            NotepadCustomWindow notepadCustomWindow = new NotepadCustomWindow(Text);
            notepadCustomWindow.Title = "Notepad";
            notepadCustomWindow.ShowDialog();
            // ShowDialog blocks until the window closes, and OKClicked is set only by its OK
            // button, so Cancel or closing the window leaves Text unchanged.
            if (notepadCustomWindow.OKClicked)
            {
                Text = notepadCustomWindow.ReturnText;
            }
        }
    }
}
