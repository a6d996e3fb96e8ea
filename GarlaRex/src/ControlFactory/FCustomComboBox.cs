/*
 * Editable combo box that takes its look from the ComboBoxStyle resource and its font from the
 * logged-in user's session settings. On losing focus it drops any typed text that does not match a
 * list item.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace GarlaRex.ControlFactory
{
    public class FCustomComboBox : ComboBox
    {
        public FCustomComboBox()
        {
            ResourceDictionary rd = new ResourceDictionary();
            rd.Source = new Uri("pack://application:,,,/LandevelResourcesLib;component/Resources/CustomStyle.xaml", UriKind.RelativeOrAbsolute);
            Style style = (Style)rd["ComboBoxStyle"];
            this.Style = style;
            this.Height = 25;
            this.Width = 150;
            this.FontSize = 12;
            this.Padding = new Thickness(2, 4, 0, 0);
            string fontStyle = LoginUserSession._appFontStyle;
            // Replaces the 12 set above with the session size. The font family is changed only
            // when a session font type is set.
            this.FontSize = LoginUserSession._appFontSize;
            if (LoginUserSession._appFontType != null)
                this.FontFamily = new FontFamily(LoginUserSession._appFontType);
            if (fontStyle == "Bold")
            {
                this.FontWeight = FontWeights.Bold;
            }

            this.IsTextSearchEnabled = true;
            this.IsEnabled = true;
            this.StaysOpenOnEdit = true;
            this.IsEditable = true;
            this.LostFocus += CustomComboBox_LostFocus;
        }

        void CustomComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // A negative index means the typed text matched no item, so it is cleared rather than
            // kept as free text.
            if (this.SelectedIndex < 0)
            {
                this.Text = string.Empty;
            }
        }

    }
}
